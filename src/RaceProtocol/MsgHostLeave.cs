/*
 * Defines a protocol buffer message with no fields, plus its Builder, on the lite
 * Google.ProtocolBuffers runtime. Incoming data goes through the static ParseFrom and
 * ParseDelimitedFrom overloads. Each one creates a Builder, merges the input into it and finishes
 * with BuildParsed, while WriteTo serializes an instance. With no fields, every instance is
 * initialized, serializes to zero bytes, equals any other MsgHostLeave and prints nothing. The
 * Builder owns one mutable message instance until BuildPartial hands it out.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class MsgHostLeave : Google.ProtocolBuffers.GeneratedMessageLite<MsgHostLeave, MsgHostLeave.Builder> {
    public MsgHostLeave() { }
    /// <summary>
    /// Shared empty instance, produced by a throwaway Builder; the typed MergeFrom compares against
    /// it by reference to skip work.
    /// </summary>
    private static readonly MsgHostLeave defaultInstance = new Builder().BuildPartial();
    /// <summary>
    /// Reading ICarProto.Descriptor makes that class's static initialization run before this type
    /// is used; the comparison result itself is discarded.
    /// </summary>
    static MsgHostLeave() { object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null); }
    public static MsgHostLeave DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgHostLeave DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgHostLeave ThisMessage {
      get { return this; }
    }
    
    public override bool IsInitialized {
      get {
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize computes and caches memoizedSerializedSize; with no fields nothing
      // follows, so a written MsgHostLeave occupies zero bytes.
      int size = SerializedSize;
    }
    
    /// <summary>
    /// -1 means the size has not been computed yet; real sizes are zero or more, so the sentinel
    /// cannot be mistaken for one.
    /// </summary>
    private int memoizedSerializedSize = -1;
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
      int hash = GetType().GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgHostLeave other = obj as MsgHostLeave;
      if (other == null) return false;
      // With no fields to compare, any two MsgHostLeave instances are equal, which agrees with
      // GetHashCode depending only on the type.
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    
    public static MsgHostLeave ParseFrom(pb::ByteString data) {
      // Every ParseFrom overload takes the same path: a fresh Builder, a MergeFrom over the input,
      // then BuildParsed on the result.
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited forms use MergeDelimitedFrom, which reads a length prefix before the message
    /// bytes, so several messages can be read in turn from one stream.
    /// </summary>
    public static MsgHostLeave ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgHostLeave ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgHostLeave ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgHostLeave prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgHostLeave, Builder> {
      private MsgHostLeave result = new MsgHostLeave();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override MsgHostLeave MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgHostLeave();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgHostLeave DefaultInstanceForType {
        get { return global::RaceProtocol.MsgHostLeave.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands over the message and nulls result, so the builder no longer refers to a message that
      /// has been returned. A second call throws, while Clear installs a fresh message and makes
      /// the builder usable again.
      /// </summary>
      public override MsgHostLeave BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgHostLeave returnMe = result;
        result = null;
        return returnMe;
      }
      
    public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgHostLeave) {
          return MergeFrom((MsgHostLeave) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgHostLeave other) {
        // A reference match with the shared empty instance returns at once; every other path also
        // returns this unchanged, because there are no fields to copy.
        if (other == global::RaceProtocol.MsgHostLeave.DefaultInstance) return this;
        return this;
      }
      
      
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until ReadTag returns 0 at end of input or an end-group tag closes an enclosing
      /// group. Every tag is unknown to this message and goes to ParseUnknownField, so fields this
      /// type does not define are consumed instead of stopping the loop.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
          }
        }
      }
      
      
    }
  }
  
}
