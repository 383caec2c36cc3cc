/*
 * Defines four protocol buffer lite messages in the RaceProtocol namespace: two that each carry
 * one required 32-bit integer as field 1, and two that have no fields at all. Each message is
 * built through its nested Builder, which fills a private message instance field by field and
 * gives it away when BuildPartial or a parse finishes, after which that builder holds nothing.
 * Parsing runs the static ParseFrom methods through a fresh builder, whose MergeFrom loop reads
 * tags from a CodedInputStream until the input ends. Every class keeps a shared default instance
 * created in its static constructor, and each message caches its encoded size after the first
 * computation.
 */
using System;

namespace RaceProtocol {
	/// <summary>
	/// Message with one required int32 field numbered 1, read through Request; a value counts as
	/// present only when hasRequest is set, so zero and absent stay distinct.
	/// </summary>
	public sealed class MsgRequsetID : Google.ProtocolBuffers.GeneratedMessageLite<MsgRequsetID, MsgRequsetID.Builder> {
		public MsgRequsetID() {
		}
		/// <summary>
		/// Builds the shared empty instance from a throwaway builder; BuildPartial performs no
		/// IsInitialized check, which this instance would fail because Request is unset. Reading
		/// ICarProto.Descriptor afterwards makes sure that type's static initialization has run,
		/// and the comparison result is discarded.
		/// </summary>
		static MsgRequsetID() {
			defaultInstance = new MsgRequsetID.Builder().BuildPartial();
			object.ReferenceEquals(ICarProto.Descriptor, null);
		}

		public const int RequestFieldNumber = 1;
		private static readonly MsgRequsetID defaultInstance;
		/// <summary>
		/// Holds -1 until SerializedSize first runs; from then on it keeps the byte count so later
		/// reads skip the computation.
		/// </summary>
		private int memoizedSerializedSize = -1;

		public static MsgRequsetID DefaultInstance {
			get { return defaultInstance; }
		}

		public override MsgRequsetID DefaultInstanceForType {
			get { return defaultInstance; }
		}

		protected override MsgRequsetID ThisMessage {
			get { return this; }
		}

		/// <summary>
		/// Presence flag for field 1; Builder.SetRequest sets it and ClearRequest resets it.
		/// </summary>
		private bool hasRequest;
		public bool HasRequest {
			get { return hasRequest; }
		}

		private int request_;
		public int Request {
			get { return request_; }
		}

		/// <summary>
		/// A message without Request is incomplete: the parse methods end in BuildParsed, which
		/// checks this property and rejects the message when it is false. The shared default
		/// instance is one such message.
		/// </summary>
		public override bool IsInitialized {
			get {
				if (!hasRequest) return false;
				return true;
			}
		}

		/// <summary>
		/// Writes field 1 only when it is present; an absent field produces no bytes at all,
		/// matching the size of 0 computed below.
		/// </summary>
		public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
			int size = SerializedSize;
			if (HasRequest) {
				output.WriteInt32(1, Request);
			}
		}

