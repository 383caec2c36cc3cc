/*
 * Defines two lite protocol-buffer messages, each with a Builder: a request carrying mode, track,
 * rank type and device id, and a reply carrying rank type, a rank percentage, mode, track and a
 * nested MsgScore. The messages are read-only. Data enters through a Builder's setters or through
 * its tag-switch MergeFrom over a CodedInputStream, and BuildPartial then hands the Builder's
 * single result object to the caller. Every field pairs a value with a has-flag. IsInitialized,
 * WriteTo, SerializedSize, Equals, GetHashCode and PrintTo all read those flags, so unset fields
 * are skipped. Each static ParseFrom overload chains CreateBuilder, a MergeFrom overload and
 * BuildParsed.
 */
namespace RaceProtocol {

  using pb = global::Google.ProtocolBuffers;

  #region Messages

  /// <summary>
  /// Request message whose four fields are all required by IsInitialized; its values are only
  /// assigned through the nested Builder, which writes the private fields directly.
  /// </summary>
  public sealed class MyScorePercentReq : Google.ProtocolBuffers.GeneratedMessageLite<MyScorePercentReq, MyScorePercentReq.Builder> {
      /// <summary>
      /// Field numbers used on the wire; the parser's case labels are these shifted left by three
      /// and ORed with the wire type, so field 1 as a varint is tag 8 and field 4 as a string is
      /// tag 34.
      /// </summary>
      public const int ModeFieldNumber = 1;
      public const int TrackFieldNumber = 2;
      public const int RankTypeFieldNumber = 3;
      public const int DeviceIdFieldNumber = 4;
      /// <summary>
      /// Instance with no field set, shared by DefaultInstance and used by MergeFrom as a
      /// reference-equality shortcut; IsInitialized is false for it.
      /// </summary>
      private static readonly MyScorePercentReq defaultInstance = new Builder().BuildPartial();
      /// <summary>
      /// Each has-flag records presence separately from the value, so an explicit 0 and an unset
      /// field stay distinguishable.
      /// </summary>
      private bool hasMode;
      private uint mode_;
      private bool hasTrack;
      private uint track_;
      private bool hasRankType;
      private uint rankType_;
      private bool hasDeviceId;
      private string deviceId_ = "";
      /// <summary>
      /// Minus one means the size has not been computed yet; SerializedSize stores its first result
      /// here and returns it on later reads.
      /// </summary>
      private int memoizedSerializedSize = -1;

      // Construct using RaceProtocol.MyScorePercentReq.CreateBuilder()
      public MyScorePercentReq() { }

      static MyScorePercentReq() {
        // Reading ICarProto.Descriptor runs that type's static initialization before this message
        // is first used; the comparison result is discarded.
        object.ReferenceEquals(ICarProto.Descriptor, null);
      }

      public static MyScorePercentReq DefaultInstance {
        get { return defaultInstance; }
      }
      public override MyScorePercentReq DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MyScorePercentReq ThisMessage {
        get { return this; }
      }

      #region message getters

      public bool HasMode {
        get { return hasMode; }
      }
      [global::System.CLSCompliant(false)]
      public uint Mode {
        get { return mode_; }
      }

      public bool HasTrack {
        get { return hasTrack; }
      }
      [global::System.CLSCompliant(false)]
      public uint Track {
        get { return track_; }
      }

      public bool HasRankType {
        get { return hasRankType; }
      }
      [global::System.CLSCompliant(false)]
      public uint RankType {
        get { return rankType_; }
      }

      public bool HasDeviceId {
        get { return hasDeviceId; }
      }
      public string DeviceId {
        get { return deviceId_; }
      }
      #endregion

