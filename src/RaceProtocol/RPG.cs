/*
 * Defines two field-less messages, MsgIntoBackground and MsgClientJoined, in the protocol buffers
 * lite style, each with a nested Builder. Since neither declares fields, an instance carries no
 * data beyond its type. Each serializes to zero bytes, always counts as initialized, and equals
 * every other instance of the same type. Decoding reads every tag and passes it to
 * ParseUnknownField until the input ends. BuildPartial hands over the builder's single result
 * instance, and both static constructors touch ICarProto.Descriptor.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  
  public sealed class MsgIntoBackground : pb::GeneratedMessageLite<MsgIntoBackground, MsgIntoBackground.Builder> {
    /// <summary>
    /// Shared empty instance. Equals cannot tell it from any other MsgIntoBackground, though
    /// MergeFrom short-circuits only on this exact reference.
    /// </summary>
    private static readonly MsgIntoBackground defaultInstance = new Builder().BuildPartial();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override MsgIntoBackground DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override MsgIntoBackground ThisMessage {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return this; }
    }
    
    /// <summary>
    /// No required fields exist, so this is always true and no instance can ever count as
    /// incomplete.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool IsInitialized {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return true;
      }
    }
    
    /// <summary>
    /// Writes nothing because there are no fields, so the encoded form is zero bytes long.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
    }
    
    /// <summary>
    /// Uses the same -1 sentinel as the field-bearing messages; here the computed size can only be
    /// 0.
    /// </summary>
    private int memoizedSerializedSize = -1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int SerializedSize {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        // With no fields the size is 0, so a delimited write of this message consists only of a
        // one-byte length prefix holding 0.
        size = 0;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Depends only on the runtime type, so every instance hashes alike, consistent with Equals
    /// treating all instances as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      // Any MsgIntoBackground equals any other. Null and objects of other types, including a
      // MsgClientJoined, give false.
      MsgIntoBackground other = obj as MsgIntoBackground;
      if (other == null) return false;
      return true;
    }
    
    /// <summary>
    /// Prints nothing, since there are no fields to show.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    #region Static methods
    /// <summary>
    /// Each parse overload decodes through a fresh builder and finishes with BuildParsed. With no
    /// known tags, every field in the input is consumed without being stored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Reads a length prefix and consumes exactly that many bytes, leaving the stream at the start
    /// of whatever follows.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgIntoBackground ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    #endregion
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// CreateBuilder(prototype) has nothing to merge here, so ToBuilder yields a builder equivalent
    /// to a fresh one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override Builder ToBuilder() { return CreateBuilder(this); }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override Builder CreateBuilderForType() { return new Builder(); }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Builder CreateBuilder(MsgIntoBackground prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class Builder : pb::GeneratedBuilderLite<MsgIntoBackground, Builder> {
      /// <summary>
      /// The instance this builder hands out; it is null after BuildPartial until Clear creates a
      /// new one.
      /// </summary>
      private MsgIntoBackground result = new MsgIntoBackground();
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      protected override Builder ThisBuilder {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return this; }
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      protected override MsgIntoBackground MessageBeingBuilt {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return result; }
      }
      
      /// <summary>
      /// Creating a fresh instance is the only reset needed, and it also makes the builder usable
      /// again after BuildPartial.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder Clear() {
        result = new MsgIntoBackground();
        return this;
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override MsgIntoBackground DefaultInstanceForType {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return global::RaceProtocol.MsgIntoBackground.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands result to the caller and nulls it; calling again without Clear in between throws
      /// InvalidOperationException.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override MsgIntoBackground BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgIntoBackground returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Same-type messages use the typed overload; any other message type goes to the base class.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgIntoBackground) {
          return MergeFrom((MsgIntoBackground) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(MsgIntoBackground other) {
        // Both paths return the builder unchanged, because a field-less message has nothing to
        // copy.
        if (other == global::RaceProtocol.MsgIntoBackground.DefaultInstance) return this;
        return this;
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Every tag other than 0 or an end-group tag goes to ParseUnknownField. Input written for a
      /// message with fields is therefore consumed without storing anything, and the result still
      /// equals any other MsgIntoBackground.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          // A tag of 0 means the input is exhausted.
          if (tag == 0) {
            return this;
          }
          // An end-group tag stops decoding at the end of an enclosing group.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          ParseUnknownField(input, extensionRegistry, tag);
        }
      }
    }
    /// <summary>
    /// Reading ICarProto.Descriptor forces that type's static initialization before this type is
    /// used; the comparison result is ignored.
    /// </summary>
    static MsgIntoBackground() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  
  public sealed class MsgClientJoined : pb::GeneratedMessageLite<MsgClientJoined, MsgClientJoined.Builder> {
    /// <summary>
    /// Shared empty instance, built without any fields; MergeFrom compares against this reference
    /// to return early.
    /// </summary>
    private static readonly MsgClientJoined defaultInstance = new Builder().BuildPartial();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined DefaultInstance {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override MsgClientJoined DefaultInstanceForType {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return defaultInstance; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override MsgClientJoined ThisMessage {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get { return this; }
    }
    
    /// <summary>
    /// Always true, since there is no required field that could be missing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool IsInitialized {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        return true;
      }
    }
    
    /// <summary>
    /// The message body is empty, so nothing is written to output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize;
    }
    
    /// <summary>
    /// The -1 sentinel marks an unset cache; 0 is stored on the first read of SerializedSize.
    /// </summary>
    private int memoizedSerializedSize = -1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int SerializedSize {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Only the type contributes, so every MsgClientJoined produces the same hash code.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Any two MsgClientJoined instances are equal; null or a MsgIntoBackground compares unequal
    /// because the as cast yields null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object obj) {
      MsgClientJoined other = obj as MsgClientJoined;
      if (other == null) return false;
      return true;
    }
    
    /// <summary>
    /// Produces no output because the message has no fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void PrintTo(global::System.IO.TextWriter writer) {
    }
    #region Static methods
    /// <summary>
    /// As with the other messages, each ParseFrom creates a builder, merges the input, and finishes
    /// with BuildParsed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// Consumes one length-prefixed message, so a stream can carry several of these back to back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MsgClientJoined ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    #endregion
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Since CreateBuilder(prototype) copies nothing, ToBuilder behaves like CreateBuilder().
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override Builder ToBuilder() { return CreateBuilder(this); }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override Builder CreateBuilderForType() { return new Builder(); }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static Builder CreateBuilder(MsgClientJoined prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class Builder : pb::GeneratedBuilderLite<MsgClientJoined, Builder> {
      /// <summary>
      /// The single instance that BuildPartial will return; Clear replaces it with a new one.
      /// </summary>
      private MsgClientJoined result = new MsgClientJoined();
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      protected override Builder ThisBuilder {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return this; }
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      protected override MsgClientJoined MessageBeingBuilt {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return result; }
      }
      
      /// <summary>
      /// A new empty instance resets the builder, including after BuildPartial has left result
      /// null.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder Clear() {
        result = new MsgClientJoined();
        return this;
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override MsgClientJoined DefaultInstanceForType {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        get { return global::RaceProtocol.MsgClientJoined.DefaultInstance; }
      }
      
      /// <summary>
      /// After this call result is null, so a second BuildPartial throws until Clear runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override MsgClientJoined BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgClientJoined returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Delegates to the typed overload for MsgClientJoined, otherwise to the base class.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgClientJoined) {
          return MergeFrom((MsgClientJoined) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(MsgClientJoined other) {
        // Returns at once either way, since there are no fields to merge from other.
        if (other == global::RaceProtocol.MsgClientJoined.DefaultInstance) return this;
        return this;
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Loops until tag 0 or an end-group tag, passing every other tag to ParseUnknownField, so no
      /// input field is kept.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        while (true) {
          uint tag = input.ReadTag();
          if (tag == 0) {
            return this;
          }
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            return this;
          }
          ParseUnknownField(input, extensionRegistry, tag);
        }
      }
    }
    /// <summary>
    /// Touches ICarProto.Descriptor so that type's static initializer has run before
    /// MsgClientJoined is first used.
    /// </summary>
    static MsgClientJoined() {
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
  }
  
  #endregion
  
  #region Services
  #endregion
}
