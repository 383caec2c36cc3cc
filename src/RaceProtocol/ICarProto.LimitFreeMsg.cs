/*
 * Defines two protobuf-lite message classes: LimitFreeMsgReq with three unsigned fields and
 * LimitFreeMsgAck with four unsigned fields and two strings. Each is built through its nested
 * Builder, which fills one private instance and gives it up on BuildPartial; the built message
 * exposes only getters. Every ParseFrom overload creates a builder, runs the input through the
 * builder's tag-switch loop and finishes with BuildParsed. Serialization writes only fields whose
 * presence flag is set, in field-number order, and the cached SerializedSize has to match exactly
 * what WriteTo writes.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  /// <summary>
  /// Request message whose three fields, numbers 1 to 3, are all required by IsInitialized.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
  public sealed class LimitFreeMsgReq : pb::GeneratedMessageLite<LimitFreeMsgReq, LimitFreeMsgReq.Builder> {
    /// <summary>
    /// Instance with no fields set; the builder's MergeFrom compares against it by reference to
    /// skip merging.
    /// </summary>
    private static readonly LimitFreeMsgReq defaultInstance;
    
    public LimitFreeMsgReq(){}
    
    /// <summary>
    /// Builds the default instance from an empty builder. The ReferenceEquals result is discarded;
    /// reading ICarProto.Descriptor makes ICarProto's static initialization run when this type
    /// initializes.
    /// </summary>
    static LimitFreeMsgReq()
    {
      defaultInstance = new LimitFreeMsgReq.Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    public static LimitFreeMsgReq DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override LimitFreeMsgReq DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override LimitFreeMsgReq ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Field numbers map to the wire tags used below: a varint field's tag is number*8, so field 1
    /// is tag 8, field 2 tag 16, field 3 tag 24.
    /// </summary>
    public const int MsgIdFieldNumber = 1;
    /// <summary>
    /// Each field keeps a presence flag beside its value, because 0 is a valid value and an unset
    /// field also reads as 0.
    /// </summary>
    private bool hasMsgId;
    private uint msgId_;
    public bool HasMsgId {
      get { return hasMsgId; }
    }
    [global::System.CLSCompliant(false)]
    public uint MsgId {
      get { return msgId_; }
    }
    
    public const int VersionFieldNumber = 2;
    private bool hasVersion;
    private uint version_;
    public bool HasVersion {
      get { return hasVersion; }
    }
    [global::System.CLSCompliant(false)]
    public uint Version {
      get { return version_; }
    }
    
    public const int LanguageFieldNumber = 3;
    private bool hasLanguage;
    private uint language_;
    public bool HasLanguage {
      get { return hasLanguage; }
    }
    [global::System.CLSCompliant(false)]
    public uint Language {
      get { return language_; }
    }
    
    /// <summary>
    /// All three fields must be present; a field set to 0 still counts as present.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasMsgId) return false;
        if (!hasVersion) return false;
        if (!hasLanguage) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first fills its cache. Fields are written only when set, in
    /// field-number order, so a message with only Version set writes just tag 16 and its varint.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (hasMsgId) {
        output.WriteUInt32(1, MsgId);
      }
      if (hasVersion) {
        output.WriteUInt32(2, Version);
      }
      if (hasLanguage) {
        output.WriteUInt32(3, Language);
      }
    }
    
    /// <summary>
    /// -1 marks the size as not computed yet, since a real size is never negative. The cache is
    /// filled on first read and never reset, so it relies on the message not changing after that;
    /// the builder gives up its instance on BuildPartial.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        // Example: MsgId 1, Version 1 and Language 0, all set, each take one tag byte and one
        // value byte, so the size is 6.
        size = 0;
        if (hasMsgId) {
          size += pb::CodedOutputStream.ComputeUInt32Size(1, MsgId);
        }
        if (hasVersion) {
          size += pb::CodedOutputStream.ComputeUInt32Size(2, Version);
        }
        if (hasLanguage) {
          size += pb::CodedOutputStream.ComputeUInt32Size(3, Language);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// XORs the type's hash with each present value's hash, so unset fields leave it unchanged.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasMsgId) hash ^= msgId_.GetHashCode();
      if (hasVersion) hash ^= version_.GetHashCode();
      if (hasLanguage) hash ^= language_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      LimitFreeMsgReq other = obj as LimitFreeMsgReq;
      if (other == null) return false;
      // Presence must match as well as value: a message with MsgId set to 0 is not equal to one
      // without MsgId.
      if (hasMsgId != other.hasMsgId || (hasMsgId && !msgId_.Equals(other.msgId_))) return false;
      if (hasVersion != other.hasVersion || (hasVersion && !version_.Equals(other.version_))) return false;
      if (hasLanguage != other.hasLanguage || (hasLanguage && !language_.Equals(other.language_))) return false;
      return true;
    }
    
    /// <summary>
    /// Hands each field's name, presence flag and value to PrintField.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
#pragma warning disable CS0612, CS0618 // Type or member is obsolete
      PrintField("msgId", hasMsgId, msgId_, writer);
      PrintField("version", hasVersion, version_, writer);
      PrintField("language", hasLanguage, language_, writer);
#pragma warning restore CS0612, CS0618 // Type or member is obsolete
    }

    /// <summary>
    /// All ParseFrom and ParseDelimitedFrom overloads take one path: new builder, merge the input,
    /// then BuildParsed; the delimited form reads a length prefix before the message.
    /// </summary>
    public static LimitFreeMsgReq ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgReq ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static LimitFreeMsgReq ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static LimitFreeMsgReq ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// ToBuilder and CreateBuilder(prototype) copy the prototype's present fields into a fresh
    /// builder and leave the prototype as it was.
    /// </summary>
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(LimitFreeMsgReq prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    /// <summary>
    /// Mutable builder that writes straight into one private message instance; each setter sets the
    /// presence flag and the value together.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public sealed class Builder : pb::GeneratedBuilderLite<LimitFreeMsgReq, Builder> {
      /// <summary>
      /// The instance BuildPartial hands out; afterward it is null, and any later BuildPartial
      /// throws.
      /// </summary>
      private LimitFreeMsgReq result = new LimitFreeMsgReq();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override LimitFreeMsgReq MessageBeingBuilt { get { 
        return result; } }
      
      /// <summary>
      /// Clear swaps in a fresh instance instead of resetting fields, so the builder works again
      /// even after BuildPartial set result to null.
      /// </summary>
      public override Builder Clear() {
        result = new LimitFreeMsgReq();
        return this;
      }
      
      /// <summary>
      /// Copies the present fields into a new builder; it reads result, so it must be called before
      /// BuildPartial.
      /// </summary>
      public override Builder Clone() {
        return new LimitFreeMsgReq.Builder().MergeFrom(result);
      }
      
      public override LimitFreeMsgReq DefaultInstanceForType {
        get { return global::RaceProtocol.LimitFreeMsgReq.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands over the instance without checking IsInitialized and sets result to null, so a
      /// second call throws InvalidOperationException.
      /// </summary>
      public override LimitFreeMsgReq BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        LimitFreeMsgReq returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Messages of this type take the typed path below; any other type goes to the base class.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is LimitFreeMsgReq) {
          return MergeFrom((LimitFreeMsgReq) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Merging the default instance is skipped because it has no fields set. Present fields
      /// overwrite this builder's values and absent ones leave them: merging {Version=3} into
      /// {MsgId=1, Version=2} gives {MsgId=1, Version=3}.
      /// </summary>
      public override Builder MergeFrom(LimitFreeMsgReq other) {
        if (other == global::RaceProtocol.LimitFreeMsgReq.DefaultInstance) return this;
        if (other.HasMsgId) {
          MsgId = other.MsgId;
        }
        if (other.HasVersion) {
          Version = other.Version;
        }
        if (other.HasLanguage) {
          Language = other.Language;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until ReadTag returns 0 at end of input or an end-group tag arrives. Tags 8, 16
      /// and 24 set MsgId, Version and Language; any other tag goes to ParseUnknownField. If a tag
      /// appears twice, the later value overwrites the earlier one.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              // An end-group tag ends this message when it is being read as part of an enclosing
              // group.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              MsgId = input.ReadUInt32();
              break;
            }
            case 16: {
              Version = input.ReadUInt32();
              break;
            }
            case 24: {
              Language = input.ReadUInt32();
              break;
            }
          }
        }
      }
      
      public bool HasMsgId {
        get { return result.HasMsgId; }
      }
      [global::System.CLSCompliant(false)]
      public uint MsgId {
        get { return result.MsgId; }
        set { SetMsgId(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetMsgId(uint value) {
        result.hasMsgId = true;
        result.msgId_ = value;
        return this;
      }
      /// <summary>
      /// Clearing resets both flag and value, so the field is no longer written and Equals treats
      /// it as unset.
      /// </summary>
      public Builder ClearMsgId() {
        result.hasMsgId = false;
        result.msgId_ = 0;
        return this;
      }
      
      public bool HasVersion {
        get { return result.HasVersion; }
      }
      [global::System.CLSCompliant(false)]
      public uint Version {
        get { return result.Version; }
        set { SetVersion(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetVersion(uint value) {
        result.hasVersion = true;
        result.version_ = value;
        return this;
      }
      public Builder ClearVersion() {
        result.hasVersion = false;
        result.version_ = 0;
        return this;
      }
      
      public bool HasLanguage {
        get { return result.HasLanguage; }
      }
      [global::System.CLSCompliant(false)]
      public uint Language {
        get { return result.Language; }
        set { SetLanguage(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetLanguage(uint value) {
        result.hasLanguage = true;
        result.language_ = value;
        return this;
      }
      public Builder ClearLanguage() {
        result.hasLanguage = false;
        result.language_ = 0;
        return this;
      }
    }
  }
  
  /// <summary>
  /// Reply message with six fields, numbers 1 to 6: four unsigned values and two strings.
  /// IsInitialized requires only Msg.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
  public sealed class LimitFreeMsgAck : pb::GeneratedMessageLite<LimitFreeMsgAck, LimitFreeMsgAck.Builder> {
    private static readonly LimitFreeMsgAck defaultInstance;
    
    public LimitFreeMsgAck(){}
    
    /// <summary>
    /// Same setup as the request: an empty default instance, and the Descriptor read triggers
    /// ICarProto's static initialization.
    /// </summary>
    static LimitFreeMsgAck()
    {
      defaultInstance = new LimitFreeMsgAck.Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    public static LimitFreeMsgAck DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override LimitFreeMsgAck DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override LimitFreeMsgAck ThisMessage {
      get { return this; }
    }
    
    public const int StartTimeFieldNumber = 1;
    private bool hasStartTime;
    private uint startTime_;
    public bool HasStartTime {
      get { return hasStartTime; }
    }
    [global::System.CLSCompliant(false)]
    public uint StartTime {
      get { return startTime_; }
    }
    
    public const int EndTimeFieldNumber = 2;
    private bool hasEndTime;
    private uint endTime_;
    public bool HasEndTime {
      get { return hasEndTime; }
    }
    [global::System.CLSCompliant(false)]
    public uint EndTime {
      get { return endTime_; }
    }
    
    public const int ItemIdFieldNumber = 3;
    private bool hasItemId;
    private uint itemId_;
    public bool HasItemId {
      get { return hasItemId; }
    }
    [global::System.CLSCompliant(false)]
    public uint ItemId {
      get { return itemId_; }
    }
    
    public const int MsgTypeFieldNumber = 4;
    private bool hasMsgType;
    private uint msgType_;
    public bool HasMsgType {
      get { return hasMsgType; }
    }
    [global::System.CLSCompliant(false)]
    public uint MsgType {
      get { return msgType_; }
    }
    
    public const int TitleFieldNumber = 5;
    private bool hasTitle;
    /// <summary>
    /// Strings start as empty text and presence is tracked separately, so an empty Title that was
    /// set is still serialized, while an unset one is not.
    /// </summary>
    private string title_ = "";
    public bool HasTitle {
      get { return hasTitle; }
    }
    public string Title {
      get { return title_; }
    }
    
    public const int MsgFieldNumber = 6;
    private bool hasMsg;
    private string msg_ = "";
    public bool HasMsg {
      get { return hasMsg; }
    }
    public string Msg {
      get { return msg_; }
    }
    
    /// <summary>
    /// Only Msg is checked; the other five fields may all be absent.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasMsg) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Title and Msg use length-delimited encoding: a tag, a length varint, then their UTF-8 bytes.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (hasStartTime) {
        output.WriteUInt32(1, StartTime);
      }
      if (hasEndTime) {
        output.WriteUInt32(2, EndTime);
      }
      if (hasItemId) {
        output.WriteUInt32(3, ItemId);
      }
      if (hasMsgType) {
        output.WriteUInt32(4, MsgType);
      }
      if (hasTitle) {
        output.WriteString(5, Title);
      }
      if (hasMsg) {
        output.WriteString(6, Msg);
      }
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (hasStartTime) {
          size += pb::CodedOutputStream.ComputeUInt32Size(1, StartTime);
        }
        if (hasEndTime) {
          size += pb::CodedOutputStream.ComputeUInt32Size(2, EndTime);
        }
        if (hasItemId) {
          size += pb::CodedOutputStream.ComputeUInt32Size(3, ItemId);
        }
        if (hasMsgType) {
          size += pb::CodedOutputStream.ComputeUInt32Size(4, MsgType);
        }
        // Example: a set Title of "abc" adds 1 tag byte, 1 length byte and 3 data bytes, 5 in all.
        if (hasTitle) {
          size += pb::CodedOutputStream.ComputeStringSize(5, Title);
        }
        if (hasMsg) {
          size += pb::CodedOutputStream.ComputeStringSize(6, Msg);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasStartTime) hash ^= startTime_.GetHashCode();
      if (hasEndTime) hash ^= endTime_.GetHashCode();
      if (hasItemId) hash ^= itemId_.GetHashCode();
      if (hasMsgType) hash ^= msgType_.GetHashCode();
      if (hasTitle) hash ^= title_.GetHashCode();
      if (hasMsg) hash ^= msg_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      LimitFreeMsgAck other = obj as LimitFreeMsgAck;
      if (other == null) return false;
      if (hasStartTime != other.hasStartTime || (hasStartTime && !startTime_.Equals(other.startTime_))) return false;
      if (hasEndTime != other.hasEndTime || (hasEndTime && !endTime_.Equals(other.endTime_))) return false;
      if (hasItemId != other.hasItemId || (hasItemId && !itemId_.Equals(other.itemId_))) return false;
      if (hasMsgType != other.hasMsgType || (hasMsgType && !msgType_.Equals(other.msgType_))) return false;
      // Strings are compared with string.Equals, which is ordinal, and presence must match just as
      // for the numeric fields.
      if (hasTitle != other.hasTitle || (hasTitle && !title_.Equals(other.title_))) return false;
      if (hasMsg != other.hasMsg || (hasMsg && !msg_.Equals(other.msg_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
#pragma warning disable CS0612, CS0618 // Type or member is obsolete
      PrintField("startTime", hasStartTime, startTime_, writer);
      PrintField("endTime", hasEndTime, endTime_, writer);
      PrintField("itemId", hasItemId, itemId_, writer);
      PrintField("msgType", hasMsgType, msgType_, writer);
      PrintField("title", hasTitle, title_, writer);
      PrintField("msg", hasMsg, msg_, writer);
#pragma warning restore CS0612, CS0618 // Type or member is obsolete
    }

    public static LimitFreeMsgAck ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgAck ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static LimitFreeMsgAck ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static LimitFreeMsgAck ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(LimitFreeMsgAck prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public sealed class Builder : pb::GeneratedBuilderLite<LimitFreeMsgAck, Builder> {
      private LimitFreeMsgAck result = new LimitFreeMsgAck();
      
      public Builder() {}
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override LimitFreeMsgAck MessageBeingBuilt { get { 
        return result; } }
      
      public override Builder Clear() {
        result = new LimitFreeMsgAck();
        return this;
      }
      
      public override Builder Clone() {
        return new LimitFreeMsgAck.Builder().MergeFrom(result);
      }
      
      public override LimitFreeMsgAck DefaultInstanceForType {
        get { return global::RaceProtocol.LimitFreeMsgAck.DefaultInstance; }
      }
      
      /// <summary>
      /// As in the request builder, no required-field check happens here, so a message without Msg
      /// can be returned.
      /// </summary>
      public override LimitFreeMsgAck BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        LimitFreeMsgAck returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is LimitFreeMsgAck) {
          return MergeFrom((LimitFreeMsgAck) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Copies only present fields; the strings go through the setters, which reject null.
      /// </summary>
      public override Builder MergeFrom(LimitFreeMsgAck other) {
        if (other == global::RaceProtocol.LimitFreeMsgAck.DefaultInstance) return this;
        if (other.HasStartTime) {
          StartTime = other.StartTime;
        }
        if (other.HasEndTime) {
          EndTime = other.EndTime;
        }
        if (other.HasItemId) {
          ItemId = other.ItemId;
        }
        if (other.HasMsgType) {
          MsgType = other.MsgType;
        }
        if (other.HasTitle) {
          Title = other.Title;
        }
        if (other.HasMsg) {
          Msg = other.Msg;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Tags 8, 16, 24 and 32 are varint fields 1 to 4; 42 and 50 are fields 5 and 6 with wire
      /// type 2 (length-delimited), that is 5*8+2 and 6*8+2.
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
            case 8: {
              StartTime = input.ReadUInt32();
              break;
            }
            case 16: {
              EndTime = input.ReadUInt32();
              break;
            }
            case 24: {
              ItemId = input.ReadUInt32();
              break;
            }
            case 32: {
              MsgType = input.ReadUInt32();
              break;
            }
            case 42: {
              Title = input.ReadString();
              break;
            }
            case 50: {
              Msg = input.ReadString();
              break;
            }
          }
        }
      }
      
      
      public bool HasStartTime {
        get { return result.HasStartTime; }
      }
      [global::System.CLSCompliant(false)]
      public uint StartTime {
        get { return result.StartTime; }
        set { SetStartTime(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetStartTime(uint value) {
        result.hasStartTime = true;
        result.startTime_ = value;
        return this;
      }
      public Builder ClearStartTime() {
        result.hasStartTime = false;
        result.startTime_ = 0;
        return this;
      }
      
      public bool HasEndTime {
        get { return result.HasEndTime; }
      }
      [global::System.CLSCompliant(false)]
      public uint EndTime {
        get { return result.EndTime; }
        set { SetEndTime(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetEndTime(uint value) {
        result.hasEndTime = true;
        result.endTime_ = value;
        return this;
      }
      public Builder ClearEndTime() {
        result.hasEndTime = false;
        result.endTime_ = 0;
        return this;
      }
      
      public bool HasItemId {
        get { return result.HasItemId; }
      }
      [global::System.CLSCompliant(false)]
      public uint ItemId {
        get { return result.ItemId; }
        set { SetItemId(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetItemId(uint value) {
        result.hasItemId = true;
        result.itemId_ = value;
        return this;
      }
      public Builder ClearItemId() {
        result.hasItemId = false;
        result.itemId_ = 0;
        return this;
      }
      
      public bool HasMsgType {
        get { return result.HasMsgType; }
      }
      [global::System.CLSCompliant(false)]
      public uint MsgType {
        get { return result.MsgType; }
        set { SetMsgType(value); }
      }
      [global::System.CLSCompliant(false)]
      public Builder SetMsgType(uint value) {
        result.hasMsgType = true;
        result.msgType_ = value;
        return this;
      }
      public Builder ClearMsgType() {
        result.hasMsgType = false;
        result.msgType_ = 0;
        return this;
      }
      
      public bool HasTitle {
        get { return result.HasTitle; }
      }
      public string Title {
        get { return result.Title; }
        set { SetTitle(value); }
      }
      /// <summary>
      /// ThrowIfNull rejects null before anything changes, so Title never holds null; an empty
      /// string is allowed and counts as present.
      /// </summary>
      public Builder SetTitle(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasTitle = true;
        result.title_ = value;
        return this;
      }
      /// <summary>
      /// Restores the empty-string default along with clearing the flag.
      /// </summary>
      public Builder ClearTitle() {
        result.hasTitle = false;
        result.title_ = "";
        return this;
      }
      
      public bool HasMsg {
        get { return result.HasMsg; }
      }
      public string Msg {
        get { return result.Msg; }
        set { SetMsg(value); }
      }
      /// <summary>
      /// Same null rule as Title. Because IsInitialized requires Msg, the message counts as
      /// complete only after this setter or a parsed tag 50 has set it.
      /// </summary>
      public Builder SetMsg(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasMsg = true;
        result.msg_ = value;
        return this;
      }
      public Builder ClearMsg() {
        result.hasMsg = false;
        result.msg_ = "";
        return this;
      }
    }
  }
  
  #endregion
  
}
#endregion Designer generated code
