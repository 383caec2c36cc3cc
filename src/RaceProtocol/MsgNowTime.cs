/*
 * Defines a protocol buffer message carrying one required string field, NowTime, on wire field 1,
 * together with its builder. Messages are produced through the nested Builder: its setters write
 * straight into the builder's private result instance, and BuildPartial hands that instance out
 * and drops the builder's reference to it. The static ParseFrom and ParseDelimitedFrom helpers
 * each create a fresh builder, merge input into it through the tag loop, and finish it with
 * BuildParsed. Serialization writes the field only when its presence flag is set, and the byte
 * size is cached after the first computation.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  
  public sealed class MsgNowTime : pb::GeneratedMessageLite<MsgNowTime, MsgNowTime.Builder> {

    public MsgNowTime() { }
    /// <summary>
    /// Built from an empty builder, so its NowTime is absent and IsInitialized reports false; merge
    /// code compares against this exact reference to skip work.
    /// </summary>
    private static readonly MsgNowTime defaultInstance;
    private int memoizedSerializedSize = -1;
    
    static MsgNowTime() {
      defaultInstance = new MsgNowTime.Builder().BuildPartial();
      // Reading ICarProto.Descriptor runs that type's static initialization before this message is
      // used; the comparison result itself is discarded.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    public const int NowTimeFieldNumber = 1;
    /// <summary>
    /// Presence is tracked apart from the value, so NowTime set to "" differs from NowTime never
    /// set, both for IsInitialized and for Equals.
    /// </summary>
    private bool hasNowTime;
    private string nowTime_ = "";
    
    
    public static MsgNowTime DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgNowTime DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgNowTime ThisMessage {
      get { return this; }
    }

    public bool HasNowTime {
      get { return hasNowTime; }
    }
    public string NowTime {
      get { return nowTime_; }
    }

    public override bool IsInitialized {
      get {
        // The field is required: a message whose NowTime was never set, or was cleared, counts as
        // incomplete.
        if (!hasNowTime) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasNowTime) {
        output.WriteString(1, NowTime);
      }
    }
    
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasNowTime) {
          // Counts the tag byte, the length prefix and the UTF-8 bytes of the string: "abc" gives
          // 1 + 1 + 3 = 5.
          size += pb::CodedOutputStream.ComputeStringSize(1, NowTime);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // nowTime_ is never null, because SetNowTime rejects null and ClearNowTime stores "", so
      // this call and Equals can dereference it directly.
      if (hasNowTime) hash ^= nowTime_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgNowTime other = obj as MsgNowTime;
      if (other == null) return false;
      // Two messages match only when both have or both lack the field and, if present, the strings
      // are equal by ordinal comparison.
      if (hasNowTime != other.hasNowTime || (hasNowTime && !nowTime_.Equals(other.nowTime_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("nowTime", hasNowTime, nowTime_, writer);
    }
    #region Static Methods
    public static MsgNowTime ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgNowTime ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgNowTime ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgNowTime ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgNowTime ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgNowTime ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgNowTime ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgNowTime ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgNowTime ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgNowTime ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    #endregion
    #region Builder
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgNowTime prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<MsgNowTime, Builder> {
      private MsgNowTime result = new MsgNowTime();
      
      public Builder() { }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgNowTime MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        // Replaces result with a new empty instance, which also makes the builder usable again
        // after BuildPartial has nulled result.
        result = new MsgNowTime();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgNowTime DefaultInstanceForType {
        get { return global::RaceProtocol.MsgNowTime.DefaultInstance; }
      }
      
      /// <summary>
      /// A builder is single-use: the first call returns result and nulls it, so a second call
      /// throws InvalidOperationException.
      /// </summary>
      public override MsgNowTime BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgNowTime returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgNowTime) {
          return MergeFrom((MsgNowTime) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgNowTime other) {
        if (other == global::RaceProtocol.MsgNowTime.DefaultInstance) return this;
        if (other.HasNowTime) {
          NowTime = other.NowTime;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        
        while (true) {
          // A tag combines field number and wire type as (field << 3) | type; ReadTag yields 0
          // when the input is exhausted, which ends the loop.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              
              return this;
            }
            default: {
              // Runs for any tag without a matching case, whatever its place in the switch; an
              // end-group tag ends this message, and any other tag goes to ParseUnknownField.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              continue;
            }
            // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2 = 10. A repeated
            // occurrence overwrites the earlier value, so "a" followed by "b" leaves "b".
            case 10: {
              NowTime = input.ReadString();
              continue;
            }
          }
        }
      }
      
      
      public bool HasNowTime {
        get { return result.HasNowTime; }
      }
      public string NowTime {
        get { return result.NowTime; }
        set { SetNowTime(value); }
      }
      public Builder SetNowTime(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasNowTime = true;
        result.nowTime_ = value;
        return this;
      }
      public Builder ClearNowTime() {
        result.hasNowTime = false;
        result.nowTime_ = "";
        return this;
      }
    }
    #endregion
    
  }
  
}
