#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  /// <summary>
  /// Every field pairs a has-flag with a value. An explicitly set empty string or false is
  /// therefore told apart from an unset field, and only set fields are written, hashed, compared or
  /// printed.
  /// </summary>
  public sealed class SaveScoreReq : pb::GeneratedMessageLite<SaveScoreReq, SaveScoreReq.Builder> {
    public SaveScoreReq() {}
    
    /// <summary>
    /// Empty message, assigned once in the static constructor. Other code uses it as the no-op
    /// marker in MergeFrom and as the return of DefaultInstanceForType.
    /// </summary>
    private static readonly SaveScoreReq defaultInstance;
    
    public static SaveScoreReq DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SaveScoreReq DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override SaveScoreReq ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Builds the default instance from a fresh Builder, so every has-flag is false and each value
    /// keeps its field initializer.
    /// </summary>
    static SaveScoreReq() {
      defaultInstance = new SaveScoreReq.Builder().BuildPartial();
      // The comparison's result is discarded. Reading the Descriptor property is what matters,
      // because it runs ICarProto's static initialization when this type is first used.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    public const int DeviceIdFieldNumber = 1;
    /// <summary>
    /// Set only by the Builder. The initial "" is what DeviceId returns while the flag is false.
    /// </summary>
    private bool hasDeviceId;
    private string deviceId_ = "";
    public bool HasDeviceId {
      get { return hasDeviceId; }
    }
    public string DeviceId {
      get { return deviceId_; }
    }
    
    public const int NickNameFieldNumber = 2;
    private bool hasNickName;
    private string nickName_ = "";
    public bool HasNickName {
      get { return hasNickName; }
    }
    public string NickName {
      get { return nickName_; }
    }
    
    public const int SavedScoreFieldNumber = 3;
    private bool hasSavedScore;
    /// <summary>
    /// Unset nested field points at the shared SavedScore default rather than null, so
    /// SavedScore.IsInitialized and the merge check can read it without a null test.
    /// </summary>
    private global::RaceProtocol.SavedScore savedScore_ = global::RaceProtocol.SavedScore.DefaultInstance;
    public bool HasSavedScore {
      get { return hasSavedScore; }
    }
    public global::RaceProtocol.SavedScore SavedScore {
      get { return savedScore_; }
    }
    
    /// <summary>
    /// All three fields are required, and the nested SavedScore must itself report initialized. A
    /// request missing any of them fails this check even though WriteTo would still emit the fields
    /// it has.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasDeviceId) return false;
        if (!hasNickName) return false;
        if (!hasSavedScore) return false;
        if (!SavedScore.IsInitialized) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first fills the size cache before any bytes go out. Fields are
    /// written in ascending field number, each only if its has-flag is set.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasDeviceId) {
        output.WriteString(1, DeviceId);
      }
      if (HasNickName) {
        output.WriteString(2, NickName);
      }
      if (HasSavedScore) {
        output.WriteMessage(3, SavedScore);
      }
    }

    /// <summary>
    /// -1 means not yet computed. The getter fills the cache on first read and returns the stored
    /// value on every later read.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        // Each string costs a tag byte, a varint length and the UTF-8 bytes. For DeviceId "abc",
        // that is 1 + 1 + 3 = 5.
        size = 0;
        if (HasDeviceId) {
          size += pb::CodedOutputStream.ComputeStringSize(1, DeviceId);
        }
        if (HasNickName) {
          size += pb::CodedOutputStream.ComputeStringSize(2, NickName);
        }
        if (HasSavedScore) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, SavedScore);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Starts from the type's hash so the two message types hash apart, then XORs in only the set
    /// fields.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasDeviceId) hash ^= deviceId_.GetHashCode();
      if (hasNickName) hash ^= nickName_.GetHashCode();
      if (hasSavedScore) hash ^= savedScore_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Two messages are equal only if the same fields are set and each set field is equal. Values
    /// behind a false has-flag are ignored.
    /// </summary>
    public override bool Equals(object obj) {
      SaveScoreReq other = obj as SaveScoreReq;
      if (other == null) return false;
      if (hasDeviceId != other.hasDeviceId || (hasDeviceId && !deviceId_.Equals(other.deviceId_))) return false;
      if (hasNickName != other.hasNickName || (hasNickName && !nickName_.Equals(other.nickName_))) return false;
      if (hasSavedScore != other.hasSavedScore || (hasSavedScore && !savedScore_.Equals(other.savedScore_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("deviceId", hasDeviceId, deviceId_, writer);
      PrintField("nickName", hasNickName, nickName_, writer);
      PrintField("savedScore", hasSavedScore, savedScore_, writer);
    }
    
    /// <summary>
    /// Every ParseFrom overload follows the same path. A fresh Builder merges the input, then the
    /// base builder's BuildParsed finishes it. MergeFrom itself never checks IsInitialized.
    /// </summary>
    public static SaveScoreReq ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// Reads a varint length prefix and then only that many bytes, so several messages can be read
    /// one after another from a single stream.
    /// </summary>
    public static SaveScoreReq ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static SaveScoreReq ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static SaveScoreReq ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// Seeds a new Builder by merging the prototype. Only the prototype's set fields are copied.
    /// </summary>
    public static Builder CreateBuilder(SaveScoreReq prototype) {
      return new Builder().MergeFrom(prototype);
    }
    public sealed class Builder : pb::GeneratedBuilderLite<SaveScoreReq, Builder> {
      /// <summary>
      /// The message under construction. It becomes null once BuildPartial hands it out.
      /// </summary>
      private SaveScoreReq result = new SaveScoreReq();
      public Builder() {}
      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override SaveScoreReq MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Replaces the result with an empty message, which also makes a builder usable again after
      /// BuildPartial.
      /// </summary>
      public override Builder Clear() {
        result = new SaveScoreReq();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override SaveScoreReq DefaultInstanceForType {
        get { return global::RaceProtocol.SaveScoreReq.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands over the result itself and drops the builder's reference. A second call without
      /// Clear throws, so a built message cannot be mutated through its builder afterwards.
      /// </summary>
      public override SaveScoreReq BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        SaveScoreReq returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Messages of another type go to the base class merge. Only a SaveScoreReq takes the
      /// field-by-field path below.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is SaveScoreReq) {
          return MergeFrom((SaveScoreReq) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Scalar fields set in other overwrite ours. SavedScore is merged field-wise through
      /// MergeSavedScore rather than replaced.
      /// </summary>
      public override Builder MergeFrom(SaveScoreReq other) {
        // Reference check against the empty default: merging it would change nothing, so it
        // returns at once.
        if (other == global::RaceProtocol.SaveScoreReq.DefaultInstance) return this;
        if (other.HasDeviceId) {
          DeviceId = other.DeviceId;
        }
        if (other.HasNickName) {
          NickName = other.NickName;
        }
        if (other.HasSavedScore) {
          MergeSavedScore(other.SavedScore);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, global::Google.ProtocolBuffers.ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the input ends. A repeated field overwrites the earlier value for strings
      /// and merges for the nested message.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            // ReadTag returns 0 at end of input, which ends the merge.
            case 0: {
              return this;
            }
            default: {
              // An end-group tag means this message was nested in a group, so control returns to
              // the caller that opened it. Any other unknown tag is passed to ParseUnknownField.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2 = 10. Likewise,
            // 18 is field 2 and 26 is field 3.
            case 10: {
              DeviceId = input.ReadString();
              break;
            }
            case 18: {
              NickName = input.ReadString();
              break;
            }
            // Seeds a sub-builder from any SavedScore already present, so the bytes read merge
            // into it. BuildPartial then finishes it without checking required fields.
            case 26: {
              global::RaceProtocol.SavedScore.Builder subBuilder = global::RaceProtocol.SavedScore.CreateBuilder();
              if (HasSavedScore) {
                subBuilder.MergeFrom(SavedScore);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              SavedScore = subBuilder.BuildPartial();
              break;
            }
          }
        }
      }
      
      
      public bool HasDeviceId {
        get { return result.HasDeviceId; }
      }
      public string DeviceId {
        get { return result.DeviceId; }
        set { SetDeviceId(value); }
      }
      /// <summary>
      /// Null is rejected. An empty string is accepted and marks the field set, so it is still
      /// written as a tag plus zero length, 2 bytes.
      /// </summary>
      public Builder SetDeviceId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasDeviceId = true;
        result.deviceId_ = value;
        return this;
      }
      /// <summary>
      /// Unsets the field and restores the "" default, so WriteTo skips it and IsInitialized fails
      /// again.
      /// </summary>
      public Builder ClearDeviceId() {
        result.hasDeviceId = false;
        result.deviceId_ = "";
        return this;
      }
      
      public bool HasNickName {
        get { return result.HasNickName; }
      }
      public string NickName {
        get { return result.NickName; }
        set { SetNickName(value); }
      }
      public Builder SetNickName(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasNickName = true;
        result.nickName_ = value;
        return this;
      }
      public Builder ClearNickName() {
        result.hasNickName = false;
        result.nickName_ = "";
        return this;
      }
      
      public bool HasSavedScore {
        get { return result.HasSavedScore; }
      }
      public global::RaceProtocol.SavedScore SavedScore {
        get { return result.SavedScore; }
        set { SetSavedScore(value); }
      }
      public Builder SetSavedScore(global::RaceProtocol.SavedScore value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasSavedScore = true;
        result.savedScore_ = value;
        return this;
      }
      /// <summary>
      /// Finishes the given builder with Build and stores the resulting message. Later changes to
      /// that builder do not reach this field.
      /// </summary>
      public Builder SetSavedScore(global::RaceProtocol.SavedScore.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasSavedScore = true;
        result.savedScore_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// If a non-default SavedScore is already set, a copy of it is merged with value field by
      /// field. Otherwise value is stored as is. The flag is set in both cases.
      /// </summary>
      public Builder MergeSavedScore(global::RaceProtocol.SavedScore value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasSavedScore &&
            result.savedScore_ != global::RaceProtocol.SavedScore.DefaultInstance) {
            result.savedScore_ = global::RaceProtocol.SavedScore.CreateBuilder(result.savedScore_).MergeFrom(value).BuildPartial();
        } else {
          result.savedScore_ = value;
        }
        result.hasSavedScore = true;
        return this;
      }
      public Builder ClearSavedScore() {
        result.hasSavedScore = false;
        result.savedScore_ = global::RaceProtocol.SavedScore.DefaultInstance;
        return this;
      }
    }
  }
  
  /// <summary>
  /// The acknowledgement follows the same builder, parse and write pattern, with a boolean flag as
  /// field 1 and SavedScore as field 2.
  /// </summary>
  public sealed class SaveScoreAck : pb::GeneratedMessageLite<SaveScoreAck, SaveScoreAck.Builder> {
    public SaveScoreAck() {}
    
    private static readonly SaveScoreAck defaultInstance;
    
    public static SaveScoreAck DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SaveScoreAck DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override SaveScoreAck ThisMessage {
      get { return this; }
    }
    
    public const int SucceedFieldNumber = 1;
    /// <summary>
    /// Needed because Succeed defaults to false. An acknowledgement reporting false must still call
    /// SetSucceed(false) or IsInitialized fails.
    /// </summary>
    private bool hasSucceed;
    private bool succeed_;
    public bool HasSucceed {
      get { return hasSucceed; }
    }
    public bool Succeed {
      get { return succeed_; }
    }
    
    public const int SavedScoreFieldNumber = 2;
    private bool hasSavedScore;
    private global::RaceProtocol.SavedScore savedScore_ = global::RaceProtocol.SavedScore.DefaultInstance;
    public bool HasSavedScore {
      get { return hasSavedScore; }
    }
    public global::RaceProtocol.SavedScore SavedScore {
      get { return savedScore_; }
    }
    
    /// <summary>
    /// Both fields are required, and the nested SavedScore must be initialized too.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasSucceed) return false;
        if (!hasSavedScore) return false;
        if (!SavedScore.IsInitialized) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasSucceed) {
        output.WriteBool(1, Succeed);
      }
      if (HasSavedScore) {
        output.WriteMessage(2, SavedScore);
      }
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // A bool costs one tag byte plus one varint byte: ComputeBoolSize gives 2 whether Succeed
        // is true or false.
        if (HasSucceed) {
          size += pb::CodedOutputStream.ComputeBoolSize(1, Succeed);
        }
        if (HasSavedScore) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, SavedScore);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasSucceed) hash ^= succeed_.GetHashCode();
      if (hasSavedScore) hash ^= savedScore_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      SaveScoreAck other = obj as SaveScoreAck;
      if (other == null) return false;
      if (hasSucceed != other.hasSucceed || (hasSucceed && !succeed_.Equals(other.succeed_))) return false;
      if (hasSavedScore != other.hasSavedScore || (hasSavedScore && !savedScore_.Equals(other.savedScore_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("succeed", hasSucceed, succeed_, writer);
      PrintField("savedScore", hasSavedScore, savedScore_, writer);
    }
    
    public static SaveScoreAck ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static SaveScoreAck ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static SaveScoreAck ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static SaveScoreAck ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(SaveScoreAck prototype) {
      return new Builder().MergeFrom(prototype);
    }
    public sealed class Builder : pb::GeneratedBuilderLite<SaveScoreAck, Builder> {
      private SaveScoreAck result = new SaveScoreAck();
      public Builder() {}
      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override SaveScoreAck MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new SaveScoreAck();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override SaveScoreAck DefaultInstanceForType {
        get { return global::RaceProtocol.SaveScoreAck.DefaultInstance; }
      }
      
      public override SaveScoreAck BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        SaveScoreAck returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is SaveScoreAck) {
          return MergeFrom((SaveScoreAck) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Same rules as the request: the default is skipped by reference, the flag is copied when
      /// set, and SavedScore is merged.
      /// </summary>
      public override Builder MergeFrom(SaveScoreAck other) {
        if (other == global::RaceProtocol.SaveScoreAck.DefaultInstance) return this;
        if (other.HasSucceed) {
          Succeed = other.Succeed;
        }
        if (other.HasSavedScore) {
          MergeSavedScore(other.SavedScore);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, global::Google.ProtocolBuffers.ExtensionRegistry.Empty);
      }
      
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
            // Tag 8 is field 1 with wire type 0, varint: (1 << 3) | 0 = 8.
            case 8: {
              Succeed = input.ReadBool();
              break;
            }
            // Field 2 here, length-delimited: (2 << 3) | 2 = 18. As in the request, it merges into
            // any SavedScore already read.
            case 18: {
              global::RaceProtocol.SavedScore.Builder subBuilder = global::RaceProtocol.SavedScore.CreateBuilder();
              if (HasSavedScore) {
                subBuilder.MergeFrom(SavedScore);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              SavedScore = subBuilder.BuildPartial();
              break;
            }
          }
        }
      }
      
      
      public bool HasSucceed {
        get { return result.HasSucceed; }
      }
      public bool Succeed {
        get { return result.Succeed; }
        set { SetSucceed(value); }
      }
      /// <summary>
      /// No null check is needed for a bool. Passing false still marks the field set.
      /// </summary>
      public Builder SetSucceed(bool value) {
        result.hasSucceed = true;
        result.succeed_ = value;
        return this;
      }
      public Builder ClearSucceed() {
        result.hasSucceed = false;
        result.succeed_ = false;
        return this;
      }
      
      public bool HasSavedScore {
        get { return result.HasSavedScore; }
      }
      public global::RaceProtocol.SavedScore SavedScore {
        get { return result.SavedScore; }
        set { SetSavedScore(value); }
      }
      public Builder SetSavedScore(global::RaceProtocol.SavedScore value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasSavedScore = true;
        result.savedScore_ = value;
        return this;
      }
      public Builder SetSavedScore(global::RaceProtocol.SavedScore.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasSavedScore = true;
        result.savedScore_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Field-wise merge when a non-default SavedScore exists, plain assignment otherwise.
      /// </summary>
      public Builder MergeSavedScore(global::RaceProtocol.SavedScore value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasSavedScore &&
            result.savedScore_ != global::RaceProtocol.SavedScore.DefaultInstance) {
            result.savedScore_ = global::RaceProtocol.SavedScore.CreateBuilder(result.savedScore_).MergeFrom(value).BuildPartial();
        } else {
          result.savedScore_ = value;
        }
        result.hasSavedScore = true;
        return this;
      }
      public Builder ClearSavedScore() {
        result.hasSavedScore = false;
        result.savedScore_ = global::RaceProtocol.SavedScore.DefaultInstance;
        return this;
      }
    }
    /// <summary>
    /// Builds the empty default and touches ICarProto.Descriptor, as the request's static
    /// constructor does.
    /// </summary>
    static SaveScoreAck() {
      defaultInstance = new SaveScoreAck.Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