      /// <summary>
      /// A message counts as complete only when all four fields have been set, whatever their
      /// values; zero and the empty string are acceptable values.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasMode) return false;
          if (!hasTrack) return false;
          if (!hasRankType) return false;
          if (!hasDeviceId) return false;
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        // Reading SerializedSize here fills the memoized size before any bytes are written.
        int size = SerializedSize;
        // Fields are written in field-number order and only when present, so an unset field adds
        // no bytes.
        if (HasMode) {
          output.WriteUInt32(1, Mode);
        }
        if (HasTrack) {
          output.WriteUInt32(2, Track);
        }
        if (HasRankType) {
          output.WriteUInt32(3, RankType);
        }
        if (HasDeviceId) {
          output.WriteString(4, DeviceId);
        }
      }

      public override int SerializedSize {
        get {
          // Returns the cached value if an earlier call already computed it.
          int size = memoizedSerializedSize;
          if (size != -1) return size;

          size = 0;
          if (HasMode) {
            // Each varint field costs one tag byte plus its varint length, for example Mode 5
            // gives 1 + 1 = 2 bytes and Mode 300 gives 1 + 2 = 3.
            size += pb::CodedOutputStream.ComputeUInt32Size(1, Mode);
          }
          if (HasTrack) {
            size += pb::CodedOutputStream.ComputeUInt32Size(2, Track);
          }
          if (HasRankType) {
            size += pb::CodedOutputStream.ComputeUInt32Size(3, RankType);
          }
          if (HasDeviceId) {
            // A string costs the tag byte, a varint length and the UTF-8 bytes, so a ten-character
            // ASCII DeviceId takes 1 + 1 + 10 = 12 bytes.
            size += pb::CodedOutputStream.ComputeStringSize(4, DeviceId);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }

      public override int GetHashCode() {
        // Starts from the type's hash and XORs in the hash of each set field only, so unset fields
        // never change the result.
        int hash = GetType().GetHashCode();
        if (hasMode) hash ^= mode_.GetHashCode();
        if (hasTrack) hash ^= track_.GetHashCode();
        if (hasRankType) hash ^= rankType_.GetHashCode();
        if (hasDeviceId) hash ^= deviceId_.GetHashCode();
        return hash;
      }

      public override bool Equals(object obj) {
        MyScorePercentReq other = obj as MyScorePercentReq;
        if (other == null) return false;
        // Presence must match before values are compared, so a message with Mode explicitly set to
        // 0 is not equal to one where Mode is unset.
        if (hasMode != other.hasMode || (hasMode && !mode_.Equals(other.mode_))) return false;
        if (hasTrack != other.hasTrack || (hasTrack && !track_.Equals(other.track_))) return false;
        if (hasRankType != other.hasRankType || (hasRankType && !rankType_.Equals(other.rankType_))) return false;
        if (hasDeviceId != other.hasDeviceId || (hasDeviceId && !deviceId_.Equals(other.deviceId_))) return false;
        return true;
      }

      public override void PrintTo(global::System.IO.TextWriter writer) {
        // Fields are passed with their presence flags in field-number order.
        PrintField("mode", hasMode, mode_, writer);
        PrintField("track", hasTrack, track_, writer);
        PrintField("rankType", hasRankType, rankType_, writer);
        PrintField("deviceId", hasDeviceId, deviceId_, writer);
      }
      #region MessageLite Methods

      /// <summary>
      /// Every ParseFrom variant creates a fresh Builder, merges the input into it and finishes
      /// with BuildParsed, so nothing is shared between parses.
      /// </summary>
      public static MyScorePercentReq ParseFrom(pb::ByteString data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(byte[] data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      /// <summary>
      /// The delimited forms expect a varint length prefix before the message bytes, which lets
      /// several messages follow each other on one stream.
      /// </summary>
      public static MyScorePercentReq ParseDelimitedFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
      }
      public static MyScorePercentReq ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(pb::CodedInputStream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MyScorePercentReq ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      #endregion

      public static Builder CreateBuilder() { return new Builder(); }
      /// <summary>
      /// Copies the set fields into a new Builder; this message itself stays unchanged.
      /// </summary>
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MyScorePercentReq prototype) {
        return new Builder().MergeFrom(prototype);
      }
      public sealed class Builder : pb::GeneratedBuilderLite<MyScorePercentReq, Builder> {
        /// <summary>
        /// The single message being filled; setters mutate it in place and BuildPartial hands this
        /// very object out.
        /// </summary>
        private MyScorePercentReq result = new MyScorePercentReq();

        public Builder() {}

        protected override Builder ThisBuilder {
          get { return this; }
        }
        protected override MyScorePercentReq MessageBeingBuilt {
          get { return result; }
        }

        /// <summary>
        /// Replaces the result with a fresh empty message, which also makes the Builder usable
        /// again after BuildPartial has detached its result.
        /// </summary>
        public override Builder Clear() {
          result = new MyScorePercentReq();
          return this;
        }

        public override Builder Clone() {
          // The copy receives only the fields set here, so presence flags carry over as they are.
          return new Builder().MergeFrom(result);
        }

        public override MyScorePercentReq DefaultInstanceForType {
          get { return global::RaceProtocol.MyScorePercentReq.DefaultInstance; }
        }

        /// <summary>
        /// Hands over the result without checking required fields and nulls the reference, so a
        /// second call throws and other getters and setters then dereference null until Clear is
        /// called.
        /// </summary>
        public override MyScorePercentReq BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MyScorePercentReq returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          // Messages of this exact type take the field-by-field merge; any other message type goes
          // to the base builder.
          if (other is MyScorePercentReq) {
            return MergeFrom((MyScorePercentReq) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        public override Builder MergeFrom(MyScorePercentReq other) {
          // Merging the shared default instance changes nothing, because none of its fields is
          // set.
          if (other == global::RaceProtocol.MyScorePercentReq.DefaultInstance) return this;
          // Only fields present in the other message overwrite this Builder's values; fields
          // absent there are left as they were.
          if (other.HasMode) {
            Mode = other.Mode;
          }
          if (other.HasTrack) {
            Track = other.Track;
          }
          if (other.HasRankType) {
            RankType = other.RankType;
          }
          if (other.HasDeviceId) {
            DeviceId = other.DeviceId;
          }
          return this;
        }

        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }

        public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          // Reads tags until the input ends; a scalar field that appears twice ends up with its
          // last value.
          while (true) {
            uint tag = input.ReadTag();
            switch (tag) {
              // ReadTag yields 0 at the end of the input, which ends the merge normally.
              case 0: {
                return this;
              }
              default: {
                // An end-group tag means this message was nested as a group, so control goes back
                // to the caller that opened it.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  return this;
                }
                // Tags this message does not define are passed to the base builder instead of
                // stopping the parse.
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              // Tag 8 is field 1 as a varint, tag 16 is field 2 and tag 24 is field 3.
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
              // Tag 34 is field 4 with the length-delimited wire type 2 (4 << 3 | 2).
              case 34: {
                DeviceId = input.ReadString();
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
          // Setting a value always marks it present, even when the value is 0.
          result.hasMode = true;
          result.mode_ = value;
          return this;
        }
        public Builder ClearMode() {
          // Clearing resets both the flag and the value, so an unset field reads back as 0.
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
        public Builder ClearRankType() {
          result.hasRankType = false;
          result.rankType_ = 0;
          return this;
        }

        public bool HasDeviceId {
          get { return result.HasDeviceId; }
        }
        public string DeviceId {
          get { return result.DeviceId; }
          set { SetDeviceId(value); }
        }
        public Builder SetDeviceId(string value) {
          // A null string is rejected before anything changes, so DeviceId is never null; clearing
          // restores the empty string.
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasDeviceId = true;
          result.deviceId_ = value;
          return this;
        }
        public Builder ClearDeviceId() {
          result.hasDeviceId = false;
          result.deviceId_ = "";
          return this;
        }
      }
    }

  /// <summary>
  /// Reply message with five required fields, including a nested MsgScore that must itself pass its
  /// own IsInitialized check.
  /// </summary>
  public sealed class MyScorePercentAck : Google.ProtocolBuffers.GeneratedMessageLite<MyScorePercentAck, MyScorePercentAck.Builder> {
      public const int RankTypeFieldNumber = 1;
      public const int RankPercentFieldNumber = 2;
      public const int ModeFieldNumber = 3;
      public const int TrackFieldNumber = 4;
      public const int ScoreFieldNumber = 5;
      /// <summary>
      /// Empty reply shared by DefaultInstance; its Score refers to MsgScore's own default instance
      /// rather than being null.
      /// </summary>
      private static readonly MyScorePercentAck defaultInstance = new Builder().BuildPartial();
      private bool hasRankType;
      private uint rankType_;
      private bool hasRankPercent;
      private float rankPercent_;
      private bool hasMode;
      private uint mode_;
      private bool hasTrack;
      private uint track_;
      private bool hasScore;
      /// <summary>
      /// Starts as MsgScore's default instance, so Score never returns null even while unset.
      /// </summary>
      private global::RaceProtocol.MsgScore score_ = global::RaceProtocol.MsgScore.DefaultInstance;
      private int memoizedSerializedSize = -1;

      // Construct using RaceProtocol.MyScorePercentAck.CreateBuilder()
      public MyScorePercentAck() { }

      static MyScorePercentAck() {
        object.ReferenceEquals(ICarProto.Descriptor, null);
      }

      public static MyScorePercentAck DefaultInstance {
        get { return defaultInstance; }
      }
      public override MyScorePercentAck DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MyScorePercentAck ThisMessage {
        get { return this; }
      }

      #region message getters

      public bool HasRankType {
        get { return hasRankType; }
      }
      [global::System.CLSCompliant(false)]
      public uint RankType {
        get { return rankType_; }
      }

      public bool HasRankPercent {
        get { return hasRankPercent; }
      }
      public float RankPercent {
        get { return rankPercent_; }
      }

      public bool HasMode {
        get { return hasMode; }
      }
      [global::System.CLSCompliant(false)]
      public uint Mode {
        get { return mode_; }
      }

      public bool HasTrack {
        get { return hasTrack; }
      }
      [global::System.CLSCompliant(false)]
      public uint Track {
        get { return track_; }
      }

      public bool HasScore {
        get { return hasScore; }
      }
      public global::RaceProtocol.MsgScore Score {
        get { return score_; }
      }
      #endregion

      public override bool IsInitialized {
        get {
          if (!hasRankType) return false;
          if (!hasRankPercent) return false;
          if (!hasMode) return false;
          if (!hasTrack) return false;
          if (!hasScore) return false;
          // Completeness is checked recursively: a fully set reply still fails if its nested score
          // is missing any of its own required fields.
          if (!Score.IsInitialized) return false;
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasRankType) {
          output.WriteUInt32(1, RankType);
        }
        if (HasRankPercent) {
          // The percentage is written with wire type 5, a fixed four-byte float, not a varint.
          output.WriteFloat(2, RankPercent);
        }
        if (HasMode) {
          output.WriteUInt32(3, Mode);
        }
        if (HasTrack) {
          output.WriteUInt32(4, Track);
        }
        if (HasScore) {
          output.WriteMessage(5, Score);
        }
      }

      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          if (size != -1) return size;

          size = 0;
          if (HasRankType) {
            size += pb::CodedOutputStream.ComputeUInt32Size(1, RankType);
          }
          if (HasRankPercent) {
            // A float always costs one tag byte plus four data bytes, so this field adds 5 bytes
            // whatever its value.
            size += pb::CodedOutputStream.ComputeFloatSize(2, RankPercent);
          }
          if (HasMode) {
            size += pb::CodedOutputStream.ComputeUInt32Size(3, Mode);
          }
          if (HasTrack) {
            size += pb::CodedOutputStream.ComputeUInt32Size(4, Track);
          }
          if (HasScore) {
            // A nested message costs its tag byte, a varint length and the nested message's own
            // serialized size.
            size += pb::CodedOutputStream.ComputeMessageSize(5, Score);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }

      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        if (hasRankType) hash ^= rankType_.GetHashCode();
        // Float hashing follows the value's bits, so 0.0 and -0.0 are compared and hashed as
        // different values.
        if (hasRankPercent) hash ^= rankPercent_.GetHashCode();
        if (hasMode) hash ^= mode_.GetHashCode();
        if (hasTrack) hash ^= track_.GetHashCode();
        if (hasScore) hash ^= score_.GetHashCode();
        return hash;
      }

      public override bool Equals(object obj) {
        MyScorePercentAck other = obj as MyScorePercentAck;
        if (other == null) return false;
        if (hasRankType != other.hasRankType || (hasRankType && !rankType_.Equals(other.rankType_))) return false;
        // Float.Equals treats two NaN values as equal, unlike the == operator, so two replies that
        // both carry NaN compare equal.
        if (hasRankPercent != other.hasRankPercent || (hasRankPercent && !rankPercent_.Equals(other.rankPercent_))) return false;
        if (hasMode != other.hasMode || (hasMode && !mode_.Equals(other.mode_))) return false;
        if (hasTrack != other.hasTrack || (hasTrack && !track_.Equals(other.track_))) return false;
        if (hasScore != other.hasScore || (hasScore && !score_.Equals(other.score_))) return false;
        return true;
      }

      public override void PrintTo(global::System.IO.TextWriter writer) {
        PrintField("rankType", hasRankType, rankType_, writer);
        PrintField("rankPercent", hasRankPercent, rankPercent_, writer);
        PrintField("mode", hasMode, mode_, writer);
        PrintField("track", hasTrack, track_, writer);
        PrintField("score", hasScore, score_, writer);
      }
      #region MessageLite Methods

      public static MyScorePercentAck ParseFrom(pb::ByteString data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(byte[] data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentAck ParseDelimitedFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
      }
      public static MyScorePercentAck ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(pb::CodedInputStream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MyScorePercentAck ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      #endregion

      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MyScorePercentAck prototype) {
        return new Builder().MergeFrom(prototype);
      }
      public sealed class Builder : pb::GeneratedBuilderLite<MyScorePercentAck, Builder> {
        /// <summary>
        /// Holds the reply being filled; the Builder sets its fields directly and BuildPartial
        /// detaches it the same way as the request's Builder.
        /// </summary>
        private MyScorePercentAck result = new MyScorePercentAck();

        public Builder() {}

        protected override Builder ThisBuilder {
          get { return this; }
        }
        protected override MyScorePercentAck MessageBeingBuilt {
          get { return result; }
        }

        public override Builder Clear() {
          result = new MyScorePercentAck();
          return this;
        }

        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override MyScorePercentAck DefaultInstanceForType {
          get { return global::RaceProtocol.MyScorePercentAck.DefaultInstance; }
        }

        /// <summary>
        /// Returns the result even if required fields or the nested score are incomplete; only a
        /// second call without Clear throws.
        /// </summary>
        public override MyScorePercentAck BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MyScorePercentAck returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is MyScorePercentAck) {
            return MergeFrom((MyScorePercentAck) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        public override Builder MergeFrom(MyScorePercentAck other) {
          // The shared empty reply is skipped by reference, since merging it would change nothing.
          if (other == global::RaceProtocol.MyScorePercentAck.DefaultInstance) return this;
          if (other.HasRankType) {
            RankType = other.RankType;
          }
          if (other.HasRankPercent) {
            RankPercent = other.RankPercent;
          }
          if (other.HasMode) {
            Mode = other.Mode;
          }
          if (other.HasTrack) {
            Track = other.Track;
          }
          if (other.HasScore) {
            // A present score is merged field by field into any score already held rather than
            // replacing it, through MergeScore.
            MergeScore(other.Score);
          }
          return this;
        }

        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }

        public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          // Same loop as the request parser: tag 0 or an end-group tag ends the merge, and unknown
          // tags are skipped.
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
                RankType = input.ReadUInt32();
                break;
              }
              // Tag 21 is field 2 with wire type 5 (2 << 3 | 5), read as a four-byte float.
              case 21: {
                RankPercent = input.ReadFloat();
                break;
              }
              case 24: {
                Mode = input.ReadUInt32();
                break;
              }
              // Tag 32 is field 4 as a varint, and tag 24 is field 3.
              case 32: {
                Track = input.ReadUInt32();
                break;
              }
              case 42: {
                // Tag 42 is field 5 as a length-delimited nested message; it is decoded through a
                // separate MsgScore builder.
                global::RaceProtocol.MsgScore.Builder subBuilder = global::RaceProtocol.MsgScore.CreateBuilder();
                // Seeding the sub-builder with the current score makes a repeated field 5 merge
                // into the earlier value instead of overwriting it.
                if (HasScore) {
                  subBuilder.MergeFrom(Score);
                }
                input.ReadMessage(subBuilder, extensionRegistry);
                // BuildPartial is used so that an incomplete nested score is still stored;
                // completeness is left to IsInitialized.
                Score = subBuilder.BuildPartial();
                break;
              }
            }
          }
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
        public Builder ClearRankType() {
          result.hasRankType = false;
          result.rankType_ = 0;
          return this;
        }

        public bool HasRankPercent {
          get { return result.HasRankPercent; }
        }
        public float RankPercent {
          get { return result.RankPercent; }
          set { SetRankPercent(value); }
        }
        public Builder SetRankPercent(float value) {
          // Any float, including NaN, is stored and marks the field present.
          result.hasRankPercent = true;
          result.rankPercent_ = value;
          return this;
        }
        public Builder ClearRankPercent() {
          result.hasRankPercent = false;
          result.rankPercent_ = 0F;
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

        public bool HasScore {
          get { return result.HasScore; }
        }
        public global::RaceProtocol.MsgScore Score {
          get { return result.Score; }
          set { SetScore(value); }
        }
        public Builder SetScore(global::RaceProtocol.MsgScore value) {
          // Rejects null and stores the given message by reference, replacing any score already
          // held.
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasScore = true;
          result.score_ = value;
          return this;
        }
        public Builder SetScore(global::RaceProtocol.MsgScore.Builder builderForValue) {
          // Finishes the given MsgScore builder with Build and stores the result.
          pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
          result.hasScore = true;
          result.score_ = builderForValue.Build();
          return this;
        }
        public Builder MergeScore(global::RaceProtocol.MsgScore value) {
          pb::ThrowHelper.ThrowIfNull(value, "value");
          // Merges only when a real score is already present; an unset or default score is simply
          // replaced by the incoming reference.
          if (result.HasScore &&
              result.score_ != global::RaceProtocol.MsgScore.DefaultInstance) {
            // A new MsgScore is built from the current score with the incoming fields merged over
            // it, so the old score object itself is not changed.
            result.score_ = global::RaceProtocol.MsgScore.CreateBuilder(result.score_).MergeFrom(value).BuildPartial();
          } else {
            result.score_ = value;
          }
          // After either branch the score counts as present, even when the merged value is
          // MsgScore's default instance.
          result.hasScore = true;
          return this;
        }
        public Builder ClearScore() {
          // Clearing puts back the default instance, matching the initial state so Score stays
          // non-null.
          result.hasScore = false;
          result.score_ = global::RaceProtocol.MsgScore.DefaultInstance;
          return this;
        }
      }
    }
  #endregion
}
