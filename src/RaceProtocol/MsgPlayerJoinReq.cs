/*
 * Holds a five-field join request (peer id, name, role type, car type, version) and converts it to
 * and from the protocol buffer wire format with the Google.ProtocolBuffers lite runtime. Each
 * field keeps a value plus a has-flag, and the flags, not the values, decide what is written,
 * sized, hashed, compared and merged. Instances are filled through the nested Builder, which
 * mutates one private message through its setters or by reading tags from a CodedInputStream, then
 * hands that message over when built. Every static parse method follows the same path: a fresh
 * builder, a MergeFrom, then BuildParsed.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class MsgPlayerJoinReq : pb::GeneratedMessageLite<MsgPlayerJoinReq, MsgPlayerJoinReq.Builder> {
    /// <summary>
    /// Built with no setter called, so every has-flag is false; the builder's MergeFrom compares
    /// against this exact reference to skip merging it.
    /// </summary>
    private static readonly MsgPlayerJoinReq defaultInstance = new Builder().BuildPartial();

    private string peerId_ = "";
    public const int PeerIdFieldNumber = 1;
    private bool hasPeerId;

    private string name_ = "";
    public const int NameFieldNumber = 2;
    private bool hasName;

    private int roleType_;
    public const int RoleTypeFieldNumber = 3;
    private bool hasRoleType;

    private int carType_;
    public const int CarTypeFieldNumber = 4;
    private bool hasCarType;

    private int version_;
    public const int VersionFieldNumber = 5;
    private bool hasVersion;
    /// <summary>
    /// -1 means the size has not been computed; SerializedSize stores its result here on first read
    /// and returns it unchanged afterwards.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public MsgPlayerJoinReq() {}
    
    public static MsgPlayerJoinReq DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPlayerJoinReq DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgPlayerJoinReq ThisMessage {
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

    public bool HasVersion {
      get { return hasVersion; }
    }
    public int Version {
      get { return version_; }
    }

    /// <summary>
    /// Checks only the flags, so the message counts as complete once all five fields were set, even
    /// when a value is 0 or an empty string.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPeerId) return false;
        if (!hasName) return false;
        if (!hasRoleType) return false;
        if (!hasCarType) return false;
        if (!hasVersion) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Fields are written in field-number order, each only when its flag is set, so a reader sees
    /// an unset field as absent rather than as 0 or "".
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize here computes and caches the size in memoizedSerializedSize if that
      // has not happened yet.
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
      if (HasVersion) {
        output.WriteInt32(5, Version);
      }
    }
    
    /// <summary>
    /// Adds tag plus value bytes for each set field; for example, a message with only Version = 3
    /// set gives ComputeInt32Size(5, 3) = 1 tag byte + 1 varint byte = 2. Nothing in this file
    /// resets the cache, so later reads return the first result.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPeerId) {
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerId);
        }
        if (HasName) {
          size += pb::CodedOutputStream.ComputeStringSize(2, Name);
        }
        if (HasRoleType) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, RoleType);
        }
        if (HasCarType) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, CarType);
        }
        if (HasVersion) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, Version);
        }
        
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// XORs the type's hash with the hash of each set value and skips unset ones, so messages that
    /// are Equals hash alike; XOR also lets equal values cancel, for example RoleType 2 and CarType
    /// 2 give the same hash as neither set.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPeerId) hash ^= PeerId.GetHashCode();
      if (hasName) hash ^= Name.GetHashCode();
      if (hasRoleType) hash ^= RoleType.GetHashCode();
      if (hasCarType) hash ^= CarType.GetHashCode();
      if (hasVersion) hash ^= Version.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Flags must match and, where set, values must match, so a field explicitly set to 0 differs
    /// from an unset field even though both read 0.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPlayerJoinReq other = obj as MsgPlayerJoinReq;
      if (other == null) return false;
      if (hasPeerId != other.hasPeerId || (hasPeerId && !PeerId.Equals(other.PeerId))) return false;
      if (hasName != other.hasName || (hasName && !Name.Equals(other.Name))) return false;
      if (hasRoleType != other.hasRoleType || (hasRoleType && !RoleType.Equals(other.RoleType))) return false;
      if (hasCarType != other.hasCarType || (hasCarType && !CarType.Equals(other.CarType))) return false;
      if (hasVersion != other.hasVersion || (hasVersion && !Version.Equals(other.Version))) return false;
      return true;
    }
    
    /// <summary>
    /// Each flag is passed alongside its value, so PrintField can tell a set field from an unset
    /// one.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerId", hasPeerId, peerId_, writer);
      PrintField("name", hasName, name_, writer);
      PrintField("roleType", hasRoleType, roleType_, writer);
      PrintField("carType", hasCarType, carType_, writer);
      PrintField("version", hasVersion, version_, writer);
    }
    #region Static Methods
    /// <summary>
    /// Each overload starts from a new builder, so parses never share state; the ExtensionRegistry
    /// overloads only pass the registry on to MergeFrom.
    /// </summary>
    public static MsgPlayerJoinReq ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// Reads a varint length prefix and then exactly that many bytes, so several messages can be
    /// read one after another from the same stream.
    /// </summary>
    public static MsgPlayerJoinReq ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinReq ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    #endregion
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// Only fields flagged as present in the prototype are copied into the new builder.
    /// </summary>
    public static Builder CreateBuilder(MsgPlayerJoinReq prototype) {
      return new Builder().MergeFrom(prototype);
    }

    /// <summary>
    /// Owns one mutable message in result until BuildPartial hands it over and sets result to null.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<MsgPlayerJoinReq, Builder> {
      private MsgPlayerJoinReq result = new MsgPlayerJoinReq();
      
      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPlayerJoinReq MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Replaces result with a fresh instance, which drops all fields and also makes the builder
      /// usable again after a build.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPlayerJoinReq();
        return this;
      }
      
      /// <summary>
      /// Copies only set fields into a new builder with its own result, so changes to the clone do
      /// not reach this builder.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgPlayerJoinReq DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayerJoinReq.DefaultInstance; }
      }
      
      /// <summary>
      /// Returns the same instance without copying and forgets it, so the returned message cannot
      /// be changed through this builder; a second call finds null and throws.
      /// </summary>
      public override MsgPlayerJoinReq BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayerJoinReq returnMe = result;
        result = null;
        return returnMe;
      }

      /// <summary>
      /// Messages of any other type are handed to the base class's MergeFrom.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayerJoinReq) {
          return MergeFrom((MsgPlayerJoinReq) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Only fields present in other overwrite this builder; fields absent in other keep their
      /// current values and flags.
      /// </summary>
      public override Builder MergeFrom(MsgPlayerJoinReq other) {
        if (other == global::RaceProtocol.MsgPlayerJoinReq.DefaultInstance) return this;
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
        if (other.HasVersion) {
          Version = other.Version;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        // Parses with an empty extension registry.
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Loops until ReadTag returns 0 at end of input or an end-group tag closes an enclosing
      /// group. Each tag is field number &lt;&lt; 3 | wire type: 10 = 1&lt;&lt;3|2 and 18 =
      /// 2&lt;&lt;3|2 are length-delimited strings, while 24, 32 and 40 are fields 3 to 5 as
      /// varints. Values go through the setters, so flags get set, and a repeated field ends with
      /// its last value.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0:
              return this;
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              // Any tag not matched below, including a known field number arriving with a
              // different wire type, is handed to ParseUnknownField.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 10: {
              PeerId = input.ReadString();
              break;
            }
            case 18: {
              Name = input.ReadString();
              break;
            }
            case 24: {
              RoleType = input.ReadInt32();
              break;
            }
            case 32: {
              CarType = input.ReadInt32();
              break;
            }
            case 40: {
              Version = input.ReadInt32();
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
      /// <summary>
      /// Throws on null before touching result, so the flag and value never disagree.
      /// </summary>
      public Builder SetPeerId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPeerId = true;
        result.peerId_ = value;
        return this;
      }
      /// <summary>
      /// Resets to the same state as a never-set field: HasPeerId false and PeerId "".
      /// </summary>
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
      /// <summary>
      /// Same null check and flag handling as SetPeerId.
      /// </summary>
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
      /// Any int is accepted with no range check; a negative value still encodes, taking ten varint
      /// bytes on the wire.
      /// </summary>
      public Builder SetRoleType(int value) {
        result.hasRoleType = true;
        result.roleType_ = value;
        return this;
      }
      /// <summary>
      /// Restores the unset state, flag false and value 0.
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
      /// <summary>
      /// Same as SetRoleType, for field 4.
      /// </summary>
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
      
      public bool HasVersion {
        get { return result.HasVersion; }
      }
      public int Version {
        get { return result.Version; }
        set { SetVersion(value); }
      }
      /// <summary>
      /// Same as SetRoleType, for field 5; IsInitialized stays false until this and the other four
      /// setters have run.
      /// </summary>
      public Builder SetVersion(int value) {
        result.hasVersion = true;
        result.version_ = value;
        return this;
      }
      public Builder ClearVersion() {
        result.hasVersion = false;
        result.version_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Reads ICarProto.Descriptor and discards it, which makes ICarProto's static initialization
    /// run before this type is first used.
    /// </summary>
    static MsgPlayerJoinReq() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
}
