// Written by hand in the ProtoGen 2.3 Lite shape of the files beside it (no .proto exists); its field numbers follow MsgMonsterCommand.
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {

  /// <summary>
  /// A monster's new state sent by the host: field 1 is the state number, field 2 the monster's
  /// index in the scene; both int32 and required.
  /// </summary>
  public sealed class MsgMonsterStateInfo : pb::GeneratedMessageLite<MsgMonsterStateInfo, MsgMonsterStateInfo.Builder> {
    /// <summary>
    /// A new instance has neither field set; Builder fills the private fields.
    /// </summary>
    public MsgMonsterStateInfo() { }
    /// <summary>
    /// The default is an empty built message, so both presence flags are false and IsInitialized is
    /// false for it.
    /// </summary>
    private static readonly MsgMonsterStateInfo defaultInstance = new Builder().BuildPartial();
    static MsgMonsterStateInfo() {
      // Reading ICarProto.Descriptor makes ICarProto run its static initialization before this
      // type is first used; the comparison result is discarded.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public static MsgMonsterStateInfo DefaultInstance {
      get { return defaultInstance; }
    }

    public override MsgMonsterStateInfo DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgMonsterStateInfo ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// Field 1 as a varint: tag 1 &lt;&lt; 3 | 0 = 8.
    /// </summary>
    public const int StateIdFieldNumber = 1;
    /// <summary>
    /// Each field has its own presence flag, so a state of 0 that was set is told apart from no
    /// state.
    /// </summary>
    private bool hasStateId;
    private int stateId_;
    public bool HasStateId {
      get { return hasStateId; }
    }
    public int StateId {
      get { return stateId_; }
    }

    /// <summary>
    /// Field 2 as a varint: tag 2 &lt;&lt; 3 | 0 = 16.
    /// </summary>
    public const int IndexFieldNumber = 2;
    private bool hasIndex;
    private int index_;
    public bool HasIndex {
      get { return hasIndex; }
    }
    public int Index {
      get { return index_; }
    }

    public override bool IsInitialized {
      get {
        // Both fields are required: a message with a state but no index, or an index but no state,
        // is not initialized.
        if (!hasStateId) return false;
        if (!hasIndex) return false;
        return true;
      }
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // SerializedSize is read first, which fills the size cache before writing.
      int size = SerializedSize;
      if (HasStateId) {
        // Fields are written in field-number order, state then index, each only when present.
        output.WriteInt32(1, StateId);
      }
      if (HasIndex) {
        output.WriteInt32(2, Index);
      }
    }

    /// <summary>
    /// -1 means the size has not been worked out; 0 is the real size of a message with neither
    /// field.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        if (HasStateId) {
          // Each present field costs one tag byte plus its value's varint: state 3 and index 12
          // give 2 + 2 = 4 bytes, while a negative value takes a 10-byte varint, 11 bytes in all.
          size += pb::CodedOutputStream.ComputeInt32Size(1, StateId);
        }
        if (HasIndex) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Index);
        }
        // Cached, so later reads return it directly.
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // Present values are XORed into the type's hash; equal values cancel, so state 5 with index
      // 5 hashes like a message with neither field, though Equals tells them apart.
      if (hasStateId) hash ^= stateId_.GetHashCode();
      if (hasIndex) hash ^= index_.GetHashCode();
      return hash;
    }

    public override bool Equals(object obj) {
      MsgMonsterStateInfo other = obj as MsgMonsterStateInfo;
      if (other == null) return false;
      // Each field must match in presence and, when set, in value; a message with only a state
      // never equals one with both.
      if (hasStateId != other.hasStateId || (hasStateId && !stateId_.Equals(other.stateId_))) return false;
      if (hasIndex != other.hasIndex || (hasIndex && !index_.Equals(other.index_))) return false;
      return true;
    }

    public override void PrintTo(global::System.IO.TextWriter writer) {
      // Both fields are printed, each with its presence flag so an unset one is left out.
      PrintField("stateId", hasStateId, stateId_, writer);
      PrintField("index", hasIndex, index_, writer);
    }

    /// <summary>
    /// Every overload parses into a new builder and ends with BuildParsed, which checks
    /// IsInitialized, so input missing either field is rejected while parsing.
    /// </summary>
    public static MsgMonsterStateInfo ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited forms read a varint length prefix first, so several messages can share one
    /// stream.
    /// </summary>
    public static MsgMonsterStateInfo ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgMonsterStateInfo ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgMonsterStateInfo prototype) {
      // Only the prototype's present fields are copied into the new builder.
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgMonsterStateInfo, Builder> {
      /// <summary>
      /// The builder's setters write this object's private fields, and BuildPartial hands out this
      /// same object.
      /// </summary>
      private MsgMonsterStateInfo result = new MsgMonsterStateInfo();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgMonsterStateInfo MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        // A fresh result also lets the builder be used again after BuildPartial.
        result = new MsgMonsterStateInfo();
        return this;
      }

      public override Builder Clone() {
        // Copies through MergeFrom into a separate builder, so the two do not share state
        // afterwards.
        return new Builder().MergeFrom(result);
      }

      public override MsgMonsterStateInfo DefaultInstanceForType {
        get { return global::RaceProtocol.MsgMonsterStateInfo.DefaultInstance; }
      }

      public override MsgMonsterStateInfo BuildPartial() {
        // No required-field check is made here; result is given away and set to null, so a second
        // call throws until Clear runs.
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgMonsterStateInfo returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        // Messages of this type merge field by field; any other type goes to the base MergeFrom.
        if (other is MsgMonsterStateInfo) {
          return MergeFrom((MsgMonsterStateInfo) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgMonsterStateInfo other) {
        // The empty default has no fields to copy.
        if (other == global::RaceProtocol.MsgMonsterStateInfo.DefaultInstance) return this;
        // The two fields merge independently: a builder holding state 2 and index 4, merged with a
        // message holding only index 9, ends with state 2 and index 9.
        if (other.HasStateId) {
          StateId = other.StateId;
        }
        if (other.HasIndex) {
          Index = other.Index;
        }
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          // Reads tags until ReadTag returns 0 at the end of input; tags 8 and 16 may come in any
          // order, and a repeated tag replaces the earlier value.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              // An end-group tag ends this message inside a group; other unknown tags are passed
              // to ParseUnknownField instead of stopping the parse.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              StateId = input.ReadInt32();
              break;
            }
            case 16: {
              Index = input.ReadInt32();
              break;
            }
          }
        }
      }

      public bool HasStateId {
        get { return result.HasStateId; }
      }
      public int StateId {
        get { return result.StateId; }
        set { SetStateId(value); }
      }
      public Builder SetStateId(int value) {
        // Setting the value also marks the field present.
        result.hasStateId = true;
        result.stateId_ = value;
        return this;
      }
      public Builder ClearStateId() {
        result.hasStateId = false;
        result.stateId_ = 0;
        return this;
      }

      public bool HasIndex {
        get { return result.HasIndex; }
      }
      public int Index {
        get { return result.Index; }
        set { SetIndex(value); }
      }
      public Builder SetIndex(int value) {
        // Likewise marks the index present with its value.
        result.hasIndex = true;
        result.index_ = value;
        return this;
      }
      public Builder ClearIndex() {
        // Clearing resets the flag and the value, so the message is again uninitialized until the
        // index is set.
        result.hasIndex = false;
        result.index_ = 0;
        return this;
      }
    }
  }

}
