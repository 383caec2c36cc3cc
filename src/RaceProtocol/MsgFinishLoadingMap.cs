// Written by hand in the ProtoGen 2.3 Lite shape of the files beside it (no .proto exists); its field number is chosen here.
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {

  /// <summary>
  /// A client's notice that it has loaded the map: field 1 is the player's id, an int32 because
  /// the host looks it up in a list of int ids.
  /// </summary>
  public sealed class MsgFinishLoadingMap : pb::GeneratedMessageLite<MsgFinishLoadingMap, MsgFinishLoadingMap.Builder> {
    /// <summary>
    /// Creates an empty message with no player id set; values reach the private fields only through
    /// Builder, which writes them directly.
    /// </summary>
    public MsgFinishLoadingMap() { }
    /// <summary>
    /// The shared default is an empty built message: with no player id its IsInitialized is false,
    /// and it serializes to zero bytes.
    /// </summary>
    private static readonly MsgFinishLoadingMap defaultInstance = new Builder().BuildPartial();
    static MsgFinishLoadingMap() {
      // Reading the static ICarProto.Descriptor runs ICarProto's static initialization before this
      // type is used; the comparison's result is thrown away.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public static MsgFinishLoadingMap DefaultInstance {
      get { return defaultInstance; }
    }

    public override MsgFinishLoadingMap DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgFinishLoadingMap ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// Field 1 uses the varint wire type, so its tag on the wire is 1 &lt;&lt; 3 | 0 = 8, the case
    /// the builder's parse loop matches.
    /// </summary>
    public const int PlayerIdFieldNumber = 1;
    /// <summary>
    /// The presence flag is kept apart from the value, so an id explicitly set to 0 is told apart
    /// from one never set.
    /// </summary>
    private bool hasPlayerId;
    private int playerId_;
    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    public int PlayerId {
      get { return playerId_; }
    }

    public override bool IsInitialized {
      get {
        // The player id is required: without it the message reports false here, whatever playerId_
        // holds.
        if (!hasPlayerId) return false;
        return true;
      }
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize first fills memoizedSerializedSize before any bytes are written.
      int size = SerializedSize;
      if (HasPlayerId) {
        // Only a present field is written, so a message without a player id writes nothing.
        output.WriteInt32(1, PlayerId);
      }
    }

    /// <summary>
    /// -1 means "not computed yet"; 0 is a real size, that of a message with no field set.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        if (HasPlayerId) {
          // One tag byte plus the varint of the value: an id of 5 gives 2 bytes, 300 gives 3, and
          // a negative id is sign-extended to a 10-byte varint, giving 11.
          size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
        }
        // Cached on the first call; later calls return it without recomputing.
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      // Starts from the type's hash and XORs in the value only when present; an id set to 0 adds
      // 0.GetHashCode(), which is 0, so it hashes like an unset message while Equals still tells
      // them apart.
      int hash = GetType().GetHashCode();
      if (hasPlayerId) hash ^= playerId_.GetHashCode();
      return hash;
    }

    public override bool Equals(object obj) {
      MsgFinishLoadingMap other = obj as MsgFinishLoadingMap;
      if (other == null) return false;
      // Presence flags must match and, when set, the values must match; two messages without a
      // player id are equal whatever playerId_ holds.
      if (hasPlayerId != other.hasPlayerId || (hasPlayerId && !playerId_.Equals(other.playerId_))) return false;
      return true;
    }

    public override void PrintTo(global::System.IO.TextWriter writer) {
      // PrintField receives the presence flag along with the value, so an unset id is not printed.
      PrintField("playerId", hasPlayerId, playerId_, writer);
    }

    public static MsgFinishLoadingMap ParseFrom(pb::ByteString data) {
      // Every parse overload fills a fresh builder and ends with BuildParsed, the base builder
      // call that checks IsInitialized, so input lacking field 1 does not come back as a finished
      // message.
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited forms read a varint length prefix first, so several messages can follow each
    /// other in one stream.
    /// </summary>
    public static MsgFinishLoadingMap ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgFinishLoadingMap ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copies this message's set fields into a new builder; the message itself stays unchanged.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgFinishLoadingMap prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgFinishLoadingMap, Builder> {
      /// <summary>
      /// The message under construction: setters write its private fields directly, and
      /// BuildPartial hands out this same object.
      /// </summary>
      private MsgFinishLoadingMap result = new MsgFinishLoadingMap();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgFinishLoadingMap MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        // A new result also makes the builder usable again after BuildPartial has set result to
        // null.
        result = new MsgFinishLoadingMap();
        return this;
      }

      public override Builder Clone() {
        // The copy goes through MergeFrom into a new builder, so later edits to one builder do not
        // reach the other.
        return new Builder().MergeFrom(result);
      }

      public override MsgFinishLoadingMap DefaultInstanceForType {
        get { return global::RaceProtocol.MsgFinishLoadingMap.DefaultInstance; }
      }

      public override MsgFinishLoadingMap BuildPartial() {
        // No required-field check happens here; result is handed out and set to null, so a second
        // call throws until Clear supplies a new result.
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgFinishLoadingMap returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        // A message of this type is merged field by field; any other message type goes to the base
        // builder's MergeFrom.
        if (other is MsgFinishLoadingMap) {
          return MergeFrom((MsgFinishLoadingMap) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgFinishLoadingMap other) {
        // A reference check against the empty default, which has nothing to copy.
        if (other == global::RaceProtocol.MsgFinishLoadingMap.DefaultInstance) return this;
        // Only fields set in other are copied: a builder holding id 3 merged with a message
        // holding 7 ends with 7, and merged with one lacking it keeps 3.
        if (other.HasPlayerId) {
          PlayerId = other.PlayerId;
        }
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Reads tags until ReadTag returns 0 at the end of input; tag 8 sets the player id, and if
        // it appears twice the later value wins.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              // An end-group tag ends this message when it is read as a nested group; any other
              // tag goes to ParseUnknownField, so fields this type does not define do not stop
              // parsing.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              PlayerId = input.ReadInt32();
              break;
            }
          }
        }
      }

      public bool HasPlayerId {
        get { return result.HasPlayerId; }
      }
      public int PlayerId {
        get { return result.PlayerId; }
        set { SetPlayerId(value); }
      }
      public Builder SetPlayerId(int value) {
        // Setting marks the field present; ClearPlayerId resets both the flag and the value to the
        // unset state.
        result.hasPlayerId = true;
        result.playerId_ = value;
        return this;
      }
      public Builder ClearPlayerId() {
        result.hasPlayerId = false;
        result.playerId_ = 0;
        return this;
      }
    }
  }

}
