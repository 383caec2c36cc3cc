/*
 * Defines a protocol-buffers lite message with two required int32 fields, numbered 1 and 2, as an
 * immutable message class with a nested mutable Builder. A Builder collects values in a private
 * message instance. BuildPartial hands that instance out and drops the builder's reference to it.
 * Every ParseFrom overload creates a fresh Builder, merges tagged varints from its input and
 * finishes with BuildParsed. WriteTo emits only the fields whose has-flag is set, and
 * SerializedSize caches its result after the first read.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol
{
    #region Messages
    public sealed class MsgMonsterCommand : pb::GeneratedMessageLite<MsgMonsterCommand, MsgMonsterCommand.Builder>
    {
        #region Static variables
        /// <summary>
        /// Built from an empty Builder, so both has-flags are false and IsInitialized reports false
        /// for this shared instance.
        /// </summary>
        private static readonly RaceProtocol.MsgMonsterCommand defaultInstance = new MsgMonsterCommand.Builder().BuildPartial();
        #endregion

        static MsgMonsterCommand()
        {
            // Reading the static Descriptor property forces ICarProto's type initializer to run
            // before this type is used; the comparison result is discarded.
            object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
        }

        #region Properties
        public static RaceProtocol.MsgMonsterCommand DefaultInstance
        {
            get { return defaultInstance; }
        }

        public override RaceProtocol.MsgMonsterCommand DefaultInstanceForType
        {
            get { return defaultInstance; }
        }

        protected override RaceProtocol.MsgMonsterCommand ThisMessage
        {
            get { return this; }
        }


        /// <summary>
        /// Field 1 with wire type varint (0) gives the wire tag (1 &lt;&lt; 3) | 0 = 8, which
        /// MergeFrom matches below.
        /// </summary>
        public const int CommandIdFieldNumber = 1;
        /// <summary>
        /// Separates an unset field from one explicitly set to 0; only the Builder writes it,
        /// through its result reference.
        /// </summary>
        private bool hasCommandId;
        private int commandId_;
        public bool HasCommandId
        {
            get { return hasCommandId; }
        }
        public int CommandId
        {
            get { return commandId_; }
        }

        /// <summary>
        /// Field 2 with wire type varint gives tag (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        public const int IndexFieldNumber = 2;
        private bool hasIndex;
        private int index_;
        public bool HasIndex
        {
            get { return hasIndex; }
        }
        public int Index
        {
            get { return index_; }
        }


        /// <summary>
        /// Both fields are required, so a message with only CommandId set is not initialized.
        /// </summary>
        public override bool IsInitialized
        {
            get
            {
                if (!hasCommandId) return false;

                if (!hasIndex) return false;

                return true;
            }
        }
        #endregion 

        #region Methods
        public override void WriteTo(pb::CodedOutputStream output)
        {
           
            int size = SerializedSize;
            // Unset fields produce no bytes, and set fields are written in field-number order.
            if (HasCommandId)
            {
                output.WriteInt32(1, CommandId);
            }
            if (HasIndex)
            {
                output.WriteInt32(2, Index);
            }

        }


        /// <summary>
        /// -1 marks the size as not yet computed; a real size is never negative, so the sentinel
        /// cannot collide with one.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public override int SerializedSize
        {
            get
            {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasCommandId)
                {
                    // Counts the one-byte tag plus the varint. CommandId 5 takes 2 bytes, while a
                    // negative value is sign-extended to a 10-byte varint and takes 11.
                    size += pb::CodedOutputStream.ComputeInt32Size(1, CommandId);
                }
                if (HasIndex)
                {
                    size += pb::CodedOutputStream.ComputeInt32Size(2, Index);
                }

                memoizedSerializedSize = size;
                return size;
            } 
        }

        public override int GetHashCode() {
            // Seeding with the type's hash separates this message from other types holding the
            // same numbers. Fields are XORed in, so CommandId 3 with Index 3 cancels back to the
            // bare type hash.
            int hash = GetType().GetHashCode();
            if (hasCommandId) hash ^= commandId_.GetHashCode();
            if (hasIndex) hash ^= index_.GetHashCode();

            return hash;
        }

        public override bool Equals(object obj)
        {
            RaceProtocol.MsgMonsterCommand other = obj as RaceProtocol.MsgMonsterCommand;
            if (other == null)
            {
                return false;
            }
            
            // Both sides must agree on the has-flag, and the stored value is compared only when
            // the field is set.
            if (hasCommandId != other.hasCommandId || (hasCommandId && !commandId_.Equals(other.commandId_))) return false;
            if (hasIndex != other.hasIndex || (hasIndex && !index_.Equals(other.index_))) return false;

            return true;
        }

        /// <summary>
        /// Passes each has-flag along with its value so the base PrintField can decide whether to
        /// print the field.
        /// </summary>
        public override void PrintTo(global::System.IO.TextWriter writer)
        {
            PrintField("commandId", hasCommandId, commandId_, writer);
            PrintField("index", hasIndex, index_, writer);
        }
        #endregion

        /// <summary>
        /// A field missing from the input keeps its has-flag false in the parsed message.
        /// </summary>
        public static RaceProtocol.MsgMonsterCommand ParseFrom(pb::ByteString data)
        {
            return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry)
        {
            return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(byte[] data)
        {
            return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry)
        {
            return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(global::System.IO.Stream input)
        {
            return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry)
        {
            return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
        }
        /// <summary>
        /// The delimited form reads a varint length prefix first and then parses exactly that many
        /// bytes, so several messages can share one stream.
        /// </summary>
        public static RaceProtocol.MsgMonsterCommand ParseDelimitedFrom(global::System.IO.Stream input)
        {
            return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry)
        {
            return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(pb::CodedInputStream input)
        {
            return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
        }
        public static RaceProtocol.MsgMonsterCommand ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry)
        {
            return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
        }

        #region Builder

        public static Builder CreateBuilder() { return new RaceProtocol.MsgMonsterCommand.Builder(); }
        /// <summary>
        /// The new builder receives copies of the set int values, so editing it leaves this message
        /// unchanged.
        /// </summary>
        public override Builder ToBuilder() { return CreateBuilder(this); }
        public override Builder CreateBuilderForType() { return new RaceProtocol.MsgMonsterCommand.Builder(); }
        public static Builder CreateBuilder(RaceProtocol.MsgMonsterCommand prototype) {
            return new Builder().MergeFrom(prototype);
        }

        public sealed class Builder : pb::GeneratedBuilderLite<RaceProtocol.MsgMonsterCommand, Builder>
        {
            /// <summary>
            /// Holds the message under construction; it is null after BuildPartial until Clear
            /// assigns a fresh instance.
            /// </summary>
            private RaceProtocol.MsgMonsterCommand result = new RaceProtocol.MsgMonsterCommand();

            protected override RaceProtocol.MsgMonsterCommand.Builder ThisBuilder {
                get { return this; }
            }
            #region Constructors
            public Builder()
            {
                
            }
            #endregion

            #region Accessors
            protected override RaceProtocol.MsgMonsterCommand MessageBeingBuilt
            {
                get { return result; }
            }
            #endregion

            #region Implementation of IBuilderLite
            /// <summary>
            /// Discards all set fields and also makes a builder usable again after it has been
            /// built.
            /// </summary>
            public override Builder Clear()
            {
                result = new RaceProtocol.MsgMonsterCommand();
                return this;
            }

            public override Builder Clone()
            {
                return new RaceProtocol.MsgMonsterCommand.Builder().MergeFrom(result);
            }

            public override RaceProtocol.MsgMonsterCommand DefaultInstanceForType
            {
                get { return global::RaceProtocol.MsgMonsterCommand.DefaultInstance; }
            }

            /// <summary>
            /// Returns the very instance the setters wrote to, not a copy. Nulling result stops
            /// later setters from mutating a message that has already been handed out, and a second
            /// call throws.
            /// </summary>
            public override RaceProtocol.MsgMonsterCommand BuildPartial()
            {
                if (result == null)
                {
                    throw new global::System.InvalidOperationException("build() has already been called on this Builder");
                }
                RaceProtocol.MsgMonsterCommand returnMe = result;
                result = null;
                return returnMe;
            }

            public override Builder MergeFrom(pb::IMessageLite other)
            {
                // Any other message type goes to the base implementation.
                if (other is RaceProtocol.MsgMonsterCommand) {
                    return MergeFrom((RaceProtocol.MsgMonsterCommand) other);
                } else {
                    base.MergeFrom(other);
                    return this;
                }
            }

            public override Builder MergeFrom(RaceProtocol.MsgMonsterCommand other)
            {
                // Merging the default instance is a no-op because it has no fields set. Otherwise
                // set fields overwrite and unset ones keep the builder's value: a builder holding
                // (4, 1) merged with a message holding only Index 9 becomes (4, 9).
                if (other == global::RaceProtocol.MsgMonsterCommand.DefaultInstance) return this;
                if (other.HasCommandId) {
                    CommandId = other.CommandId;
                }
                if (other.HasIndex) {
                    Index = other.Index;
                }

                return this;
            }

            public override Builder MergeFrom(pb::CodedInputStream input) 
            {
                return MergeFrom(input, pb::ExtensionRegistry.Empty);
            }
            
            public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry)
            {
                // Reads tags until 0 (end of input) or an end-group tag. A repeated field
                // overwrites its earlier value, so the last occurrence wins.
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
                            // Tags not listed here go to the base ParseUnknownField, including
                            // field 1 or 2 sent with a different wire type (for example tag 10).
                            ParseUnknownField(input, extensionRegistry, tag);
                            break;
                        }                        
                        case 8: {
                            // Matches tag 8, which is field 1 encoded as a varint.
                            CommandId = input.ReadInt32();
                            break;
                        }
                        case 16: {
                            // Matches tag 16, which is field 2 encoded as a varint.
                            Index = input.ReadInt32();
                            break;
                        }                        
                     }
                }
            }
            #endregion

                public bool HasCommandId {
                    get { return result.HasCommandId; }
                }
                public int CommandId {
                    get { return result.CommandId; }
                    set { SetCommandId(value); }
                }
                /// <summary>
                /// Writes straight into result. After BuildPartial, result is null, so Clear must
                /// be called before setting again.
                /// </summary>
                public Builder SetCommandId(int value) {
                    result.hasCommandId = true;
                    result.commandId_ = value;
                    return this;
                }
                /// <summary>
                /// Resets both the flag and the value, returning the field to the state of a
                /// freshly created message.
                /// </summary>
                public Builder ClearCommandId() {
                    result.hasCommandId = false;
                    result.commandId_ = 0;
                    return this;
                }
                
                public bool HasIndex {
                    get { return result.HasIndex; }
                }
                public int Index {
                    get { return result.Index; }
                    set { SetIndex(value); }
                }
                /// <summary>
                /// Works like SetCommandId, but for field 2.
                /// </summary>
                public Builder SetIndex(int value) {
                    result.hasIndex = true;
                    result.index_ = value;
                    return this;
                }
                /// <summary>
                /// Works like ClearCommandId, but for field 2.
                /// </summary>
                public Builder ClearIndex() {
                    result.hasIndex = false;
                    result.index_ = 0;
                    return this;
                }
        }
        #endregion
    }
    #endregion
}
