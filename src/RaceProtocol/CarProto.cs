/*
 * Defines two protocol buffer lite messages: RankingListAck, with five required unsigned integers
 * (mode, track, rank type, page number, page maximum) and a repeated list of MsgScore entries, and
 * SavedScore, with four required unsigned integers (mode, track, time, score). Each message
 * exposes only getters, and all writes go through its nested Builder. The Builder fills a private
 * result instance and hands it out on BuildPartial, then holds null until Clear. Static ParseFrom
 * methods create a builder, merge wire bytes tag by tag and finish with BuildParsed, while WriteTo
 * emits only fields whose presence flag is set, in field-number order.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  /// <summary>
  /// Callers can only read this message; the nested Builder writes its private fields and flags
  /// directly, and after BuildPartial the builder no longer references the instance it returned.
  /// </summary>
  public sealed class RankingListAck : pb::GeneratedMessageLite<RankingListAck, RankingListAck.Builder> {
    public RankingListAck() { }
    /// <summary>
    /// Built with BuildPartial, so no required-field check runs: every presence flag is false and
    /// the list is empty and frozen. MergeFrom compares against this exact reference to skip
    /// merging an empty message.
    /// </summary>
    private static readonly RankingListAck defaultInstance = new Builder().BuildPartial ();
    public static RankingListAck DefaultInstance {
      get { return defaultInstance; }
    }

    public override RankingListAck DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override RankingListAck ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// Each field number fixes the wire tag used in MergeFrom: tag = number × 8 + wire type, so
    /// field 1 as a varint is 8 and field 5 is 40.
    /// </summary>
    public const int ModeFieldNumber = 1;
    /// <summary>
    /// The presence flag is kept apart from the value so that an explicit 0 can be told apart from
    /// "not set"; only the Builder changes it.
    /// </summary>
    private bool hasMode;
    private uint mode_;
    public bool HasMode {
      get { return hasMode; }
    }
    [global::System.CLSCompliant(false)]
    public uint Mode {
      get { return mode_; }
    }
    public const int TrackFieldNumber = 2;
    private bool hasTrack;
    private uint track_;
    public bool HasTrack {
      get { return hasTrack; }
    }
    [global::System.CLSCompliant(false)]
    public uint Track {
      get { return track_; }
    }
    public const int RankTypeFieldNumber = 3;
    private bool hasRankType;
    private uint rankType_;
    public bool HasRankType {
      get { return hasRankType; }
    }
    [global::System.CLSCompliant(false)]
    public uint RankType {
      get { return rankType_; }
    }
    public const int PageNoFieldNumber = 4;
    private bool hasPageNo;
    private uint pageNo_;
    public bool HasPageNo {
      get { return hasPageNo; }
    }
    [global::System.CLSCompliant(false)]
    public uint PageNo {
      get { return pageNo_; }
    }

    public const int PageMaxFieldNumber = 5;
    private bool hasPageMax;
    private uint pageMax_;
    public bool HasPageMax {
      get { return hasPageMax; }
    }
    [global::System.CLSCompliant(false)]
    public uint PageMax {
      get { return pageMax_; }
    }

    public const int RankListFieldNumber = 6;
    /// <summary>
    /// The list stays mutable while a Builder owns this instance, and BuildPartial makes it
    /// read-only before handing the message out.
    /// </summary>
    private pbc::PopsicleList<global::RaceProtocol.MsgScore> rankList_ = new pbc::PopsicleList<global::RaceProtocol.MsgScore>();

    /// <summary>
    /// Returns the list object itself rather than a copy; on a built message it is the frozen list,
    /// so it rejects changes.
    /// </summary>
    public scg::IList<global::RaceProtocol.MsgScore> RankListList {
      get { return rankList_; }
    }
    public int RankListCount {
      get { return rankList_.Count; }
    }
    /// <summary>
    /// An index outside 0 to RankListCount - 1 fails in the list indexer; no bounds check is made
    /// here.
    /// </summary>
    public global::RaceProtocol.MsgScore GetRankList(int index) {
      return rankList_[index];
    }

    /// <summary>
    /// All five scalar fields must be present, and a value of 0 counts as present. Each element
    /// must also pass its own check, while an empty list passes. For example, a message with all
    /// five fields set but one entry missing a required field returns false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasMode) return false;
        if (!hasTrack) return false;
        if (!hasRankType) return false;
        if (!hasPageNo) return false;
        if (!hasPageMax) return false;
        foreach (global::RaceProtocol.MsgScore element in RankListList) {
          if (!element.IsInitialized) return false;
        }
        return true;
      }
    }

    /// <summary>
    /// Fields go out in field-number order, and absent scalars are skipped entirely. Each list
    /// element is written as its own field 6 entry, in list order.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasMode) {
        output.WriteUInt32(1, Mode);
      }
      if (HasTrack) {
        output.WriteUInt32(2, Track);
      }
      if (HasRankType) {
        output.WriteUInt32(3, RankType);
      }
      if (HasPageNo) {
        output.WriteUInt32(4, PageNo);
      }
      if (HasPageMax) {
        output.WriteUInt32(5, PageMax);
      }
      foreach (global::RaceProtocol.MsgScore element in RankListList) {
        output.WriteMessage(6, element);
      }
    }

    /// <summary>
    /// -1 marks "not yet computed", since a real size is never negative. After the first read the
    /// value is reused, which relies on the fields not changing afterwards.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        // Each present field costs its tag plus its varint value. For example, Mode = 300 gives 1
        // tag byte + 2 value bytes = 3, and Track = 0 still gives 2. ComputeMessageSize adds the
        // tag, the length prefix and the element's own size.
        size = 0;
        if (HasMode) {
          size += pb::CodedOutputStream.ComputeUInt32Size(1, Mode);
        }
        if (HasTrack) {
          size += pb::CodedOutputStream.ComputeUInt32Size(2, Track);
        }
        if (HasRankType) {
          size += pb::CodedOutputStream.ComputeUInt32Size(3, RankType);
        }
        if (HasPageNo) {
          size += pb::CodedOutputStream.ComputeUInt32Size(4, PageNo);
        }
        if (HasPageMax) {
          size += pb::CodedOutputStream.ComputeUInt32Size(5, PageMax);
        }
        foreach (global::RaceProtocol.MsgScore element in RankListList) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

#region Service methods

    /// <summary>
    /// Starts from the type's hash and XORs in only present fields. Because XOR ignores order,
    /// reordering the list leaves the hash unchanged even though Equals compares in order; equal
    /// messages still hash alike.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasMode) hash ^= Mode.GetHashCode();
      if (hasTrack) hash ^= Track.GetHashCode();
      if (hasRankType) hash ^= RankType.GetHashCode();
      if (hasPageNo) hash ^= PageNo.GetHashCode();
      if (hasPageMax) hash ^= PageMax.GetHashCode();
      foreach(global::RaceProtocol.MsgScore i in rankList_)
        hash ^= i.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Requires the exact type and matching presence flags, so "unset" and "set to 0" differ. List
    /// lengths must match, and then elements are compared pairwise in order.
    /// </summary>
    public override bool Equals(object obj) {
      RankingListAck other = obj as RankingListAck;
      if (other == null) return false;
      if (hasMode != other.hasMode || (hasMode && !Mode.Equals(other.Mode))) return false;
      if (hasTrack != other.hasTrack || (hasTrack && !Track.Equals(other.Track))) return false;
      if (hasRankType != other.hasRankType || (hasRankType && !RankType.Equals(other.RankType))) return false;
      if (hasPageNo != other.hasPageNo || (hasPageNo && !PageNo.Equals(other.PageNo))) return false;
      if (hasPageMax != other.hasPageMax || (hasPageMax && !PageMax.Equals(other.PageMax))) return false;
      if(rankList_.Count != other.rankList_.Count) return false;
      for(int ix=0; ix < rankList_.Count; ix++)
        if(!rankList_[ix].Equals(other.rankList_[ix])) return false;
      return true;
    }

    /// <summary>
    /// Writes a text form through the base PrintField helpers, passing each presence flag with its
    /// value.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("mode", hasMode, mode_, writer);
      PrintField("track", hasTrack, track_, writer);
      PrintField("rankType", hasRankType, rankType_, writer);
      PrintField("pageNo", hasPageNo, pageNo_, writer);
      PrintField("pageMax", hasPageMax, pageMax_, writer);
      PrintField("RankList", rankList_, writer);
    }
    #endregion

    /// <summary>
    /// Every overload builds a fresh Builder, merges the input and finishes with BuildParsed, which
    /// checks IsInitialized. Input missing a required field therefore fails instead of yielding a
    /// partial message.
    /// </summary>
    public static RankingListAck ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RankingListAck ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RankingListAck ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RankingListAck ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RankingListAck ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RankingListAck ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads a varint length prefix first and then only that many bytes, so several messages can
    /// sit back to back in one stream.
    /// </summary>
    public static RankingListAck ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static RankingListAck ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static RankingListAck ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RankingListAck ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// The copy goes through MergeFrom into a new builder with its own result instance, so setting
    /// scalars on it leaves this message unchanged.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(RankingListAck prototype) {
      return new Builder().MergeFrom(prototype);
    }

    /// <summary>
    /// Owns exactly one mutable result at a time. Setters write its private fields, and
    /// BuildPartial passes the instance out and drops the reference. Every accessor reads result,
    /// so all of them fail after a build until Clear.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<RankingListAck, Builder> {
      private RankingListAck result = new RankingListAck();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override RankingListAck MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Replaces the instance rather than resetting it, so a message already returned keeps its
      /// values. This is also the way to reuse a builder after a build.
      /// </summary>
      public override Builder Clear() {
        result = new RankingListAck();
        return this;
      }

      /// <summary>
      /// Copies the current state by merging it into a new builder, so it needs a builder that has
      /// not been built yet.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override RankingListAck DefaultInstanceForType {
        get { return global::RaceProtocol.RankingListAck.DefaultInstance; }
      }

      /// <summary>
      /// Skips the required-field check. Freezing the list first and then nulling result means a
      /// second call throws and no later setter can alter the returned message.
      /// </summary>
      public override RankingListAck BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        result.rankList_.MakeReadOnly();
        RankingListAck returnMe = result;
        result = null;
        return returnMe;
      }

      /// <summary>
      /// A RankingListAck goes to the typed merge below; any other message type is handed to the
      /// base implementation.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is RankingListAck) {
          return MergeFrom((RankingListAck) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// Present scalars in other overwrite this builder's values, and list entries are appended.
      /// For example, Mode 1 merged with Mode 2 becomes 2, and lists of 2 and 3 entries give 5.
      /// </summary>
      public override Builder MergeFrom(RankingListAck other) {
        if (other == global::RaceProtocol.RankingListAck.DefaultInstance) return this;
        if (other.HasMode) {
          Mode = other.Mode;
        }
        if (other.HasTrack) {
          Track = other.Track;
        }
        if (other.HasRankType) {
          RankType = other.RankType;
        }
        if (other.HasPageNo) {
          PageNo = other.PageNo;
        }
        if (other.HasPageMax) {
          PageMax = other.PageMax;
        }
        if (other.rankList_.Count != 0) {
          base.AddRange(other.rankList_, result.rankList_);
        }
        return this;
      }

      /// <summary>
      /// Uses the empty registry, so no extensions are recognised.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      /// <summary>
      /// ReadTag returns 0 at end of input, which ends the loop. An end-group tag ends it early
      /// when this message is read nested as a group. A scalar that appears twice keeps its last
      /// value. Unrecognised tags go to ParseUnknownField, so extra fields do not stop parsing.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          switch (tag) {
            default: {
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              Mode = input.ReadUInt32();
              break;
            }
            case 16: {
              Track = input.ReadUInt32();
              break;
            }
            case 24: {
              RankType = input.ReadUInt32();
              break;
            }
            case 32: {
              PageNo = input.ReadUInt32();
              break;
            }
            case 40: {
              PageMax = input.ReadUInt32();
              break;
            }
            // 50 = 6 × 8 + 2, field 6 with length-delimited wire type. Each element is built with
            // BuildPartial, so its required fields are not checked here; the outer IsInitialized
            // checks them when BuildParsed runs.
            case 50: {
              global::RaceProtocol.MsgScore.Builder subBuilder = global::RaceProtocol.MsgScore.CreateBuilder();
              input.ReadMessage(subBuilder, extensionRegistry);
              AddRankList(subBuilder.BuildPartial());
              break;
            }
          }
        }
        return this;
      }


      public bool HasMode {
        get { return result.HasMode; }
      }
      [global::System.CLSCompliant(false)]
      public uint Mode {
        get { return result.Mode; }
        set { SetMode(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetMode(uint value) {
        result.hasMode = true;
        result.mode_ = value;
        return this;
      }
      /// <summary>
      /// With the flag off the field drops out of WriteTo, SerializedSize, Equals and the hash, and
      /// zeroing the value makes the getter read 0.
      /// </summary>
      public Builder ClearMode() {
        result.hasMode = false;
        result.mode_ = 0;
        return this;
      }

      public bool HasTrack {
        get { return result.HasTrack; }
      }
      [global::System.CLSCompliant(false)]
      public uint Track {
        get { return result.Track; }
        set { SetTrack(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetTrack(uint value) {
        result.hasTrack = true;
        result.track_ = value;
        return this;
      }
      public Builder ClearTrack() {
        result.hasTrack = false;
        result.track_ = 0;
        return this;
      }

      public bool HasRankType {
        get { return result.HasRankType; }
      }
      [global::System.CLSCompliant(false)]
      public uint RankType {
        get { return result.RankType; }
        set { SetRankType(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetRankType(uint value) {
        result.hasRankType = true;
        result.rankType_ = value;
        return this;
      }
      /// <summary>
      /// Unsetting a required field makes IsInitialized false again until it is set.
      /// </summary>
      public Builder ClearRankType() {
        result.hasRankType = false;
        result.rankType_ = 0;
        return this;
      }

      public bool HasPageNo {
        get { return result.HasPageNo; }
      }
      [global::System.CLSCompliant(false)]
      public uint PageNo {
        get { return result.PageNo; }
        set { SetPageNo(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetPageNo(uint value) {
        result.hasPageNo = true;
        result.pageNo_ = value;
        return this;
      }
      public Builder ClearPageNo() {
        result.hasPageNo = false;
        result.pageNo_ = 0;
        return this;
      }

      public bool HasPageMax {
        get { return result.HasPageMax; }
      }
      [global::System.CLSCompliant(false)]
      public uint PageMax {
        get { return result.PageMax; }
        set { SetPageMax(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetPageMax(uint value) {
        result.hasPageMax = true;
        result.pageMax_ = value;
        return this;
      }
      public Builder ClearPageMax() {
        result.hasPageMax = false;
        result.pageMax_ = 0;
        return this;
      }

      /// <summary>
      /// Returns the live list of the message being built, so changes land in it directly.
      /// </summary>
      public pbc::IPopsicleList<global::RaceProtocol.MsgScore> RankListList {
        get { return result.rankList_; }
      }
      public int RankListCount {
        get { return result.RankListCount; }
      }
      public global::RaceProtocol.MsgScore GetRankList(int index) {
        return result.GetRankList(index);
      }
      /// <summary>
      /// Replaces an existing entry and does not insert; the index must already exist. A null value
      /// is rejected before the list is touched.
      /// </summary>
      public Builder SetRankList(int index, global::RaceProtocol.MsgScore value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
        result.rankList_[index] = value;
        return this;
      }
      /// <summary>
      /// The element is built from the given builder at this call, and its result is stored.
      /// </summary>
      public Builder SetRankList(int index, global::RaceProtocol.MsgScore.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.rankList_[index] = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Appends at the end, so list order follows call order; null is rejected.
      /// </summary>
      public Builder AddRankList(global::RaceProtocol.MsgScore value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.rankList_.Add(value);
        return this;
      }
      public Builder AddRankList(global::RaceProtocol.MsgScore.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.rankList_.Add(builderForValue.Build());
        return this;
      }
      /// <summary>
      /// Appends in enumeration order through the same base helper that MergeFrom uses.
      /// </summary>
      public Builder AddRangeRankList(scg::IEnumerable<global::RaceProtocol.MsgScore> values) {
        base.AddRange(values, result.rankList_);
        return this;
      }
      /// <summary>
      /// Empties only the list; the scalar fields and their flags stay as they are.
      /// </summary>
      public Builder ClearRankList() {
        result.rankList_.Clear();
        return this;
      }
    }
    /// <summary>
    /// Reading ICarProto.Descriptor makes that type's static initialisation run before this type is
    /// first used; the comparison result is discarded.
    /// </summary>
    static RankingListAck() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }

  /// <summary>
  /// Message with four required unsigned integer fields and no repeated field. It follows the same
  /// read-only message and Builder pattern as RankingListAck.
  /// </summary>
  public sealed class SavedScore : pb::GeneratedMessageLite<SavedScore, SavedScore.Builder> {
    public SavedScore() { }
    /// <summary>
    /// An all-unset instance from BuildPartial, so IsInitialized is false for it. MergeFrom skips
    /// it by reference.
    /// </summary>
    private static readonly SavedScore defaultInstance = new Builder().BuildPartial ();
    public static SavedScore DefaultInstance {
      get { return defaultInstance; }
    }

    public override SavedScore DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override SavedScore ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// Tags follow number × 8 for varints: Mode is 8, Track 16, Time 24 and Score 32, matching the
    /// switch in MergeFrom.
    /// </summary>
    public const int ModeFieldNumber = 1;
    private bool hasMode;
    private uint mode_;
    public bool HasMode {
      get { return hasMode; }
    }
    [global::System.CLSCompliant(false)]
    public uint Mode {
      get { return mode_; }
    }
    public const int TrackFieldNumber = 2;
    private bool hasTrack;
    private uint track_;
    public bool HasTrack {
      get { return hasTrack; }
    }
    [global::System.CLSCompliant(false)]
    public uint Track {
      get { return track_; }
    }
    public const int TimeFieldNumber = 3;
    private bool hasTime;
    private uint time_;
    public bool HasTime {
      get { return hasTime; }
    }
    [global::System.CLSCompliant(false)]
    public uint Time {
      get { return time_; }
    }

    public const int ScoreFieldNumber = 4;
    private bool hasScore;
    private uint score_;
    public bool HasScore {
      get { return hasScore; }
    }
    [global::System.CLSCompliant(false)]
    public uint Score {
      get { return score_; }
    }

    /// <summary>
    /// All four fields must be present, and a stored 0 counts as present.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasMode) return false;
        if (!hasTrack) return false;
        if (!hasTime) return false;
        if (!hasScore) return false;
        return true;
      }
    }

    /// <summary>
    /// Emits present fields in field-number order; absent ones produce no bytes.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasMode) {
        output.WriteUInt32(1, Mode);
      }
      if (HasTrack) {
        output.WriteUInt32(2, Track);
      }
      if (HasTime) {
        output.WriteUInt32(3, Time);
      }
      if (HasScore) {
        output.WriteUInt32(4, Score);
      }
    }

    /// <summary>
    /// Cached with -1 as the "not computed" marker. For example, Time = 1000 takes 1 tag byte + 2
    /// varint bytes = 3, Score = 127 takes 2 and Score = 128 takes 3.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        if (HasMode) {
          size += pb::CodedOutputStream.ComputeUInt32Size(1, Mode);
        }
        if (HasTrack) {
          size += pb::CodedOutputStream.ComputeUInt32Size(2, Track);
        }
        if (HasTime) {
          size += pb::CodedOutputStream.ComputeUInt32Size(3, Time);
        }
        if (HasScore) {
          size += pb::CodedOutputStream.ComputeUInt32Size(4, Score);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

#region Service methods

    /// <summary>
    /// XORs the type hash with each present field's hash, so unset fields do not affect it.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasMode) hash ^= Mode.GetHashCode();
      if (hasTrack) hash ^= Track.GetHashCode();
      if (hasTime) hash ^= Time.GetHashCode();
      if (hasScore) hash ^= Score.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Presence flags must match before values are compared, so a set 0 never equals an unset
    /// field.
    /// </summary>
    public override bool Equals(object obj) {
      SavedScore other = obj as SavedScore;
      if (other == null) return false;
      if (hasMode != other.hasMode || (hasMode && !Mode.Equals(other.Mode))) return false;
      if (hasTrack != other.hasTrack || (hasTrack && !Track.Equals(other.Track))) return false;
      if (hasTime != other.hasTime || (hasTime && !Time.Equals(other.Time))) return false;
      if (hasScore != other.hasScore || (hasScore && !Score.Equals(other.Score))) return false;
      return true;
    }

    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("mode", hasMode, mode_, writer);
      PrintField("track", hasTrack, track_, writer);
      PrintField("time", hasTime, time_, writer);
      PrintField("score", hasScore, score_, writer);
    }
    #endregion

    /// <summary>
    /// Fresh builder, merge, then BuildParsed, so input lacking any of the four required fields
    /// fails to parse.
    /// </summary>
    public static SavedScore ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static SavedScore ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static SavedScore ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static SavedScore ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static SavedScore ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static SavedScore ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads one length-prefixed message, leaving the stream positioned after it.
    /// </summary>
    public static SavedScore ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static SavedScore ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static SavedScore ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static SavedScore ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(SavedScore prototype) {
      return new Builder().MergeFrom(prototype);
    }

    /// <summary>
    /// Holds one result instance, and BuildPartial nulls it. Accessors and setters fail after a
    /// build until Clear is called.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<SavedScore, Builder> {
      private SavedScore result = new SavedScore();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override SavedScore MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Starts a new instance, so messages already built are not touched.
      /// </summary>
      public override Builder Clear() {
        result = new SavedScore();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override SavedScore DefaultInstanceForType {
        get { return global::RaceProtocol.SavedScore.DefaultInstance; }
      }

      /// <summary>
      /// There is no list to freeze here; nulling result is what stops later setters from changing
      /// the returned message.
      /// </summary>
      public override SavedScore BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        SavedScore returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is SavedScore) {
          return MergeFrom((SavedScore) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// Overwrites only the fields that other has set, so Mode 5 merged with a message lacking
      /// Mode stays 5.
      /// </summary>
      public override Builder MergeFrom(SavedScore other) {
        if (other == global::RaceProtocol.SavedScore.DefaultInstance) return this;
        if (other.HasMode) {
          Mode = other.Mode;
        }
        if (other.HasTrack) {
          Track = other.Track;
        }
        if (other.HasTime) {
          Time = other.Time;
        }
        if (other.HasScore) {
          Score = other.Score;
        }
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      /// <summary>
      /// Stops at end of input (tag 0) or at an end-group tag. Repeated scalars keep their last
      /// value, and unknown tags go to ParseUnknownField.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          switch (tag) {
            default: {
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              Mode = input.ReadUInt32();
              break;
            }
            case 16: {
              Track = input.ReadUInt32();
              break;
            }
            // 24 = 3 × 8 + 0, field 3 as a varint.
            case 24: {
              Time = input.ReadUInt32();
              break;
            }
            case 32: {
              Score = input.ReadUInt32();
              break;
            }
          }
        }
        return this;
      }


      public bool HasMode {
        get { return result.HasMode; }
      }
      [global::System.CLSCompliant(false)]
      public uint Mode {
        get { return result.Mode; }
        set { SetMode(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetMode(uint value) {
        result.hasMode = true;
        result.mode_ = value;
        return this;
      }
      public Builder ClearMode() {
        result.hasMode = false;
        result.mode_ = 0;
        return this;
      }

      public bool HasTrack {
        get { return result.HasTrack; }
      }
      [global::System.CLSCompliant(false)]
      public uint Track {
        get { return result.Track; }
        set { SetTrack(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetTrack(uint value) {
        result.hasTrack = true;
        result.track_ = value;
        return this;
      }
      public Builder ClearTrack() {
        result.hasTrack = false;
        result.track_ = 0;
        return this;
      }

      public bool HasTime {
        get { return result.HasTime; }
      }
      [global::System.CLSCompliant(false)]
      public uint Time {
        get { return result.Time; }
        set { SetTime(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetTime(uint value) {
        result.hasTime = true;
        result.time_ = value;
        return this;
      }
      /// <summary>
      /// Makes the message uninitialised again until Time is set.
      /// </summary>
      public Builder ClearTime() {
        result.hasTime = false;
        result.time_ = 0;
        return this;
      }

      public bool HasScore {
        get { return result.HasScore; }
      }
      [global::System.CLSCompliant(false)]
      public uint Score {
        get { return result.Score; }
        set { SetScore(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetScore(uint value) {
        result.hasScore = true;
        result.score_ = value;
        return this;
      }
      public Builder ClearScore() {
        result.hasScore = false;
        result.score_ = 0;
        return this;
      }
    }
    /// <summary>
    /// Accesses ICarProto.Descriptor only to trigger that type's static initialisation before this
    /// type is used.
    /// </summary>
    static SavedScore() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  #endregion
  
}

#endregion Designer generated code
