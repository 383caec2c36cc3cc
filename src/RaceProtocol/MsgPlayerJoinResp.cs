/*
 * Holds a protocol buffer message with four required fields (a peer id string and three ints) and
 * two optional nested messages, plus a nested Builder that sets its private fields. Reading goes
 * through the static ParseFrom overloads, which create a Builder, run the tag loop in
 * MergeFrom(CodedInputStream) and finish with BuildParsed. Writing goes through WriteTo, which
 * first fixes SerializedSize. Each field pairs a value with a has flag, and only set fields are
 * serialized, compared and hashed. The Builder writes straight into one private instance and gives
 * it away on BuildPartial, after which that builder can no longer build.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace RaceProtocol {
  public sealed class MsgPlayerJoinResp : pb::GeneratedMessageLite<MsgPlayerJoinResp, MsgPlayerJoinResp.Builder> {
    /// <summary>
    /// Shared empty message with no field set, built in the static constructor; MergeFrom and the
    /// nested Merge methods compare against it by reference to skip work.
    /// </summary>
    private static readonly MsgPlayerJoinResp defaultInstance;
    /// <summary>
    /// -1 means not yet computed; SerializedSize stores the byte count here on its first call and
    /// returns it afterwards.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Presence is tracked apart from the value, so PeerId set to "" still counts as present and is
    /// written, while an unset one also reads "" but is skipped.
    /// </summary>
    private bool hasPeerId;
    private string peerId_ = "";
    public const int PeerIdFieldNumber = 1;
    public bool HasPeerId {
      get { return hasPeerId; }
    }
    public string PeerId {
      get { return peerId_; }
    }
    
    private bool hasPlayerId;
    private int playerId_;
    public const int PlayerIdFieldNumber = 2;
    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    public int PlayerId {
      get { return playerId_; }
    }
    
    private bool hasStartPosition;
    private int startPosition_;
    public const int StartPositionFieldNumber = 3;
    public bool HasStartPosition {
      get { return hasStartPosition; }
    }
    public int StartPosition {
      get { return startPosition_; }
    }
    
    private bool hasResult;
    private int result_;
    public const int ResultFieldNumber = 4;
    public bool HasResult {
      get { return hasResult; }
    }
    public int Result {
      get { return result_; }
    }
    
    private bool hasTrackMode;
    /// <summary>
    /// Starts as the shared default rather than null, so TrackMode can be read without a null check
    /// even when HasTrackMode is false.
    /// </summary>
    private global::RaceProtocol.MsgTrackAndModeSelected trackMode_ = global::RaceProtocol.MsgTrackAndModeSelected.DefaultInstance;
    public const int TrackModeFieldNumber = 5;
    public bool HasTrackMode {
      get { return hasTrackMode; }
    }
    public global::RaceProtocol.MsgTrackAndModeSelected TrackMode {
      get { return trackMode_; }
    }
    
    private bool hasPlayerlist;
    /// <summary>
    /// Same default-instance rule as trackMode_, so Playerlist is never null.
    /// </summary>
    private global::RaceProtocol.MsgNotifyPlayerList playerlist_ = global::RaceProtocol.MsgNotifyPlayerList.DefaultInstance;
    public const int PlayerlistFieldNumber = 6;
    public bool HasPlayerlist {
      get { return hasPlayerlist; }
    }
    public global::RaceProtocol.MsgNotifyPlayerList Playerlist {
      get { return playerlist_; }
    }
    
    /// <summary>
    /// Requires the four scalar fields 1 to 4 to be set; fields 5 and 6 are optional but, when
    /// present, must themselves report initialized. For example, a message with PeerId, PlayerId
    /// and StartPosition set but no Result returns false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPeerId) return false;
        if (!hasPlayerId) return false;
        if (!hasStartPosition) return false;
        if (!hasResult) return false;
        if (HasTrackMode) {
          if (!TrackMode.IsInitialized) return false;
        }
        if (HasPlayerlist) {
          if (!Playerlist.IsInitialized) return false;
        }
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first computes and caches the size of this message and, through
    /// ComputeMessageSize, of its nested messages, so those are known when WriteMessage writes
    /// their length prefixes. Fields go out in field-number order 1 to 6 and unset ones are left
    /// out entirely.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (hasPeerId) {
        output.WriteString(1, PeerId);
      }
      if (hasPlayerId) {
        output.WriteInt32(2, PlayerId);
      }
      if (hasStartPosition) {
        output.WriteInt32(3, StartPosition);
      }
      if (hasResult) {
        output.WriteInt32(4, Result);
      }
      if (hasTrackMode) {
        output.WriteMessage(5, TrackMode);
      }
      if (hasPlayerlist) {
        output.WriteMessage(6, Playerlist);
      }
    }
    
    /// <summary>
    /// Sums the sizes of the set fields only, so a message with nothing set has size 0. Each
    /// ComputeXSize includes the field's tag, and ComputeMessageSize also adds the nested message's
    /// length prefix.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (hasPeerId) {
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerId);
        }
        if (hasPlayerId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, PlayerId);
        }
        if (hasStartPosition) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, StartPosition);
        }
        if (hasResult) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Result);
        }
        if (hasTrackMode) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, TrackMode);
        }
        if (hasPlayerlist) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, Playerlist);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Every ParseFrom overload follows the same path: a fresh Builder merges the input and
    /// BuildParsed finishes it, which in this library rejects a message missing any of the required
    /// fields 1 to 4.
    /// </summary>
    public static MsgPlayerJoinResp ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// Expects a varint byte count before the message, so several messages can follow each other on
    /// one stream.
    /// </summary>
    public static MsgPlayerJoinResp ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerJoinResp ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    
    /// <summary>
    /// CreateBuilder(prototype) copies a message's set fields into a new builder through MergeFrom;
    /// ToBuilder uses it to edit a copy rather than the original.
    /// </summary>
    public static Builder CreateBuilder() {return new Builder();}
    public override Builder ToBuilder() {return CreateBuilder(this);}
    public override Builder CreateBuilderForType() {return new Builder();}
    public static Builder CreateBuilder(MsgPlayerJoinResp prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<MsgPlayerJoinResp, Builder> {
      /// <summary>
      /// The message under construction; setters write into its private fields directly. It becomes
      /// null once BuildPartial hands it out.
      /// </summary>
      private MsgPlayerJoinResp result = new MsgPlayerJoinResp();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPlayerJoinResp MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Replaces the instance rather than clearing flags, so a builder that has already built
      /// becomes usable again.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPlayerJoinResp();
        return this;
      }
      
      /// <summary>
      /// Copies the current set fields into a new builder with its own instance, so later changes
      /// to either builder don't reach the other.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgPlayerJoinResp DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayerJoinResp.DefaultInstance; }
      }
      
      /// <summary>
      /// Skips the initialization check, so it may return a message missing required fields.
      /// Nulling result afterwards keeps this builder from changing the message it gave out; a
      /// second call throws.
      /// </summary>
      public override MsgPlayerJoinResp BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayerJoinResp returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Only messages of this exact type are merged field by field; any other type goes to the
      /// base class handling.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayerJoinResp) {
          return MergeFrom((MsgPlayerJoinResp) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// The reference check against DefaultInstance is a shortcut, since the default has no field
      /// set and merging it would change nothing. Scalars and the string overwrite the current
      /// value, while the two nested messages are merged into any existing ones.
      /// </summary>
      public override Builder MergeFrom(MsgPlayerJoinResp other) {
        if (other == global::RaceProtocol.MsgPlayerJoinResp.DefaultInstance) return this;
        if (other.HasPeerId) {
          PeerId = other.PeerId;
        }
        if (other.HasPlayerId) {
          PlayerId = other.PlayerId;
        }
        if (other.HasStartPosition) {
          StartPosition = other.StartPosition;
        }
        if (other.HasResult) {
          Result = other.Result;
        }
        if (other.HasTrackMode) {
          MergeTrackMode(other.TrackMode);
        }
        if (other.HasPlayerlist) {
          MergePlayerlist(other.Playerlist);
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the input ends (tag 0) or an end-group tag closes an enclosing group. A
      /// tag is the field number shifted left by three, OR the wire type: field 1 as a
      /// length-delimited string gives 1&lt;&lt;3|2 = 10, field 2 as a varint gives 2&lt;&lt;3|0 =
      /// 16. A known field number with another wire type falls to default like any unknown field.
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
              // Fields this message does not define are passed to ParseUnknownField so the loop
              // can move past them and keep reading.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 10: {
              // A field repeated in the input overwrites the earlier value, so the last occurrence
              // wins.
              PeerId = input.ReadString();
              break;
            }
            case 16: {
              PlayerId = input.ReadInt32();
              break;
            }
            case 24: {
              StartPosition = input.ReadInt32();
              break;
            }
            case 32: {
              Result = input.ReadInt32();
              break;
            }
            // Tag 42 is field 5 with wire type 2. If TrackMode is already set, the new bytes are
            // merged on top of it, so a nested message split across two occurrences is combined
            // rather than replaced; BuildPartial keeps a nested message even if it lacks its own
            // required fields.
            case 42: {
              global::RaceProtocol.MsgTrackAndModeSelected.Builder subBuilder = global::RaceProtocol.MsgTrackAndModeSelected.CreateBuilder();
              if (HasTrackMode) {
                subBuilder.MergeFrom(TrackMode);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              TrackMode = subBuilder.BuildPartial();
              break;
            }
            // Tag 50 is field 6 with wire type 2, read with the same merge rule as TrackMode.
            case 50: {
              global::RaceProtocol.MsgNotifyPlayerList.Builder subBuilder = global::RaceProtocol.MsgNotifyPlayerList.CreateBuilder();
              if (HasPlayerlist) {
                subBuilder.MergeFrom(Playerlist);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              Playerlist = subBuilder.BuildPartial();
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
      /// Rejects null, so PeerId is never null; ClearPeerId is the way to unset it, restoring ""
      /// and dropping the field from output.
      /// </summary>
      public Builder SetPeerId(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPeerId = true;
        result.peerId_ = value;
        return this;
      }
      public Builder ClearPeerId() {
        result.hasPeerId = false;
        result.peerId_ = "";
        return this;
      }
      
      public bool HasPlayerId {
        get { return result.HasPlayerId; }
      }
      public int PlayerId {
        get { return result.PlayerId; }
        set { SetPlayerId(value); }
      }
      /// <summary>
      /// Any int is accepted, including negatives, and setting 0 still marks the field present,
      /// unlike ClearPlayerId.
      /// </summary>
      public Builder SetPlayerId(int value) {
        result.hasPlayerId = true;
        result.playerId_ = value;
        return this;
      }
      public Builder ClearPlayerId() {
        result.hasPlayerId = false;
        result.playerId_ = 0;
        return this;
      }
      
      public bool HasStartPosition {
        get { return result.HasStartPosition; }
      }
      public int StartPosition {
        get { return result.StartPosition; }
        set { SetStartPosition(value); }
      }
      public Builder SetStartPosition(int value) {
        result.hasStartPosition = true;
        result.startPosition_ = value;
        return this;
      }
      public Builder ClearStartPosition() {
        result.hasStartPosition = false;
        result.startPosition_ = 0;
        return this;
      }
      
      public bool HasResult {
        get { return result.HasResult; }
      }
      public int Result {
        get { return result.Result; }
        set { SetResult(value); }
      }
      public Builder SetResult(int value) {
        result.hasResult = true;
        result.result_ = value;
        return this;
      }
      public Builder ClearResult() {
        result.hasResult = false;
        result.result_ = 0;
        return this;
      }
      
      public bool HasTrackMode {
        get { return result.HasTrackMode; }
      }
      public global::RaceProtocol.MsgTrackAndModeSelected TrackMode {
        get { return result.TrackMode; }
        set { SetTrackMode(value); }
      }
      public Builder SetTrackMode(global::RaceProtocol.MsgTrackAndModeSelected value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasTrackMode = true;
        result.trackMode_ = value;
        return this;
      }
      /// <summary>
      /// Build on the sub-builder checks that the nested message is complete and leaves that
      /// builder unable to build again, so it can't be used to change TrackMode afterwards.
      /// </summary>
      public Builder SetTrackMode(global::RaceProtocol.MsgTrackAndModeSelected.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasTrackMode = true;
        result.trackMode_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// When TrackMode is unset or still the shared default, the value is taken as is, because
      /// merging into an empty message gives the same fields; otherwise the two are merged, with
      /// fields set in value overwriting scalar fields already there.
      /// </summary>
      public Builder MergeTrackMode(global::RaceProtocol.MsgTrackAndModeSelected value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasTrackMode &&
            result.trackMode_ != global::RaceProtocol.MsgTrackAndModeSelected.DefaultInstance) {
          result.trackMode_ = global::RaceProtocol.MsgTrackAndModeSelected.CreateBuilder(result.trackMode_).MergeFrom(value).BuildPartial();
        } else {
          result.trackMode_ = value;
        }
        result.hasTrackMode = true;
        return this;
      }
      /// <summary>
      /// Resets to the shared default instead of null so the getter stays non-null.
      /// </summary>
      public Builder ClearTrackMode() {
        result.hasTrackMode = false;
        result.trackMode_ = global::RaceProtocol.MsgTrackAndModeSelected.DefaultInstance;
        return this;
      }
      
      public bool HasPlayerlist {
        get { return result.HasPlayerlist; }
      }
      public global::RaceProtocol.MsgNotifyPlayerList Playerlist {
        get { return result.Playerlist; }
        set { SetPlayerlist(value); }
      }
      public Builder SetPlayerlist(global::RaceProtocol.MsgNotifyPlayerList value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPlayerlist = true;
        result.playerlist_ = value;
        return this;
      }
      public Builder SetPlayerlist(global::RaceProtocol.MsgNotifyPlayerList.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasPlayerlist = true;
        result.playerlist_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Same rule as MergeTrackMode, applied to Playerlist.
      /// </summary>
      public Builder MergePlayerlist(global::RaceProtocol.MsgNotifyPlayerList value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasPlayerlist &&
            result.playerlist_ != global::RaceProtocol.MsgNotifyPlayerList.DefaultInstance) {
          result.playerlist_ = global::RaceProtocol.MsgNotifyPlayerList.CreateBuilder(result.playerlist_).MergeFrom(value).BuildPartial();
        } else {
          result.playerlist_ = value;
        }
        result.hasPlayerlist = true;
        return this;
      }
      public Builder ClearPlayerlist() {
        result.hasPlayerlist = false;
        result.playerlist_ = global::RaceProtocol.MsgNotifyPlayerList.DefaultInstance;
        return this;
      }
    }
    /// <summary>
    /// Built through an empty builder so every has flag is false. Reading ICarProto.Descriptor
    /// discards its value but makes that class's static initializer run before this type is used.
    /// </summary>
    static MsgPlayerJoinResp() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    protected override MsgPlayerJoinResp ThisMessage {
      get { return this; }
    }
    
    public static MsgPlayerJoinResp DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPlayerJoinResp DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    /// <summary>
    /// Compares only set fields, and the has flags must match: a message with PlayerId explicitly
    /// set to 0 is not equal to one where PlayerId was never set. Nested messages use their own
    /// Equals.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPlayerJoinResp other = obj as MsgPlayerJoinResp;
      if (other == null)
        return false;
      if (hasPeerId != other.hasPeerId || (hasPeerId && !peerId_.Equals(other.peerId_))) return false;
      if (hasPlayerId != other.hasPlayerId || (hasPlayerId && !playerId_.Equals(other.playerId_))) return false;
      if (hasStartPosition != other.hasStartPosition || (hasStartPosition && !startPosition_.Equals(other.startPosition_))) return false;
      if (hasResult != other.hasResult || (hasResult && !result_.Equals(other.result_))) return false;
      if (hasTrackMode != other.hasTrackMode || (hasTrackMode && !trackMode_.Equals(other.trackMode_))) return false;
      if (hasPlayerlist != other.hasPlayerlist || (hasPlayerlist && !playerlist_.Equals(other.playerlist_))) return false;
      return true;
    }
    
    /// <summary>
    /// XOR of the type's hash and each set field's hash, so equal messages hash alike. Integer
    /// hashes are the values themselves, so PlayerId 5 and StartPosition 5 cancel out: 5 ^ 5 = 0.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPeerId) hash ^= peerId_.GetHashCode();
      if (hasPlayerId) hash ^= playerId_.GetHashCode();
      if (hasStartPosition) hash ^= startPosition_.GetHashCode();
      if (hasResult) hash ^= result_.GetHashCode();
      if (hasTrackMode) hash ^= trackMode_.GetHashCode();
      if (hasPlayerlist) hash ^= playerlist_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Each field's has flag goes along with its value so PrintField can tell set fields from unset
    /// ones.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerId", hasPeerId, peerId_, writer);
      PrintField("playerId", hasPlayerId, playerId_, writer);
      PrintField("startPosition", hasStartPosition, startPosition_, writer);
      PrintField("result", hasResult, result_, writer);
      PrintField("TrackMode", hasTrackMode, trackMode_, writer);
      PrintField("playerlist", hasPlayerlist, playerlist_, writer);
    }
  }
  
}
