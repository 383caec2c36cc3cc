/*
 * Defines three protocol-buffer lite message types, each with a nested mutable Builder, using the
 * Google.ProtocolBuffers runtime. MsgDestroyProp carries an int at field 1 and a string at field
 * 2, and both are required by IsInitialized. MsgAckSelfFinishRace and MsgCheckLink each carry one
 * required int at field 1. Every ParseFrom path creates a fresh Builder, merges the input into it,
 * then finishes with BuildParsed. Serialization reads SerializedSize, which caches its result,
 * before WriteTo emits the fields. Each Builder owns one private result instance that its setters
 * write into directly, and BuildPartial hands that instance out and drops the builder's reference
 * to it.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;

namespace RaceProtocol {
    /// <summary>
    /// Nothing on the message can change its fields. Only the nested Builder writes the private
    /// fields, through its result reference.
    /// </summary>
    public sealed class MsgDestroyProp : pb::GeneratedMessageLite<MsgDestroyProp, MsgDestroyProp.Builder> {
      /// <summary>
      /// This instance is built from an empty builder, so no field is marked present and
      /// IsInitialized is false for it. The builder's MergeFrom treats it as a source with nothing
      /// to copy.
      /// </summary>
      private static readonly MsgDestroyProp defaultInstance = new Builder().BuildPartial();
      public static MsgDestroyProp DefaultInstance {
        get { return defaultInstance; }
      }

      public override MsgDestroyProp DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MsgDestroyProp ThisMessage {
        get { return this; }
      }

      /// <summary>
      /// Each field pairs a presence flag with a value. The flag, not the value, decides whether
      /// the field is written, sized, hashed, compared and printed, so a PropType explicitly set to
      /// 0 differs from an unset one.
      /// </summary>
      private bool hasPropType;
      private int propType_;
      /// <summary>
      /// The field number and wire type together make the tag that the builder matches: (1 &lt;&lt;
      /// 3) | 0 = 8 for this varint field.
      /// </summary>
      public const int PropTypeFieldNumber = 1;
      public bool HasPropType {
        get { return hasPropType; }
      }
      public int PropType {
        get { return propType_; }
      }

      private bool hasGuid;
      /// <summary>
      /// Guid starts as an empty string, and SetGuid rejects null, so the Guid getter does not
      /// return null.
      /// </summary>
      private string guid_ = "";
      /// <summary>
      /// Field 2 is length-delimited, which gives the tag (2 &lt;&lt; 3) | 2 = 18.
      /// </summary>
      public const int GuidFieldNumber = 2;
      public bool HasGuid {
        get { return hasGuid; }
      }
      public string Guid {
        get { return guid_; }
      }

      /// <summary>
      /// Both fields must be present. Bytes that never carry one of the two tags yield a message
      /// that fails this check.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasPropType) return false;
          if (!hasGuid) return false;
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        // Reading SerializedSize here fills the cached size before any bytes are written.
        int size = SerializedSize;
        // Fields are emitted in field-number order, and any unset field is left out entirely.
        if (HasPropType) {
          output.WriteInt32(1, PropType);
        }
        if (HasGuid) {
          output.WriteString(2, Guid);
        }
      }

      /// <summary>
      /// -1 marks the size as not yet computed. A real encoded size is never negative, so it cannot
      /// be mistaken for -1.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          if (size != -1) return size;

          size = 0;
          if (HasPropType) {
            // PropType 5 costs one tag byte plus one varint byte, 2 in all. A negative int32 is
            // sign-extended to a 10-byte varint, so it costs 11 bytes.
            size += pb::CodedOutputStream.ComputeInt32Size(1, PropType);
          }
          if (HasGuid) {
            // A Guid of "abc" costs 1 tag byte + 1 length byte + 3 UTF-8 bytes = 5. Together with
            // PropType 5, the total is 7.
            size += pb::CodedOutputStream.ComputeStringSize(2, Guid);
          }
          // The cache is never reset on this instance, so it stays correct only while the fields
          // keep the values they had when first measured.
          memoizedSerializedSize = size;
          return size;
        }
      }

      public override int GetHashCode() {
        // The hash starts from the runtime type, and each present field is XORed in. Messages of
        // different types with the same contents usually hash apart.
        int hash = GetType().GetHashCode();
        if (hasPropType) hash ^= propType_.GetHashCode();
        if (hasGuid) hash ^= guid_.GetHashCode();
        return hash;
      }
      public override bool Equals(object obj) {
        MsgDestroyProp other = obj as MsgDestroyProp;
        if (other == null) return false;
        // Presence must match first. Values are compared only when both sides have the field.
        if (hasPropType != other.hasPropType || (hasPropType && !propType_.Equals(other.propType_))) return false;
        if (hasGuid != other.hasGuid || (hasGuid && !guid_.Equals(other.guid_))) return false;
        return true;
      }
      
      public override void PrintTo(global::System.IO.TextWriter writer) {
        // The base PrintField is given the presence flag along with the value and the field name.
        PrintField("propType", hasPropType, propType_, writer);
        PrintField("guid", hasGuid, guid_, writer);
      }

      /// <summary>
      /// All ParseFrom overloads take the same route: a new builder, then MergeFrom, then
      /// BuildParsed. They differ only in the input source and whether an extension registry is
      /// passed.
      /// </summary>
      public static MsgDestroyProp ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      /// <summary>
      /// The delimited variants read a length prefix before the message body, so several messages
      /// can sit back to back in one stream.
      /// </summary>
      public static MsgDestroyProp ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static MsgDestroyProp ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgDestroyProp ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }

      public static Builder CreateBuilder() { return new Builder(); }
      /// <summary>
      /// ToBuilder copies this message's present fields into a new builder and leaves this instance
      /// untouched.
      /// </summary>
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgDestroyProp prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed class Builder : pb::GeneratedBuilderLite<MsgDestroyProp, Builder> {
        protected override Builder ThisBuilder {
          get { return this; }
        }
        public Builder() {
        }

        /// <summary>
        /// This is the message under construction. Setters write straight into its private fields,
        /// and BuildPartial hands it out and sets this reference to null.
        /// </summary>
        private MsgDestroyProp result = new MsgDestroyProp();

        protected override MsgDestroyProp MessageBeingBuilt {
          get { return result; }
        }

        public override Builder Clear() {
          // Clear replaces the instance rather than resetting it, so a message already handed out
          // is not altered. It also makes the builder usable again after a build.
          result = new MsgDestroyProp();
          return this;
        }

        public override Builder Clone() {
          // Clone copies the present fields into a separate builder, so later changes to one do
          // not reach the other.
          return new Builder().MergeFrom(result);
        }

        public override MsgDestroyProp DefaultInstanceForType {
          get { return global::RaceProtocol.MsgDestroyProp.DefaultInstance; }
        }

        public override MsgDestroyProp BuildPartial() {
          // A null result means this builder has already produced its message. Throwing here keeps
          // two owners from sharing one mutable instance.
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgDestroyProp returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          // A message of this exact type takes the typed merge, and any other message goes to the
          // base class.
          if (other is MsgDestroyProp) {
            return MergeFrom((MsgDestroyProp) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        public override Builder MergeFrom(MsgDestroyProp other) {
          // This reference check against the empty default skips the work, since the default has
          // no present fields to copy.
          if (other == global::RaceProtocol.MsgDestroyProp.DefaultInstance) return this;
          // Only fields present on other overwrite this builder, and absent ones keep their
          // current values. For example, merging {PropType 3} into {PropType 1, Guid "x"} gives
          // {PropType 3, Guid "x"}.
          if (other.HasPropType) {
            PropType = other.PropType;
          }
          if (other.HasGuid) {
            Guid = other.Guid;
          }
          return this;
        }

        public override Builder MergeFrom(pb::CodedInputStream input) {
          // Parsing without a registry uses the empty extension registry.
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }

        public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          // The loop reads tag after tag until a stop tag. A field that appears twice overwrites
          // the earlier value, so the last occurrence wins.
          while (true) {
            uint tag = input.ReadTag();
            switch (tag) {
              // ReadTag yields 0 at the end of input, which ends the merge normally.
              case 0: {
                return this;
              }
              default: {
                // An end-group tag also returns, leaving the stream where an enclosing group
                // reader expects it.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  return this;
                }
                // Every other tag goes to the base ParseUnknownField. This includes a known field
                // with the wrong wire type, for example field 1 sent length-delimited as tag 10.
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              // Tag 8 is field 1 as a varint.
              case 8: {
                PropType = input.ReadInt32();
                break;
              }
              // Tag 18 is field 2 as length-delimited bytes, read back as a string.
              case 18: {
                Guid = input.ReadString();
                break;
              }
            }
          }
        }


        /// <summary>
        /// These accessors read and write the pending result. They need result to be non-null, so
        /// they work before BuildPartial or after Clear.
        /// </summary>
        public bool HasPropType {
          get { return result.HasPropType; }
        }
        public int PropType {
          get { return result.PropType; }
          set { SetPropType(value); }
        }
        public Builder SetPropType(int value) {
          // The presence flag is set together with the value, so even 0 counts as present and will
          // be serialized.
          result.hasPropType = true;
          result.propType_ = value;
          return this;
        }
        public Builder ClearPropType() {
          result.hasPropType = false;
          // Clearing resets both the flag and the value, so the field then compares and hashes as
          // if it had never been set.
          result.propType_ = 0;
          return this;
        }

        public bool HasGuid {
          get { return result.HasGuid; }
        }
        public string Guid {
          get { return result.Guid; }
          set { SetGuid(value); }
        }
        public Builder SetGuid(string value) {
          // Null is refused before any state changes, so a failed call leaves the previous Guid in
          // place.
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasGuid = true;
          result.guid_ = value;
          return this;
        }
        public Builder ClearGuid() {
          result.hasGuid = false;
          result.guid_ = "";
          return this;
        }
      }
      /// <summary>
      /// Reading ICarProto.Descriptor forces that type's static initialization to run before this
      /// type is used. The comparison result itself is discarded.
      /// </summary>
      static MsgDestroyProp() {
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }
    }
    
    /// <summary>
    /// This has the same message-and-builder shape as MsgDestroyProp, reduced to a single required
    /// int at field 1.
    /// </summary>
    public sealed class MsgAckSelfFinishRace : pb::GeneratedMessageLite<MsgAckSelfFinishRace, MsgAckSelfFinishRace.Builder> {
      /// <summary>
      /// The default instance has Received unset, so it fails IsInitialized and is skipped as a
      /// merge source.
      /// </summary>
      private static readonly MsgAckSelfFinishRace defaultInstance = new Builder().BuildPartial();
      public static MsgAckSelfFinishRace DefaultInstance {
        get { return defaultInstance; }
      }

      public override MsgAckSelfFinishRace DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MsgAckSelfFinishRace ThisMessage {
        get { return this; }
      }

      private bool hasReceived;
      private int received_;
      public const int ReceivedFieldNumber = 1;
      public bool HasReceived {
        get { return hasReceived; }
      }
      public int Received {
        get { return received_; }
      }

      /// <summary>
      /// Received is required. Parsing empty input ends at tag 0 with nothing set, and the result
      /// is rejected here.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasReceived) return false;
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasReceived) {
          // Received is written under tag 8. A value of 1 takes 2 bytes, while 300 takes 3 because
          // it needs two varint bytes.
          output.WriteInt32(1, Received);
        }
      }

      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          // The cached size is returned once computed. Like the other messages, it is filled on
          // the first read and never recomputed.
          if (size != -1) return size;

          size = 0;
          if (HasReceived) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, Received);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }

      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        // An unset Received contributes nothing, so such a message hashes as the bare type hash.
        if (hasReceived) hash ^= received_.GetHashCode();
        return hash;
      }
      public override bool Equals(object obj) {
        MsgAckSelfFinishRace other = obj as MsgAckSelfFinishRace;
        if (other == null) return false;
        // A present Received of 0 and an absent Received are unequal, because presence is compared
        // before values.
        if (hasReceived != other.hasReceived || (hasReceived && !received_.Equals(other.received_))) return false;
        return true;
      }
      
      public override void PrintTo(global::System.IO.TextWriter writer) {
        PrintField("received", hasReceived, received_, writer);
      }

      public static MsgAckSelfFinishRace ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      /// <summary>
      /// This stream overload reads the whole stream as one message, unlike ParseDelimitedFrom,
      /// which stops after the length-prefixed portion.
      /// </summary>
      public static MsgAckSelfFinishRace ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgAckSelfFinishRace ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }

      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgAckSelfFinishRace prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed class Builder : pb::GeneratedBuilderLite<MsgAckSelfFinishRace, Builder> {
        protected override Builder ThisBuilder {
          get { return this; }
        }
        public Builder() {
        }

        /// <summary>
        /// This is the pending message, which setters fill in and BuildPartial releases.
        /// </summary>
        private MsgAckSelfFinishRace result = new MsgAckSelfFinishRace();

        protected override MsgAckSelfFinishRace MessageBeingBuilt {
          get { return result; }
        }

        public override Builder Clear() {
          result = new MsgAckSelfFinishRace();
          return this;
        }

        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override MsgAckSelfFinishRace DefaultInstanceForType {
          get { return global::RaceProtocol.MsgAckSelfFinishRace.DefaultInstance; }
        }

        /// <summary>
        /// A second call without Clear throws, because result was nulled by the first.
        /// </summary>
        public override MsgAckSelfFinishRace BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgAckSelfFinishRace returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is MsgAckSelfFinishRace) {
            return MergeFrom((MsgAckSelfFinishRace) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        public override Builder MergeFrom(MsgAckSelfFinishRace other) {
          // Merging from the default returns early, since it carries no Received to copy.
          if (other == global::RaceProtocol.MsgAckSelfFinishRace.DefaultInstance) return this;
          if (other.HasReceived) {
            Received = other.Received;
          }
          return this;
        }

        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }

        /// <summary>
        /// If Received arrives twice, for example 2 then 5, the builder ends with 5.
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
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              // Tag 8 is field 1 as a varint, and every other tag falls to the default branch.
              case 8: {
                Received = input.ReadInt32();
                break;
              }
            }
          }
        }


        public bool HasReceived {
          get { return result.HasReceived; }
        }
        public int Received {
          get { return result.Received; }
          set { SetReceived(value); }
        }
        public Builder SetReceived(int value) {
          // Setting marks the field present even for 0, so it will be serialized.
          result.hasReceived = true;
          result.received_ = value;
          return this;
        }
        public Builder ClearReceived() {
          // Clearing makes the field absent again, so IsInitialized turns false until it is set
          // anew.
          result.hasReceived = false;
          result.received_ = 0;
          return this;
        }
      }
      /// <summary>
      /// Touching ICarProto.Descriptor runs that type's static setup first, and the boolean result
      /// is ignored.
      /// </summary>
      static MsgAckSelfFinishRace() {
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }
    }
    
    /// <summary>
    /// This has the same field layout, tag and validation as MsgAckSelfFinishRace, but it is a
    /// distinct type. Equals between the two is always false because the cast to MsgCheckLink
    /// fails.
    /// </summary>
    public sealed class MsgCheckLink : pb::GeneratedMessageLite<MsgCheckLink, MsgCheckLink.Builder> {
      private static readonly MsgCheckLink defaultInstance = new Builder().BuildPartial();
      public static MsgCheckLink DefaultInstance {
        get { return defaultInstance; }
      }

      public override MsgCheckLink DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MsgCheckLink ThisMessage {
        get { return this; }
      }

      /// <summary>
      /// Presence flag and value for field 1. Only the flag decides whether Received is written or
      /// compared.
      /// </summary>
      private bool hasReceived;
      private int received_;
      public const int ReceivedFieldNumber = 1;
      public bool HasReceived {
        get { return hasReceived; }
      }
      public int Received {
        get { return received_; }
      }

      public override bool IsInitialized {
        get {
          // The message is valid only once Received has been set, explicitly or by parsing tag 8.
          if (!hasReceived) return false;
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasReceived) {
          output.WriteInt32(1, Received);
        }
      }

      /// <summary>
      /// -1 means the size has not been computed yet.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          if (size != -1) return size;

          size = 0;
          if (HasReceived) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, Received);
          }
          // The size is cached on first read and relies on the fields not changing afterwards.
          memoizedSerializedSize = size;
          return size;
        }
      }

      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        if (hasReceived) hash ^= received_.GetHashCode();
        return hash;
      }
      public override bool Equals(object obj) {
        MsgCheckLink other = obj as MsgCheckLink;
        if (other == null) return false;
        // Presence must agree before the values are compared.
        if (hasReceived != other.hasReceived || (hasReceived && !received_.Equals(other.received_))) return false;
        return true;
      }
      
      public override void PrintTo(global::System.IO.TextWriter writer) {
        PrintField("received", hasReceived, received_, writer);
      }

      public static MsgCheckLink ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      /// <summary>
      /// The stream is parsed through a fresh builder and BuildParsed, like every other overload.
      /// </summary>
      public static MsgCheckLink ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgCheckLink ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static MsgCheckLink ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgCheckLink ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }

      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgCheckLink prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed class Builder : pb::GeneratedBuilderLite<MsgCheckLink, Builder> {
        protected override Builder ThisBuilder {
          get { return this; }
        }
        public Builder() {
        }

        /// <summary>
        /// The pending message is owned by this builder until BuildPartial gives it away.
        /// </summary>
        private MsgCheckLink result = new MsgCheckLink();

        protected override MsgCheckLink MessageBeingBuilt {
          get { return result; }
        }

        public override Builder Clear() {
          result = new MsgCheckLink();
          return this;
        }

        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override MsgCheckLink DefaultInstanceForType {
          get { return global::RaceProtocol.MsgCheckLink.DefaultInstance; }
        }

        /// <summary>
        /// After this returns, result is null until Clear assigns a new instance.
        /// </summary>
        public override MsgCheckLink BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgCheckLink returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          // A message of another type is passed to the base merge rather than the typed one.
          if (other is MsgCheckLink) {
            return MergeFrom((MsgCheckLink) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        public override Builder MergeFrom(MsgCheckLink other) {
          // Only a present Received is copied, and an absent one keeps the builder's current
          // value.
          if (other == global::RaceProtocol.MsgCheckLink.DefaultInstance) return this;
          if (other.HasReceived) {
            Received = other.Received;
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
                // An end-group tag stops the merge, just as tag 0 does at end of input.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  return this;
                }
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              case 8: {
                // A later occurrence of tag 8 replaces an earlier one.
                Received = input.ReadInt32();
                break;
              }
            }
          }
        }


        public bool HasReceived {
          get { return result.HasReceived; }
        }
        public int Received {
          get { return result.Received; }
          set { SetReceived(value); }
        }
        public Builder SetReceived(int value) {
          // The flag is set so the value is kept even when it is 0.
          result.hasReceived = true;
          result.received_ = value;
          return this;
        }
        public Builder ClearReceived() {
          result.hasReceived = false;
          result.received_ = 0;
          return this;
        }
      }
      /// <summary>
      /// This forces ICarProto's static initialization before MsgCheckLink is first used.
      /// </summary>
      static MsgCheckLink() {
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }
    }
    
}
