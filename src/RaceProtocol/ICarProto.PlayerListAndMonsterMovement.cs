/*
 * Defines two Protocol Buffers lite messages for the race protocol. One carries a repeated list of
 * MsgPlayer entries under field 1. The other carries seven float fields (x, y, vx, vy, rotAngle,
 * h, vh) and one int32 index under fields 1 to 8. Each message is filled only through its nested
 * Builder, which mutates a private result instance and hands it over on BuildPartial; the builder
 * then holds null until Clear. The static ParseFrom overloads create a builder, feed the input to
 * the tag-dispatch MergeFrom loop and finish with BuildParsed, while WriteTo and SerializedSize
 * read the has-flags and field values directly, caching the byte size per instance.
 */
namespace RaceProtocol {
    /// <summary>
    /// Message with a single repeated field of MsgPlayer. An empty list is a valid message, and
    /// both equality and hashing are driven by the element sequence.
    /// </summary>
    public sealed class MsgNotifyPlayerList : Google.ProtocolBuffers.GeneratedMessageLite<MsgNotifyPlayerList, MsgNotifyPlayerList.Builder> {
        /// <summary>
        /// Field number 1 matches the tag 10 read in the parser: (1 &lt;&lt; 3) | 2, where wire
        /// type 2 means a length-delimited embedded message.
        /// </summary>
        public const int PlayerListFieldNumber = 1;
        private static readonly MsgNotifyPlayerList defaultInstance;
        /// <summary>
        /// The list stays mutable while a Builder owns this instance, and BuildPartial freezes it
        /// through MakeReadOnly before handing the message out.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<MsgPlayer> playerList_ = new Google.ProtocolBuffers.Collections.PopsicleList<MsgPlayer>();
        /// <summary>
        /// -1 marks the size as not yet computed; SerializedSize fills it on first use and returns
        /// the cached value afterwards.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public MsgNotifyPlayerList() {
        }
        static MsgNotifyPlayerList() {
            // The default instance is an empty message taken from a fresh builder;
            // Builder.MergeFrom compares against it by reference to skip work.
            defaultInstance = new MsgNotifyPlayerList.Builder().BuildPartial();
            // Reading ICarProto.Descriptor forces that type's static initialization before this
            // message is used; the comparison result itself is discarded.
            object.ReferenceEquals(ICarProto.Descriptor, null);
        }
        public static MsgNotifyPlayerList DefaultInstance {
            get {
                return defaultInstance;
            }
        }
        public override MsgNotifyPlayerList DefaultInstanceForType {
            get {
                return defaultInstance;
            }
        }
        protected override MsgNotifyPlayerList ThisMessage {
            get {
                return this;
            }
        }
        /// <summary>
        /// Returns the instance's own list object, not a copy; on a built message that list has
        /// been made read-only, so callers cannot add players through it.
        /// </summary>
        public System.Collections.Generic.IList<MsgPlayer> PlayerListList {
            get {
                return playerList_;
            }
        }
        public int PlayerListCount {
            get {
                return playerList_.Count;
            }
        }
        /// <summary>
        /// Indexes straight into the list, so an index outside 0 to PlayerListCount - 1 fails in
        /// the list indexer.
        /// </summary>
        public MsgPlayer GetPlayerList(int index) {
            return playerList_[index];
        }
        /// <summary>
        /// An empty list is initialized. Otherwise every player must report itself initialized,
        /// which is where required fields inside MsgPlayer get checked during parsing, since the
        /// parser builds each element with BuildPartial.
        /// </summary>
        public override bool IsInitialized {
            get {
                foreach (MsgPlayer element in PlayerListList) {
                    if (!element.IsInitialized) {
                        return false;
                    }
                }
                return true;
            }
        }
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize;
            // Each player is written as its own field-1 record, in list order.
            foreach (MsgPlayer element in PlayerListList) {
                output.WriteMessage(1, element);
            }
        }
        public override int SerializedSize {
            get {
                // The cached value is reused on every later call, so it depends on the list not
                // changing after the first read; the read-only freeze in BuildPartial provides
                // this for built messages.
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }
                size = 0;
                foreach (MsgPlayer element in PlayerListList) {
                    // Each element costs a one-byte tag, a varint holding its length, and its own
                    // serialized size. For example, a 20-byte player adds 1 + 1 + 20 = 22 bytes.
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, element);
                }
                memoizedSerializedSize = size;
                return size;
            }
        }
        public override int GetHashCode() {
            // XOR ignores order, so the same players in another order give the same hash while
            // Equals still tells them apart. This is allowed, because equal lists must hash
            // equally but equal hashes need not mean equal lists.
            int hash = base.GetType().GetHashCode();
            foreach (MsgPlayer element in playerList_) {
                hash ^= element.GetHashCode();
            }
            return hash;
        }
        public override bool Equals(object obj) {
            MsgNotifyPlayerList other = obj as MsgNotifyPlayerList;
            if (other == null) {
                return false;
            }
            // The count check rejects lists of different length cheaply before the in-order,
            // element-by-element comparison.
            if (playerList_.Count != other.playerList_.Count) {
                return false;
            }
            for (int i = 0; i < playerList_.Count; i++) {
                if (!playerList_[i].Equals(other.playerList_[i])) {
                    return false;
                }
            }
            return true;
        }
        public override void PrintTo(System.IO.TextWriter writer) {
            // Prints the list under the name PlayerList using the library's field printer.
            Google.ProtocolBuffers.GeneratedMessageLite<MsgNotifyPlayerList, MsgNotifyPlayerList.Builder>.PrintField<MsgPlayer>("PlayerList", playerList_, writer);
        }
        /// <summary>
        /// Every ParseFrom overload runs the same path: a new builder, MergeFrom over the input,
        /// then BuildParsed, which rejects a result whose IsInitialized is false.
        /// </summary>
        public static MsgNotifyPlayerList ParseFrom(Google.ProtocolBuffers.ByteString data) {
            return CreateBuilder().MergeFrom(data).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(byte[] data) {
            return CreateBuilder().MergeFrom(data).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(System.IO.Stream input) {
            return CreateBuilder().MergeFrom(input).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
        }
        /// <summary>
        /// The delimited form first reads a varint length prefix and consumes only that many bytes,
        /// so several messages can follow one another on one stream.
        /// </summary>
        public static MsgNotifyPlayerList ParseDelimitedFrom(System.IO.Stream input) {
            return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
            return CreateBuilder().MergeFrom(input).BuildParsed();
        }
        public static MsgNotifyPlayerList ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
        }
        public static MsgNotifyPlayerList.Builder CreateBuilder() {
            return new MsgNotifyPlayerList.Builder();
        }
        /// <summary>
        /// Starts from a new builder merged with this message, so later edits to the builder go
        /// into a separate instance and leave this one unchanged.
        /// </summary>
        public override MsgNotifyPlayerList.Builder ToBuilder() {
            return CreateBuilder(this);
        }
        public override MsgNotifyPlayerList.Builder CreateBuilderForType() {
            return new MsgNotifyPlayerList.Builder();
        }
        public static MsgNotifyPlayerList.Builder CreateBuilder(MsgNotifyPlayerList prototype) {
            return new MsgNotifyPlayerList.Builder().MergeFrom(prototype);
        }
        public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgNotifyPlayerList, MsgNotifyPlayerList.Builder> {
            /// <summary>
            /// Each builder owns one mutable result instance. BuildPartial hands it out and nulls
            /// this field, so any later setter fails until Clear installs a new instance.
            /// </summary>
            private MsgNotifyPlayerList result = new MsgNotifyPlayerList();
            public Builder() {
            }
            protected override MsgNotifyPlayerList.Builder ThisBuilder {
                get {
                    return this;
                }
            }
            protected override MsgNotifyPlayerList MessageBeingBuilt {
                get {
                    return result;
                }
            }
            /// <summary>
            /// Replacing result with a fresh instance is how a builder becomes usable again after
            /// BuildPartial.
            /// </summary>
            public override MsgNotifyPlayerList.Builder Clear() {
                result = new MsgNotifyPlayerList();
                return this;
            }
            public override MsgNotifyPlayerList.Builder Clone() {
                // Merges the current state into a new builder; after BuildPartial this fails,
                // because result is null.
                return new MsgNotifyPlayerList.Builder().MergeFrom(result);
            }
            public override MsgNotifyPlayerList DefaultInstanceForType {
                get {
                    return MsgNotifyPlayerList.DefaultInstance;
                }
            }
            public override MsgNotifyPlayerList BuildPartial() {
                // A second build on the same builder is refused here, so two messages never share
                // one instance.
                if (result == null) {
                    throw new System.InvalidOperationException("build() has already been called on this Builder");
                }
                // Freezing makes the returned message immutable, even though its list is the same
                // object the builder filled.
                result.playerList_.MakeReadOnly();
                MsgNotifyPlayerList returnMe = result;
                result = null;
                return returnMe;
            }
            public override MsgNotifyPlayerList.Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
                if (other is MsgNotifyPlayerList) {
                    return MergeFrom((MsgNotifyPlayerList)other);
                }
                base.MergeFrom(other);
                return this;
            }
            public override MsgNotifyPlayerList.Builder MergeFrom(MsgNotifyPlayerList other) {
                // This is a reference comparison, not Equals: only the shared default instance
                // takes the shortcut, and an empty but distinct message falls through and adds
                // nothing.
                if (other == MsgNotifyPlayerList.DefaultInstance) {
                    return this;
                }
                // Merging appends other's players after those already present, with no
                // de-duplication. For example, 2 existing players plus 3 merged gives 5.
                if (other.playerList_.Count != 0) {
                    this.AddRange<MsgPlayer>(other.playerList_, result.playerList_);
                }
                return this;
            }
            public override MsgNotifyPlayerList.Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
                return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
            }
            public override MsgNotifyPlayerList.Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
                // The loop runs until ReadTag returns 0, which the stream reports at end of input,
                // or until an end-group tag closes an enclosing group.
                while (true) {
                    uint tag = input.ReadTag();
                    switch (tag) {
                    case 0:
                        return this;
                    default:
                        if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                            return this;
                        }
                        // Fields this message does not define are handed to the base class so the
                        // stream moves past them; none of this class's properties expose them.
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    // Tag 10 is field 1 with wire type 2, a length-prefixed embedded MsgPlayer.
                    // Placing this case after default does not change matching.
                    case 10:
                        MsgPlayer.Builder subBuilder = MsgPlayer.CreateBuilder();
                        input.ReadMessage(subBuilder, extensionRegistry);
                        // BuildPartial skips the element's required-field check at this point; the
                        // outer IsInitialized catches it when BuildParsed runs.
                        AddPlayerList(subBuilder.BuildPartial());
                        break;
                    }
                }
            }
            /// <summary>
            /// Exposes the live list of the message under construction, so changes made through it
            /// go straight into the next built message.
            /// </summary>
            public Google.ProtocolBuffers.Collections.IPopsicleList<MsgPlayer> PlayerListList {
                get {
                    return result.playerList_;
                }
            }
            public int PlayerListCount {
                get {
                    return result.PlayerListCount;
                }
            }
            public MsgPlayer GetPlayerList(int index) {
                return result.GetPlayerList(index);
            }
            /// <summary>
            /// Replaces the player at an existing index and cannot grow the list. A null value is
            /// rejected before the list is touched.
            /// </summary>
            public MsgNotifyPlayerList.Builder SetPlayerList(int index, MsgPlayer value) {
                Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(value, "value");
                result.playerList_[index] = value;
                return this;
            }
            public MsgNotifyPlayerList.Builder SetPlayerList(int index, MsgPlayer.Builder builderForValue) {
                Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
                // Unlike the parser's BuildPartial, Build checks the nested player's required
                // fields and throws if any are missing. It also consumes builderForValue.
                result.playerList_[index] = builderForValue.Build();
                return this;
            }
            public MsgNotifyPlayerList.Builder AddPlayerList(MsgPlayer value) {
                Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(value, "value");
                result.playerList_.Add(value);
                return this;
            }
            public MsgNotifyPlayerList.Builder AddPlayerList(MsgPlayer.Builder builderForValue) {
                Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
                result.playerList_.Add(builderForValue.Build());
                return this;
            }
            /// <summary>
            /// Appends the values in the order the sequence yields them, after any players already
            /// present.
            /// </summary>
            public MsgNotifyPlayerList.Builder AddRangePlayerList(System.Collections.Generic.IEnumerable<MsgPlayer> values) {
                this.AddRange<MsgPlayer>(values, result.playerList_);
                return this;
            }
            /// <summary>
            /// Empties the list in place; the builder stays usable.
            /// </summary>
            public MsgNotifyPlayerList.Builder ClearPlayerList() {
                result.playerList_.Clear();
                return this;
            }
        }
    }
    /// <summary>
    /// Message with seven float fields and one int32 index. As IsInitialized shows, fields 1 to 6
    /// (x, y, vx, vy, rotAngle, index) are required and h and vh are optional.
    /// </summary>
    public sealed class MsgMonsterMovement : Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder> {
        public const int XFieldNumber = 1;
        public const int YFieldNumber = 2;
        public const int VxFieldNumber = 3;
        public const int VyFieldNumber = 4;
        public const int RotAngleFieldNumber = 5;
        public const int IndexFieldNumber = 6;
        public const int HFieldNumber = 7;
        public const int VhFieldNumber = 8;
        private static readonly MsgMonsterMovement defaultInstance;
        /// <summary>
        /// Each value has a has-flag, and a field counts as present only through its flag. A value
        /// set to 0f therefore differs from an unset field in Equals, in the output and in
        /// IsInitialized.
        /// </summary>
        private bool hasX;
        private float x_;
        private bool hasY;
        private float y_;
        private bool hasVx;
        private float vx_;
        private bool hasVy;
        private float vy_;
        private bool hasRotAngle;
        private float rotAngle_;
        private bool hasIndex;
        private int index_;
        private bool hasH;
        private float h_;
        private bool hasVh;
        private float vh_;
        /// <summary>
        /// Uses the same -1 sentinel as MsgNotifyPlayerList: -1 means the size has not been
        /// computed yet.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public MsgMonsterMovement() {
        }
        static MsgMonsterMovement() {
            // No field is set on the default instance, so its IsInitialized is false.
            defaultInstance = new MsgMonsterMovement.Builder().BuildPartial();
            object.ReferenceEquals(ICarProto.Descriptor, null);
        }
        public static MsgMonsterMovement DefaultInstance {
            get {
                return defaultInstance;
            }
        }
        public override MsgMonsterMovement DefaultInstanceForType {
            get {
                return defaultInstance;
            }
        }
        protected override MsgMonsterMovement ThisMessage {
            get {
                return this;
            }
        }
        public bool HasX {
            get {
                return hasX;
            }
        }
        /// <summary>
        /// Returns 0f when HasX is false, so check HasX before treating the value as meaningful.
        /// </summary>
        public float X {
            get {
                return x_;
            }
        }
        public bool HasY {
            get {
                return hasY;
            }
        }
        public float Y {
            get {
                return y_;
            }
        }
        public bool HasVx {
            get {
                return hasVx;
            }
        }
        public float Vx {
            get {
                return vx_;
            }
        }
        public bool HasVy {
            get {
                return hasVy;
            }
        }
        public float Vy {
            get {
                return vy_;
            }
        }
        public bool HasRotAngle {
            get {
                return hasRotAngle;
            }
        }
        public float RotAngle {
            get {
                return rotAngle_;
            }
        }
        public bool HasIndex {
            get {
                return hasIndex;
            }
        }
        /// <summary>
        /// Read HasIndex first, because 0 is both a valid index and the unset value.
        /// </summary>
        public int Index {
            get {
                return index_;
            }
        }
        public bool HasH {
            get {
                return hasH;
            }
        }
        public float H {
            get {
                return h_;
            }
        }
        public bool HasVh {
            get {
                return hasVh;
            }
        }
        public float Vh {
            get {
                return vh_;
            }
        }
        /// <summary>
        /// Fields 1 to 6 must all be present, while h and vh may be missing. For example, a message
        /// with x, y, vx, vy and rotAngle but no index is not initialized, and ParseFrom then fails
        /// at BuildParsed.
        /// </summary>
        public override bool IsInitialized {
            get {
                if (!hasX) {
                    return false;
                }
                if (!hasY) {
                    return false;
                }
                if (!hasVx) {
                    return false;
                }
                if (!hasVy) {
                    return false;
                }
                if (!hasRotAngle) {
                    return false;
                }
                if (!hasIndex) {
                    return false;
                }
                return true;
            }
        }
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize;
            // Fields are written in field-number order and only when their flag is set, so an
            // unset h or vh takes no bytes.
            if (HasX) {
                output.WriteFloat(1, X);
            }
            if (HasY) {
                output.WriteFloat(2, Y);
            }
            if (HasVx) {
                output.WriteFloat(3, Vx);
            }
            if (HasVy) {
                output.WriteFloat(4, Vy);
            }
            if (HasRotAngle) {
                output.WriteFloat(5, RotAngle);
            }
            if (HasIndex) {
                output.WriteInt32(6, Index);
            }
            if (HasH) {
                output.WriteFloat(7, H);
            }
            if (HasVh) {
                output.WriteFloat(8, Vh);
            }
        }
        public override int SerializedSize {
            get {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }
                size = 0;
                if (HasX) {
                    // Each float costs a one-byte tag plus 4 fixed bytes, so every present float
                    // field adds 5 bytes.
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(1, X);
                }
                if (HasY) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(2, Y);
                }
                if (HasVx) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(3, Vx);
                }
                if (HasVy) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(4, Vy);
                }
                if (HasRotAngle) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(5, RotAngle);
                }
                if (HasIndex) {
                    // Int32 is written as a varint after a one-byte tag. Index 3 takes 2 bytes,
                    // while a negative index is sign-extended to 10 varint bytes, 11 in all. With
                    // all eight fields set and index 3, the total is 7 × 5 + 2 = 37 bytes.
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, Index);
                }
                if (HasH) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(7, H);
                }
                if (HasVh) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeFloatSize(8, Vh);
                }
                memoizedSerializedSize = size;
                return size;
            }
        }
        public override int GetHashCode() {
            // Only present fields feed the XOR, so an unset field and a field set to 0 add the
            // same 0 to the hash; Equals still separates them by flag.
            int hash = base.GetType().GetHashCode();
            if (hasX) {
                hash ^= x_.GetHashCode();
            }
            if (hasY) {
                hash ^= y_.GetHashCode();
            }
            if (hasVx) {
                hash ^= vx_.GetHashCode();
            }
            if (hasVy) {
                hash ^= vy_.GetHashCode();
            }
            if (hasRotAngle) {
                hash ^= rotAngle_.GetHashCode();
            }
            if (hasIndex) {
                hash ^= index_.GetHashCode();
            }
            if (hasH) {
                hash ^= h_.GetHashCode();
            }
            if (hasVh) {
                hash ^= vh_.GetHashCode();
            }
            return hash;
        }
        public override bool Equals(object obj) {
            MsgMonsterMovement other = obj as MsgMonsterMovement;
            if (other == null) {
                return false;
            }
            // A field must be present in both messages or in neither, and values are compared only
            // when it is present. float.Equals treats NaN as equal to NaN, unlike ==.
            if (hasX != other.hasX || hasX && !x_.Equals(other.x_)) {
                return false;
            }
            if (hasY != other.hasY || hasY && !y_.Equals(other.y_)) {
                return false;
            }
            if (hasVx != other.hasVx || hasVx && !vx_.Equals(other.vx_)) {
                return false;
            }
            if (hasVy != other.hasVy || hasVy && !vy_.Equals(other.vy_)) {
                return false;
            }
            if (hasRotAngle != other.hasRotAngle || hasRotAngle && !rotAngle_.Equals(other.rotAngle_)) {
                return false;
            }
            if (hasIndex != other.hasIndex || hasIndex && !index_.Equals(other.index_)) {
                return false;
            }
            if (hasH != other.hasH || hasH && !h_.Equals(other.h_)) {
                return false;
            }
            if (hasVh != other.hasVh || hasVh && !vh_.Equals(other.vh_)) {
                return false;
            }
            return true;
        }
        public override void PrintTo(System.IO.TextWriter writer) {
            // Each call passes the has-flag along with the value, so the printer knows whether the
            // field is set.
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("x", hasX, x_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("y", hasY, y_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("vx", hasVx, vx_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("vy", hasVy, vy_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("rotAngle", hasRotAngle, rotAngle_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("index", hasIndex, index_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("h", hasH, h_, writer);
            Google.ProtocolBuffers.GeneratedMessageLite<MsgMonsterMovement, MsgMonsterMovement.Builder>.PrintField("vh", hasVh, vh_, writer);
        }
        /// <summary>
        /// Follows the same parse path as MsgNotifyPlayerList: a builder, the tag-dispatch merge,
        /// then BuildParsed with its required-field check.
        /// </summary>
        public static MsgMonsterMovement ParseFrom(Google.ProtocolBuffers.ByteString data) {
            return CreateBuilder().MergeFrom(data).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(byte[] data) {
            return CreateBuilder().MergeFrom(data).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(System.IO.Stream input) {
            return CreateBuilder().MergeFrom(input).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
        }
        public static MsgMonsterMovement ParseDelimitedFrom(System.IO.Stream input) {
            return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
        }
        public static MsgMonsterMovement ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
            return CreateBuilder().MergeFrom(input).BuildParsed();
        }
        public static MsgMonsterMovement ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
        }
        public static MsgMonsterMovement.Builder CreateBuilder() {
            return new MsgMonsterMovement.Builder();
        }
        public override MsgMonsterMovement.Builder ToBuilder() {
            return CreateBuilder(this);
        }
        public override MsgMonsterMovement.Builder CreateBuilderForType() {
            return new MsgMonsterMovement.Builder();
        }
        public static MsgMonsterMovement.Builder CreateBuilder(MsgMonsterMovement prototype) {
            return new MsgMonsterMovement.Builder().MergeFrom(prototype);
        }
        public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgMonsterMovement, MsgMonsterMovement.Builder> {
            private MsgMonsterMovement result = new MsgMonsterMovement();
            public Builder() {
            }
            protected override MsgMonsterMovement.Builder ThisBuilder {
                get {
                    return this;
                }
            }
            protected override MsgMonsterMovement MessageBeingBuilt {
                get {
                    return result;
                }
            }
            /// <summary>
            /// Clear replaces result with a fresh instance, which is the only way to reuse this
            /// builder after BuildPartial has nulled it.
            /// </summary>
            public override MsgMonsterMovement.Builder Clear() {
                result = new MsgMonsterMovement();
                return this;
            }
            public override MsgMonsterMovement.Builder Clone() {
                return new MsgMonsterMovement.Builder().MergeFrom(result);
            }
            public override MsgMonsterMovement DefaultInstanceForType {
                get {
                    return MsgMonsterMovement.DefaultInstance;
                }
            }
            public override MsgMonsterMovement BuildPartial() {
                if (result == null) {
                    throw new System.InvalidOperationException("build() has already been called on this Builder");
                }
                // There is no list to freeze here; handing out result and nulling the field is
                // enough to keep the built message unchanged.
                MsgMonsterMovement returnMe = result;
                result = null;
                return returnMe;
            }
            public override MsgMonsterMovement.Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
                if (other is MsgMonsterMovement) {
                    return MergeFrom((MsgMonsterMovement)other);
                }
                base.MergeFrom(other);
                return this;
            }
            public override MsgMonsterMovement.Builder MergeFrom(MsgMonsterMovement other) {
                // Only fields present in other overwrite this builder's values. For example,
                // merging {x=1} into a builder holding x=5, y=2 gives x=1, y=2.
                if (other == MsgMonsterMovement.DefaultInstance) {
                    return this;
                }
                if (other.HasX) {
                    X = other.X;
                }
                if (other.HasY) {
                    Y = other.Y;
                }
                if (other.HasVx) {
                    Vx = other.Vx;
                }
                if (other.HasVy) {
                    Vy = other.Vy;
                }
                if (other.HasRotAngle) {
                    RotAngle = other.RotAngle;
                }
                if (other.HasIndex) {
                    Index = other.Index;
                }
                if (other.HasH) {
                    H = other.H;
                }
                if (other.HasVh) {
                    Vh = other.Vh;
                }
                return this;
            }
            public override MsgMonsterMovement.Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
                return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
            }
            public override MsgMonsterMovement.Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
                while (true) {
                    // Each tag packs the field number and wire type as (field << 3) | type. Floats
                    // use type 5 (fixed 32-bit), so field 1 is 13 and field 8 is 69; index uses
                    // type 0 (varint), so field 6 is 48.
                    uint tag = input.ReadTag();
                    switch (tag) {
                    case 0:
                        return this;
                    default:
                        if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                            return this;
                        }
                        // A known field number with an unexpected wire type also lands here,
                        // because only exact tag values match the cases, and it is skipped like an
                        // unknown field.
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    case 13:
                        // If a field appears more than once in the input, each occurrence
                        // overwrites the previous one, so the last value wins.
                        X = input.ReadFloat();
                        break;
                    case 21:
                        Y = input.ReadFloat();
                        break;
                    case 29:
                        Vx = input.ReadFloat();
                        break;
                    case 37:
                        Vy = input.ReadFloat();
                        break;
                    case 45:
                        RotAngle = input.ReadFloat();
                        break;
                    case 48:
                        Index = input.ReadInt32();
                        break;
                    case 61:
                        H = input.ReadFloat();
                        break;
                    case 69:
                        Vh = input.ReadFloat();
                        break;
                    }
                }
            }
            public bool HasX {
                get {
                    return result.HasX;
                }
            }
            public float X {
                get {
                    return result.X;
                }
                set {
                    SetX(value);
                }
            }
            /// <summary>
            /// Setting raises the flag and stores the value on the builder's result. It throws once
            /// BuildPartial has nulled result, until Clear is called.
            /// </summary>
            public MsgMonsterMovement.Builder SetX(float value) {
                result.hasX = true;
                result.x_ = value;
                return this;
            }
            /// <summary>
            /// Clearing drops the flag and resets the value to 0f, so the field leaves the output;
            /// because x is required, IsInitialized becomes false again.
            /// </summary>
            public MsgMonsterMovement.Builder ClearX() {
                result.hasX = false;
                result.x_ = 0f;
                return this;
            }
            public bool HasY {
                get {
                    return result.HasY;
                }
            }
            public float Y {
                get {
                    return result.Y;
                }
                set {
                    SetY(value);
                }
            }
            public MsgMonsterMovement.Builder SetY(float value) {
                result.hasY = true;
                result.y_ = value;
                return this;
            }
            public MsgMonsterMovement.Builder ClearY() {
                result.hasY = false;
                result.y_ = 0f;
                return this;
            }
            public bool HasVx {
                get {
                    return result.HasVx;
                }
            }
            public float Vx {
                get {
                    return result.Vx;
                }
                set {
                    SetVx(value);
                }
            }
            public MsgMonsterMovement.Builder SetVx(float value) {
                result.hasVx = true;
                result.vx_ = value;
                return this;
            }
            public MsgMonsterMovement.Builder ClearVx() {
                result.hasVx = false;
                result.vx_ = 0f;
                return this;
            }
            public bool HasVy {
                get {
                    return result.HasVy;
                }
            }
            public float Vy {
                get {
                    return result.Vy;
                }
                set {
                    SetVy(value);
                }
            }
            public MsgMonsterMovement.Builder SetVy(float value) {
                result.hasVy = true;
                result.vy_ = value;
                return this;
            }
            public MsgMonsterMovement.Builder ClearVy() {
                result.hasVy = false;
                result.vy_ = 0f;
                return this;
            }
            public bool HasRotAngle {
                get {
                    return result.HasRotAngle;
                }
            }
            public float RotAngle {
                get {
                    return result.RotAngle;
                }
                set {
                    SetRotAngle(value);
                }
            }
            public MsgMonsterMovement.Builder SetRotAngle(float value) {
                result.hasRotAngle = true;
                result.rotAngle_ = value;
                return this;
            }
            public MsgMonsterMovement.Builder ClearRotAngle() {
                result.hasRotAngle = false;
                result.rotAngle_ = 0f;
                return this;
            }
            public bool HasIndex {
                get {
                    return result.HasIndex;
                }
            }
            public int Index {
                get {
                    return result.Index;
                }
                set {
                    SetIndex(value);
                }
            }
            /// <summary>
            /// Any int is accepted; a negative value is legal but costs 10 varint bytes on the
            /// wire.
            /// </summary>
            public MsgMonsterMovement.Builder SetIndex(int value) {
                result.hasIndex = true;
                result.index_ = value;
                return this;
            }
            public MsgMonsterMovement.Builder ClearIndex() {
                result.hasIndex = false;
                result.index_ = 0;
                return this;
            }
            public bool HasH {
                get {
                    return result.HasH;
                }
            }
            public float H {
                get {
                    return result.H;
                }
                set {
                    SetH(value);
                }
            }
            public MsgMonsterMovement.Builder SetH(float value) {
                result.hasH = true;
                result.h_ = value;
                return this;
            }
            /// <summary>
            /// h is optional, so clearing it keeps a message that has the six required fields
            /// initialized.
            /// </summary>
            public MsgMonsterMovement.Builder ClearH() {
                result.hasH = false;
                result.h_ = 0f;
                return this;
            }
            public bool HasVh {
                get {
                    return result.HasVh;
                }
            }
            public float Vh {
                get {
                    return result.Vh;
                }
                set {
                    SetVh(value);
                }
            }
            public MsgMonsterMovement.Builder SetVh(float value) {
                result.hasVh = true;
                result.vh_ = value;
                return this;
            }
            /// <summary>
            /// As with ClearH, this leaves IsInitialized unaffected because vh is optional; only
            /// the output size drops, by 5 bytes.
            /// </summary>
            public MsgMonsterMovement.Builder ClearVh() {
                result.hasVh = false;
                result.vh_ = 0f;
                return this;
            }
        }
    }
}