		/// <summary>
		/// Size is the tag byte plus the varint of the value: Request = 5 gives one tag byte and
		/// one value byte, 2 in all, while any negative value is sign-extended to a ten-byte varint
		/// and gives 11. With the field absent the size is 0.
		/// </summary>
		public override int SerializedSize {
			get {
				int size = memoizedSerializedSize;
				if (size != -1) return size;

				size = 0;
				if (HasRequest) {
					size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Request);
				}
				memoizedSerializedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Starts from the runtime type's hash and mixes in the value only when it is set, so an
		/// unset message and one set to 0 hash alike (x ^ 0 = x) even though Equals tells them
		/// apart.
		/// </summary>
		public override int GetHashCode() {
			int hash = GetType().GetHashCode();
			if (hasRequest) {
				hash ^= request_.GetHashCode();
			}
			return hash;
		}

		/// <summary>
		/// Equal only when both presence flags match and, if set, both values match; a message with
		/// Request unset differs from one with Request set to 0. A null argument or one of another
		/// type gives false.
		/// </summary>
		public override bool Equals(object obj) {
			MsgRequsetID other = obj as MsgRequsetID;
			if (other == null)
				return false;
			if (hasRequest != other.hasRequest || (hasRequest && !request_.Equals(other.request_))) return false;
			return true;
		}

		public override void PrintTo(System.IO.TextWriter writer) {
			PrintField("Request", hasRequest, request_, writer);
		}

		/// <summary>
		/// Each ParseFrom overload feeds its source into a new builder and ends with BuildParsed,
		/// so a result without field 1 is rejected rather than returned.
		/// </summary>
		public static MsgRequsetID ParseFrom(Google.ProtocolBuffers.ByteString data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(byte[] data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		/// <summary>
		/// Reads a varint length prefix first and parses only that many bytes, so several messages
		/// can follow one another on a single stream.
		/// </summary>
		public static MsgRequsetID ParseDelimitedFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
		}
		public static MsgRequsetID ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static MsgRequsetID ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		/// <summary>
		/// ToBuilder and CreateBuilder(prototype) start a fresh builder and copy the set field from
		/// the prototype, which is only read and left as it is.
		/// </summary>
		public static Builder CreateBuilder() { return new Builder(); }
		public override Builder ToBuilder() { return CreateBuilder (this); }
		public override Builder CreateBuilderForType() { return new Builder(); }
		public static Builder CreateBuilder(MsgRequsetID prototype) {
			return (Builder) new Builder().MergeFrom(prototype);
		}

		/// <summary>
		/// Accumulates fields in result and gives that same object away on build; it writes the
		/// message's private fields directly, which a nested class may do.
		/// </summary>
		public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgRequsetID, Builder> {
			private MsgRequsetID result = new MsgRequsetID();
			public Builder() {
			}
			protected override Builder ThisBuilder {
				get { return this; }
			}
			protected override MsgRequsetID MessageBeingBuilt {
				get { return result; }
			}

			/// <summary>
			/// Replaces result with a new empty message, which also makes a builder that has
			/// already built usable again.
			/// </summary>
			public override Builder Clear() {
				result = new MsgRequsetID();
				return this;
			}

			/// <summary>
			/// Copies the current field into a new builder, so the two can change independently
			/// afterwards.
			/// </summary>
			public override Builder Clone() {
				return new MsgRequsetID.Builder().MergeFrom(result);
			}

			public override MsgRequsetID DefaultInstanceForType {
				get { return global::RaceProtocol.MsgRequsetID.DefaultInstance; }
			}

			/// <summary>
			/// Gives away the accumulated message without checking IsInitialized and drops the
			/// builder's reference to it, so a second call throws InvalidOperationException instead
			/// of handing out the same object twice.
			/// </summary>
			public override MsgRequsetID BuildPartial() {
				if (result == null) {
					throw new System.InvalidOperationException("build() has already been called on this Builder");
				}
				MsgRequsetID returnMe = result;
				result = null;
				return returnMe;
			}

			/// <summary>
			/// Routes a message of this exact type to the typed overload; any other IMessageLite
			/// goes to the base builder.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
				if (other is MsgRequsetID) {
					return MergeFrom((MsgRequsetID) other);
				} else {
					base.MergeFrom(other);
					return this;
				}
			}

			/// <summary>
			/// Merging the shared default copies nothing, since it never has Request set; otherwise
			/// a set Request in other overwrites this builder's value and an unset one leaves the
			/// value as it is.
			/// </summary>
			public override Builder MergeFrom(MsgRequsetID other) {
				if (other == global::RaceProtocol.MsgRequsetID.DefaultInstance) return this;
				if (other.HasRequest) {
					Request = other.Request;
				}
				return this;
			}

			/// <summary>
			/// Uses the empty extension registry, so no tag is treated as an extension.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
				return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
			}

			/// <summary>
			/// Loops over wire tags until the stream ends. Tag 8 is field number 1 shifted left
			/// three bits combined with wire type 0 (varint): 1 &lt;&lt; 3 | 0 = 8. Tag 0 marks the
			/// end of input and an end-group tag closes an enclosing group, so both return to the
			/// caller; every other tag goes to ParseUnknownField. A repeated tag 8 simply
			/// overwrites the earlier value.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
				while (true) {
					uint tag = input.ReadTag();
					switch (tag) {
					case 0: {
						return this;
					}
					default: {
						if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
							return this;
						}
						ParseUnknownField(input, extensionRegistry, tag);
						break;
					}
					case 8: {
						Request = input.ReadInt32();
						break;
					}
					}
				}
			}

			public bool HasRequest {
				get { return result.HasRequest; }
			}
			public int Request {
				get { return result.Request; }
				set { SetRequest(value); }
			}
			/// <summary>
			/// Marks the field present even for 0, so a value of 0 is still written out and
			/// satisfies IsInitialized.
			/// </summary>
			public Builder SetRequest(int value) {
				result.hasRequest = true;
				result.request_ = value;
				return this;
			}
			/// <summary>
			/// Returns the field to its unset state, after which the message reads as incomplete in
			/// IsInitialized again.
			/// </summary>
			public Builder ClearRequest() {
				result.hasRequest = false;
				result.request_ = 0;
				return this;
			}
		}
	}
	/// <summary>
	/// Same layout as MsgRequsetID, with the single required int32 field exposed as ID; a parsed
	/// message without field 1 is incomplete.
	/// </summary>
	public sealed class MsgSendID : Google.ProtocolBuffers.GeneratedMessageLite<MsgSendID, MsgSendID.Builder> {
		public MsgSendID() {
		}
		/// <summary>
		/// The default instance has ID unset and so is incomplete by IsInitialized; touching
		/// ICarProto.Descriptor makes that type's static setup run first.
		/// </summary>
		static MsgSendID() {
			defaultInstance = new MsgSendID.Builder().BuildPartial();
			object.ReferenceEquals(ICarProto.Descriptor, null);
		}

		public const int IDFieldNumber = 1;
		private static readonly MsgSendID defaultInstance;
		private int memoizedSerializedSize = -1;

		public static MsgSendID DefaultInstance {
			get { return defaultInstance; }
		}

		public override MsgSendID DefaultInstanceForType {
			get { return defaultInstance; }
		}

		protected override MsgSendID ThisMessage {
			get { return this; }
		}

		private bool hasID;
		public bool HasID {
			get { return hasID; }
		}

		private int iD_;
		public int ID {
			get { return iD_; }
		}

		public override bool IsInitialized {
			get {
				if (!hasID) return false;
				return true;
			}
		}

		public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
			int size = SerializedSize;
			if (HasID) {
				output.WriteInt32(1, ID);
			}
		}

		/// <summary>
		/// Same formula as for MsgRequsetID: ID = 300 needs a two-byte varint, giving 3 bytes
		/// together with the tag.
		/// </summary>
		public override int SerializedSize {
			get {
				int size = memoizedSerializedSize;
				if (size != -1) return size;

				size = 0;
				if (HasID) {
					size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ID);
				}
				memoizedSerializedSize = size;
				return size;
			}
		}

		public override int GetHashCode() {
			int hash = GetType().GetHashCode();
			if (hasID) {
				hash ^= iD_.GetHashCode();
			}
			return hash;
		}

		/// <summary>
		/// Presence counts here too: two messages both holding ID 7 are equal, while one with ID
		/// unset never equals one with ID set, whatever the value.
		/// </summary>
		public override bool Equals(object obj) {
			MsgSendID other = obj as MsgSendID;
			if (other == null)
				return false;
			if (hasID != other.hasID || (hasID && !iD_.Equals(other.iD_))) return false;
			return true;
		}

		public override void PrintTo(System.IO.TextWriter writer) {
			PrintField("ID", hasID, iD_, writer);
		}

		public static MsgSendID ParseFrom(Google.ProtocolBuffers.ByteString data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static MsgSendID ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static MsgSendID ParseFrom(byte[] data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static MsgSendID ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static MsgSendID ParseFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static MsgSendID ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static MsgSendID ParseDelimitedFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
		}
		public static MsgSendID ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
		}
		public static MsgSendID ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static MsgSendID ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static Builder CreateBuilder() { return new Builder(); }
		public override Builder ToBuilder() { return CreateBuilder (this); }
		public override Builder CreateBuilderForType() { return new Builder(); }
		public static Builder CreateBuilder(MsgSendID prototype) {
			return (Builder) new Builder().MergeFrom(prototype);
		}

		public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<MsgSendID, Builder> {
			private MsgSendID result = new MsgSendID();
			public Builder() {
			}
			protected override Builder ThisBuilder {
				get { return this; }
			}
			protected override MsgSendID MessageBeingBuilt {
				get { return result; }
			}

			public override Builder Clear() {
				result = new MsgSendID();
				return this;
			}

			public override Builder Clone() {
				return new MsgSendID.Builder().MergeFrom(result);
			}

			public override MsgSendID DefaultInstanceForType {
				get { return global::RaceProtocol.MsgSendID.DefaultInstance; }
			}

			/// <summary>
			/// Same single-use handover as for MsgRequsetID; after it, this builder holds no
			/// message for its setters to write into until Clear is called.
			/// </summary>
			public override MsgSendID BuildPartial() {
				if (result == null) {
					throw new System.InvalidOperationException("build() has already been called on this Builder");
				}
				MsgSendID returnMe = result;
				result = null;
				return returnMe;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
				if (other is MsgSendID) {
					return MergeFrom((MsgSendID) other);
				} else {
					base.MergeFrom(other);
					return this;
				}
			}

			/// <summary>
			/// A set ID in other replaces this builder's value; the shared default, with ID unset,
			/// changes nothing.
			/// </summary>
			public override Builder MergeFrom(MsgSendID other) {
				if (other == global::RaceProtocol.MsgSendID.DefaultInstance) return this;
				if (other.HasID) {
					ID = other.ID;
				}
				return this;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
				return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
			}

			/// <summary>
			/// Field 1 arrives under tag 8; bytes of any other field go to ParseUnknownField and
			/// leave ID unchanged.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
				while (true) {
					uint tag = input.ReadTag();
					switch (tag) {
					case 0: {
						return this;
					}
					default: {
						if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
							return this;
						}
						ParseUnknownField(input, extensionRegistry, tag);
						break;
					}
					case 8: {
						ID = input.ReadInt32();
						break;
					}
					}
				}
			}

			public bool HasID {
				get { return result.HasID; }
			}
			public int ID {
				get { return result.ID; }
				set { SetID(value); }
			}
			/// <summary>
			/// Sets the presence flag along with the value, so ID = 0 is still encoded and counts
			/// as complete.
			/// </summary>
			public Builder SetID(int value) {
				result.hasID = true;
				result.iD_ = value;
				return this;
			}
			public Builder ClearID() {
				result.hasID = false;
				result.iD_ = 0;
				return this;
			}
		}
	}
	/// <summary>
	/// Message with no fields: its arrival is its whole content, it encodes to zero bytes and is
	/// always complete.
	/// </summary>
	public sealed class HostConnected : Google.ProtocolBuffers.GeneratedMessageLite<HostConnected, HostConnected.Builder> {
		public HostConnected() {
		}
		/// <summary>
		/// The shared default is as complete as any other instance here, since the message has
		/// nothing to set.
		/// </summary>
		static HostConnected() {
			defaultInstance = new HostConnected.Builder().BuildPartial();
			object.ReferenceEquals(ICarProto.Descriptor, null);
		}

		private static readonly HostConnected defaultInstance;
		private int memoizedSerializedSize = -1;

		public static HostConnected DefaultInstance {
			get { return defaultInstance; }
		}

		public override HostConnected DefaultInstanceForType {
			get { return defaultInstance; }
		}

		protected override HostConnected ThisMessage {
			get { return this; }
		}

		/// <summary>
		/// Nothing is required, so parsing never rejects this message for missing fields.
		/// </summary>
		public override bool IsInitialized {
			get {
				return true;
			}
		}

		public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
			int size = SerializedSize;
		}

		/// <summary>
		/// Always 0 once computed, since no field contributes bytes.
		/// </summary>
		public override int SerializedSize {
			get {
				int size = memoizedSerializedSize;
				if (size != -1) return size;

				size = 0;
				memoizedSerializedSize = size;
				return size;
			}
		}

		/// <summary>
		/// The hash depends only on the type, which agrees with Equals treating every two instances
		/// as equal.
		/// </summary>
		public override int GetHashCode() {
			int hash = GetType().GetHashCode();
			return hash;
		}

		/// <summary>
		/// Any two HostConnected instances are equal; only null or another type gives false.
		/// </summary>
		public override bool Equals(object obj) {
			HostConnected other = obj as HostConnected;
			if (other == null)
				return false;
			return true;
		}

		public override void PrintTo(System.IO.TextWriter writer) {
		}

		public static HostConnected ParseFrom(Google.ProtocolBuffers.ByteString data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static HostConnected ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static HostConnected ParseFrom(byte[] data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static HostConnected ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static HostConnected ParseFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static HostConnected ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static HostConnected ParseDelimitedFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
		}
		public static HostConnected ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
		}
		public static HostConnected ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static HostConnected ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static Builder CreateBuilder() { return new Builder(); }
		public override Builder ToBuilder() { return CreateBuilder (this); }
		public override Builder CreateBuilderForType() { return new Builder(); }
		public static Builder CreateBuilder(HostConnected prototype) {
			return (Builder) new Builder().MergeFrom(prototype);
		}

		public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<HostConnected, Builder> {
			private HostConnected result = new HostConnected();
			public Builder() {
			}
			protected override Builder ThisBuilder {
				get { return this; }
			}
			protected override HostConnected MessageBeingBuilt {
				get { return result; }
			}

			public override Builder Clear() {
				// A fresh instance; for an empty message this only matters for reviving a builder
				// that has already built.
				result = new HostConnected();
				return this;
			}

			public override Builder Clone() {
				return new HostConnected.Builder().MergeFrom(result);
			}

			public override HostConnected DefaultInstanceForType {
				get { return global::RaceProtocol.HostConnected.DefaultInstance; }
			}

			public override HostConnected BuildPartial() {
				if (result == null) {
					throw new System.InvalidOperationException("build() has already been called on this Builder");
				}
				HostConnected returnMe = result;
				result = null;
				return returnMe;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
				if (other is HostConnected) {
					return MergeFrom((HostConnected) other);
				} else {
					base.MergeFrom(other);
					return this;
				}
			}

			/// <summary>
			/// There is nothing to copy from any instance, so both paths return the builder
			/// unchanged.
			/// </summary>
			public override Builder MergeFrom(HostConnected other) {
				if (other == global::RaceProtocol.HostConnected.DefaultInstance) return this;
				return this;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
				return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
			}

			/// <summary>
			/// With no known fields, every tag other than 0 or an end-group tag goes to
			/// ParseUnknownField; reading stops at tag 0.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
				while (true) {
					uint tag = input.ReadTag();
					switch (tag) {
					case 0: {
						return this;
					}
					default: {
						if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
							return this;
						}
						ParseUnknownField(input, extensionRegistry, tag);
						break;
					}
					}
				}
			}
		}
	}
	/// <summary>
	/// Same empty shape as HostConnected but a separate type, so the two are never equal to each
	/// other; it also encodes to zero bytes.
	/// </summary>
	public sealed class HostDisconnected : Google.ProtocolBuffers.GeneratedMessageLite<HostDisconnected, HostDisconnected.Builder> {
		public HostDisconnected() {
		}
		static HostDisconnected() {
			defaultInstance = new HostDisconnected.Builder().BuildPartial();
			object.ReferenceEquals(ICarProto.Descriptor, null);
		}

		private static readonly HostDisconnected defaultInstance;
		private int memoizedSerializedSize = -1;

		public static HostDisconnected DefaultInstance {
			get { return defaultInstance; }
		}

		public override HostDisconnected DefaultInstanceForType {
			get { return defaultInstance; }
		}

		protected override HostDisconnected ThisMessage {
			get { return this; }
		}

		public override bool IsInitialized {
			get {
				return true;
			}
		}

		public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
			int size = SerializedSize;
		}

		public override int SerializedSize {
			get {
				int size = memoizedSerializedSize;
				if (size != -1) return size;

				size = 0;
				memoizedSerializedSize = size;
				return size;
			}
		}

		public override int GetHashCode() {
			int hash = GetType().GetHashCode();
			return hash;
		}

		/// <summary>
		/// Equal to any other HostDisconnected, but never to a HostConnected, because the as-cast
		/// yields null for that type.
		/// </summary>
		public override bool Equals(object obj) {
			HostDisconnected other = obj as HostDisconnected;
			if (other == null)
				return false;
			return true;
		}

		public override void PrintTo(System.IO.TextWriter writer) {
		}

		public static HostDisconnected ParseFrom(Google.ProtocolBuffers.ByteString data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(Google.ProtocolBuffers.ByteString data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(byte[] data) {
			return ((Builder)CreateBuilder().MergeFrom(data)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(byte[] data, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static HostDisconnected ParseDelimitedFrom(System.IO.Stream input) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
		}
		public static HostDisconnected ParseDelimitedFrom(System.IO.Stream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(Google.ProtocolBuffers.CodedInputStream input) {
			return ((Builder)CreateBuilder().MergeFrom(input)).BuildParsed();
		}
		public static HostDisconnected ParseFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
			return ((Builder)CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
		}
		public static Builder CreateBuilder() { return new Builder(); }
		public override Builder ToBuilder() { return CreateBuilder (this); }
		public override Builder CreateBuilderForType() { return new Builder(); }
		public static Builder CreateBuilder(HostDisconnected prototype) {
			return (Builder) new Builder().MergeFrom(prototype);
		}

		public sealed class Builder : Google.ProtocolBuffers.GeneratedBuilderLite<HostDisconnected, Builder> {
			private HostDisconnected result = new HostDisconnected();
			public Builder() {
			}
			protected override Builder ThisBuilder {
				get { return this; }
			}
			protected override HostDisconnected MessageBeingBuilt {
				get { return result; }
			}

			public override Builder Clear() {
				result = new HostDisconnected();
				return this;
			}

			public override Builder Clone() {
				return new HostDisconnected.Builder().MergeFrom(result);
			}

			public override HostDisconnected DefaultInstanceForType {
				get { return global::RaceProtocol.HostDisconnected.DefaultInstance; }
			}

			/// <summary>
			/// Same single-use handover: the message is given away once, and a second call throws
			/// until Clear supplies a new one.
			/// </summary>
			public override HostDisconnected BuildPartial() {
				if (result == null) {
					throw new System.InvalidOperationException("build() has already been called on this Builder");
				}
				HostDisconnected returnMe = result;
				result = null;
				return returnMe;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.IMessageLite other) {
				if (other is HostDisconnected) {
					return MergeFrom((HostDisconnected) other);
				} else {
					base.MergeFrom(other);
					return this;
				}
			}

			public override Builder MergeFrom(HostDisconnected other) {
				if (other == global::RaceProtocol.HostDisconnected.DefaultInstance) return this;
				return this;
			}

			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input) {
				return MergeFrom(input, Google.ProtocolBuffers.ExtensionRegistry.Empty);
			}

			/// <summary>
			/// Same loop as in HostConnected: no field is recognized, so input is only consumed
			/// until tag 0 or an end-group tag.
			/// </summary>
			public override Builder MergeFrom(Google.ProtocolBuffers.CodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
				while (true) {
					uint tag = input.ReadTag();
					switch (tag) {
					case 0: {
						return this;
					}
					default: {
						if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
							return this;
						}
						ParseUnknownField(input, extensionRegistry, tag);
						break;
					}
					}
				}
			}
		}
	}
}
