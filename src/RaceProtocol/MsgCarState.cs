/*
 * Holds one car's reported state as a protocol buffer message with four required fields: an
 * integer car id, an integer state code and two float direction components. Callers cannot change
 * a message; values are set only through the nested Builder, which writes straight into a private
 * message object and hands that object over on BuildPartial, after which the builder holds null.
 * Parsing goes the other way: each static ParseFrom overload creates a builder, lets MergeFrom
 * read tags from the input, and builds the result. Each field keeps its own presence flag, and
 * that flag decides whether the field is written, hashed, compared or printed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
  public sealed class MsgCarState : pb::GeneratedMessageLite<MsgCarState, MsgCarState.Builder> {
    /// <summary>
    /// Empty message with every presence flag false, built once in the static constructor.
    /// MergeFrom returns early when given it, and the builder's DefaultInstanceForType returns it.
    /// </summary>
    private static readonly MsgCarState defaultInstance;
    public static MsgCarState DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override MsgCarState DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override MsgCarState ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Field numbers combine with the wire type to form the tags matched in MergeFrom: field 1 as a
    /// varint gives (1 &lt;&lt; 3) | 0 = 8, and field 2 gives 16.
    /// </summary>
    public const int CarIDFieldNumber = 1;
    private bool hasCarID;
    private int carID_;
    public bool HasCarID {
      get { return hasCarID; }
    }
    public int CarID {
      get { return carID_; }
    }
    
    public const int CarStateFieldNumber = 2;
    private bool hasCarState;
    private int carState_;
    public bool HasCarState {
      get { return hasCarState; }
    }
    public int CarState {
      get { return carState_; }
    }
    
    /// <summary>
    /// Float fields use the 32-bit fixed wire type 5, so field 3 is tagged (3 &lt;&lt; 3) | 5 = 29
    /// and field 4 is tagged 37.
    /// </summary>
    public const int XDirFieldNumber = 3;
    private bool hasXDir;
    private float xDir_;
    public bool HasXDir {
      get { return hasXDir; }
    }
    public float XDir {
      get { return xDir_; }
    }
    
    public const int YDirFieldNumber = 4;
    private bool hasYDir;
    private float yDir_;
    public bool HasYDir {
      get { return hasYDir; }
    }
    public float YDir {
      get { return yDir_; }
    }
    
    /// <summary>
    /// Cached encoded length, where -1 means not yet computed because any real size is zero or
    /// more. It is never reset, so it reflects the fields as they were on the first read.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public MsgCarState() {
    }
    
    static MsgCarState() {
      // A fresh builder's BuildPartial gives a message with all four fields absent.
      defaultInstance = new MsgCarState.Builder().BuildPartial();
      // The comparison result is discarded; reading ICarProto.Descriptor here only makes that
      // class's static initializer run before this type is used.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }
    
    /// <summary>
    /// All four fields are required, so a message missing any one of them, such as the default
    /// instance, reports false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasCarID) return false;
        if (!hasCarState) return false;
        if (!hasXDir) return false;
        if (!hasYDir) return false;
        return true;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading SerializedSize fills the size cache before any bytes are written.
      int size = SerializedSize;
      // Fields go out in field-number order, and an absent field is skipped rather than written as
      // zero.
      if (HasCarID) {
        output.WriteInt32(1, CarID);
      }
      if (HasCarState) {
        output.WriteInt32(2, CarState);
      }
      if (HasXDir) {
        output.WriteFloat(3, XDir);
      }
      if (HasYDir) {
        output.WriteFloat(4, YDir);
      }
    }
    
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasCarID) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, CarID);
        }
        if (HasCarState) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, CarState);
        }
        if (HasXDir) {
          size += pb::CodedOutputStream.ComputeFloatSize(3, XDir);
        }
        if (HasYDir) {
          size += pb::CodedOutputStream.ComputeFloatSize(4, YDir);
        }
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override int GetHashCode() {
      // Starts from the type's hash and XORs in each present value. XOR can cancel out: with CarID
      // 5 and CarState 5 the two terms give 5 ^ 5 = 0, so that message hashes like an empty one.
      // Equal hashes therefore do not imply Equals.
      int hash = GetType().GetHashCode();
      if (hasCarID) hash ^= carID_.GetHashCode();
      if (hasCarState) hash ^= carState_.GetHashCode();
      if (hasXDir) hash ^= xDir_.GetHashCode();
      if (hasYDir) hash ^= yDir_.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      MsgCarState other = obj as MsgCarState;
      if (other == null) return false;
      // A field matches only if both sides agree on presence and, when it is present, on value. A
      // field absent on both sides counts as equal whatever its stored value.
      if (hasCarID != other.hasCarID || (hasCarID && !carID_.Equals(other.carID_))) return false;
      if (hasCarState != other.hasCarState || (hasCarState && !carState_.Equals(other.carState_))) return false;
      // float.Equals treats NaN as equal to NaN, so two NaN directions compare equal here,
      // although the == operator would not.
      if (hasXDir != other.hasXDir || (hasXDir && !xDir_.Equals(other.xDir_))) return false;
      if (hasYDir != other.hasYDir || (hasYDir && !yDir_.Equals(other.yDir_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("carID", hasCarID, carID_, writer);
      PrintField("carState", hasCarState, carState_, writer);
      PrintField("xDir", hasXDir, xDir_, writer);
      PrintField("yDir", hasYDir, yDir_, writer);
    }
    
    /// <summary>
    /// Every ParseFrom overload takes the same path: a new builder, a MergeFrom over the input,
    /// then BuildParsed to return the message.
    /// </summary>
    public static MsgCarState ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgCarState ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgCarState ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static MsgCarState ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static MsgCarState ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgCarState ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// The delimited variants read a length prefix first, so several messages can be read one after
    /// another from one stream.
    /// </summary>
    public static MsgCarState ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
    }
    public static MsgCarState ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
    }
    public static MsgCarState ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static MsgCarState ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgCarState prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgCarState, Builder> {
      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {
      }
      
      /// <summary>
      /// The message under construction, whose private fields the setters write directly. After
      /// BuildPartial it is null, so a builder yields one message unless Clear is called.
      /// </summary>
      private MsgCarState result = new MsgCarState();
      
      protected override MsgCarState MessageBeingBuilt {
	      get { return result; }
      }
      
      public override Builder Clear() {
        // Assigning a new object makes the builder usable again after BuildPartial has set result
        // to null.
        result = new MsgCarState();
        return this;
      }
      
      public override Builder Clone() {
        // Copies only the present fields of result into a new builder, so later changes to either
        // builder leave the other alone.
        return new Builder().MergeFrom(result);
      }

      public override MsgCarState DefaultInstanceForType {
        get { return global::RaceProtocol.MsgCarState.DefaultInstance; }
      }
      
      public override MsgCarState BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgCarState returnMe = result;
        // Dropping the reference hands the message to the caller. Until Clear runs, a second build
        // throws the exception above.
        result = null;
        return returnMe;
      }
      
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgCarState) {
          return MergeFrom((MsgCarState) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(MsgCarState other) {
        // Merging the shared empty default instance would change nothing, so the method returns at
        // once.
        if (other == global::RaceProtocol.MsgCarState.DefaultInstance) return this;
        // Only fields present in other overwrite this builder, and absent ones keep their current
        // values: merging {CarID 3} into {CarID 1, XDir 0.5} gives {CarID 3, XDir 0.5}.
        if (other.HasCarID) {
          CarID = other.CarID;
        }
        if (other.HasCarState) {
          CarState = other.CarState;
        }
        if (other.HasXDir) {
          XDir = other.XDir;
        }
        if (other.HasYDir) {
          YDir = other.YDir;
        }
        return this;
      }
      #region MergeFrom(pb::CodedInputStream input)
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Reads tags until one ends the message. A field seen twice keeps its last value, because
        // each case only calls the setter.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            // ReadTag returns 0 at the end of the input, which ends a top-level message.
            case 0: {
              return this;
            }
            default: {
              // An end-group tag means this message was nested as a group, so parsing stops and
              // control goes back to the caller.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              // Unrecognized tags go to ParseUnknownField instead of failing. This includes a
              // known field number sent with another wire type; for example, field 1 sent
              // length-delimited arrives as tag 10.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 8: {
              CarID = input.ReadInt32();
              break;
            }
            case 16: {
              CarState = input.ReadInt32();
              break;
            }
            case 29: {
              XDir = input.ReadFloat();
              break;
            }
            case 37: {
              YDir = input.ReadFloat();
              break;
            }
          }
        }
      }
      #endregion
      
      
      public bool HasCarID {
        get { return result.HasCarID; }
      }
      public int CarID {
        get { return result.CarID; }
        set { SetCarID(value); }
      }
      /// <summary>
      /// Sets the value and its presence flag together, so even an explicit 0 counts as present and
      /// is written.
      /// </summary>
      public Builder SetCarID(int value) {
        result.hasCarID = true;
        result.carID_ = value;
        return this;
      }
      public Builder ClearCarID() {
        // Clearing resets both the flag and the value, so the field is dropped from output,
        // hashing and equality, and IsInitialized becomes false.
        result.hasCarID = false;
        result.carID_ = 0;
        return this;
      }
      
      public bool HasCarState {
        get { return result.HasCarState; }
      }
      public int CarState {
        get { return result.CarState; }
        set { SetCarState(value); }
      }
      public Builder SetCarState(int value) {
        result.hasCarState = true;
        result.carState_ = value;
        return this;
      }
      public Builder ClearCarState() {
        result.hasCarState = false;
        result.carState_ = 0;
        return this;
      }
      
      public bool HasXDir {
        get { return result.HasXDir; }
      }
      public float XDir {
        get { return result.XDir; }
        set { SetXDir(value); }
      }
      public Builder SetXDir(float value) {
        result.hasXDir = true;
        result.xDir_ = value;
        return this;
      }
      public Builder ClearXDir() {
        result.hasXDir = false;
        result.xDir_ = 0F;
        return this;
      }
      
      public bool HasYDir {
        get { return result.HasYDir; }
      }
      public float YDir {
        get { return result.YDir; }
        set { SetYDir(value); }
      }
      public Builder SetYDir(float value) {
        result.hasYDir = true;
        result.yDir_ = value;
        return this;
      }
      public Builder ClearYDir() {
        result.hasYDir = false;
        result.yDir_ = 0F;
        return this;
      }
    }
  }
  
}

#endregion Designer generated code
