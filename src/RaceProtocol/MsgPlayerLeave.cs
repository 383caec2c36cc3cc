/*
 * Defines a protocol buffer message carrying one required string, PeerId, plus its Builder, on the
 * lite Google.ProtocolBuffers runtime. Parsing creates a Builder, feeds tags through
 * MergeFrom(CodedInputStream), where tag 10 sets PeerId, and ends with BuildParsed. Writing emits
 * PeerId as field 1 only when its has-flag is set. The message exposes no setters: all changes go
 * through the Builder, which writes straight into its private result instance until BuildPartial
 * hands it out.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class MsgPlayerLeave : Google.ProtocolBuffers.GeneratedMessageLite<MsgPlayerLeave, MsgPlayerLeave.Builder> {
    public MsgPlayerLeave() { }
    /// <summary>
    /// Empty instance with HasPeerId false; BuildPartial does not check IsInitialized, so this
    /// default instance does not itself pass that check.
    /// </summary>
    private static readonly MsgPlayerLeave defaultInstance = new Builder().BuildPartial();
    /// <summary>
    /// Reading ICarProto.Descriptor makes that class's static initialization run before this type
    /// is used; the comparison result is discarded.
    /// </summary>
    static MsgPlayerLeave() { object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null); }
    public static MsgPlayerLeave DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPlayerLeave DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgPlayerLeave ThisMessage {
      get { return this; }
    }
    
    public const int PeerIdFieldNumber = 1;
    /// <summary>
    /// Presence is recorded by this flag, not by the string's content: an empty PeerId that was
    /// explicitly set still counts as present, is serialized and takes part in Equals.
    /// </summary>
    private bool hasPeerId;
    private string peerId_ = "";
    public bool HasPeerId {
      get { return hasPeerId; }
    }
    public string PeerId {
      get { return peerId_; }
    }
    
    public override bool IsInitialized {
      get {
        // PeerId is the only required field, so a Builder with nothing set fails this check until
        // SetPeerId runs, even with an empty string.
        if (!hasPeerId) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      // Field 1 is written only when set; an explicitly set empty string still costs two bytes on
      // the wire, one tag byte and one zero length byte.
      if (HasPeerId) {
        output.WriteString(1, PeerId);
      }
    }
    
    /// <summary>
    /// Cached after the first SerializedSize read; -1 means not yet computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPeerId) {
          // Tag, length prefix and UTF-8 bytes: for PeerId "abc" this gives 1 + 1 + 3 = 5 bytes.
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerId);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // Mixes in the string's hash only when PeerId is set, so equal messages, which must agree on
      // hasPeerId and on the value, always hash alike.
      if (hasPeerId) hash ^= peerId_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgPlayerLeave other = obj as MsgPlayerLeave;
      if (other == null) return false;
      // Messages differ if only one has PeerId, or if both have it with different strings; an
      // unset PeerId is never compared by value.
      if (hasPeerId != other.hasPeerId || (hasPeerId && !peerId_.Equals(other.peerId_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerId", hasPeerId, peerId_, writer);
    }
    
    public static MsgPlayerLeave ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerLeave ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayerLeave ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerLeave ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPlayerLeave prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgPlayerLeave, Builder> {
      private MsgPlayerLeave result = new MsgPlayerLeave();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override MsgPlayerLeave MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgPlayerLeave();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgPlayerLeave DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayerLeave.DefaultInstance; }
      }
      
      public override MsgPlayerLeave BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayerLeave returnMe = result;
        result = null;
        return returnMe;
      }
      
    public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayerLeave) {
          return MergeFrom((MsgPlayerLeave) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgPlayerLeave other) {
        // Merging the shared empty instance is skipped by reference check. Otherwise PeerId is
        // copied only if the source has it, so a merge never clears a value already set here.
        if (other == global::RaceProtocol.MsgPlayerLeave.DefaultInstance) return this;
        if (other.HasPeerId) {
          PeerId = other.PeerId;
        }
        return this;
      }
      
      
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            // Any tag other than 10 goes to ParseUnknownField, including field 1 sent with a
            // different wire type. In C# the position of default among the cases does not affect
            // matching.
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // Tag 10 is field 1 (1 << 3 = 8) combined with wire type 2, length-delimited, so it is
            // read as a string; if PeerId appears twice, the later value overwrites the earlier.
            case 10: {
              PeerId = input.ReadString();
              break;
            }
          }
        }
      }
      
      
      /// <summary>
      /// Builder accessors read and write the result message directly, so they work only before
      /// BuildPartial nulls it, or after Clear replaces it.
      /// </summary>
      public bool HasPeerId {
        get { return result.HasPeerId; }
      }
      public string PeerId {
        get { return result.PeerId; }
        set { SetPeerId(value); }
      }
      public Builder SetPeerId(string value) {
        // Null is rejected before any state changes; an empty string is accepted and still marks
        // the field present.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPeerId = true;
        result.peerId_ = value;
        return this;
      }
      /// <summary>
      /// Resets both the flag and the value, so the message fails IsInitialized again and nothing
      /// is written for field 1.
      /// </summary>
      public Builder ClearPeerId() {
        result.hasPeerId = false;
        result.peerId_ = "";
        return this;
      }
    }
  }
  
}
