/*
 * Defines two lite protocol-buffer messages for the race protocol, each paired with a nested
 * Builder that owns a mutable instance until it is handed over. MsgRank carries one racer's entry:
 * name, role type, car type, rank, time, finish value and an optional ID. MsgTransferThunderCloud
 * carries a pair of car ints, a source and a destination. Each field is stored twice, once as a
 * value and once as a has-flag. Builders set both the value and the flag, and serialization, size,
 * hashing, equality and merging all consult the flag. The static ParseFrom overloads create a
 * builder, merge wire bytes through a tag-switch loop, and finish with BuildParsed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  /// <summary>
  /// Instances are read-only to outside code, because every field is private and only the nested
  /// Builder writes them. A message is produced either by a Builder's BuildPartial or BuildParsed,
  /// or by the static ParseFrom overloads.
  /// </summary>
  public sealed class MsgRank : pb::GeneratedMessageLite<MsgRank, MsgRank.Builder> {
    /// <summary>
    /// Built from an empty builder, so every has-flag is false. The builder's MergeFrom compares
    /// against this exact reference to skip merging an empty message.
    /// </summary>
    private static readonly MsgRank defaultInstance = new Builder().BuildPartial();
    static MsgRank() {
      // Touching ICarProto.Descriptor forces that class's static initialization before MsgRank is
      // first used. The comparison result itself is discarded.
      object.ReferenceEquals(RaceProtocol.ICarProto.Descriptor, null);
    }
    public MsgRank() { }
    
    public static MsgRank DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgRank DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgRank ThisMessage {
      get { return this; }
    }
    
    public const int NameFieldNumber = 1;
    private bool hasName;
    /// <summary>
    /// Starts as an empty string, and SetName rejects null while ClearName restores the empty
    /// string, so Name never returns null even when HasName is false.
    /// </summary>
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
    }
    
    public const int RoleTypeFieldNumber = 2;
    private bool hasRoleType;
    private int roleType_;
    public bool HasRoleType {
      get { return hasRoleType; }
    }
    public int RoleType {
      get { return roleType_; }
    }
    
    public const int CarTypeFieldNumber = 3;
    private bool hasCarType;
    private int carType_;
    public bool HasCarType {
      get { return hasCarType; }
    }
    public int CarType {
      get { return carType_; }
    }
    
    public const int RankFieldNumber = 4;
    private bool hasRank;
    private int rank_;
    public bool HasRank {
      get { return hasRank; }
    }
    public int Rank {
      get { return rank_; }
    }
    
    public const int TimeFieldNumber = 5;
    private bool hasTime;
    private float time_;
    public bool HasTime {
      get { return hasTime; }
    }
    public float Time {
      get { return time_; }
    }
    
    public const int IsFinishFieldNumber = 6;
    private bool hasIsFinish;
    private int isFinish_;
    public bool HasIsFinish {
      get { return hasIsFinish; }
    }
    public int IsFinish {
      get { return isFinish_; }
    }
    
    /// <summary>
    /// ID is the only MsgRank field that IsInitialized does not require, so it may be absent in a
    /// complete message.
    /// </summary>
    public const int IDFieldNumber = 7;
    private bool hasID;
    private int iD_;
    public bool HasID {
      get { return hasID; }
    }
    public int ID {
      get { return iD_; }
    }
    
    /// <summary>
    /// Requires fields 1 through 6 to be present, and ignores ID. For example, a builder with
    /// everything set except Time yields false here even if Time's stored value is the default 0.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasName) return false;
        if (!hasRoleType) return false;
        if (!hasCarType) return false;
        if (!hasRank) return false;
        if (!hasTime) return false;
        if (!hasIsFinish) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Writes present fields in field-number order and skips absent ones, so an unset field and a
    /// field set to its default produce different bytes. A cleared Rank writes nothing, while
    /// SetRank(0) writes tag 32 followed by a zero byte.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasName) {
        output.WriteString(1, Name);
      }
      if (HasRoleType) {
        output.WriteInt32(2, RoleType);
      }
      if (HasCarType) {
        output.WriteInt32(3, CarType);
      }
      if (HasRank) {
        output.WriteInt32(4, Rank);
      }
      if (HasTime) {
        output.WriteFloat(5, Time);
      }
      if (HasIsFinish) {
        output.WriteInt32(6, IsFinish);
      }
      if (HasID) {
        output.WriteInt32(7, ID);
      }
    }
    
    /// <summary>
    /// Uses -1 as the "not yet computed" marker, since a real size is never negative. The value is
    /// computed once and reused, so it reflects the fields as they were on the first call.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasName) {
          // A string costs one tag byte, a varint length, and its UTF-8 bytes. Name "abc" adds 1 +
          // 1 + 3 = 5 bytes.
          size += pb::CodedOutputStream.ComputeStringSize(1, Name);
        }
        if (HasRoleType) {
          // Int32 fields are varints. RoleType 3 costs 2 bytes (tag plus value), while a negative
          // int32 is sign-extended to 10 value bytes.
          size += pb::CodedOutputStream.ComputeInt32Size(2, RoleType);
        }
        if (HasCarType) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, CarType);
        }
        if (HasRank) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Rank);
        }
        if (HasTime) {
          // A float is always fixed width, so Time adds 1 tag byte plus 4 value bytes = 5
          // regardless of its value.
          size += pb::CodedOutputStream.ComputeFloatSize(5, Time);
        }
        if (HasIsFinish) {
          size += pb::CodedOutputStream.ComputeInt32Size(6, IsFinish);
        }
        if (HasID) {
          size += pb::CodedOutputStream.ComputeInt32Size(7, ID);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      // Seeds the hash with the runtime type and XORs in only the present fields. Absent fields
      // contribute nothing, which keeps the hash consistent with Equals.
      int hash = GetType().GetHashCode();
      if (hasName) hash ^= name_.GetHashCode();
      if (hasRoleType) hash ^= roleType_.GetHashCode();
      if (hasCarType) hash ^= carType_.GetHashCode();
      if (hasRank) hash ^= rank_.GetHashCode();
      if (hasTime) hash ^= time_.GetHashCode();
      if (hasIsFinish) hash ^= isFinish_.GetHashCode();
      if (hasID) hash ^= iD_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgRank other = obj as MsgRank;
      if (other == null) return false;
      // Presence must match before values are compared, so an unset Name and a Name set to "" are
      // unequal even though both read as "".
      if (hasName != other.hasName || (hasName && !name_.Equals(other.name_))) return false;
      if (hasRoleType != other.hasRoleType || (hasRoleType && !roleType_.Equals(other.roleType_))) return false;
      if (hasCarType != other.hasCarType || (hasCarType && !carType_.Equals(other.carType_))) return false;
      if (hasRank != other.hasRank || (hasRank && !rank_.Equals(other.rank_))) return false;
      // Uses float.Equals rather than ==, so two NaN times compare equal here, which keeps Equals
      // consistent with GetHashCode.
      if (hasTime != other.hasTime || (hasTime && !time_.Equals(other.time_))) return false;
      if (hasIsFinish != other.hasIsFinish || (hasIsFinish && !isFinish_.Equals(other.isFinish_))) return false;
      if (hasID != other.hasID || (hasID && !iD_.Equals(other.iD_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes each field's presence flag along with its value and label.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("name", hasName, name_, writer);
      PrintField("roleType", hasRoleType, roleType_, writer);
      PrintField("carType", hasCarType, carType_, writer);
      PrintField("rank", hasRank, rank_, writer);
      PrintField("time", hasTime, time_, writer);
      PrintField("isFinish", hasIsFinish, isFinish_, writer);
      PrintField("ID", hasID, iD_, writer);
    }
    #region MessageLite methods
    /// <summary>
    /// Each overload starts from a fresh builder, merges the input, and casts the result back to
    /// Builder to reach BuildParsed.
    /// </summary>
    public static MsgRank ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgRank ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgRank ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgRank ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgRank ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgRank ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// The delimited variants expect a varint length prefix before the message bytes, which lets
    /// several messages share one stream.
    /// </summary>
    public static MsgRank ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgRank ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgRank ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgRank ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copies this message's present fields into a new builder, so later edits on that builder do
    /// not change this instance.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgRank prototype) {
      return new Builder().MergeFrom(prototype);
    }
    #endregion
    
    /// <summary>
    /// Holds the single message instance under construction in result. BuildPartial hands that
    /// instance out and nulls the field, so the builder cannot be used again until Clear gives it a
    /// new instance.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<MsgRank, Builder> {
      private MsgRank result = new MsgRank();
      
      public Builder() { }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgRank MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        // Replaces result with a new empty message rather than resetting fields. This also makes a
        // builder usable again after BuildPartial.
        result = new MsgRank();
        return this;
      }
      
      public override Builder Clone() {
        // Copies via MergeFrom into a fresh builder, so only present fields carry over, along with
        // their has-flags.
        return new Builder().MergeFrom(result);
      }
      
      public override MsgRank DefaultInstanceForType {
        get { return global::RaceProtocol.MsgRank.DefaultInstance; }
      }
      
      /// <summary>
      /// Does not check IsInitialized, so it can return a message with required fields missing. A
      /// second call without Clear throws InvalidOperationException because result is already null.
      /// </summary>
      public override MsgRank BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        // Hands over the same object the builder was mutating, then drops the builder's reference
        // so the returned message cannot be changed through this builder.
        MsgRank returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        // Dispatches to the typed overload when the message is a MsgRank, and otherwise defers to
        // the base implementation.
        if (other is MsgRank) {
          return MergeFrom((MsgRank) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgRank other) {
        // An empty default instance has nothing to merge. Present fields in other overwrite the
        // builder's values, while absent ones leave the builder unchanged. Merging Rank=2 into a
        // builder with Rank=5 and Name="a" gives Rank=2 and Name="a".
        if (other == global::RaceProtocol.MsgRank.DefaultInstance) return this;
        if (other.HasName) {
          Name = other.Name;
        }
        if (other.HasRoleType) {
          RoleType = other.RoleType;
        }
        if (other.HasCarType) {
          CarType = other.CarType;
        }
        if (other.HasRank) {
          Rank = other.Rank;
        }
        if (other.HasTime) {
          Time = other.Time;
        }
        if (other.HasIsFinish) {
          IsFinish = other.IsFinish;
        }
        if (other.HasID) {
          ID = other.ID;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until tag 0, which marks end of input, or an end-group tag, which marks the end
      /// of an enclosing group. Each tag is the field number shifted left three bits, OR'd with the
      /// wire type. Any other tag goes to ParseUnknownField. A field that appears twice keeps its
      /// last value because the setters overwrite.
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
            // 10 = (1 << 3) | 2: field 1, length-delimited wire type, read as a string.
            case 10: {
              Name = input.ReadString();
              break;
            }
            // 16 = (2 << 3) | 0: field 2, varint wire type.
            case 16: {
              RoleType = input.ReadInt32();
              break;
            }
            case 24: {
              CarType = input.ReadInt32();
              break;
            }
            case 32: {
              Rank = input.ReadInt32();
              break;
            }
            // 45 = (5 << 3) | 5: field 5, fixed 32-bit wire type, read as a float. A Time sent as
            // a varint would arrive under a different tag and fall to the default case.
            case 45: {
              Time = input.ReadFloat();
              break;
            }
            case 48: {
              IsFinish = input.ReadInt32();
              break;
            }
            // 56 = (7 << 3) | 0: the optional ID as a varint.
            case 56: {
              ID = input.ReadInt32();
              break;
            }
          }
        }
      }
      
      
      public bool HasName {
        get { return result.HasName; }
      }
      public string Name {
        get { return result.Name; }
        set { SetName(value); }
      }
      public Builder SetName(string value) {
        // Null is rejected before any state changes, so a failed call leaves both hasName and
        // name_ as they were.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasName = true;
        result.name_ = value;
        return this;
      }
      /// <summary>
      /// Restores both the flag and the empty-string default, so the field is treated as absent by
      /// serialization, Equals and IsInitialized.
      /// </summary>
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
      public Builder SetRoleType(int value) {
        result.hasRoleType = true;
        result.roleType_ = value;
        return this;
      }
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
      
      public bool HasRank {
        get { return result.HasRank; }
      }
      public int Rank {
        get { return result.Rank; }
        set { SetRank(value); }
      }
      /// <summary>
      /// Setting any value, including 0, marks the field present, which is what IsInitialized and
      /// WriteTo check.
      /// </summary>
      public Builder SetRank(int value) {
        result.hasRank = true;
        result.rank_ = value;
        return this;
      }
      public Builder ClearRank() {
        result.hasRank = false;
        result.rank_ = 0;
        return this;
      }
      
      public bool HasTime {
        get { return result.HasTime; }
      }
      public float Time {
        get { return result.Time; }
        set { SetTime(value); }
      }
      /// <summary>
      /// Stores the float as given. NaN or infinity are accepted and written as their 4-byte
      /// representation.
      /// </summary>
      public Builder SetTime(float value) {
        result.hasTime = true;
        result.time_ = value;
        return this;
      }
      public Builder ClearTime() {
        result.hasTime = false;
        result.time_ = 0F;
        return this;
      }
      
      public bool HasIsFinish {
        get { return result.HasIsFinish; }
      }
      public int IsFinish {
        get { return result.IsFinish; }
        set { SetIsFinish(value); }
      }
      /// <summary>
      /// IsFinish is an int rather than a bool, so any int32 value is accepted and stored
      /// unchanged.
      /// </summary>
      public Builder SetIsFinish(int value) {
        result.hasIsFinish = true;
        result.isFinish_ = value;
        return this;
      }
      public Builder ClearIsFinish() {
        result.hasIsFinish = false;
        result.isFinish_ = 0;
        return this;
      }
      
      public bool HasID {
        get { return result.HasID; }
      }
      public int ID {
        get { return result.ID; }
        set { SetID(value); }
      }
      /// <summary>
      /// Marks ID present, so WriteTo then emits field 7 even though IsInitialized never requires
      /// it.
      /// </summary>
      public Builder SetID(int value) {
        result.hasID = true;
        result.iD_ = value;
        return this;
      }
      public Builder ClearID() {
        result.hasID = false;
        result.iD_ = 0;
        return this;
      }
    }
  }
  
  /// <summary>
  /// Has the same structure as MsgRank but with two required int32 fields. It shares the same
  /// default-instance, builder hand-off and tag-loop parsing rules.
  /// </summary>
  public sealed class MsgTransferThunderCloud : pb::GeneratedMessageLite<MsgTransferThunderCloud, MsgTransferThunderCloud.Builder> {
    /// <summary>
    /// Created with both has-flags false, and used by MergeFrom as a reference-equality shortcut.
    /// </summary>
    private static readonly MsgTransferThunderCloud defaultInstance = new Builder().BuildPartial();
    static MsgTransferThunderCloud() {
      // Forces ICarProto's static initialization before this type is used.
      object.ReferenceEquals(RaceProtocol.ICarProto.Descriptor, null);
    }
    public MsgTransferThunderCloud() { }
    
    public static MsgTransferThunderCloud DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgTransferThunderCloud DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgTransferThunderCloud ThisMessage {
      get { return this; }
    }
    
    public const int FromCarFieldNumber = 1;
    private bool hasFromCar;
    private int fromCar_;
    public bool HasFromCar {
      get { return hasFromCar; }
    }
    public int FromCar {
      get { return fromCar_; }
    }
    
    public const int DestCarFieldNumber = 2;
    private bool hasDestCar;
    private int destCar_;
    public bool HasDestCar {
      get { return hasDestCar; }
    }
    public int DestCar {
      get { return destCar_; }
    }
    
    /// <summary>
    /// Both FromCar and DestCar must be present. A value of 0 counts as present once it has been
    /// set.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasFromCar) return false;
        if (!hasDestCar) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Emits FromCar, then DestCar, skipping either one if it is absent. A message with only
    /// DestCar=1 serializes to the two bytes tag 16 and value 1.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasFromCar) {
        output.WriteInt32(1, FromCar);
      }
      if (HasDestCar) {
        output.WriteInt32(2, DestCar);
      }
    }
    
    /// <summary>
    /// Holds -1 until the first SerializedSize call, then the cached byte count. FromCar=1 and
    /// DestCar=2 give 2 + 2 = 4.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasFromCar) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, FromCar);
        }
        if (HasDestCar) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, DestCar);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      // Seeds with the runtime type and XORs in present fields, so equal messages hash equally.
      // Swapping the two values yields the same hash, but Equals still tells them apart.
      int hash = GetType().GetHashCode();
      if (hasFromCar) hash ^= fromCar_.GetHashCode();
      if (hasDestCar) hash ^= destCar_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgTransferThunderCloud other = obj as MsgTransferThunderCloud;
      if (other == null) return false;
      // Presence and value must both match for each field, so an unset FromCar is not equal to
      // FromCar set to 0.
      if (hasFromCar != other.hasFromCar || (hasFromCar && !fromCar_.Equals(other.fromCar_))) return false;
      if (hasDestCar != other.hasDestCar || (hasDestCar && !destCar_.Equals(other.destCar_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("fromCar", hasFromCar, fromCar_, writer);
      PrintField("destCar", hasDestCar, destCar_, writer);
    }
    #region MessageLite methods
    /// <summary>
    /// Each parse creates a fresh builder, merges the input into it, and calls BuildParsed.
    /// </summary>
    public static MsgTransferThunderCloud ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgTransferThunderCloud ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Produces an independent builder seeded with this message's present fields.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgTransferThunderCloud prototype) {
      return new Builder().MergeFrom(prototype);
    }
    #endregion
    
    /// <summary>
    /// Owns one MsgTransferThunderCloud in result until BuildPartial nulls it out. After that, only
    /// Clear makes the builder usable again.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<MsgTransferThunderCloud, Builder> {
      private MsgTransferThunderCloud result = new MsgTransferThunderCloud();
      
      public Builder() { }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgTransferThunderCloud MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgTransferThunderCloud();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgTransferThunderCloud DefaultInstanceForType {
        get { return global::RaceProtocol.MsgTransferThunderCloud.DefaultInstance; }
      }
      
      /// <summary>
      /// Returns the instance without checking that both required fields are set. Calling it twice
      /// without Clear throws.
      /// </summary>
      public override MsgTransferThunderCloud BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgTransferThunderCloud returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgTransferThunderCloud) {
          return MergeFrom((MsgTransferThunderCloud) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgTransferThunderCloud other) {
        // Skips merging the empty default instance. Otherwise, each present field in other
        // replaces the builder's value.
        if (other == global::RaceProtocol.MsgTransferThunderCloud.DefaultInstance) return this;
        if (other.HasFromCar) {
          FromCar = other.FromCar;
        }
        if (other.HasDestCar) {
          DestCar = other.DestCar;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Loops until tag 0 or an end-group tag. 8 = (1 &lt;&lt; 3) | 0 is FromCar and 16 = (2
      /// &lt;&lt; 3) | 0 is DestCar, both varints. Other tags go through ParseUnknownField.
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
            case 8: {
              FromCar = input.ReadInt32();
              break;
            }
            case 16: {
              DestCar = input.ReadInt32();
              break;
            }
          }
        }
      }
      
      
      public bool HasFromCar {
        get { return result.HasFromCar; }
      }
      public int FromCar {
        get { return result.FromCar; }
        set { SetFromCar(value); }
      }
      /// <summary>
      /// Sets the value and the presence flag together, so WriteTo and IsInitialized see the field.
      /// </summary>
      public Builder SetFromCar(int value) {
        result.hasFromCar = true;
        result.fromCar_ = value;
        return this;
      }
      public Builder ClearFromCar() {
        result.hasFromCar = false;
        result.fromCar_ = 0;
        return this;
      }
      
      public bool HasDestCar {
        get { return result.HasDestCar; }
      }
      public int DestCar {
        get { return result.DestCar; }
        set { SetDestCar(value); }
      }
      public Builder SetDestCar(int value) {
        result.hasDestCar = true;
        result.destCar_ = value;
        return this;
      }
      /// <summary>
      /// Clears both the flag and the value, so DestCar stops counting toward IsInitialized and is
      /// no longer written.
      /// </summary>
      public Builder ClearDestCar() {
        result.hasDestCar = false;
        result.destCar_ = 0;
        return this;
      }
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
