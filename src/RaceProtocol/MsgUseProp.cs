/*
 * Defines a protocol buffer message with four required int32 fields, PropType, CarID, Forward and
 * PropID, plus its Builder, on the lite Google.ProtocolBuffers runtime. Each field pairs a value
 * with a has-flag. Serialization, size, hashing, equality and printing all consult that flag, so
 * an unset field is skipped rather than treated as zero. Parsing runs Builder,
 * MergeFrom(CodedInputStream) and BuildParsed, with tags 8, 16, 24 and 32 mapping to fields 1 to
 * 4. The Builder mutates its private result in place until BuildPartial hands it out, and
 * IsInitialized holds only once all four fields are set.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class MsgUseProp : Google.ProtocolBuffers.GeneratedMessageLite<MsgUseProp, MsgUseProp.Builder> {
    public MsgUseProp() { }
    /// <summary>
    /// Empty instance with all four has-flags false; BuildPartial does not check IsInitialized, so
    /// this default instance fails that check.
    /// </summary>
    private static readonly MsgUseProp defaultInstance = new Builder().BuildPartial();
    /// <summary>
    /// Reading ICarProto.Descriptor makes that class's static initialization run before this type
    /// is used; the comparison result is discarded.
    /// </summary>
    static MsgUseProp() { object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null); }
    public static MsgUseProp DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgUseProp DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgUseProp ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Wire field numbers; they match the numbers passed to WriteInt32 and ComputeInt32Size and the
    /// tags decoded in the Builder's parser.
    /// </summary>
    public const int PropTypeFieldNumber = 1;
    /// <summary>
    /// Presence flag. A field explicitly set to 0 is present and serialized, while an unset field
    /// also reads as 0 through its property but is skipped by WriteTo, SerializedSize, GetHashCode
    /// and Equals.
    /// </summary>
    private bool hasPropType;
    private int propType_;
    public bool HasPropType {
      get { return hasPropType; }
    }
    public int PropType {
      get { return propType_; }
    }
    
    public const int CarIDFieldNumber = 2;
    private bool hasCarID;
    private int carID_;
    public bool HasCarID {
      get { return hasCarID; }
    }
    public int CarID {
      get { return carID_; }
    }
    
    public const int ForwardFieldNumber = 3;
    private bool hasForward;
    private int forward_;
    public bool HasForward {
      get { return hasForward; }
    }
    public int Forward {
      get { return forward_; }
    }
    
    public const int PropIDFieldNumber = 4;
    private bool hasPropID;
    private int propID_;
    public bool HasPropID {
      get { return hasPropID; }
    }
    public int PropID {
      get { return propID_; }
    }
    
    public override bool IsInitialized {
      get {
        // All four fields are required. The checks run in field order and stop at the first
        // missing one, so a message with only PropType set fails at CarID.
        if (!hasPropType) return false;
        if (!hasCarID) return false;
        if (!hasForward) return false;
        if (!hasPropID) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize fills the cache. Fields are then written in order 1 to 4, each only
      // when its flag is set.
      int size = SerializedSize;
      if (HasPropType) {
        output.WriteInt32(1, PropType);
      }
      if (HasCarID) {
        output.WriteInt32(2, CarID);
      }
      if (HasForward) {
        output.WriteInt32(3, Forward);
      }
      if (HasPropID) {
        output.WriteInt32(4, PropID);
      }
    }
    
    /// <summary>
    /// -1 is the not-computed sentinel; once a size is stored, later reads return it without
    /// walking the fields.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPropType) {
          // Each set int32 costs a one-byte tag plus a varint: CarID 5 takes 2 bytes and 300 takes
          // 3. A negative value such as -1 is sign-extended to 10 varint bytes, for 11 in total.
          // Four values in 0..127 therefore give 8 bytes.
          size += pb::CodedOutputStream.ComputeInt32Size(1, PropType);
        }
        if (HasCarID) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, CarID);
        }
        if (HasForward) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Forward);
        }
        if (HasPropID) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, PropID);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // Each set field XORs in its int hash, which for an int is the value itself. Values can
      // cancel: PropType 3 and CarID 3 contribute 3 ^ 3 = 0, giving the same hash as neither being
      // set, while Equals still tells the two apart.
      if (hasPropType) hash ^= propType_.GetHashCode();
      if (hasCarID) hash ^= carID_.GetHashCode();
      if (hasForward) hash ^= forward_.GetHashCode();
      if (hasPropID) hash ^= propID_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgUseProp other = obj as MsgUseProp;
      if (other == null) return false;
      // For each field, presence must match, and values are compared only when both sides have the
      // field; an unset field and one set to 0 are therefore not equal.
      if (hasPropType != other.hasPropType || (hasPropType && !propType_.Equals(other.propType_))) return false;
      if (hasCarID != other.hasCarID || (hasCarID && !carID_.Equals(other.carID_))) return false;
      if (hasForward != other.hasForward || (hasForward && !forward_.Equals(other.forward_))) return false;
      if (hasPropID != other.hasPropID || (hasPropID && !propID_.Equals(other.propID_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("propType", hasPropType, propType_, writer);
      PrintField("carID", hasCarID, carID_, writer);
      PrintField("forward", hasForward, forward_, writer);
      PrintField("propID", hasPropID, propID_, writer);
    }
    
    /// <summary>
    /// Every ParseFrom and ParseDelimitedFrom overload builds a fresh Builder, merges the input and
    /// calls BuildParsed on the result; the ExtensionRegistry overloads pass the registry into
    /// MergeFrom.
    /// </summary>
    public static MsgUseProp ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgUseProp ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgUseProp ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgUseProp ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgUseProp ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgUseProp ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgUseProp ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgUseProp ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgUseProp ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgUseProp ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgUseProp prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgUseProp, Builder> {
      private MsgUseProp result = new MsgUseProp();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override MsgUseProp MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Replaces result with a new empty message, which also restores a builder whose result was
      /// already taken by BuildPartial.
      /// </summary>
      public override Builder Clear() {
        result = new MsgUseProp();
        return this;
      }
      
      /// <summary>
      /// Copies only the fields whose has-flags are set into a new Builder through MergeFrom; after
      /// that the clone and this builder change independently.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgUseProp DefaultInstanceForType {
        get { return global::RaceProtocol.MsgUseProp.DefaultInstance; }
      }
      
      /// <summary>
      /// Transfers the result to the caller and nulls the field, so a second call throws
      /// InvalidOperationException. The setters need a non-null result, so call Clear before
      /// building another message with the same builder.
      /// </summary>
      public override MsgUseProp BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgUseProp returnMe = result;
        result = null;
        return returnMe;
      }
      
    public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgUseProp) {
          return MergeFrom((MsgUseProp) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgUseProp other) {
        // Merging the shared empty instance is a no-op by reference check. Otherwise each field
        // present in other overwrites the same field here through its setter, and fields absent in
        // other stay as they are. Example: this has CarID 7 and PropID 2, other has only CarID 9,
        // and the result is CarID 9, PropID 2.
        if (other == global::RaceProtocol.MsgUseProp.DefaultInstance) return this;
        if (other.HasPropType) {
          PropType = other.PropType;
        }
        if (other.HasCarID) {
          CarID = other.CarID;
        }
        if (other.HasForward) {
          Forward = other.Forward;
        }
        if (other.HasPropID) {
          PropID = other.PropID;
        }
        return this;
      }
      
      
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Loops until ReadTag returns 0 at end of input or an end-group tag closes an enclosing
        // group.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            // Tags other than 8, 16, 24 and 32 go to ParseUnknownField; C# matches switch cases
            // regardless of where default sits among them.
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // Each tag is the field number shifted left by three with wire type 0, varint: 1 << 3
            // = 8 for PropType, 16 for CarID, 24 for Forward, 32 for PropID. A field repeated in
            // the input keeps its last value.
            case 8: {
              PropType = input.ReadInt32();
              break;
            }
            case 16: {
              CarID = input.ReadInt32();
              break;
            }
            case 24: {
              Forward = input.ReadInt32();
              break;
            }
            case 32: {
              PropID = input.ReadInt32();
              break;
            }
          }
        }
      }
      
      
      /// <summary>
      /// Builder accessors read through to result, and each setter marks its field present even
      /// when the value is 0.
      /// </summary>
      public bool HasPropType {
        get { return result.HasPropType; }
      }
      public int PropType {
        get { return result.PropType; }
        set { SetPropType(value); }
      }
      public Builder SetPropType(int value) {
        result.hasPropType = true;
        result.propType_ = value;
        return this;
      }
      /// <summary>
      /// Each Clear method resets both the flag and the value to 0, after which IsInitialized fails
      /// again until that field is set.
      /// </summary>
      public Builder ClearPropType() {
        result.hasPropType = false;
        result.propType_ = 0;
        return this;
      }
      
      public bool HasCarID {
        get { return result.HasCarID; }
      }
      public int CarID {
        get { return result.CarID; }
        set { SetCarID(value); }
      }
      public Builder SetCarID(int value) {
        result.hasCarID = true;
        result.carID_ = value;
        return this;
      }
      public Builder ClearCarID() {
        result.hasCarID = false;
        result.carID_ = 0;
        return this;
      }
      
      public bool HasForward {
        get { return result.HasForward; }
      }
      public int Forward {
        get { return result.Forward; }
        set { SetForward(value); }
      }
      public Builder SetForward(int value) {
        result.hasForward = true;
        result.forward_ = value;
        return this;
      }
      public Builder ClearForward() {
        result.hasForward = false;
        result.forward_ = 0;
        return this;
      }
      
      public bool HasPropID {
        get { return result.HasPropID; }
      }
      public int PropID {
        get { return result.PropID; }
        set { SetPropID(value); }
      }
      public Builder SetPropID(int value) {
        result.hasPropID = true;
        result.propID_ = value;
        return this;
      }
      /// <summary>
      /// Clearing PropID alone is enough to make the message fail IsInitialized, since all four
      /// fields are required.
      /// </summary>
      public Builder ClearPropID() {
        result.hasPropID = false;
        result.propID_ = 0;
        return this;
      }
    }
  }
  
}
