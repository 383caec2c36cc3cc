/*
 * Defines three message types that read and write protocol buffer wire data: a header with a type
 * name, device id and device type; a server record with display name, IP string and port; and a
 * message with no fields. Each message class is read-only and has a nested mutable Builder.
 * Incoming bytes go through the static ParseFrom or ParseDelimitedFrom overloads, which create a
 * Builder, let its MergeFrom read tagged fields into it, and finish with BuildParsed. Outgoing
 * data goes through SerializedSize and WriteTo. A Builder writes straight into one message
 * instance, and BuildPartial hands that instance over and detaches it, so a Builder yields one
 * message until Clear gives it a fresh one.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
    #region Messages
    public sealed partial class MsgHead : pb::GeneratedMessageLite<MsgHead, MsgHead.Builder> {
      /// <summary>
      /// Built with BuildPartial, so no required-field check runs. MsgTypeName is unset here, so
      /// this shared default reports IsInitialized false. Builder.MergeFrom recognises it by
      /// reference and skips it.
      /// </summary>
      private static readonly MsgHead defaultInstance = new Builder().BuildPartial();

      static MsgHead() {
        // Reading ICarProto.Descriptor forces that class's static initialization before any
        // MsgHead is used. The comparison result is thrown away.
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }

      /// <summary>
      /// Each field keeps a has-flag next to its value. Only the flag decides whether the field is
      /// written, sized, hashed, compared, printed or merged, so a field set to its default value
      /// still counts as present.
      /// </summary>
      public const int MsgTypeNameFieldNumber = 1;
      private bool hasMsgTypeName;
      private string msgTypeName_ = "";
      public bool HasMsgTypeName {
        get { return hasMsgTypeName; }
      }
      public string MsgTypeName {
        get { return msgTypeName_; }
      }

      public const int DeviceIdFieldNumber = 2;
      private bool hasDeviceId;
      private string deviceId_ = "";
      public bool HasDeviceId {
        get { return hasDeviceId; }
      }
      public string DeviceId {
        get { return deviceId_; }
      }

      public const int DeviceTypeFieldNumber = 3;
      private bool hasDeviceType;
      /// <summary>
      /// Stored as uint and written as an unsigned varint, so every value from 0 to 4294967295
      /// round-trips. For example, 300 takes two varint bytes.
      /// </summary>
      private uint deviceType_;
      public bool HasDeviceType {
        get { return hasDeviceType; }
      }
      /// <summary>
      /// uint is not CLS-compliant, so this accessor carries the attribute, and so do the Builder's
      /// DeviceType members.
      /// </summary>
      [global::System.CLSCompliant(false)]
      public uint DeviceType {
        get { return deviceType_; }
      }

      public static MsgHead DefaultInstance {
        get { return defaultInstance; }
      }

      public override MsgHead DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MsgHead ThisMessage {
        get { return this; }
      }

      /// <summary>
      /// Only field 1 is required. A message holding just DeviceId or DeviceType is incomplete, and
      /// the BuildParsed step at the end of each ParseFrom overload rejects input that lacks field
      /// 1.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasMsgTypeName) return false;
          return true;
        }
      }

      /// <summary>
      /// Writes only present fields, in field-number order. Absent fields add no bytes, so a
      /// message with nothing set writes nothing.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasMsgTypeName) {
          output.WriteString(1, MsgTypeName);
        }
        if (HasDeviceId) {
          output.WriteString(2, DeviceId);
        }
        if (HasDeviceType) {
          output.WriteUInt32(3, (uint) DeviceType);
        }
      }

      /// <summary>
      /// -1 marks the size as not yet computed. A real size is never negative, so after the first
      /// read the cached value is returned. The cache stays valid because BuildPartial detaches the
      /// message from its builder, which leaves no setter that can still change it.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          if (size != -1) return size;
        
          size = 0;
          // Example: MsgTypeName "abc" costs 1 tag byte + 1 length byte + 3 bytes = 5. DeviceType
          // 300 adds 1 tag byte + 2 varint bytes = 3, for a total of 8.
          if (HasMsgTypeName) {
            size += pb::CodedOutputStream.ComputeStringSize(1, MsgTypeName);
          }
          if (HasDeviceId) {
            size += pb::CodedOutputStream.ComputeStringSize(2, DeviceId);
          }
          if (HasDeviceType) {
            size += pb::CodedOutputStream.ComputeUInt32Size(3, (uint) DeviceType);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }

      /// <summary>
      /// Starts from the type's hash and XORs in each present field. Absent fields leave the hash
      /// unchanged. A DeviceType set to 0 XORs in 0, so it hashes like an absent one even though
      /// Equals tells the two apart.
      /// </summary>
      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        if (hasMsgTypeName) hash ^= msgTypeName_.GetHashCode();
        if (hasDeviceId) hash ^= deviceId_.GetHashCode();
        if (hasDeviceType) hash ^= deviceType_.GetHashCode();
        return hash;
      }

      /// <summary>
      /// Two messages match only when every field has the same presence flag and, where present,
      /// the same value. An unset DeviceType and one explicitly set to 0 are therefore unequal.
      /// </summary>
      public override bool Equals(object obj) {
        MsgHead other = obj as MsgHead;
        if (other == null) return false;
        if (hasMsgTypeName != other.hasMsgTypeName || (hasMsgTypeName && !msgTypeName_.Equals(other.msgTypeName_))) return false;
        if (hasDeviceId != other.hasDeviceId || (hasDeviceId && !deviceId_.Equals(other.deviceId_))) return false;
        if (hasDeviceType != other.hasDeviceType || (hasDeviceType && !deviceType_.Equals(other.deviceType_))) return false;
        return true;
      }

      /// <summary>
      /// PrintField receives the presence flag with each value, so absent and present fields can be
      /// told apart in the text output.
      /// </summary>
      public override void PrintTo(global::System.IO.TextWriter writer) {
        PrintField("msgTypeName", hasMsgTypeName, msgTypeName_, writer);
        PrintField("deviceId", hasDeviceId, deviceId_, writer);
        PrintField("deviceType", hasDeviceType, deviceType_, writer);
      }
      
      /// <summary>
      /// Each overload starts from a fresh Builder: MergeFrom reads the input, then BuildParsed
      /// returns the message. It fails when field 1 never appeared in the data.
      /// </summary>
      public static MsgHead ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgHead ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgHead ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgHead ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgHead ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgHead ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      /// <summary>
      /// The delimited variants read a varint length prefix first and stop after that many bytes,
      /// so several messages can follow one another on one stream. The plain Stream overloads read
      /// to the end.
      /// </summary>
      public static MsgHead ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static MsgHead ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgHead ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgHead ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      
      /// <summary>
      /// ToBuilder and CreateBuilder(prototype) copy the present fields into a new Builder with its
      /// own message, so edits on that Builder never reach the original.
      /// </summary>
      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgHead prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed partial class Builder : pb::GeneratedBuilderLite<MsgHead, Builder> {
        /// <summary>
        /// The message under construction. Setters write into it directly, and it becomes null once
        /// BuildPartial hands it out.
        /// </summary>
        private MsgHead result = new MsgHead();

        protected override Builder ThisBuilder {
          get { return this; }
        }

        protected override MsgHead MessageBeingBuilt {
          get { return result; }
        }
        /// <summary>
        /// Swapping in a fresh message drops every field. It also makes the builder usable again
        /// after BuildPartial has taken its result.
        /// </summary>
        public override Builder Clear() {
          result = new MsgHead();
          return this;
        }

        /// <summary>
        /// Copies only the present fields of the current result into a new, independent builder.
        /// </summary>
        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override MsgHead DefaultInstanceForType {
          get { return global::RaceProtocol.MsgHead.DefaultInstance; }
        }
        
        /// <summary>
        /// Returns the same instance the setters wrote to, without copying and without a
        /// required-field check. It then clears the reference, so a second build throws this
        /// InvalidOperationException instead of returning a message already handed out.
        /// </summary>
        public override MsgHead BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgHead returnMe = result;
          result = null;
          return returnMe;
        }

        /// <summary>
        /// Another MsgHead takes the typed, field-by-field path. Any other message type is passed
        /// to the base implementation.
        /// </summary>
        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is MsgHead) {
            return MergeFrom((MsgHead) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        /// <summary>
        /// A present field in other overwrites this builder's value, and an absent one leaves it
        /// alone. Example: a builder holding DeviceId "a", merged with an other holding only
        /// DeviceType 5, ends with both fields set. The reference check skips the default instance,
        /// which has no fields to copy.
        /// </summary>
        public override Builder MergeFrom(MsgHead other) {
          if (other == global::RaceProtocol.MsgHead.DefaultInstance) return this;
          if (other.HasMsgTypeName) {
            MsgTypeName = other.MsgTypeName;
          }
          if (other.HasDeviceId) {
            DeviceId = other.DeviceId;
          }
          if (other.HasDeviceType) {
            DeviceType = other.DeviceType;
          }
          return this;
        }
        /// <summary>
        /// Delegates with ExtensionRegistry.Empty, so unknown fields are handled with no registered
        /// extensions.
        /// </summary>
        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }
        /// <summary>
        /// Reads tags until the input ends (tag 0) or an end-group tag closes an enclosing group. A
        /// field that appears twice keeps its last value, because each case simply calls the setter
        /// again.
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
                // Any other tag, including a field number this type does not know, goes to
                // ParseUnknownField, which consumes its value so parsing continues at the next
                // tag.
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              // Tag 10 = field 1 << 3 | wire type 2 (length-delimited), the encoding for a string.
              case 10: {
                MsgTypeName = input.ReadString();
                break;
              }
              // Tag 18 = field 2 << 3 | wire type 2, again a length-delimited string.
              case 18: {
                DeviceId = input.ReadString();
                break;
              }
              // Tag 24 = field 3 << 3 | wire type 0, a varint. A DeviceType sent with another wire
              // type has a different tag and falls into the default branch instead.
              case 24: {
                DeviceType = input.ReadUInt32();
                break;
              }
            }
          }
        }
        
        
        public bool HasMsgTypeName {
           get { return result.HasMsgTypeName; }
        }
        public string MsgTypeName {
          get { return result.MsgTypeName; }
          set { SetMsgTypeName(value); }
        }
        /// <summary>
        /// Null throws before the flag is touched, so a failed call leaves the builder unchanged.
        /// </summary>
        public Builder SetMsgTypeName(string value) {
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasMsgTypeName = true;
          result.msgTypeName_ = value;
          return this;
        }
        /// <summary>
        /// Resets both the flag and the value, so the field is no longer written, hashed or
        /// compared.
        /// </summary>
        public Builder ClearMsgTypeName() {
          result.hasMsgTypeName = false;
          result.msgTypeName_ = "";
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
        
        public bool HasDeviceType {
           get { return result.HasDeviceType; }
        }
        [global::System.CLSCompliant(false)]
        public uint DeviceType {
          get { return result.DeviceType; }
          set { SetDeviceType(value); }
        }
        [global::System.CLSCompliant(false)]
        public Builder SetDeviceType(uint value) {
          result.hasDeviceType = true;
          result.deviceType_ = value;
          return this;
        }
        public Builder ClearDeviceType() {
          result.hasDeviceType = false;
          result.deviceType_ = 0;
          return this;
        }
      }
    }
    
    public sealed partial class UdpBroadCastServer : pb::GeneratedMessageLite<UdpBroadCastServer, UdpBroadCastServer.Builder> {
      /// <summary>
      /// Built without checks like MsgHead's default. It has none of the three required fields, so
      /// its IsInitialized is false.
      /// </summary>
      private static readonly UdpBroadCastServer defaultInstance = new Builder().BuildPartial();

      static UdpBroadCastServer() {
        // Forces ICarProto's static initialization before this type is used; the result is
        // discarded.
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }

      public const int PeerDisplayNameFieldNumber = 1;
      private bool hasPeerDisplayName;
      private string peerDisplayName_ = "";
      public bool HasPeerDisplayName {
        get { return hasPeerDisplayName; }
      }
      public string PeerDisplayName {
        get { return peerDisplayName_; }
      }

      public const int ServerIpFieldNumber = 2;
      private bool hasServerIp;
      private string serverIp_ = "";
      public bool HasServerIp {
        get { return hasServerIp; }
      }
      public string ServerIp {
        get { return serverIp_; }
      }

      public const int ServerportFieldNumber = 3;
      private bool hasServerport;
      /// <summary>
      /// A signed int written with WriteInt32. A negative value is sign-extended into a 10-byte
      /// varint, while 8080 takes 2 bytes.
      /// </summary>
      private int serverport_;
      public bool HasServerport {
        get { return hasServerport; }
      }
      public int Serverport {
        get { return serverport_; }
      }

      public static UdpBroadCastServer DefaultInstance {
        get { return defaultInstance; }
      }

      public override UdpBroadCastServer DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override UdpBroadCastServer ThisMessage {
        get { return this; }
      }

      /// <summary>
      /// All three fields are required. Parsed data that lacks any one of them fails in
      /// BuildParsed, and Build on a Builder missing one is rejected the same way.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasPeerDisplayName) return false;
          if (!hasServerIp) return false;
          if (!hasServerport) return false;
          return true;
        }
      }

      /// <summary>
      /// Writes present fields in order 1, 2, 3 and skips absent ones.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasPeerDisplayName) {
          output.WriteString(1, PeerDisplayName);
        }
        if (HasServerIp) {
          output.WriteString(2, ServerIp);
        }
        if (HasServerport) {
          output.WriteInt32(3, Serverport);
        }
      }

      /// <summary>
      /// -1 means not yet computed. After the first read the stored size is returned without
      /// recounting.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          if (size != -1) return size;
        
          // Example: PeerDisplayName "car" costs 1+1+3 = 5, a 9-character ASCII ServerIp costs
          // 1+1+9 = 11, and Serverport 8080 costs 1+2 = 3, for a total of 19.
          size = 0;
          if (HasPeerDisplayName) {
            size += pb::CodedOutputStream.ComputeStringSize(1, PeerDisplayName);
          }
          if (HasServerIp) {
            size += pb::CodedOutputStream.ComputeStringSize(2, ServerIp);
          }
          if (HasServerport) {
            size += pb::CodedOutputStream.ComputeInt32Size(3, Serverport);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }

      /// <summary>
      /// Uses the same XOR scheme as MsgHead. A port of 0 contributes 0, so it hashes like an
      /// absent port while Equals still separates them.
      /// </summary>
      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        if (hasPeerDisplayName) hash ^= peerDisplayName_.GetHashCode();
        if (hasServerIp) hash ^= serverIp_.GetHashCode();
        if (hasServerport) hash ^= serverport_.GetHashCode();
        return hash;
      }

      /// <summary>
      /// Compares the presence flag first and the value only when present, for each of the three
      /// fields.
      /// </summary>
      public override bool Equals(object obj) {
        UdpBroadCastServer other = obj as UdpBroadCastServer;
        if (other == null) return false;
        if (hasPeerDisplayName != other.hasPeerDisplayName || (hasPeerDisplayName && !peerDisplayName_.Equals(other.peerDisplayName_))) return false;
        if (hasServerIp != other.hasServerIp || (hasServerIp && !serverIp_.Equals(other.serverIp_))) return false;
        if (hasServerport != other.hasServerport || (hasServerport && !serverport_.Equals(other.serverport_))) return false;
        return true;
      }

      public override void PrintTo(global::System.IO.TextWriter writer) {
        PrintField("peerDisplayName", hasPeerDisplayName, peerDisplayName_, writer);
        PrintField("serverIp", hasServerIp, serverIp_, writer);
        PrintField("serverport", hasServerport, serverport_, writer);
      }
      
      /// <summary>
      /// Every overload ends in BuildParsed, which fails when any of the three fields is missing
      /// from the input.
      /// </summary>
      public static UdpBroadCastServer ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      public static UdpBroadCastServer ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static UdpBroadCastServer ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static UdpBroadCastServer ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      
      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(UdpBroadCastServer prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed partial class Builder : pb::GeneratedBuilderLite<UdpBroadCastServer, Builder> {
        /// <summary>
        /// Setters write straight into this instance. It is null after BuildPartial until Clear
        /// replaces it.
        /// </summary>
        private UdpBroadCastServer result = new UdpBroadCastServer();

        protected override Builder ThisBuilder {
          get { return this; }
        }

        protected override UdpBroadCastServer MessageBeingBuilt {
          get { return result; }
        }
        /// <summary>
        /// A new empty message discards all three fields and revives a builder whose result was
        /// already taken.
        /// </summary>
        public override Builder Clear() {
          result = new UdpBroadCastServer();
          return this;
        }

        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override UdpBroadCastServer DefaultInstanceForType {
          get { return global::RaceProtocol.UdpBroadCastServer.DefaultInstance; }
        }
        
        /// <summary>
        /// Hands over the live instance without checking required fields, then detaches it. A
        /// second call throws.
        /// </summary>
        public override UdpBroadCastServer BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          UdpBroadCastServer returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is UdpBroadCastServer) {
            return MergeFrom((UdpBroadCastServer) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        /// <summary>
        /// Copies each present field of other, overwriting what this builder held. The default
        /// instance is skipped by reference.
        /// </summary>
        public override Builder MergeFrom(UdpBroadCastServer other) {
          if (other == global::RaceProtocol.UdpBroadCastServer.DefaultInstance) return this;
          if (other.HasPeerDisplayName) {
            PeerDisplayName = other.PeerDisplayName;
          }
          if (other.HasServerIp) {
            ServerIp = other.ServerIp;
          }
          if (other.HasServerport) {
            Serverport = other.Serverport;
          }
          return this;
        }
        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }
        /// <summary>
        /// Loops until tag 0 or an end-group tag. Repeated fields keep their last value, and
        /// unrecognised tags are consumed by ParseUnknownField.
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
              // Tag 10 = field 1, length-delimited string.
              case 10: {
                PeerDisplayName = input.ReadString();
                break;
              }
              // Tag 18 = field 2, length-delimited string.
              case 18: {
                ServerIp = input.ReadString();
                break;
              }
              // Tag 24 = field 3, varint. ReadInt32 accepts the sign-extended form that WriteInt32
              // produces, so negative values round-trip.
              case 24: {
                Serverport = input.ReadInt32();
                break;
              }
            }
          }
        }
        
        
        public bool HasPeerDisplayName {
           get { return result.HasPeerDisplayName; }
        }
        public string PeerDisplayName {
          get { return result.PeerDisplayName; }
          set { SetPeerDisplayName(value); }
        }
        /// <summary>
        /// Null throws before any state changes.
        /// </summary>
        public Builder SetPeerDisplayName(string value) {
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasPeerDisplayName = true;
          result.peerDisplayName_ = value;
          return this;
        }
        public Builder ClearPeerDisplayName() {
          result.hasPeerDisplayName = false;
          result.peerDisplayName_ = "";
          return this;
        }
        
        public bool HasServerIp {
           get { return result.HasServerIp; }
        }
        public string ServerIp {
          get { return result.ServerIp; }
          set { SetServerIp(value); }
        }
        public Builder SetServerIp(string value) {
          pb::ThrowHelper.ThrowIfNull(value, "value");
          result.hasServerIp = true;
          result.serverIp_ = value;
          return this;
        }
        public Builder ClearServerIp() {
          result.hasServerIp = false;
          result.serverIp_ = "";
          return this;
        }
        
        public bool HasServerport {
           get { return result.HasServerport; }
        }
        public int Serverport {
          get { return result.Serverport; }
          set { SetServerport(value); }
        }
        /// <summary>
        /// Any int is stored as given. There is no range check, so negative values or values above
        /// 65535 are kept.
        /// </summary>
        public Builder SetServerport(int value) {
          result.hasServerport = true;
          result.serverport_ = value;
          return this;
        }
        /// <summary>
        /// Resets flag and value, which makes IsInitialized false again.
        /// </summary>
        public Builder ClearServerport() {
          result.hasServerport = false;
          result.serverport_ = 0;
          return this;
        }
      }
    }
    
    public sealed partial class MsgNetworkAllDisable : pb::GeneratedMessageLite<MsgNetworkAllDisable, MsgNetworkAllDisable.Builder> {
      /// <summary>
      /// With no fields, every instance, including this default, sizes to zero bytes and reports
      /// itself initialized.
      /// </summary>
      private static readonly MsgNetworkAllDisable defaultInstance = new Builder().BuildPartial();

      static MsgNetworkAllDisable() {
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }

      public static MsgNetworkAllDisable DefaultInstance {
        get { return defaultInstance; }
      }

      public override MsgNetworkAllDisable DefaultInstanceForType {
        get { return defaultInstance; }
      }

      protected override MsgNetworkAllDisable ThisMessage {
        get { return this; }
      }

      /// <summary>
      /// No required fields, so any instance, even one parsed from empty input, passes BuildParsed.
      /// </summary>
      public override bool IsInitialized {
        get {
          return true;
        }
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
      }

      private int memoizedSerializedSize = -1;
      /// <summary>
      /// Always 0; it is cached after the first read like the other types.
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
      /// Only the type contributes, so all instances hash alike, which agrees with Equals treating
      /// them all as equal.
      /// </summary>
      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        return hash;
      }

      /// <summary>
      /// Any two instances are equal, because there is no field in which they could differ.
      /// </summary>
      public override bool Equals(object obj) {
        MsgNetworkAllDisable other = obj as MsgNetworkAllDisable;
        if (other == null) return false;
        return true;
      }

      public override void PrintTo(global::System.IO.TextWriter writer) {
      }
      
      /// <summary>
      /// Every field in the input is unknown to this type, so parsing consumes it and keeps none of
      /// it: the result still has SerializedSize 0.
      /// </summary>
      public static MsgNetworkAllDisable ParseFrom(pb::ByteString data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(byte[] data) {
        return CreateBuilder().MergeFrom(data).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseDelimitedFrom(global::System.IO.Stream input) {
        return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(pb::CodedInputStream input) {
        return CreateBuilder().MergeFrom(input).BuildParsed();
      }
      public static MsgNetworkAllDisable ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
      }
      
      public static Builder CreateBuilder() { return new Builder(); }
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgNetworkAllDisable prototype) {
        return new Builder().MergeFrom(prototype);
      }

      public sealed partial class Builder : pb::GeneratedBuilderLite<MsgNetworkAllDisable, Builder> {
        /// <summary>
        /// Holds an empty message. There is nothing for setters to write, only BuildPartial to hand
        /// it out.
        /// </summary>
        private MsgNetworkAllDisable result = new MsgNetworkAllDisable();

        protected override Builder ThisBuilder {
          get { return this; }
        }

        protected override MsgNetworkAllDisable MessageBeingBuilt {
          get { return result; }
        }
        /// <summary>
        /// Gives the builder a fresh message, which matters only after BuildPartial has taken the
        /// old one.
        /// </summary>
        public override Builder Clear() {
          result = new MsgNetworkAllDisable();
          return this;
        }

        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }

        public override MsgNetworkAllDisable DefaultInstanceForType {
          get { return global::RaceProtocol.MsgNetworkAllDisable.DefaultInstance; }
        }
        
        /// <summary>
        /// Hands over the instance and detaches it. A second call throws.
        /// </summary>
        public override MsgNetworkAllDisable BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgNetworkAllDisable returnMe = result;
          result = null;
          return returnMe;
        }

        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is MsgNetworkAllDisable) {
            return MergeFrom((MsgNetworkAllDisable) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }

        /// <summary>
        /// There are no fields to copy, so merging any instance leaves the builder as it was.
        /// </summary>
        public override Builder MergeFrom(MsgNetworkAllDisable other) {
          if (other == global::RaceProtocol.MsgNetworkAllDisable.DefaultInstance) return this;
          return this;
        }
        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }
        /// <summary>
        /// No tag is known here, so every tag other than 0 or an end-group tag goes to
        /// ParseUnknownField. The loop ends only when input runs out or a group closes.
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
            }
          }
        }
        
      }
    }
    
    #endregion
  
  #region Services
  #endregion
}

#endregion Designer generated code
