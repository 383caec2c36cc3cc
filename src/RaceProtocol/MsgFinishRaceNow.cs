/*
 * Defines a message carrying an ordered list of MsgRank entries, and a Builder that fills that
 * list. Parsing from bytes or streams runs a fresh Builder whose tag loop appends one MsgRank per
 * field-1 record. BuildPartial then freezes the list and hands the message out. Writing walks the
 * same list and emits each entry as field 1. Because the built list is read-only, SerializedSize
 * can safely cache its result.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace RaceProtocol {
  public sealed class MsgFinishRaceNow : Google.ProtocolBuffers.GeneratedMessageLite<MsgFinishRaceNow, MsgFinishRaceNow.Builder> {
    public MsgFinishRaceNow() { }
    /// <summary>
    /// The shared empty instance comes from an empty builder, so its list is already read-only; the
    /// Builder's MergeFrom compares against it by reference to skip work.
    /// </summary>
    private static readonly MsgFinishRaceNow defaultInstance = new Builder().BuildPartial();
    static MsgFinishRaceNow() {
      // The comparison's result is discarded; what matters is that reading ICarProto.Descriptor
      // runs ICarProto's static initialization before this message is used.
      object.ReferenceEquals(ICarProto.Descriptor, null);
    }

    public static MsgFinishRaceNow DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgFinishRaceNow DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgFinishRaceNow ThisMessage {
      get { return this; }
    }
    
    public const int RankListFieldNumber = 1;
    /// <summary>
    /// Field 1 storage. It stays writable while owned by a Builder and is made read-only in
    /// BuildPartial, after which the message's entries no longer change.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::RaceProtocol.MsgRank> rankList_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::RaceProtocol.MsgRank>();
    public scg::IList<global::RaceProtocol.MsgRank> RankListList {
      get { return rankList_; }
    }
    public int RankListCount {
      get { return rankList_.Count; }
    }
    public global::RaceProtocol.MsgRank GetRankList(int index) {
      return rankList_[index];
    }
    
    /// <summary>
    /// An empty list counts as initialized; otherwise a single uninitialized entry makes the whole
    /// message uninitialized.
    /// </summary>
    public override bool IsInitialized {
      get {
        foreach (global::RaceProtocol.MsgRank element in RankListList) {
          if (!element.IsInitialized) return false;
        }
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize here fills the memoized size before any entry is written.
      int size = SerializedSize;
      foreach (global::RaceProtocol.MsgRank element in RankListList) {
        // Each entry is written as its own length-delimited field 1 record in list order, so order
        // survives a round trip.
        output.WriteMessage(1, element);
      }
    }
    
    /// <summary>
    /// -1 means not yet computed. 0 cannot serve as the marker because an empty list really is 0
    /// bytes: an empty message computes 0, stores 0, and later reads return 0 at once.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        foreach (global::RaceProtocol.MsgRank element in RankListList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      // Element hashes are combined with XOR, which ignores order, so [A, B] and [B, A] hash alike
      // even though Equals below tells them apart; equal messages still hash equal.
      int hash = GetType().GetHashCode();
      foreach(MsgRank i in rankList_) {
        hash ^= i.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgFinishRaceNow other = obj as MsgFinishRaceNow;
      if (other == null) return false;
      // Lists must match in length and element by element at the same positions; a differing count
      // returns false before any element is compared.
      if(rankList_.Count != other.rankList_.Count) return false;
      for(int ix=0; ix < rankList_.Count; ix++) {
        if(!rankList_[ix].Equals(other.rankList_[ix])) return false;
      }
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("RankList", rankList_, writer);
    }
    
    public static MsgFinishRaceNow ParseFrom(pb::ByteString data) {
      // Every ParseFrom and ParseDelimitedFrom overload follows the same path: a new Builder
      // merges the input, then BuildParsed turns it into the message.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgFinishRaceNow ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// The new Builder gets its own list holding this message's entries, so editing the builder
    /// leaves this message's list untouched.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgFinishRaceNow prototype) {
      return (Builder) new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgFinishRaceNow, Builder> {
      /// <summary>
      /// The message under construction; BuildPartial sets it to null, which is how a second build
      /// is detected.
      /// </summary>
      private MsgFinishRaceNow result = new MsgFinishRaceNow();
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgFinishRaceNow MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        // Clear swaps in a fresh message rather than emptying the list, so it also makes a builder
        // usable again after its result was handed out.
        result = new MsgFinishRaceNow();
        return this;
      }
      
      public override Builder Clone() {
        // The copy gets its own message and list, so changes made through one builder do not reach
        // the other.
        return new Builder().MergeFrom(result);
      }
      
      public override MsgFinishRaceNow DefaultInstanceForType {
        get { return global::RaceProtocol.MsgFinishRaceNow.DefaultInstance; }
      }
      
      public override MsgFinishRaceNow BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        // Freezing the list makes the handed-out message unchangeable; the builder then drops its
        // reference so it cannot reach the message again.
        result.rankList_.MakeReadOnly();
        MsgFinishRaceNow returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgFinishRaceNow) {
          return MergeFrom((MsgFinishRaceNow) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgFinishRaceNow other) {
        // Merging the shared empty instance adds nothing, so a reference check returns early.
        if (other == global::RaceProtocol.MsgFinishRaceNow.DefaultInstance) return this;
        if (other.rankList_.Count != 0) {
          // Merging appends rather than replaces: with [A] here and [B, C] in other, the result is
          // [A, B, C].
          base.AddRange(other.rankList_, result.rankList_);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          // ReadTag combines field number and wire type; a tag of 0 means the input is exhausted.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              
              return this;
            }
            default: {
              // An end-group tag ends this message when it is read as a group inside an enclosing
              // message; other unknown tags go to ParseUnknownField and the loop continues.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // Tag 10 is field 1 with wire type 2 (1 << 3 | 2). Each occurrence is parsed into a
            // new MsgRank and appended, so repeated records accumulate in stream order.
            case 10: {
              global::RaceProtocol.MsgRank.Builder subBuilder = global::RaceProtocol.MsgRank.CreateBuilder();
              input.ReadMessage(subBuilder, extensionRegistry);
              // BuildPartial keeps an entry even if its required fields are missing, instead of
              // rejecting it here.
              AddRankList(subBuilder.BuildPartial());
              break;
            }
          }
        }
      }
      
      
      /// <summary>
      /// Exposes the builder's live list, so changes made through it alter the message being built.
      /// </summary>
      public pbc::IPopsicleList<global::RaceProtocol.MsgRank> RankListList {
        get { return result.rankList_; }
      }
      public int RankListCount {
        get { return result.RankListCount; }
      }
      public global::RaceProtocol.MsgRank GetRankList(int index) {
        return result.GetRankList(index);
      }
      /// <summary>
      /// Replaces the entry already at index; a null value throws before anything changes.
      /// </summary>
      public Builder SetRankList(int index, global::RaceProtocol.MsgRank value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.rankList_[index] = value;
        return this;
      }
      public Builder SetRankList(int index, global::RaceProtocol.MsgRank.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.rankList_[index] = builderForValue.Build();
        return this;
      }
      public Builder AddRankList(global::RaceProtocol.MsgRank value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.rankList_.Add(value);
        return this;
      }
      public Builder AddRankList(global::RaceProtocol.MsgRank.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.rankList_.Add(builderForValue.Build());
        return this;
      }
      public Builder AddRangeRankList(scg::IEnumerable<global::RaceProtocol.MsgRank> values) {
        base.AddRange(values, result.rankList_);
        return this;
      }
      public Builder ClearRankList() {
        // Empties the list in place and keeps the builder usable, unlike BuildPartial.
        result.rankList_.Clear();
        return this;
      }
    }
  }
}
