/*
 * Defines a message with one optional embedded MsgRank under field 1, whose presence is tracked by
 * a separate flag, and the Builder that fills it. Parsing and building go through the Builder: its
 * tag loop merges each field-1 record into any rank already held. BuildPartial then hands out the
 * message and drops the builder's reference. IsInitialized requires the rank to be present, so an
 * empty message is not initialized. Hashing, equality, size and writing look at the rank only when
 * the flag is set.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  public sealed class MsgSelfFinishRace : Google.ProtocolBuffers.GeneratedMessageLite<MsgSelfFinishRace, MsgSelfFinishRace.Builder> {
    public MsgSelfFinishRace() { }
    /// <summary>
    /// The empty default instance has hasRank false, so it is not initialized; the Builder's
    /// MergeFrom skips it by reference.
    /// </summary>
    private static readonly MsgSelfFinishRace defaultInstance = new Builder().BuildPartial();
    static MsgSelfFinishRace() {
      // The result is discarded; reading ICarProto.Descriptor runs ICarProto's static
      // initialization first.
      object.ReferenceEquals(ICarProto.Descriptor, null);
    }

    public static MsgSelfFinishRace DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgSelfFinishRace DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgSelfFinishRace ThisMessage {
      get { return this; }
    }
    
    public const int RankFieldNumber = 1;
    /// <summary>
    /// The presence flag is kept apart from rank_ because rank_ never holds null and defaults to
    /// MsgRank.DefaultInstance; only the flag says whether field 1 was set.
    /// </summary>
    private bool hasRank;
    private global::RaceProtocol.MsgRank rank_ = global::RaceProtocol.MsgRank.DefaultInstance;
    public bool HasRank {
      get { return hasRank; }
    }
    public global::RaceProtocol.MsgRank Rank {
      get { return rank_; }
    }
    
    public override bool IsInitialized {
      get {
        // A missing rank fails the check even though rank_ holds a default value, which makes
        // field 1 effectively required.
        if (!hasRank) return false;
        if (!Rank.IsInitialized) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      // Nothing is written when the rank is absent, so such a message serializes to zero bytes.
      if (HasRank) {
        output.WriteMessage(1, Rank);
      }
    }
    
    /// <summary>
    /// -1 marks the size as not yet computed; 0 is a real size for a message without a rank.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRank) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, Rank);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // The rank's hash is mixed in only when present, matching Equals, which ignores rank_ when
      // both flags are false.
      if (hasRank) hash ^= rank_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgSelfFinishRace other = obj as MsgSelfFinishRace;
      if (other == null) return false;
      // Messages differ if one has the rank and the other does not; when both have it, the ranks
      // themselves are compared.
      if (hasRank != other.hasRank || (hasRank && !rank_.Equals(other.rank_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("Rank", hasRank, rank_, writer);
    }
    
    public static MsgSelfFinishRace ParseFrom(pb::ByteString data) {
      // Each parse overload runs a new Builder over the input and finishes with BuildParsed.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgSelfFinishRace ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgSelfFinishRace prototype) {
      return (Builder) new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgSelfFinishRace, Builder> {
      /// <summary>
      /// The message being filled; BuildPartial sets it to null so that reuse of the builder is
      /// detected.
      /// </summary>
      private MsgSelfFinishRace result = new MsgSelfFinishRace();
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgSelfFinishRace MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new MsgSelfFinishRace();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgSelfFinishRace DefaultInstanceForType {
        get { return global::RaceProtocol.MsgSelfFinishRace.DefaultInstance; }
      }
      
      public override MsgSelfFinishRace BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        // There is no collection to freeze here; giving up the reference is what keeps the builder
        // from altering the returned message.
        MsgSelfFinishRace returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgSelfFinishRace) {
          return MergeFrom((MsgSelfFinishRace) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgSelfFinishRace other) {
        if (other == global::RaceProtocol.MsgSelfFinishRace.DefaultInstance) return this;
        if (other.HasRank) {
          // A present rank in other is merged into ours through MergeRank rather than replacing
          // it.
          MergeRank(other.Rank);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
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
            case 10: {
              global::RaceProtocol.MsgRank.Builder subBuilder = global::RaceProtocol.MsgRank.CreateBuilder();
              // When field 1 appears again, the new record is merged on top of the rank already
              // held, so later occurrences refine earlier ones rather than discard them.
              if (HasRank) {
                subBuilder.MergeFrom(Rank);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              // Assigning through the Rank setter goes to SetRank, which also sets hasRank.
              Rank = subBuilder.BuildPartial();
              break;
            }
          }
        }
      }
      
      
      public bool HasRank {
        get { return result.HasRank; }
      }
      public global::RaceProtocol.MsgRank Rank {
        get { return result.Rank; }
        set { SetRank(value); }
      }
      public Builder SetRank(global::RaceProtocol.MsgRank value) {
        // A null value throws; otherwise the rank is replaced wholesale and marked present.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasRank = true;
        result.rank_ = value;
        return this;
      }
      public Builder SetRank(global::RaceProtocol.MsgRank.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasRank = true;
        result.rank_ = builderForValue.Build();
        return this;
      }
      public Builder MergeRank(global::RaceProtocol.MsgRank value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        // Merging happens only when a real rank is present. If the rank is absent or still the
        // shared default instance, value simply becomes the rank: after ClearRank, MergeRank(x)
        // stores x itself.
        if (result.HasRank &&
            result.rank_ != global::RaceProtocol.MsgRank.DefaultInstance) {
            result.rank_ = global::RaceProtocol.MsgRank.CreateBuilder(result.rank_).MergeFrom(value).BuildPartial();
        } else {
          result.rank_ = value;
        }
        result.hasRank = true;
        return this;
      }
      public Builder ClearRank() {
        result.hasRank = false;
        // Resetting rank_ to the default instance keeps it non-null, so Rank never returns null.
        result.rank_ = global::RaceProtocol.MsgRank.DefaultInstance;
        return this;
      }
    }
  }
}
