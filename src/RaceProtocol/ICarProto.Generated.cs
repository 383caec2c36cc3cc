/*
 * Defines four RaceProtocol wire messages: MsgPeerBecameAvailable and MsgOnPeerConnected each
 * carry one required display-name string as field 1, while MsgPeerBecameUnavailable and
 * MsgCannotConnected carry no fields. Once built, a message is read-only to callers, and it can
 * only be made through its nested Builder. The Builder edits a private result instance in place
 * and hands that instance over on BuildPartial, after which it refuses to build again until
 * cleared. Parsing runs from the static ParseFrom/ParseDelimitedFrom overloads, through a fresh
 * builder's MergeFrom tag loop, and ends in BuildParsed. Serializing reads SerializedSize, which
 * caches its value, and then WriteTo. Each type's static constructor builds a shared empty default
 * instance and reads ICarProto.Descriptor so that class's static initialization also runs.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  /// <summary>
  /// Immutable message with one required string field, number 1; only its own nested Builder writes
  /// the private fields, either directly or while parsing.
  /// </summary>
  public sealed class MsgPeerBecameAvailable : pb::GeneratedMessageLite<MsgPeerBecameAvailable, MsgPeerBecameAvailable.Builder> {
    /// <summary>
    /// Shared empty instance assigned once in the static constructor; it has no display name, so
    /// its IsInitialized is false, and Builder.MergeFrom treats it as nothing to merge.
    /// </summary>
    private static readonly MsgPeerBecameAvailable defaultInstance;
    public static MsgPeerBecameAvailable DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPeerBecameAvailable DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgPeerBecameAvailable ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// The flag records presence separately from the string, so an explicitly set "" still counts
    /// as present, is still sized and written, and differs in Equals from an unset name.
    /// </summary>
    private bool hasPeerDisplayName;
    private string peerDisplayName_ = "";

    /// <summary>
    /// Field number 1 combines with wire type 2 (length-delimited) to give the tag matched in
    /// Builder.MergeFrom: (1 &lt;&lt; 3) | 2 = 10.
    /// </summary>
    public const int PeerDisplayNameFieldNumber = 1;
    public bool HasPeerDisplayName {
      get { return hasPeerDisplayName; }
    }
    public string PeerDisplayName {
      get { return peerDisplayName_; }
    }
    
    /// <summary>
    /// Field 1 is required: a message without it reports false, which makes BuildParsed fail for
    /// input lacking the field, while BuildPartial still returns such a message.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPeerDisplayName) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Reading SerializedSize first fills the memoized size before anything is written; only a
    /// present field is written, so an unset name adds no bytes to the output.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasPeerDisplayName) {
        output.WriteString(1, PeerDisplayName);
      }
    }
    
    /// <summary>
    /// -1 marks "not computed yet", since a real size is never negative; the first read stores the
    /// size and later reads return it without recounting.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        // For a name "abc", ComputeStringSize(1, "abc") counts 1 tag byte, 1 length byte and 3
        // data bytes, so the size is 5, and later calls return 5 straight from the cache.
        if (size != -1) return size;
        
        size = 0;
        if (HasPeerDisplayName) {
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerDisplayName);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Two messages are equal when the other object is the same type, both have or both lack the
    /// name, and the names match when present; null or another type gives false.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPeerBecameAvailable other = obj as MsgPeerBecameAvailable;
      if (other == null) return false;
      // Presence is compared before value, so an unset field is never compared by its stored
      // string, and two messages lacking the name are equal.
      if (hasPeerDisplayName != other.hasPeerDisplayName ||
          (hasPeerDisplayName && !peerDisplayName_.Equals(other.peerDisplayName_))) return false;
      return true;
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in the name's hash only when present, matching Equals
    /// so that equal messages give equal hashes.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPeerDisplayName) hash ^= peerDisplayName_.GetHashCode();
      return hash;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerDisplayName", hasPeerDisplayName, peerDisplayName_, writer);
    }
    
    /// <summary>
    /// Each ParseFrom overload takes the same path: a fresh builder merges the whole input through
    /// its tag loop, then BuildParsed checks IsInitialized and returns the message.
    /// </summary>
    public static MsgPeerBecameAvailable ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited forms read a length prefix first and merge only that many bytes, so several
    /// messages can follow one another in one stream.
    /// </summary>
    public static MsgPeerBecameAvailable ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPeerBecameAvailable ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    
    /// <summary>
    /// CreateBuilder() starts from an empty message; ToBuilder and CreateBuilder(prototype) copy a
    /// message's set fields into a new builder, leaving the source message unchanged.
    /// </summary>
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPeerBecameAvailable prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    /// <summary>
    /// Runs once before the type is first used: builds the default instance with BuildPartial,
    /// skipping the required-field check, then reads ICarProto.Descriptor so that class's static
    /// initialization runs too; the comparison's result is discarded.
    /// </summary>
    static MsgPeerBecameAvailable() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    /// <summary>
    /// Mutable companion that writes straight into its private result instance; callers set or
    /// merge fields and then build to take that instance as the finished message.
    /// </summary>
    public sealed class Builder : pb::GeneratedBuilderLite<MsgPeerBecameAvailable, Builder> {
      /// <summary>
      /// The message under construction; building hands over this very object, not a copy, and the
      /// field is null afterwards.
      /// </summary>
      private MsgPeerBecameAvailable result = new MsgPeerBecameAvailable();

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgPeerBecameAvailable MessageBeingBuilt {
        get { return result; }
      }

      /// <summary>
      /// Replaces result with a fresh empty message, which also makes a builder usable again after
      /// it has built.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPeerBecameAvailable();
        return this;
      }

      /// <summary>
      /// Copies the current fields into a new builder through MergeFrom, so later edits to the
      /// clone don't reach this builder.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgPeerBecameAvailable DefaultInstanceForType {
        get { return MsgPeerBecameAvailable.DefaultInstance; }
      }

      /// <summary>
      /// Returns result without the IsInitialized check and then sets result to null; any later
      /// call throws InvalidOperationException until Clear is called, so the returned message can't
      /// be changed through this builder.
      /// </summary>
      public override MsgPeerBecameAvailable BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPeerBecameAvailable returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Goes to the typed overload when other is this message type; any other IMessageLite is
      /// passed to the base class implementation.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPeerBecameAvailable) {
          return MergeFrom((MsgPeerBecameAvailable) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgPeerBecameAvailable other) {
        // Merging the default instance would change nothing, so it returns at once.
        if (other == global::RaceProtocol.MsgPeerBecameAvailable.DefaultInstance) return this;
        // Only a present name is copied, and it overwrites this builder's name: a builder holding
        // "a" merged with a message holding "b" ends with "b", while merging a message without a
        // name leaves "a".
        if (other.HasPeerDisplayName) {
          PeerDisplayName = other.PeerDisplayName;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until the input ends or an end-group tag closes an enclosing group; each field
      /// read assigns into result, so when field 1 appears twice the last value wins.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (true) {
          tag = input.ReadTag();
          // ReadTag returns 0 at the end of the input, which ends this message normally.
          if(tag == 0) {
            return this;
          }
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          switch (tag) {
            // Tag 10 is field 1 as a length-delimited string; the value goes through the setter,
            // so HasPeerDisplayName becomes true.
            case 10: {
              PeerDisplayName = input.ReadString();
              break;
            }
            default: {
              // Any other tag is handed to ParseUnknownField with the registry rather than being
              // assigned to a member or failing the loop here.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
          }
        }
      }

      
      public bool HasPeerDisplayName {
        get { return result.hasPeerDisplayName; }
      }
      public string PeerDisplayName {
        get { return result.PeerDisplayName; }
        set { SetPeerDisplayName(value); }
      }
      /// <summary>
      /// Sets flag and value together; ThrowIfNull rejects a null value with ArgumentNullException
      /// before anything changes.
      /// </summary>
      public Builder SetPeerDisplayName(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasPeerDisplayName = true;
        result.peerDisplayName_ = value;
        return this;
      }
      /// <summary>
      /// Restores the unset state of a new message, flag false and value "", so the field drops out
      /// of the size, the output and IsInitialized.
      /// </summary>
      public Builder ClearPeerDisplayName() {
        result.hasPeerDisplayName = false;
        result.peerDisplayName_ = "";
        return this;
      }
    }
  }
  
  /// <summary>
  /// Message with no fields: it carries meaning only through its type, serializes to zero bytes and
  /// always counts as initialized.
  /// </summary>
  public sealed class MsgPeerBecameUnavailable : pb::GeneratedMessageLite<MsgPeerBecameUnavailable, MsgPeerBecameUnavailable.Builder> {
    private static readonly MsgPeerBecameUnavailable defaultInstance;
    public static MsgPeerBecameUnavailable DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgPeerBecameUnavailable DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgPeerBecameUnavailable ThisMessage {
      get { return this; }
    }
    
    public override bool IsInitialized {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// With no fields there is nothing to write; reading SerializedSize only stores 0 in the cache.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
    }
    
    private int memoizedSerializedSize = -1;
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
    /// Only the type is checked, so any two instances are equal and all share the type's hash code.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPeerBecameUnavailable other = obj as MsgPeerBecameUnavailable;
      if (other == null) return false;
      return true;
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    
    public static MsgPeerBecameUnavailable ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPeerBecameUnavailable ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPeerBecameUnavailable prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    /// <summary>
    /// As in the other messages, builds the empty default instance and triggers ICarProto's static
    /// initialization.
    /// </summary>
    static MsgPeerBecameUnavailable() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgPeerBecameUnavailable, Builder> {
      private MsgPeerBecameUnavailable result = new MsgPeerBecameUnavailable();

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgPeerBecameUnavailable MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new MsgPeerBecameUnavailable();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgPeerBecameUnavailable DefaultInstanceForType {
        get { return MsgPeerBecameUnavailable.DefaultInstance; }
      }

      public override MsgPeerBecameUnavailable BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPeerBecameUnavailable returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPeerBecameUnavailable) {
          return MergeFrom((MsgPeerBecameUnavailable) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// There is nothing to copy, so both branches return this builder unchanged.
      /// </summary>
      public override Builder MergeFrom(MsgPeerBecameUnavailable other) {
        if (other == global::RaceProtocol.MsgPeerBecameUnavailable.DefaultInstance) return this;
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Defines no field numbers, so every tag before the end of input or an end-group tag is
      /// handed to ParseUnknownField.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (true) {
          tag = input.ReadTag();
          if(tag == 0) {
            return this;
          }
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          ParseUnknownField(input, extensionRegistry, tag);
        }
      }

    }
  }

  /// <summary>
  /// Same empty shape as MsgPeerBecameUnavailable: zero bytes on the wire, always initialized, and
  /// told apart from it only by the type the receiver parses the bytes as.
  /// </summary>
  public sealed class MsgCannotConnected : pb::GeneratedMessageLite<MsgCannotConnected, MsgCannotConnected.Builder> {
    private static readonly MsgCannotConnected defaultInstance;
    public static MsgCannotConnected DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgCannotConnected DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgCannotConnected ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// With no required fields, even the default instance passes the check that BuildParsed
    /// applies.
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
    /// Only the type is checked; every non-null MsgCannotConnected equals every other one.
    /// </summary>
    public override bool Equals(object obj) {
      MsgCannotConnected other = obj as MsgCannotConnected;
      if (other == null) return false;
      return true;
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    
    public static MsgCannotConnected ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgCannotConnected ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgCannotConnected ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgCannotConnected ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgCannotConnected prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    static MsgCannotConnected() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgCannotConnected, Builder> {
      private MsgCannotConnected result = new MsgCannotConnected();

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgCannotConnected MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new MsgCannotConnected();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgCannotConnected DefaultInstanceForType {
        get { return MsgCannotConnected.DefaultInstance; }
      }

      /// <summary>
      /// Same one-shot rule as the other builders: a second call throws until Clear gives the
      /// builder a new result.
      /// </summary>
      public override MsgCannotConnected BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgCannotConnected returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgCannotConnected) {
          return MergeFrom((MsgCannotConnected) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgCannotConnected other) {
        if (other == global::RaceProtocol.MsgCannotConnected.DefaultInstance) return this;
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Ends on tag 0 or an end-group tag, and sends every other tag to ParseUnknownField, since
      /// no field is defined.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (true) {
          tag = input.ReadTag();
          if(tag == 0) {
            return this;
          }
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          ParseUnknownField(input, extensionRegistry, tag);
        }
      }

    }
  }
  
  /// <summary>
  /// Same layout as MsgPeerBecameAvailable: one required display-name string, field 1, tag 10. With
  /// equal content the two encode to the same bytes, so only the type chosen for parsing tells them
  /// apart.
  /// </summary>
  public sealed class MsgOnPeerConnected : pb::GeneratedMessageLite<MsgOnPeerConnected, MsgOnPeerConnected.Builder> {
    private static readonly MsgOnPeerConnected defaultInstance;
    public static MsgOnPeerConnected DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgOnPeerConnected DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    protected override MsgOnPeerConnected ThisMessage {
      get { return this; }
    }
    
    private bool hasPeerDisplayName;
    private string peerDisplayName_ = "";

    public const int PeerDisplayNameFieldNumber = 1;
    public bool HasPeerDisplayName {
      get { return hasPeerDisplayName; }
    }
    public string PeerDisplayName {
      get { return peerDisplayName_; }
    }
    
    /// <summary>
    /// A message built with BuildPartial and no name fails this check, and parsing bytes that lack
    /// field 1 fails in BuildParsed.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPeerDisplayName) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
      if (HasPeerDisplayName) {
        output.WriteString(1, PeerDisplayName);
      }
    }
    
    /// <summary>
    /// For a set but empty name the size is 1 tag byte plus 1 length byte holding 0, which is 2,
    /// while an unset name costs 0 bytes.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPeerDisplayName) {
          size += pb::CodedOutputStream.ComputeStringSize(1, PeerDisplayName);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override bool Equals(object obj) {
      MsgOnPeerConnected other = obj as MsgOnPeerConnected;
      if (other == null) return false;
      // Presence and value both count: a set "" and an unset name are not equal, even though both
      // store "".
      if (hasPeerDisplayName != other.hasPeerDisplayName ||
          (hasPeerDisplayName && !peerDisplayName_.Equals(other.peerDisplayName_))) return false;
      return true;
    }
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPeerDisplayName) hash ^= peerDisplayName_.GetHashCode();
      return hash;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("peerDisplayName", hasPeerDisplayName, peerDisplayName_, writer);
    }
    
    public static MsgOnPeerConnected ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerConnected ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgOnPeerConnected ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgOnPeerConnected ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgOnPeerConnected prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    static MsgOnPeerConnected() {
      defaultInstance = new Builder().BuildPartial();
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgOnPeerConnected, Builder> {
      private MsgOnPeerConnected result = new MsgOnPeerConnected();

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgOnPeerConnected MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new MsgOnPeerConnected();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override MsgOnPeerConnected DefaultInstanceForType {
        get { return MsgOnPeerConnected.DefaultInstance; }
      }

      public override MsgOnPeerConnected BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgOnPeerConnected returnMe = result;
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgOnPeerConnected) {
          return MergeFrom((MsgOnPeerConnected) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>
      /// Copies a present name over the current one and ignores an absent one; the default instance
      /// returns early.
      /// </summary>
      public override Builder MergeFrom(MsgOnPeerConnected other) {
        if (other == global::RaceProtocol.MsgOnPeerConnected.DefaultInstance) return this;
        if (other.HasPeerDisplayName) {
          PeerDisplayName = other.PeerDisplayName;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (true) {
          tag = input.ReadTag();
          if(tag == 0) {
            return this;
          }
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          switch (tag) {
            // ReadString decodes the length-prefixed bytes as UTF-8 text before the setter stores
            // it and marks the field present.
            case 10: {
              PeerDisplayName = input.ReadString();
              break;
            }
            default: {
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
          }
        }
      }

      
      public bool HasPeerDisplayName {
        get { return result.hasPeerDisplayName; }
      }
      public string PeerDisplayName {
        get { return result.PeerDisplayName; }
        set { SetPeerDisplayName(value); }
      }
      /// <summary>
      /// ThrowIfNull runs before the flag is set, so a call rejected for null leaves the builder
      /// exactly as it was.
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
    }
  }
  #endregion
  
}

#endregion Designer generated code
