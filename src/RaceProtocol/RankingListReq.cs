/*
 * A protocol-buffers lite message that carries five unsigned integers (mode, track, rankType,
 * pageNo, pageMax), each paired with a presence flag, plus a nested Builder that fills them in.
 * Data comes in through the Builder's setters, or through MergeFrom, which reads tagged varints
 * from a CodedInputStream. BuildPartial then hands over the single instance the builder was
 * changing and detaches it. The message writes only the fields whose flag is set and caches its
 * encoded size. Equality and hashing follow the same flags, and IsInitialized requires all five
 * flags to be set.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class RankingListReq : Google.ProtocolBuffers.GeneratedMessageLite<RankingListReq, RankingListReq.Builder> {
    public RankingListReq() { }
    /// <summary>
    /// Built with BuildPartial, which performs no completeness check here, so the shared default
    /// has every flag false and every value zero.
    /// </summary>
    private static readonly RankingListReq defaultInstance = new Builder()
                                                                   .BuildPartial();
    /// <summary>
    /// Touching ICarProto.Descriptor forces that type's static initialization before this class is
    /// used; the comparison result itself is discarded.
    /// </summary>
    static RankingListReq() { object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null); }
    public static RankingListReq DefaultInstance {
      get { return defaultInstance; }
    }
    public override RankingListReq DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override RankingListReq ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Field number 1 with varint encoding gives wire tag (1 &lt;&lt; 3) | 0 = 8, which is the case
    /// label MergeFrom matches on.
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

    /// <summary>
    /// All five fields count as required. A message with only mode and track set returns false
    /// here, even though WriteTo would still encode those two fields.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasMode) return false;
        if (!hasTrack) return false;
        if (!hasRankType) return false;
        if (!hasPageNo) return false;
        if (!hasPageMax) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Fields are written in ascending field-number order, and each is skipped when its flag is
    /// clear. This must stay in step with the sizes summed in SerializedSize.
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
    }
    
    /// <summary>
    /// The value -1 marks "not yet computed". After the first read the size is reused, which relies
    /// on the message not changing once a builder has released it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        // Each present field costs one tag byte plus its varint length. For example, mode = 1
        // alone gives 1 + 1 = 2 bytes, and pageMax = 300 alone gives 1 + 2 = 3 bytes.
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
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      // Seeding with the type's hash and XOR-ing only the present values keeps the hash consistent
      // with Equals, which also ignores the values of absent fields.
      int hash = GetType().GetHashCode();
      if (hasMode) hash ^= mode_.GetHashCode();
      if (hasTrack) hash ^= track_.GetHashCode();
      if (hasRankType) hash ^= rankType_.GetHashCode();
      if (hasPageNo) hash ^= pageNo_.GetHashCode();
      if (hasPageMax) hash ^= pageMax_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      RankingListReq other = obj as RankingListReq;
      if (other == null) return false;
      // Two messages match only if each field has the same presence flag and, where present, the
      // same value. A field set to 0 therefore differs from a field left unset.
      if (hasMode != other.hasMode || (hasMode && !mode_.Equals(other.mode_))) return false;
      if (hasTrack != other.hasTrack || (hasTrack && !track_.Equals(other.track_))) return false;
      if (hasRankType != other.hasRankType || (hasRankType && !rankType_.Equals(other.rankType_))) return false;
      if (hasPageNo != other.hasPageNo || (hasPageNo && !pageNo_.Equals(other.pageNo_))) return false;
      if (hasPageMax != other.hasPageMax || (hasPageMax && !pageMax_.Equals(other.pageMax_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("mode", hasMode, mode_, writer);
      PrintField("track", hasTrack, track_, writer);
      PrintField("rankType", hasRankType, rankType_, writer);
      PrintField("pageNo", hasPageNo, pageNo_, writer);
      PrintField("pageMax", hasPageMax, pageMax_, writer);
    }

    #region MergeFromAndParseFrom
    /// <summary>
    /// Every ParseFrom overload starts from a fresh builder, merges the input into it, and
    /// finalizes it with BuildParsed, so no state is shared between calls.
    /// </summary>
    public static RankingListReq ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RankingListReq ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RankingListReq ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static RankingListReq ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static RankingListReq ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RankingListReq ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// The delimited form first reads a varint length prefix and then parses only that many bytes.
    /// This lets several messages follow one another on the same stream.
    /// </summary>
    public static RankingListReq ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static RankingListReq ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static RankingListReq ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static RankingListReq ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    #endregion

    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// ToBuilder copies the present fields into a new builder that owns its own instance, so later
    /// setter calls on that builder leave this message unchanged.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(RankingListReq prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : global::Google.ProtocolBuffers.GeneratedBuilderLite<RankingListReq, Builder> {
      /// <summary>
      /// The message under construction. Setters write straight into its private fields, and it
      /// becomes null once BuildPartial has handed it out.
      /// </summary>
      private RankingListReq result = new RankingListReq();
      
      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override RankingListReq MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Swapping in a fresh instance drops every field and also makes a builder usable again after
      /// a build.
      /// </summary>
      public override Builder Clear() {
        result = new RankingListReq();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override RankingListReq DefaultInstanceForType {
        get { return global::RaceProtocol.RankingListReq.DefaultInstance; }
      }
      
      /// <summary>
      /// Returning the live instance and then nulling the field means the built message can no
      /// longer be changed through this builder. A second build throws unless Clear has been called
      /// in between.
      /// </summary>
      public override RankingListReq BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        RankingListReq returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Only messages of this exact type take the field-by-field path; any other message type is
      /// handed to the base builder.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is RankingListReq) {
          return MergeFrom((RankingListReq) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(RankingListReq other) {
        // This compares references. The default instance has no flags set, so merging it would
        // change nothing, and the check just returns early.
        if (other == global::RaceProtocol.RankingListReq.DefaultInstance) return this;
        // Only fields present in the other message overwrite this builder. Fields absent there
        // keep whatever value the builder already holds.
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
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Reads tag after tag until tag 0, which marks the end of input, or an end-group tag,
        // which closes an enclosing group. In both cases the builder is returned with whatever has
        // been merged so far.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            // The default label sitting ahead of the cases does not affect matching. Any tag other
            // than 8, 16, 24, 32 or 40 is passed to ParseUnknownField so the stream stays aligned.
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // Tags 8, 16, 24, 32 and 40 are fields 1 to 5 with varint wire type. If a field
            // appears twice in the input, the later value wins.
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
          }
        }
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
      /// Clearing the flag drops mode from the output and makes IsInitialized return false until
      /// mode is set again.
      /// </summary>
      public Builder ClearMode() {
        result.hasMode = false;
        result.mode_ = 0U;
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
      /// <summary>
      /// Resets track to absent with value 0, so it is no longer written and IsInitialized fails.
      /// </summary>
      public Builder ClearTrack() {
        result.hasTrack = false;
        result.track_ = 0U;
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
      /// Leaves rankType absent, so a later MergeFrom of another message can fill it only if that
      /// message has it set.
      /// </summary>
      public Builder ClearRankType() {
        result.hasRankType = false;
        result.rankType_ = 0U;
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
      /// <summary>
      /// Clearing pageNo drops tag 32 from the output and makes IsInitialized fail.
      /// </summary>
      public Builder ClearPageNo() {
        result.hasPageNo = false;
        result.pageNo_ = 0U;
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
      /// <summary>
      /// Clearing pageMax removes tag 40 from the output; IsInitialized fails until it is set
      /// again.
      /// </summary>
      public Builder ClearPageMax() {
        result.hasPageMax = false;
        result.pageMax_ = 0U;
        return this;
      }
    }
  }
  
}
