/*
 * Defines a protocol buffer message with no fields, whose only content is its type, together with
 * its builder. Serialization therefore produces zero bytes, every instance compares equal to every
 * other instance of the type, and IsInitialized always holds. Parsing through the static helpers
 * still walks the input tag by tag, passing each tag to the base class's unknown-field handling
 * until input ends or an end-group tag appears. The builder is single-use like the other messages:
 * BuildPartial hands out its result and nulls its own reference.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  
  public sealed class MsgOnPeerDisconnect : pb::GeneratedMessageLite<MsgOnPeerDisconnect, MsgOnPeerDisconnect.Builder> {


    private static readonly MsgOnPeerDisconnect defaultInstance;
    /// <summary>
    /// Starts at -1 to mean not yet computed; the first read of SerializedSize stores 0.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public MsgOnPeerDisconnect() { }

    static MsgOnPeerDisconnect() {
      defaultInstance = new MsgOnPeerDisconnect.Builder().BuildPartial();
      // Reading ICarProto.Descriptor forces that type's static initialization; the comparison
      // result is discarded.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public static MsgOnPeerDisconnect DefaultInstance {
      get { return defaultInstance; }
    }

    public override MsgOnPeerDisconnect DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgOnPeerDisconnect ThisMessage {
      get { return this; }
    }

    public override bool IsInitialized {
      get {
        // With no fields nothing is required, so every instance, including the default one, is
        // complete.
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Only fills the size cache; there are no fields to write, so the output stream receives
      // nothing.
      int size = SerializedSize;
    }
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        

        size = 0;
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      // Depends only on the runtime type, which matches Equals treating all instances of this type
      // as equal.
      int hash = GetType().GetHashCode();
      
      return hash;
    }

    public override bool Equals(object obj) {
      MsgOnPeerDisconnect other = obj as MsgOnPeerDisconnect;
      // Any non-null instance of this type is equal, since there is no field state to compare.
      if (other == null) return false;
      
      return true;
    }

    /// <summary>
    /// Prints nothing because the message has no fields.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    #region Static Methods
    public static MsgOnPeerDisconnect ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgOnPeerDisconnect ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    #endregion
    #region Builder
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgOnPeerDisconnect prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgOnPeerDisconnect, Builder> {
      private MsgOnPeerDisconnect result = new MsgOnPeerDisconnect();

      public Builder() { }

      protected override Builder ThisBuilder {
        get { return this; }
      }

    

      protected override MsgOnPeerDisconnect MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        // A new empty instance; this also makes the builder usable again after BuildPartial has
        // nulled result.
        result = new MsgOnPeerDisconnect();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgOnPeerDisconnect DefaultInstanceForType {
        get { return global::RaceProtocol.MsgOnPeerDisconnect.DefaultInstance; }
      }

      public override MsgOnPeerDisconnect BuildPartial() {
        // A second call on the same builder finds result null and throws
        // InvalidOperationException.
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgOnPeerDisconnect returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgOnPeerDisconnect) {
          return MergeFrom((MsgOnPeerDisconnect) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgOnPeerDisconnect other) {
        // Nothing to copy whether or not other is the default instance; both paths return this
        // unchanged.
        if (other == global::RaceProtocol.MsgOnPeerDisconnect.DefaultInstance) return this;
      

        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) 
      {
        

        while (true) {
          // ReadTag returns 0 at the end of input, which ends the loop.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              
              return this;
            }
            default: {
              // Every nonzero tag is unknown here: an end-group tag ends this message, and any
              // other tag is handed to ParseUnknownField so its payload is consumed and the loop
              // can read the next tag.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              continue;
            }
          }
        }
      }
      
      
    }
    #endregion
    
  }
  
}
