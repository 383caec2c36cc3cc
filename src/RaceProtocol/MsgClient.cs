/*
 * Defines two Protocol Buffers lite messages: MsgPlayer, which carries two strings and four int32
 * values, and MsgRequestPlayerList, which has no fields. A message cannot be changed once built.
 * Callers create a Builder, set fields or merge bytes into it, then call BuildPartial or
 * BuildParsed, which hands over the Builder's single message and leaves the Builder unable to
 * build again until Clear. Bytes come in through Builder.MergeFrom(CodedInputStream), which loops
 * over tags until end of input, and go out through WriteTo, whose layout matches the total from
 * SerializedSize. Each class keeps a shared empty default instance, made in its static
 * constructor.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  public sealed class MsgPlayer : pb::GeneratedMessageLite<MsgPlayer, MsgPlayer.Builder> {
    /// <summary>
    /// Shared empty instance made once in the static constructor. None of its has-flags are set, so
    /// IsInitialized is false for it, and Builder.MergeFrom treats it as having nothing to copy.
    /// </summary>
    private static readonly MsgPlayer defaultInstance;

    /// <summary>
    /// Field numbers fix the wire tags: tag = number shifted left three bits, plus the wire type.
    /// PeerId (1, length-delimited type 2) becomes 10 and StartPosition (6, varint type 0) becomes
    /// 48, which are the cases matched in Builder.MergeFrom.
    /// </summary>
    public const int PeerIdFieldNumber = 1;
    /// <summary>
    /// Each field keeps a has-flag beside its value. The flag, not the value, decides whether the
    /// field is written, counted in the size, hashed, compared or printed, so a field explicitly
    /// set to 0 or "" still goes on the wire.
    /// </summary>
    private bool hasPeerId;
    /// <summary>
    /// Starts as "" and is replaced only through SetPeerId, which refuses null, so members reading
    /// the string fields do no null check.
    /// </summary>
    private string peerId_ = "";

    public const int NameFieldNumber = 2;
    private bool hasName;
    private string name_ = "";

    public const int RoleTypeFieldNumber = 3;
    private bool hasRoleType;
    private int roleType_ = 0;

    public const int CarTypeFieldNumber = 4;
    private bool hasCarType;
    private int carType_ = 0;

    public const int PlayerIdFieldNumber = 5;
    private bool hasPlayerId;
    private int playerId_ = 0;

    public const int StartPositionFieldNumber = 6;
    private bool hasStartPosition;
    private int startPosition_ = 0;

    /// <summary>
    /// Cached result of SerializedSize. -1 means not yet computed, and it cannot clash with a real
    /// size because sizes start at 0.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public MsgPlayer() {}

    static MsgPlayer() {
      // A fresh Builder with nothing set yields the empty message. BuildPartial performs no
      // IsInitialized check, so the missing fields do not stop it.
      defaultInstance = new Builder().BuildPartial();
      // Reading ICarProto.Descriptor makes ICarProto's static initialization run before this type
      // is used. The comparison result is discarded.
      object.ReferenceEquals(ICarProto.Descriptor, null);
    }
    
    public static MsgPlayer DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPlayer DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgPlayer ThisMessage {
      get { return this; }
    }
    
    public bool HasPeerId {
      get { return hasPeerId; }
    }
    public string PeerId {
      get { return peerId_; }
    }
    
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
    }
    
    public bool HasRoleType {
      get { return hasRoleType; }
    }
    public int RoleType {
      get { return roleType_; }
    }
    
    public bool HasCarType {
      get { return hasCarType; }
    }
    public int CarType {
      get { return carType_; }
    }
    
    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    public int PlayerId {
      get { return playerId_; }
    }
    
    public bool HasStartPosition {
      get { return hasStartPosition; }
    }
    public int StartPosition {
      get { return startPosition_; }
    }
    
    /// <summary>
    /// True only when all six has-flags are set. The default instance, or a message parsed from
    /// bytes lacking any one of the fields, reports false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPeerId) return false;
        if (!hasName) return false;
        if (!hasRoleType) return false;
        if (!hasCarType) return false;
        if (!hasPlayerId) return false;
        if (!hasStartPosition) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Writes the present fields in ascending field-number order, with strings length-prefixed and
    /// ints as varints, so the byte count equals the total SerializedSize adds up.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasPeerId) {
        output.WriteString(1, PeerId);
      }
      if (HasName) {
        output.WriteString(2, Name);
      }
      if (HasRoleType) {
        output.WriteInt32(3, RoleType);
      }
      if (HasCarType) {
        output.WriteInt32(4, CarType);
      }
      if (HasPlayerId) {
        output.WriteInt32(5, PlayerId);
      }
      if (HasStartPosition) {
        output.WriteInt32(6, StartPosition);
      }
    }
    
    public override int SerializedSize {
      get {
        // Returns the cached total when there is one. The first call walks the present fields and
        // stores their sum.
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        if (HasPeerId) {
          // A string costs its tag, a length varint and its UTF-8 bytes: PeerId "abc" adds 1 + 1 +
          // 3 = 5.
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerId);
        }
        if (HasName) {
          size += pb::CodedOutputStream.ComputeStringSize(2, Name);
        }
        if (HasRoleType) {
          // An int32 costs one tag byte plus its varint. RoleType 5 adds 2 bytes, while a negative
          // value such as -1 is sign-extended to ten varint bytes and adds 11.
          size += pb::CodedOutputStream.ComputeInt32Size(3, RoleType);
        }
        if (HasCarType) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, CarType);
        }
        if (HasPlayerId) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, PlayerId);
        }
        if (HasStartPosition) {
          size += pb::CodedOutputStream.ComputeInt32Size(6, StartPosition);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in each present field. Equal messages have the same
    /// flags and values, so they hash alike. An absent field contributes nothing, whatever its
    /// stored value.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPeerId) hash ^= peerId_.GetHashCode();
      if (hasName) hash ^= name_.GetHashCode();
      if (hasRoleType) hash ^= roleType_.GetHashCode();
      if (hasCarType) hash ^= carType_.GetHashCode();
      if (hasPlayerId) hash ^= playerId_.GetHashCode();
      if (hasStartPosition) hash ^= startPosition_.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Two messages are equal when each field is either absent in both, or present in both with
    /// equal values. The flags are compared first, so an absent field never matches a present one
    /// holding 0 or "".
    /// </summary>
    public override bool Equals(object obj) {
      MsgPlayer other = obj as MsgPlayer;
      if (other == null) return false;
      if (hasPeerId != other.hasPeerId || 
        (hasPeerId && !peerId_.Equals(other.peerId_))) return false;
      if (hasName != other.hasName || 
        (hasName && !name_.Equals(other.name_))) return false;
      if (hasRoleType != other.hasRoleType || 
        (hasRoleType && !roleType_.Equals(other.roleType_))) return false;
      if (hasCarType != other.hasCarType || 
        (hasCarType && !carType_.Equals(other.carType_))) return false;
      if (hasPlayerId != other.hasPlayerId || 
        (hasPlayerId && !playerId_.Equals(other.playerId_))) return false;
      if (hasStartPosition != other.hasStartPosition || 
        (hasStartPosition && !startPosition_.Equals(other.startPosition_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes each field with its has-flag to the base PrintField, in field-number order.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerId", hasPeerId, peerId_, writer);
      PrintField("name", hasName, name_, writer);
      PrintField("roleType", hasRoleType, roleType_, writer);
      PrintField("carType", hasCarType, carType_, writer);
      PrintField("playerId", hasPlayerId, playerId_, writer);
      PrintField("startPosition", hasStartPosition, startPosition_, writer);
    }
    
    /// <summary>
    /// Each ParseFrom overload feeds a fresh Builder through the matching MergeFrom and finishes
    /// with BuildParsed. The cast narrows the inherited MergeFrom result back to this Builder type.
    /// </summary>
    public static MsgPlayer ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Delimited parsing reads a length prefix first and stops after that many bytes, so several
    /// messages can be read one after another from one stream.
    /// </summary>
    public static MsgPlayer ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayer ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayer ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgPlayer ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copies this message's present fields into a new Builder and leaves this instance untouched,
    /// so an existing message can be edited into a new one.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPlayer prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public sealed class Builder : pb::GeneratedBuilderLite<MsgPlayer, MsgPlayer.Builder> {
      /// <summary>
      /// The message under construction, which the setters write directly. BuildPartial hands it
      /// out and sets this to null, after which the Builder cannot build again.
      /// </summary>
      private MsgPlayer result = new MsgPlayer();
      #region Constructors
      public Builder() {}
      #endregion
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPlayer MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Swaps in a new empty message instead of resetting fields, so a Builder that has already
      /// built becomes usable again.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPlayer();
        return this;
      }
      
      /// <summary>
      /// Copies only the fields whose has-flags are set into a new Builder, after which the two
      /// Builders change independently.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgPlayer DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayer.DefaultInstance; }
      }
      
      /// <summary>
      /// Gives away the one message instance instead of copying it. A second call throws
      /// InvalidOperationException, and no IsInitialized check happens here.
      /// </summary>
      public override MsgPlayer BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayer returnMe = result;
        result = null;
        return returnMe;
      }
      
      
      /// <summary>
      /// A MsgPlayer goes to the typed overload below. Any other message type is left to the base
      /// class.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayer) {
          return MergeFrom((MsgPlayer) other);
        }
        base.MergeFrom(other);
        return this;
      }
      
      public override Builder MergeFrom(MsgPlayer other) {
        // Merging the default instance changes nothing. Otherwise, fields present in other
        // overwrite this Builder's values and absent ones keep theirs: merging {Name "b"} into
        // {PeerId "a", Name "x"} gives {PeerId "a", Name "b"}.
        if (other == global::RaceProtocol.MsgPlayer.DefaultInstance) return this;
        if (other.HasPeerId) {
          PeerId = other.PeerId;
        }
        if (other.HasName) {
          Name = other.Name;
        }
        if (other.HasRoleType) {
          RoleType = other.RoleType;
        }
        if (other.HasCarType) {
          CarType = other.CarType;
        }
        if (other.HasPlayerId) {
          PlayerId = other.PlayerId;
        }
        if (other.HasStartPosition) {
          StartPosition = other.StartPosition;
        }
        return this;
      }

      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until ReadTag returns 0 at end of input, or until an end-group tag closes an
      /// enclosing group. A field that appears twice in the input overwrites its earlier value, so
      /// the last occurrence wins.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            // Any tag not listed, including a known field number with an unexpected wire type,
            // goes to ParseUnknownField. For example, field 3 sent length-delimited arrives as 26,
            // not 24.
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // 10 is field 1 shifted left three bits with wire type 2, a length-delimited string.
            // 18 below is field 2 built the same way.
            case 10: {
              PeerId = input.ReadString();
              break;
            }
            case 18: {
              Name = input.ReadString();
              break;
            }
            // 24, 32, 40 and 48 are fields 3 to 6 with wire type 0, each read as a varint int32.
            case 24: {
              RoleType = input.ReadInt32();
              break;
            }
            case 32: {
              CarType = input.ReadInt32();
              break;
            }
            case 40: {
              PlayerId = input.ReadInt32();
              break;
            }
            case 48: {
              StartPosition = input.ReadInt32();
              break;
            }
          }
        }
      }
      
      
      public bool HasPeerId {
        get { return result.HasPeerId; }
      }
      public string PeerId {
        get { return result.PeerId; }
        set { SetPeerId(value); }
      }
      public Builder SetPeerId(string value) {
        // Null is rejected so peerId_ is never null. ClearPeerId restores "" rather than null for
        // the same reason.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPeerId = true;
        result.peerId_ = value;
        return this;
      }
      public Builder ClearPeerId() {
        result.hasPeerId = false;
        result.peerId_ = "";
        return this;
      }
      
      public bool HasName {
        get { return result.HasName; }
      }
      public string Name {
        get { return result.Name; }
        set { SetName(value); }
      }
      public Builder SetName(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasName = true;
        result.name_ = value;
        return this;
      }
      public Builder ClearName() {
        result.hasName = false;
        result.name_ = "";
        return this;
      }
      
      public bool HasRoleType {
        get { return result.HasRoleType; }
      }
      public int RoleType {
        get { return result.RoleType; }
        set { SetRoleType(value); }
      }
      /// <summary>
      /// Int setters need no check. Any int32, negative values included, is stored and marks the
      /// field present.
      /// </summary>
      public Builder SetRoleType(int value) {
        result.hasRoleType = true;
        result.roleType_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both the flag and the value, so a cleared field is not written, hashed or
      /// compared.
      /// </summary>
      public Builder ClearRoleType() {
        result.hasRoleType = false;
        result.roleType_ = 0;
        return this;
      }
      
      public bool HasCarType {
        get { return result.HasCarType; }
      }
      public int CarType {
        get { return result.CarType; }
        set { SetCarType(value); }
      }
      public Builder SetCarType(int value) {
        result.hasCarType = true;
        result.carType_ = value;
        return this;
      }
      public Builder ClearCarType() {
        result.hasCarType = false;
        result.carType_ = 0;
        return this;
      }
      
      public bool HasPlayerId {
        get { return result.HasPlayerId; }
      }
      public int PlayerId {
        get { return result.PlayerId; }
        set { SetPlayerId(value); }
      }
      public Builder SetPlayerId(int value) {
        result.hasPlayerId = true;
        result.playerId_ = value;
        return this;
      }
      public Builder ClearPlayerId() {
        result.hasPlayerId = false;
        result.playerId_ = 0;
        return this;
      }
      
      public bool HasStartPosition {
        get { return result.HasStartPosition; }
      }
      public int StartPosition {
        get { return result.StartPosition; }
        set { SetStartPosition(value); }
      }
      public Builder SetStartPosition(int value) {
        result.hasStartPosition = true;
        result.startPosition_ = value;
        return this;
      }
      public Builder ClearStartPosition() {
        result.hasStartPosition = false;
        result.startPosition_ = 0;
        return this;
      }
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  public sealed class MsgRequestPlayerList : pb::GeneratedMessageLite<MsgRequestPlayerList, MsgRequestPlayerList.Builder> {
    /// <summary>
    /// Shared empty instance. With no fields, every MsgRequestPlayerList holds the same content as
    /// this one.
    /// </summary>
    private static readonly MsgRequestPlayerList defaultInstance;

    private int memoizedSerializedSize = -1;

    public MsgRequestPlayerList() {}

    static MsgRequestPlayerList() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(ICarProto.Descriptor, null);
    }
    
    public static MsgRequestPlayerList DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgRequestPlayerList DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgRequestPlayerList ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// With no fields nothing can be missing, so every instance counts as initialized.
    /// </summary>
    public override bool IsInitialized {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// Writes no bytes: an encoded MsgRequestPlayerList is empty.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
    }
    
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        // The total is always 0. The cache still starts at -1, the same as in MsgPlayer.
        size = 0;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// All instances share the type's hash, which is consistent with Equals treating any two as
    /// equal.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }

    /// <summary>
    /// Any two MsgRequestPlayerList instances are equal because no field can differ. Null or
    /// another type gives false.
    /// </summary>
    public override bool Equals(object obj) {
      MsgRequestPlayerList other = obj as MsgRequestPlayerList;
      if (other == null) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    
    /// <summary>
    /// Each ParseFrom overload runs a fresh Builder through MergeFrom and BuildParsed. Every tag in
    /// the input reaches ParseUnknownField, since this message declares no fields.
    /// </summary>
    public static MsgRequestPlayerList ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgRequestPlayerList ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgRequestPlayerList ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgRequestPlayerList prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public sealed class Builder : pb::GeneratedBuilderLite<MsgRequestPlayerList, MsgRequestPlayerList.Builder> {
      private MsgRequestPlayerList result = new MsgRequestPlayerList();
      #region Constructors
      public Builder() {}
      #endregion
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgRequestPlayerList MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgRequestPlayerList();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgRequestPlayerList DefaultInstanceForType {
        get { return global::RaceProtocol.MsgRequestPlayerList.DefaultInstance; }
      }
      
      /// <summary>
      /// The same one-shot hand-over as MsgPlayer.Builder.BuildPartial: a second call throws.
      /// </summary>
      public override MsgRequestPlayerList BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgRequestPlayerList returnMe = result;
        result = null;
        return returnMe;
      }
      
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgRequestPlayerList) {
          return MergeFrom((MsgRequestPlayerList) other);
        }
        base.MergeFrom(other);
        return this;
      }
      
      /// <summary>
      /// With no fields to copy, merging never changes this Builder.
      /// </summary>
      public override Builder MergeFrom(MsgRequestPlayerList other) {
        if (other == global::RaceProtocol.MsgRequestPlayerList.DefaultInstance) return this;
        return this;
      }

      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Every nonzero tag that is not an end-group tag goes to ParseUnknownField. A zero tag from
      /// ReadTag at end of input, or an end-group tag, ends the loop.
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
