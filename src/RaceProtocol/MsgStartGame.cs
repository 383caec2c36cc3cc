/*
 * Defines a protocol buffer message with two required int32 fields, TrackId on wire field 1 and
 * GameMode on wire field 2, together with its builder. Each field pairs a value with a presence
 * flag; serialization, size, hashing, equality and printing all consult the flag, so an unset
 * field and a field set to 0 are distinct. Builder setters write into the builder's private
 * result, and BuildPartial hands that instance out and drops the reference. The static parse
 * helpers create a fresh builder, merge input through a tag loop, and finish with BuildParsed.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  
  public sealed class MsgStartGame : pb::GeneratedMessageLite<MsgStartGame, MsgStartGame.Builder> {

    public MsgStartGame() { }
    private static readonly MsgStartGame defaultInstance;
    /// <summary>
    /// -1 means the size has not yet been computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    static MsgStartGame() {
      defaultInstance = new MsgStartGame.Builder().BuildPartial();
      // Reading ICarProto.Descriptor triggers that type's static initialization; the comparison
      // result is discarded.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    public const int TrackIdFieldNumber = 1;
    private bool hasTrackId;
    /// <summary>
    /// Zero until set; HasTrackId, not the value, tells whether the field was supplied.
    /// </summary>
    private int trackId_;
    
    public const int GameModeFieldNumber = 2;
    private bool hasGameMode;
    private int gameMode_;
    
    
    public static MsgStartGame DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgStartGame DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgStartGame ThisMessage {
      get { return this; }
    }

    public bool HasTrackId {
      get { return hasTrackId; }
    }
    public int TrackId {
      get { return trackId_; }
    }
    
    public bool HasGameMode {
      get { return hasGameMode; }
    }
    public int GameMode {
      get { return gameMode_; }
    }

    public override bool IsInitialized {
      get {
        if (!hasTrackId) return false;
        // Both fields are required: a message missing either one is incomplete, even if the other
        // is set.
        if (!hasGameMode) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize fills the size cache before writing; fields are then written in
      // field-number order, each only when present.
      int size = SerializedSize;
      if (HasTrackId) {
        output.WriteInt32(1, TrackId);
      }
      if (HasGameMode) {
        output.WriteInt32(2, GameMode);
      }
    }
    
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasTrackId) {
          // An int32 is a varint after a one-byte tag: TrackId 5 costs 1 + 1 = 2 bytes, 300 costs
          // 1 + 2 = 3, and a negative value is sign-extended to 10 bytes, giving 11.
          size += pb::CodedOutputStream.ComputeInt32Size(1, TrackId);
        }
        if (HasGameMode) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, GameMode);
        }
        // Cached so WriteTo and later reads reuse the size without recomputing it.
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // Int32.GetHashCode returns the value itself, so TrackId 7 and GameMode 2 give typeHash ^ 7
      // ^ 2, which is typeHash ^ 5.
      if (hasTrackId) hash ^= trackId_.GetHashCode();
      if (hasGameMode) hash ^= gameMode_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgStartGame other = obj as MsgStartGame;
      if (other == null) return false;
      // Presence must match before values are compared, so TrackId set to 0 is not equal to
      // TrackId unset.
      if (hasTrackId != other.hasTrackId || (hasTrackId && !trackId_.Equals(other.trackId_))) return false;
      if (hasGameMode != other.hasGameMode || (hasGameMode && !gameMode_.Equals(other.gameMode_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("trackId", hasTrackId, trackId_, writer);
      PrintField("gameMode", hasGameMode, gameMode_, writer);
    }
    #region Static Methods
    public static MsgStartGame ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgStartGame ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgStartGame ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgStartGame ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgStartGame ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgStartGame ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgStartGame ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgStartGame ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgStartGame ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgStartGame ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    #endregion
    #region Builder
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgStartGame prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<MsgStartGame, Builder> {
      private MsgStartGame result = new MsgStartGame();
      
      public Builder() { }
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgStartGame MessageBeingBuilt {
        get { return result; }
      }
      
      public override Builder Clear() {
        // A new empty instance; this also makes the builder usable again after BuildPartial has
        // nulled result.
        result = new MsgStartGame();
        return this;
      }
      
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgStartGame DefaultInstanceForType {
        get { return global::RaceProtocol.MsgStartGame.DefaultInstance; }
      }
      
      public override MsgStartGame BuildPartial() {
        // The builder is single-use: a second BuildPartial finds result null and throws.
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgStartGame returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgStartGame) {
          return MergeFrom((MsgStartGame) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgStartGame other) {
        // Merging the default instance is a no-op by reference; otherwise each present field of
        // other overwrites this builder's value, and absent fields leave it untouched.
        if (other == global::RaceProtocol.MsgStartGame.DefaultInstance) return this;
        if (other.HasTrackId) {
          TrackId = other.TrackId;
        }
        if (other.HasGameMode) {
          GameMode = other.GameMode;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        
        while (true) {
          // ReadTag returns 0 when input is exhausted, ending the loop; each nonzero tag is (field
          // << 3) | wire type.
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              
              return this;
            }
            default: {
              // Reached for any tag without a matching case, whatever its place in the switch; an
              // end-group tag ends this message, and other tags go to ParseUnknownField.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              continue;
            }
            case 8: {
              // Tag 8 is field 1 with wire type 0, a varint: (1 << 3) | 0 = 8. A later occurrence
              // overwrites an earlier one.
              TrackId = input.ReadInt32();
              continue;
            }
            case 16: {
              // Tag 16 is field 2 as a varint: (2 << 3) | 0 = 16.
              GameMode = input.ReadInt32();
              continue;
            }
          }
        }
      }
      
      
      public bool HasTrackId {
        get { return result.HasTrackId; }
      }
      public int TrackId {
        get { return result.TrackId; }
        set { SetTrackId(value); }
      }
      public Builder SetTrackId(int value) {
        // Setting marks presence, so even 0 counts as supplied for IsInitialized and is written on
        // serialization.
        result.hasTrackId = true;
        result.trackId_ = value;
        return this;
      }
      public Builder ClearTrackId() {
        result.hasTrackId = false;
        // Clearing resets both the flag and the value to 0, so the field is omitted from output
        // and IsInitialized fails until it is set again.
        result.trackId_ = 0;
        return this;
      }
      
      public bool HasGameMode {
        get { return result.HasGameMode; }
      }
      public int GameMode {
        get { return result.GameMode; }
        set { SetGameMode(value); }
      }
      public Builder SetGameMode(int value) {
        result.hasGameMode = true;
        result.gameMode_ = value;
        return this;
      }
      public Builder ClearGameMode() {
        result.hasGameMode = false;
        result.gameMode_ = 0;
        return this;
      }
    }
    #endregion
    
  }
  
}
