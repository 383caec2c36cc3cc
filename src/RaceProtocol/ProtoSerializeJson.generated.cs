/*
 * Defines three protocol buffer lite messages for race results and item pickups, and gives each
 * one a nested Builder that is the only way to set its fields. A per-player result has three
 * required scalar fields. A game result holds a repeated list of those per-player results, each
 * encoded as a nested length-delimited message. A pickup has one required field. Parsed bytes and
 * builder setters both write into the Builder's private result instance, and WriteTo sends a built
 * message back out after reading SerializedSize. A builder hands out its message once, from
 * BuildPartial, and cannot be used again until Clear.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed partial class MsgPlayerResult : pb::GeneratedMessageLite<MsgPlayerResult, MsgPlayerResult.Builder> {
    public MsgPlayerResult() { }
    /// <summary>
    /// The shared default comes from an empty builder, so every has-flag is false and every value
    /// is zero. MergeFrom compares against it to skip merges that would change nothing.
    /// </summary>
    private static readonly MsgPlayerResult defaultInstance = new Builder().BuildPartial();
    
    /// <summary>
    /// Each field keeps its own has-flag, so a value set to zero stays distinct from an unset one
    /// in WriteTo, Equals, GetHashCode and IsInitialized.
    /// </summary>
    private bool hasPlayerId;
    /// <summary>
    /// Field 1 with varint wire type 0 gives the tag 1 &lt;&lt; 3 | 0 = 8, which the builder's
    /// parse loop matches.
    /// </summary>
    public const int PlayerIdFieldNumber = 1;
    private int playerId_;
    
    private bool hasTime;
    /// <summary>
    /// Field 2 is a fixed 32-bit float with wire type 5, so its tag is 2 &lt;&lt; 3 | 5 = 21. It
    /// always costs 5 bytes: one tag byte and four data bytes.
    /// </summary>
    public const int TimeFieldNumber = 2;
    private float time_;
    
    private bool hasRanking;
    /// <summary>
    /// Field 3 is also a varint, giving the tag 3 &lt;&lt; 3 | 0 = 24.
    /// </summary>
    public const int RankingFieldNumber = 3;
    private int ranking_;
    
    public static MsgPlayerResult DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPlayerResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgPlayerResult ThisMessage {
      get { return this; }
    }
    
    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    public int PlayerId {
      get { return playerId_; }
    }
    
    public bool HasTime {
      get { return hasTime; }
    }
    public float Time {
      get { return time_; }
    }
    
    public bool HasRanking {
      get { return hasRanking; }
    }
    public int Ranking {
      get { return ranking_; }
    }
    
    /// <summary>
    /// All three fields are required, so a message missing any one of them reports false. The
    /// ParseFrom overloads end in BuildParsed, which in this library rejects a message that is not
    /// initialized.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPlayerId) return false;
        if (!hasTime) return false;
        if (!hasRanking) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first fills the size cache before any bytes are written. Fields are
    /// then written in field-number order and unset ones are skipped, so a message with nothing set
    /// writes zero bytes.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
      if (HasTime) {
        output.WriteFloat(2, Time);
      }
      if (HasRanking) {
        output.WriteInt32(3, Ranking);
      }
    }
    
    /// <summary>
    /// -1 means the size has not been computed yet. A real size is never negative, so any other
    /// value is a cached result.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Worked example: PlayerId 5, Time 12.5 and Ranking 1 give 2 + 5 + 2 = 9 bytes, since each
    /// small varint field is one tag byte plus one value byte. A negative int32 is sign-extended to
    /// a 10-byte varint, so PlayerId -1 alone costs 11 bytes.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPlayerId) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
        }
        if (HasTime) {
          size += pb::CodedOutputStream.ComputeFloatSize(2, Time);
        }
        if (HasRanking) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Ranking);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

    /// <summary>
    /// Seeding with the type's hash keeps messages of different types with equal contents apart.
    /// Only set fields are XORed in, which matches Equals ignoring the values of unset fields.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPlayerId) hash ^= playerId_.GetHashCode();
      if (hasTime) hash ^= time_.GetHashCode();
      if (hasRanking) hash ^= ranking_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Two messages are equal only when every has-flag matches and each set value matches.
    /// float.Equals treats NaN as equal to NaN, and an unset field never equals one set to zero.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPlayerResult other = obj as MsgPlayerResult;
      if (other == null) return false;
      if (hasPlayerId != other.hasPlayerId || (hasPlayerId && !playerId_.Equals(other.playerId_))) return false;
      if (hasTime != other.hasTime || (hasTime && !time_.Equals(other.time_))) return false;
      if (hasRanking != other.hasRanking || (hasRanking && !ranking_.Equals(other.ranking_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("playerId", hasPlayerId, playerId_, writer);
      PrintField("time", hasTime, time_, writer);
      PrintField("ranking", hasRanking, ranking_, writer);
    }

    /// <summary>
    /// Every ParseFrom overload takes the same path: a fresh builder merges the input and
    /// BuildParsed returns the message, so the caller never sees the builder.
    /// </summary>
    public static MsgPlayerResult ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited variants first read a varint length prefix and then that many bytes, so
    /// several messages can be read in turn from one stream.
    /// </summary>
    public static MsgPlayerResult ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayerResult ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerResult ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// Copying goes through MergeFrom, so only fields set on the prototype carry over. ToBuilder
    /// uses this to give an editable copy and leaves the original unchanged.
    /// </summary>
    public static Builder CreateBuilder(MsgPlayerResult prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed partial class Builder : pb::GeneratedBuilderLite<MsgPlayerResult, Builder> {
      /// <summary>
      /// Setters write straight into this private instance. BuildPartial hands the instance out and
      /// drops the builder's reference to it.
      /// </summary>
      private MsgPlayerResult result = new MsgPlayerResult();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPlayerResult MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Clear installs a new instance instead of resetting fields, which also revives a builder
      /// whose result BuildPartial has already handed out.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPlayerResult();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgPlayerResult DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayerResult.DefaultInstance; }
      }
      
      /// <summary>
      /// The null check makes the builder single use: after the first call result is null, so a
      /// second call throws. Any property used afterwards would dereference null. No required-field
      /// check happens here, so an incomplete message is returned as it is.
      /// </summary>
      public override MsgPlayerResult BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayerResult returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// A message of this type takes the typed field-by-field merge; anything else goes to the
      /// base class.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayerResult) {
          return MergeFrom((MsgPlayerResult) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Only fields set on other overwrite this builder's values. For example, merging {Ranking 3}
      /// into {PlayerId 5, Ranking 1} gives {PlayerId 5, Ranking 3}.
      /// </summary>
      public override Builder MergeFrom(MsgPlayerResult other) {
        if (other == global::RaceProtocol.MsgPlayerResult.DefaultInstance) return this;
        if (other.HasPlayerId) {
          PlayerId = other.PlayerId;
        }
        if (other.HasTime) {
          Time = other.Time;
        }
        if (other.HasRanking) {
          Ranking = other.Ranking;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// ReadTag returns 0 at end of input, and an end-group tag hands control back to an enclosing
      /// group parser. Known tags go through the property setters, so a field that appears twice
      /// keeps its last value. Other tags go to ParseUnknownField. C# matches case labels by value,
      /// so putting default first does not change which case runs.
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
            // A field 1 sent with any wire type other than varint has a different tag and falls
            // into default.
            case 8: {
              PlayerId = input.ReadInt32();
              break;
            }
            case 21: {
              Time = input.ReadFloat();
              break;
            }
            case 24: {
              Ranking = input.ReadInt32();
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
      /// <summary>
      /// Setting marks the field as present even for 0, so SetPlayerId(0) is serialized and
      /// satisfies IsInitialized.
      /// </summary>
      public Builder SetPlayerId(int value) {
        result.hasPlayerId = true;
        result.playerId_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both the flag and the value. The field is then left out of the output and
      /// the message fails IsInitialized.
      /// </summary>
      public Builder ClearPlayerId() {
        result.hasPlayerId = false;
        result.playerId_ = 0;
        return this;
      }
      
      public bool HasTime {
        get { return result.HasTime; }
      }
      public float Time {
        get { return result.Time; }
        set { SetTime(value); }
      }
      public Builder SetTime(float value) {
        result.hasTime = true;
        result.time_ = value;
        return this;
      }
      /// <summary>
      /// As with the other clear methods, the message then fails IsInitialized until Time is set
      /// again.
      /// </summary>
      public Builder ClearTime() {
        result.hasTime = false;
        result.time_ = 0F;
        return this;
      }
      
      public bool HasRanking {
        get { return result.HasRanking; }
      }
      public int Ranking {
        get { return result.Ranking; }
        set { SetRanking(value); }
      }
      public Builder SetRanking(int value) {
        result.hasRanking = true;
        result.ranking_ = value;
        return this;
      }
      public Builder ClearRanking() {
        result.hasRanking = false;
        result.ranking_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Reading ICarProto.Descriptor forces that type's static initialization before this message is
    /// first used. The comparison result is discarded.
    /// </summary>
    static MsgPlayerResult() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed partial class MsgGameResult : pb::GeneratedMessageLite<MsgGameResult, MsgGameResult.Builder> {
    public MsgGameResult() { }
    /// <summary>
    /// The empty builder's BuildPartial freezes the empty list, so nothing can be appended to the
    /// shared default.
    /// </summary>
    private static readonly MsgGameResult defaultInstance = new Builder().BuildPartial();
    
    /// <summary>
    /// The list stays mutable while the builder fills it and is made read-only in BuildPartial.
    /// </summary>
    private pbc::PopsicleList<global::RaceProtocol.MsgPlayerResult> playerResultList_ = new pbc::PopsicleList<global::RaceProtocol.MsgPlayerResult>();
    public const int PlayerResultListFieldNumber = 1;
    public static MsgGameResult DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgGameResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgGameResult ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// On a built message this is the frozen list: callers can read elements, but the list rejects
    /// additions.
    /// </summary>
    public scg::IList<global::RaceProtocol.MsgPlayerResult> PlayerResultListList {
      get { return playerResultList_; }
    }
    public int PlayerResultListCount {
      get { return playerResultList_.Count; }
    }
    public global::RaceProtocol.MsgPlayerResult GetPlayerResultList(int index) {
      return playerResultList_[index];
    }
    
    /// <summary>
    /// This message has no required field of its own. It is complete only when every contained
    /// player result has all three fields, and an empty list counts as complete.
    /// </summary>
    public override bool IsInitialized {
      get {
        foreach (global::RaceProtocol.MsgPlayerResult i in PlayerResultListList) {
          if (!i.IsInitialized) return false;
        }
        return true;
      }
    }
    
    /// <summary>
    /// Each element is written as field 1 with a length prefix, in list order. Reading
    /// SerializedSize first also caches each element's own size, which the length prefix needs.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      foreach (global::RaceProtocol.MsgPlayerResult element in PlayerResultListList) {
        output.WriteMessage(1, element);
      }
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Each element costs one tag byte, a varint length and the element's own bytes. A 9-byte
    /// player result adds 1 + 1 + 9 = 11, so two such players give 22 bytes, and an empty list
    /// gives 0.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        foreach (global::RaceProtocol.MsgPlayerResult element in PlayerResultListList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

    /// <summary>
    /// XOR over the elements ignores their order while Equals compares by position. Equal lists
    /// therefore always hash alike, but reordered lists can share a hash without being equal.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      foreach(MsgPlayerResult i in playerResultList_)
        hash ^= i.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Lists must have the same length and pairwise equal elements in the same order.
    /// </summary>
    public override bool Equals(object obj) {
      MsgGameResult other = obj as MsgGameResult;
      if (other == null) return false;
      if(playerResultList_.Count != other.playerResultList_.Count) return false;
      for (int ix=0; ix < playerResultList_.Count; ix++) {
        if (!playerResultList_[ix].Equals(other.playerResultList_[ix])) return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("PlayerResultList", playerResultList_, writer);
    }

    public static MsgGameResult ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgGameResult ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgGameResult ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgGameResult ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgGameResult ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgGameResult ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgGameResult ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgGameResult ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgGameResult ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgGameResult ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgGameResult prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed partial class Builder : pb::GeneratedBuilderLite<MsgGameResult, Builder> {
      private MsgGameResult result = new MsgGameResult();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgGameResult MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgGameResult();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgGameResult DefaultInstanceForType {
        get { return global::RaceProtocol.MsgGameResult.DefaultInstance; }
      }
      
      /// <summary>
      /// The list is frozen before the message is handed out, so the returned message's list
      /// rejects later additions.
      /// </summary>
      public override MsgGameResult BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        result.playerResultList_.MakeReadOnly();
        MsgGameResult returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgGameResult) {
          return MergeFrom((MsgGameResult) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Repeated fields merge by appending. Merging a result with two players into a builder
      /// holding one leaves three, with the merged entries after the existing ones.
      /// </summary>
      public override Builder MergeFrom(MsgGameResult other) {
        if (other == global::RaceProtocol.MsgGameResult.DefaultInstance) return this;
        if (other.playerResultList_.Count != 0) {
          base.AddRange(other.playerResultList_, result.playerResultList_);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Tag 10 is field 1 with length-delimited wire type 2 (1 &lt;&lt; 3 | 2). Each occurrence
      /// carries one nested player result, read with a fresh sub-builder and appended. Elements
      /// keep their wire order, and repeated occurrences add to the list instead of replacing it.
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
            case 10: {
              global::RaceProtocol.MsgPlayerResult.Builder subBuilder = global::RaceProtocol.MsgPlayerResult.CreateBuilder();
              input.ReadMessage(subBuilder, extensionRegistry);
              // BuildPartial does not check required fields, so an element with missing fields is
              // still appended. The gap then shows up in this message's IsInitialized.
              AddPlayerResultList(subBuilder.BuildPartial());
              break;
            }
          }
        }
        
        
      }
      
      
      /// <summary>
      /// This returns the live list of the message under construction, so edits through it change
      /// the builder's result directly.
      /// </summary>
      public pbc::IPopsicleList<global::RaceProtocol.MsgPlayerResult> PlayerResultListList {
        get { return result.playerResultList_; }
      }
      public int PlayerResultListCount {
        get { return result.PlayerResultListCount; }
      }
      public global::RaceProtocol.MsgPlayerResult GetPlayerResultList(int index) {
        return result.GetPlayerResultList(index);
      }
      /// <summary>
      /// This replaces an element at an existing position and never appends. A null value is
      /// rejected up front, so the list never holds null.
      /// </summary>
      public Builder SetPlayerResultList(int index, global::RaceProtocol.MsgPlayerResult value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.playerResultList_[index] = value;
        return this;
      }
      /// <summary>
      /// Build consumes the given builder, so builderForValue cannot be used again after this call
      /// until it is cleared.
      /// </summary>
      public Builder SetPlayerResultList(int index, global::RaceProtocol.MsgPlayerResult.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.playerResultList_[index] = builderForValue.Build();
        return this;
      }
      public Builder AddPlayerResultList(global::RaceProtocol.MsgPlayerResult value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.playerResultList_.Add(value);
        return this;
      }
      public Builder AddPlayerResultList(global::RaceProtocol.MsgPlayerResult.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.playerResultList_.Add(builderForValue.Build());
        return this;
      }
      /// <summary>
      /// Elements are appended in enumeration order through the same base helper that MergeFrom
      /// uses.
      /// </summary>
      public Builder AddRangePlayerResultList(scg::IEnumerable<global::RaceProtocol.MsgPlayerResult> values) {
        base.AddRange(values, result.playerResultList_);
        return this;
      }
      /// <summary>
      /// The list is emptied in place, and the same list object is kept.
      /// </summary>
      public Builder ClearPlayerResultList() {
        result.playerResultList_.Clear();
        return this;
      }
    }
    static MsgGameResult() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed partial class MsgPickProp : pb::GeneratedMessageLite<MsgPickProp, MsgPickProp.Builder> {
    public MsgPickProp() { }
    /// <summary>
    /// Built from an empty builder like the other defaults, so PropType is unset.
    /// </summary>
    private static readonly MsgPickProp defaultInstance = new Builder().BuildPartial();
    
    private bool hasPropType;
    /// <summary>
    /// Field 1 as a varint gives tag 8 in the parse loop. A PropType of 3 is written as the two
    /// bytes 08 03.
    /// </summary>
    public const int PropTypeFieldNumber = 1;
    private int propType_;
    
    public static MsgPickProp DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPickProp DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgPickProp ThisMessage {
      get { return this; }
    }
    
    public bool HasPropType {
      get { return hasPropType; }
    }
    public int PropType {
      get { return propType_; }
    }
    
    /// <summary>
    /// The single field is required, so the message is incomplete until SetPropType has been
    /// called.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPropType) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasPropType) {
        output.WriteInt32(1, PropType);
      }
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Values from 0 to 127 take 2 bytes. A large positive value takes up to 6 (tag plus a 5-byte
    /// varint), and any negative value takes 11.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPropType) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, PropType);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPropType) hash ^= propType_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgPickProp other = obj as MsgPickProp;
      if (other == null) return false;
      if (hasPropType != other.hasPropType || (hasPropType && !propType_.Equals(other.propType_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("propType", hasPropType, propType_, writer);
    }

    public static MsgPickProp ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPickProp ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPickProp ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPickProp ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPickProp ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPickProp ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPickProp ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPickProp ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPickProp ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPickProp ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPickProp prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed partial class Builder : pb::GeneratedBuilderLite<MsgPickProp, Builder> {
      private MsgPickProp result = new MsgPickProp();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPickProp MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        result = new MsgPickProp();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgPickProp DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPickProp.DefaultInstance; }
      }
      
      /// <summary>
      /// As in the other builders, the first call hands out result and nulls it, and a second call
      /// throws.
      /// </summary>
      public override MsgPickProp BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPickProp returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPickProp) {
          return MergeFrom((MsgPickProp) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// A pickup from the default instance has nothing set and is skipped. Otherwise a set
      /// PropType replaces this builder's value.
      /// </summary>
      public override Builder MergeFrom(MsgPickProp other) {
        if (other == global::RaceProtocol.MsgPickProp.DefaultInstance) return this;
        if (other.HasPropType) {
          PropType = other.PropType;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Same loop as the other messages: 0 ends the input, an end-group tag returns to the caller,
      /// tag 8 sets PropType, and everything else is skipped as unknown.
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
              PropType = input.ReadInt32();
              break;
            }
          }
        }
        
        
      }
      
      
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
      /// Clearing drops the only required field, so the message fails IsInitialized until it is set
      /// again.
      /// </summary>
      public Builder ClearPropType() {
        result.hasPropType = false;
        result.propType_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Forces ICarProto's static initialization before first use, the same as for the other two
    /// messages.
    /// </summary>
    static MsgPickProp() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
