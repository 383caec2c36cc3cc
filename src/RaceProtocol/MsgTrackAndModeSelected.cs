/*
 * Carries a track choice and a game mode as a protocol buffer message with two required integer
 * fields. The nested Builder fills a private message and gives it up on BuildPartial, and the
 * static parse methods run input through the builder's tag loop before building. Presence flags
 * beside each value decide what is serialized, compared, hashed and printed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  public sealed class MsgTrackAndModeSelected : pb::GeneratedMessageLite<MsgTrackAndModeSelected, MsgTrackAndModeSelected.Builder> {
    /// <summary>
    /// Shared message with neither field set, created by the static constructor and used by
    /// MergeFrom to recognise a no-op merge.
    /// </summary>
    private static readonly MsgTrackAndModeSelected defaultInstance;
    public static MsgTrackAndModeSelected DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgTrackAndModeSelected DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgTrackAndModeSelected ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Both fields are varints, giving tags 8 for field 1 and 16 for field 2 in the parse loop.
    /// </summary>
    public const int TrackIdFieldNumber = 1;
    private bool hasTrackId;
    private int trackId_;
    public bool HasTrackId {
      get { return hasTrackId; }
    }
    public int TrackId {
      get { return trackId_; }
    }
    
    public const int GameModeFieldNumber = 2;
    private bool hasGameMode;
    private int gameMode_;
    public bool HasGameMode {
      get { return hasGameMode; }
    }
    public int GameMode {
      get { return gameMode_; }
    }
    
    /// <summary>
    /// Holds -1 until the first SerializedSize read and keeps that first result afterwards.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public MsgTrackAndModeSelected() {
    }
    
    static MsgTrackAndModeSelected() {
      // Building an untouched builder gives a default instance with both fields absent.
      defaultInstance = new MsgTrackAndModeSelected.Builder().BuildPartial();
      // Only the static initializer of ICarProto is triggered here; the comparison itself has no
      // effect.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    /// <summary>
    /// Both fields must be present; a message with only TrackId set reports false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasTrackId) return false;
        if (!hasGameMode) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Computes and caches the size first, then writes each present field in field-number order.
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
          size += pb::CodedOutputStream.ComputeInt32Size(1, TrackId);
        }
        if (HasGameMode) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, GameMode);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      // XOR is symmetric, so TrackId 1 with GameMode 2 hashes the same as TrackId 2 with GameMode
      // 1; a matching hash still needs Equals to confirm.
      int hash = GetType().GetHashCode();
      if (hasTrackId) hash ^= trackId_.GetHashCode();
      if (hasGameMode) hash ^= gameMode_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgTrackAndModeSelected other = obj as MsgTrackAndModeSelected;
      if (other == null) return false;
      // Presence must agree on both sides, and values are compared only where the field is
      // present.
      if (hasTrackId != other.hasTrackId || (hasTrackId && !trackId_.Equals(other.trackId_))) return false;
      if (hasGameMode != other.hasGameMode || (hasGameMode && !gameMode_.Equals(other.gameMode_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("trackId", hasTrackId, trackId_, writer);
      PrintField("gameMode", hasGameMode, gameMode_, writer);
    }
    
    /// <summary>
    /// Each overload creates a builder, merges the input into it and returns BuildParsed's result.
    /// </summary>
    public static MsgTrackAndModeSelected ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads a length prefix before the message body, so consecutive messages can share a stream.
    /// </summary>
    public static MsgTrackAndModeSelected ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgTrackAndModeSelected ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copying into a fresh builder lets a caller derive a changed message without touching this
    /// one.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgTrackAndModeSelected prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgTrackAndModeSelected, Builder> {
      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {
      }
      
      /// <summary>
      /// Setters write into this object directly. BuildPartial hands it to the caller and replaces
      /// it with null.
      /// </summary>
      private MsgTrackAndModeSelected result = new MsgTrackAndModeSelected();
      
      protected override MsgTrackAndModeSelected MessageBeingBuilt {
	      get { return result; }
      }
      
      public override Builder Clear() {
        // A fresh object here both empties the builder and restores it after a build.
        result = new MsgTrackAndModeSelected();
        return this;
      }
      
      public override Builder Clone() {
        // The copy gets only the present fields, and the two builders share no message object.
        return new Builder().MergeFrom(result);
      }

      public override MsgTrackAndModeSelected DefaultInstanceForType {
        get { return global::RaceProtocol.MsgTrackAndModeSelected.DefaultInstance; }
      }
      
      public override MsgTrackAndModeSelected BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgTrackAndModeSelected returnMe = result;
        // Nulling the field means a second BuildPartial throws instead of returning the same
        // object twice.
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        // Messages of other types take the base-class merge path.
        if (other is MsgTrackAndModeSelected) {
          return MergeFrom((MsgTrackAndModeSelected) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgTrackAndModeSelected other) {
        // Merging the empty default instance is skipped, since no field would change.
        if (other == global::RaceProtocol.MsgTrackAndModeSelected.DefaultInstance) return this;
        // Absent fields in other leave this builder's values as they are: merging {GameMode 4}
        // into {TrackId 9} gives {TrackId 9, GameMode 4}.
        if (other.HasTrackId) {
          TrackId = other.TrackId;
        }
        if (other.HasGameMode) {
          GameMode = other.GameMode;
        }
        return this;
      }
      #region MergeFrom(pb::CodedInputStream input)
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Loops over tags until a zero or end-group tag. Repeated occurrences of a field overwrite
        // each other, so the last one wins.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            // A tag of 0 means the input is exhausted.
            case 0: {
              return this;
            }
            default: {
              // Stops at the end of an enclosing group and leaves the rest of the input for the
              // caller.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              // Anything else goes to ParseUnknownField, including a TrackId sent as a fixed
              // 32-bit value (tag 13).
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              TrackId = input.ReadInt32();
              break;
            }
            case 16: {
              GameMode = input.ReadInt32();
              break;
            }
          }
        }
      }
      #endregion
      
      
      public bool HasTrackId {
        get { return result.HasTrackId; }
      }
      public int TrackId {
        get { return result.TrackId; }
        set { SetTrackId(value); }
      }
      /// <summary>
      /// Marks the field present together with its value, so 0 is still serialized.
      /// </summary>
      public Builder SetTrackId(int value) {
        result.hasTrackId = true;
        result.trackId_ = value;
        return this;
      }
      public Builder ClearTrackId() {
        // Resets the value to 0 and marks the field absent, so it is no longer written or compared
        // and IsInitialized becomes false.
        result.hasTrackId = false;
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
  }
  
}

#endregion Designer generated code
