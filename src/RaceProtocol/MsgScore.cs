/*
 * Defines a protocol-buffer lite message for one leaderboard row, holding a signed rank, an
 * unsigned user id, a nickname and an unsigned score, each paired with a flag recording whether it
 * was set. Instances are read-only from outside. Values get in only through the nested Builder,
 * whose setters write into the private fields of the instance it holds until BuildPartial hands
 * that instance over. Parsing runs from ParseFrom into a fresh Builder, whose tag loop fills
 * fields one at a time before BuildParsed returns the row. WriteTo and SerializedSize walk the
 * same flags in field-number order, and the size is cached after the first call.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  /// <summary>
  /// One leaderboard row. All four fields are required by IsInitialized, so parsing a row without a
  /// nickname or score throws.
  /// </summary>
  public sealed class MsgScore : Google.ProtocolBuffers.GeneratedMessageLite<MsgScore, MsgScore.Builder> {
    public MsgScore() { }
    /// <summary>
    /// BuildPartial skips the required-field check, so the shared default has all four flags false,
    /// zeros for rank, id and score, and an empty nickname.
    /// </summary>
    private static readonly MsgScore defaultInstance = new Builder()
                                                                   .BuildPartial();
    /// <summary>
    /// Reading ICarProto.Descriptor makes that type run its static setup before MsgScore is first
    /// used. The comparison's result is discarded.
    /// </summary>
    static MsgScore() { object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null); }
    public static MsgScore DefaultInstance {
      get { return defaultInstance; }
    }
    public override MsgScore DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgScore ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// WriteTo, SerializedSize and the parse switch use the literal 1 and tag 8 rather than this
    /// constant, so a change to the field number must be made in all of them.
    /// </summary>
    public const int RankNoFieldNumber = 1;
    /// <summary>
    /// Set only through the Builder. This flag is what tells an explicit rank of 0 apart from a
    /// rank that was never given.
    /// </summary>
    private bool hasRankNo;
    /// <summary>
    /// RankNo is signed, unlike the other numbers. A negative rank is written as a 10-byte varint,
    /// so rank -1 costs 11 bytes with its tag.
    /// </summary>
    private int rankNo_;
    public bool HasRankNo {
      get { return hasRankNo; }
    }
    public int RankNo {
      get { return rankNo_; }
    }
    
    public const int UserIdFieldNumber = 2;
    private bool hasUserId;
    private uint userId_;
    public bool HasUserId {
      get { return hasUserId; }
    }
    [global::System.CLSCompliant(false)]
    public uint UserId {
      get { return userId_; }
    }
    
    public const int NickNameFieldNumber = 3;
    private bool hasNickName;
    /// <summary>
    /// Starting at "" means NickName never returns null, even when unset.
    /// </summary>
    private string nickName_ = "";
    public bool HasNickName {
      get { return hasNickName; }
    }
    public string NickName {
      get { return nickName_; }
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
    /// Only flags are checked, not values, so rank 0, score 0 and an empty nickname still pass as
    /// long as each was set explicitly.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasRankNo) return false;
        if (!hasUserId) return false;
        if (!hasNickName) return false;
        if (!hasScore) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first fills its cache. Fields whose flag is false are skipped, so an
    /// unset score is absent from the wire rather than written as 0.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasRankNo) {
        output.WriteInt32(1, RankNo);
      }
      if (HasUserId) {
        output.WriteUInt32(2, UserId);
      }
      if (HasNickName) {
        output.WriteString(3, NickName);
      }
      if (HasScore) {
        output.WriteUInt32(4, Score);
      }
    }
    
    /// <summary>
    /// -1 means not yet computed, since a real size is never negative. Once stored, the value is
    /// never reset.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRankNo) {
          // Non-negative ranks take 1 to 5 varint bytes. Rank 1 takes 2 bytes with its tag.
          size += pb::CodedOutputStream.ComputeInt32Size(1, RankNo);
        }
        // User id 300 needs 9 bits, so it takes two varint bytes, or 3 bytes with its tag. The
        // largest uint takes 1 + 5.
        if (HasUserId) {
          size += pb::CodedOutputStream.ComputeUInt32Size(2, UserId);
        }
        if (HasNickName) {
          // Tag byte, then a varint length, then the UTF-8 bytes. "Ace" takes 1 + 1 + 3 = 5 bytes,
          // and a name of 200 ASCII characters takes 1 + 2 + 200.
          size += pb::CodedOutputStream.ComputeStringSize(3, NickName);
        }
        if (HasScore) {
          size += pb::CodedOutputStream.ComputeUInt32Size(4, Score);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in each set field. Because XOR ignores order, user id 5
    /// with score 7 hashes the same as user id 7 with score 5, and Equals still tells them apart.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasRankNo) hash ^= rankNo_.GetHashCode();
      if (hasUserId) hash ^= userId_.GetHashCode();
      if (hasNickName) hash ^= nickName_.GetHashCode();
      if (hasScore) hash ^= score_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// A field matches when both sides lack it, whatever value is stored, or when both have it with
    /// equal values. A null or a non-MsgScore object gives false.
    /// </summary>
    public override bool Equals(object obj) {
      MsgScore other = obj as MsgScore;
      if (other == null) return false;
      if (hasRankNo != other.hasRankNo || (hasRankNo && !rankNo_.Equals(other.rankNo_))) return false;
      if (hasUserId != other.hasUserId || (hasUserId && !userId_.Equals(other.userId_))) return false;
      // String comparison here is ordinal and case-sensitive, so "ace" and "Ace" are different
      // rows.
      if (hasNickName != other.hasNickName || (hasNickName && !nickName_.Equals(other.nickName_))) return false;
      if (hasScore != other.hasScore || (hasScore && !score_.Equals(other.score_))) return false;
      return true;
    }
    
    /// <summary>
    /// Field names are passed as literals, so renaming a property leaves the printed text
    /// unchanged.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("rankNo", hasRankNo, rankNo_, writer);
      PrintField("userId", hasUserId, userId_, writer);
      PrintField("nickName", hasNickName, nickName_, writer);
      PrintField("score", hasScore, score_, writer);
    }

    #region MergeFromAndParseFrom
    /// <summary>
    /// Each overload merges the input into a fresh Builder and ends in BuildParsed. The registry
    /// overloads pass their registry down to ParseUnknownField for tags the switch does not know.
    /// </summary>
    public static MsgScore ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgScore ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgScore ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgScore ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgScore ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgScore ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// A varint length is read first and only that many bytes are parsed, so rows written back to
    /// back in one stream can be read one at a time.
    /// </summary>
    public static MsgScore ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgScore ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgScore ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgScore ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    #endregion

    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copies only the set fields into a new Builder, so later edits on that builder leave this
    /// message untouched.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgScore prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : global::Google.ProtocolBuffers.GeneratedBuilderLite<MsgScore, Builder> {
      /// <summary>
      /// The row under construction. Setters write straight into its private fields, and it becomes
      /// null once BuildPartial hands it out.
      /// </summary>
      private MsgScore result = new MsgScore();
      
      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }
      protected override MsgScore MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Assigning a new instance, rather than clearing fields, also makes the builder usable again
      /// after BuildPartial has nulled result.
      /// </summary>
      public override Builder Clear() {
        result = new MsgScore();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgScore DefaultInstanceForType {
        get { return global::RaceProtocol.MsgScore.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands out the instance being built and drops the reference. Any later call on this builder
      /// fails.
      /// </summary>
      public override MsgScore BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgScore returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgScore) {
          return MergeFrom((MsgScore) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Only fields set on other overwrite this builder's values. Merging a row with only score 50
      /// into one with rank 3 and score 10 gives rank 3 and score 50.
      /// </summary>
      public override Builder MergeFrom(MsgScore other) {
        // Merging the default instance would set nothing, so it returns early.
        if (other == global::RaceProtocol.MsgScore.DefaultInstance) return this;
        if (other.HasRankNo) {
          RankNo = other.RankNo;
        }
        if (other.HasUserId) {
          UserId = other.UserId;
        }
        if (other.HasNickName) {
          NickName = other.NickName;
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
      /// Reads one tag at a time until end of input or an end-group tag. Fields may arrive in any
      /// order, and a repeated field overwrites its earlier value.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          // 8, 16 and 32 are fields 1, 2 and 4 as varints. 26 is field 3 (3 * 8 + 2) as a
          // length-delimited string. A nickname sent under any other wire type falls to default
          // and is not stored.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              // Hands the unrecognised field to the base class so reading carries on at the next
              // tag.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              // The varint is truncated to 32 bits, so a 10-byte negative rank comes back as the
              // same negative int.
              RankNo = input.ReadInt32();
              break;
            }
            case 16: {
              UserId = input.ReadUInt32();
              break;
            }
            case 26: {
              // Going through the setter sets the flag, so even an empty nickname on the wire
              // counts as present.
              NickName = input.ReadString();
              break;
            }
            case 32: {
              Score = input.ReadUInt32();
              break;
            }
          }
        }
      }
      
      public bool HasRankNo {
        get { return result.HasRankNo; }
      }
      /// <summary>
      /// The setter routes through SetRankNo, so assigning any value, including 0, marks the field
      /// present.
      /// </summary>
      public int RankNo {
        get { return result.RankNo; }
        set { SetRankNo(value); }
      }
      public Builder SetRankNo(int value) {
        result.hasRankNo = true;
        result.rankNo_ = value;
        return this;
      }
      /// <summary>
      /// Dropping the flag leaves the field off the wire and makes IsInitialized fail again. The
      /// value returns to 0 to match a fresh row.
      /// </summary>
      public Builder ClearRankNo() {
        result.hasRankNo = false;
        result.rankNo_ = 0;
        return this;
      }
      
      public bool HasUserId {
        get { return result.HasUserId; }
      }
      [global::System.CLSCompliant(false)]
      public uint UserId {
        get { return result.UserId; }
        set { SetUserId(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetUserId(uint value) {
        result.hasUserId = true;
        result.userId_ = value;
        return this;
      }
      public Builder ClearUserId() {
        result.hasUserId = false;
        result.userId_ = 0U;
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
        // Null is rejected before any state changes, so a failed call leaves the builder as it
        // was.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasNickName = true;
        result.nickName_ = value;
        return this;
      }
      public Builder ClearNickName() {
        result.hasNickName = false;
        // Back to "" rather than null, keeping the never-null rule for NickName.
        result.nickName_ = "";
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
        result.score_ = 0U;
        return this;
      }
    }
  }
  
}
