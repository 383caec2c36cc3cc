// Written by hand in the ProtoGen 2.3 Lite shape of the files beside it (no .proto exists); the message has no field.
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {

  /// <summary>
  /// The host's signal that every player has loaded the map and the race starts; it has no
  /// fields, so the type alone carries the event.
  /// </summary>
  public sealed class MsgStartRace : pb::GeneratedMessageLite<MsgStartRace, MsgStartRace.Builder> {
    public MsgStartRace() { }
    /// <summary>
    /// There are no fields to check, so the default instance is simply an empty message returned by
    /// BuildPartial.
    /// </summary>
    private static readonly MsgStartRace defaultInstance = new Builder().BuildPartial();
    /// <summary>
    /// As in MsgScore, reading ICarProto.Descriptor runs that type's static setup before this type
    /// is used. The comparison's result is discarded.
    /// </summary>
    static MsgStartRace() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public static MsgStartRace DefaultInstance {
      get { return defaultInstance; }
    }

    public override MsgStartRace DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgStartRace ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// With no fields nothing can be missing, so every instance passes, including one parsed from
    /// empty input.
    /// </summary>
    public override bool IsInitialized {
      get {
        return true;
      }
    }

    /// <summary>
    /// The message encodes as zero bytes. Sent length-delimited, only a single length byte of 0
    /// goes out.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Always 0. The cache only spares a repeated assignment.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        memoizedSerializedSize = size;
        return size;
      }
    }

    /// <summary>
    /// Every instance hashes alike, which agrees with Equals treating any two instances as equal.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }

    /// <summary>
    /// There is no state to compare, so any MsgStartRace equals any other. Null or another type
    /// gives false.
    /// </summary>
    public override bool Equals(object obj) {
      MsgStartRace other = obj as MsgStartRace;
      if (other == null) return false;
      return true;
    }

    /// <summary>
    /// Prints nothing, since there are no fields.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }

    /// <summary>
    /// Every tag is treated as unknown, so input carrying another message's fields still parses to
    /// an empty MsgStartRace.
    /// </summary>
    public static MsgStartRace ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgStartRace ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgStartRace ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgStartRace ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgStartRace ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgStartRace ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The length prefix is read first, so a start signal sent as the single byte 0 parses and
    /// leaves the next message in the stream unread.
    /// </summary>
    public static MsgStartRace ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgStartRace ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgStartRace ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgStartRace ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// Merging copies nothing, so the returned builder starts empty whatever prototype is given.
    /// </summary>
    public static Builder CreateBuilder(MsgStartRace prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgStartRace, Builder> {
      /// <summary>
      /// Owned by this builder until BuildPartial hands it out and sets this field to null.
      /// </summary>
      private MsgStartRace result = new MsgStartRace();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgStartRace MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Assigning a new instance also makes the builder usable again after a build.
      /// </summary>
      public override Builder Clear() {
        result = new MsgStartRace();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgStartRace DefaultInstanceForType {
        get { return global::RaceProtocol.MsgStartRace.DefaultInstance; }
      }

      /// <summary>
      /// Hands out result and sets it to null, so a second build throws InvalidOperationException.
      /// </summary>
      public override MsgStartRace BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgStartRace returnMe = result;
        result = null;
        return returnMe;
      }

      /// <summary>
      /// Only a MsgStartRace takes the typed path. Any other message type goes to the base merge.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgStartRace) {
          return MergeFrom((MsgStartRace) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// Both paths return the builder unchanged, as there is no field to copy.
      /// </summary>
      public override Builder MergeFrom(MsgStartRace other) {
        if (other == global::RaceProtocol.MsgStartRace.DefaultInstance) return this;
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      /// <summary>
      /// Loops until ReadTag returns 0 at end of input or an end-group tag appears. Every other tag
      /// goes to ParseUnknownField, since no field is known here.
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
