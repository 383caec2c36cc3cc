/*
 * Holds eight float fields in an immutable message, named Speed, Time, FromX, FromY, FromZ, DestX,
 * DestY and DestZ, and reads and writes it in the protocol buffers binary format. Values enter
 * through the nested Builder, either through its setters or by decoding a stream in MergeFrom.
 * They leave as a MsgFireSphere once BuildPartial hands over the builder's single result instance.
 * Each field keeps a presence flag beside its value, and serialization, size, equality, hashing
 * and printing all consult those flags, so an unset field and a field set to 0 are handled
 * differently.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace RaceProtocol {
    #region Messages
  
    /// <summary>
    /// Instances are read-only through their public members; only the nested Builder, which can
    /// reach the private fields, ever writes them.
    /// </summary>
    public sealed class MsgFireSphere : pb::GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder> {
      /// <summary>
      /// Shared empty message with every presence flag false. It is built with BuildPartial, so the
      /// missing required fields do not prevent its creation, and MergeFrom compares against this
      /// exact reference to skip work.
      /// </summary>
      private static readonly MsgFireSphere defaultInstance = new Builder().BuildPartial();
      public static MsgFireSphere DefaultInstance {
        get { return defaultInstance; }
      }
      
      public override MsgFireSphere DefaultInstanceForType {
        get { return defaultInstance; }
      }
      
      protected override MsgFireSphere ThisMessage {
        get { return this; }
      }
      
      /// <summary>
      /// Field number 1 on the wire; combined with the fixed 32-bit wire type 5 it forms tag (1
      /// &lt;&lt; 3) | 5 = 13, which is the value MergeFrom matches in its switch.
      /// </summary>
      public const int SpeedFieldNumber = 1;
      /// <summary>
      /// Set only through the Builder and kept apart from speed_, so a Speed of 0 can still be told
      /// apart from no Speed at all; every field below pairs a flag with a value the same way.
      /// </summary>
      private bool hasSpeed;
      private float speed_;
      public bool HasSpeed {
        get { return hasSpeed; }
      }
      public float Speed {
        get { return speed_; }
      }
      
      public const int TimeFieldNumber = 2;
      private bool hasTime;
      private float time_;
      public bool HasTime {
        get { return hasTime; }
      }
      public float Time {
        get { return time_; }
      }
      
      /// <summary>
      /// Field 3 follows the Speed pattern with tag (3 &lt;&lt; 3) | 5 = 29; fields 4 to 8 continue
      /// the sequence, each tag 8 higher than the previous one.
      /// </summary>
      public const int FromXFieldNumber = 3;
      private bool hasFromX;
      private float fromX_;
      public bool HasFromX {
        get { return hasFromX; }
      }
      public float FromX {
        get { return fromX_; }
      }
      
      public const int FromYFieldNumber = 4;
      private bool hasFromY;
      private float fromY_;
      public bool HasFromY {
        get { return hasFromY; }
      }
      public float FromY {
        get { return fromY_; }
      }
      
      public const int FromZFieldNumber = 5;
      private bool hasFromZ;
      private float fromZ_;
      public bool HasFromZ {
        get { return hasFromZ; }
      }
      public float FromZ {
        get { return fromZ_; }
      }
      
      public const int DestXFieldNumber = 6;
      private bool hasDestX;
      private float destX_;
      public bool HasDestX {
        get { return hasDestX; }
      }
      public float DestX {
        get { return destX_; }
      }
      
      public const int DestYFieldNumber = 7;
      private bool hasDestY;
      private float destY_;
      public bool HasDestY {
        get { return hasDestY; }
      }
      public float DestY {
        get { return destY_; }
      }
      
      public const int DestZFieldNumber = 8;
      private bool hasDestZ;
      private float destZ_;
      public bool HasDestZ {
        get { return hasDestZ; }
      }
      public float DestZ {
        get { return destZ_; }
      }
      
      /// <summary>
      /// All eight fields are required, so a single unset field makes this false even when the
      /// other seven are present. For example, a message with only DestZ cleared counts as
      /// uninitialized.
      /// </summary>
      public override bool IsInitialized {
        get {
          if (!hasSpeed) return false;
          if (!hasTime) return false;
          if (!hasFromX) return false;
          if (!hasFromY) return false;
          if (!hasFromZ) return false;
          if (!hasDestX) return false;
          if (!hasDestY) return false;
          if (!hasDestZ) return false;
          return true;
        }
      }
      
      /// <summary>
      /// Emits only fields whose flag is set, in field-number order. Each present field is written
      /// as a one-byte tag followed by the four little-endian bytes of the float.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize;
        if (HasSpeed) {
          output.WriteFloat(1, Speed);
        }
        if (HasTime) {
          output.WriteFloat(2, Time);
        }
        if (HasFromX) {
          output.WriteFloat(3, FromX);
        }
        if (HasFromY) {
          output.WriteFloat(4, FromY);
        }
        if (HasFromZ) {
          output.WriteFloat(5, FromZ);
        }
        if (HasDestX) {
          output.WriteFloat(6, DestX);
        }
        if (HasDestY) {
          output.WriteFloat(7, DestY);
        }
        if (HasDestZ) {
          output.WriteFloat(8, DestZ);
        }
      }
      
      /// <summary>
      /// A value of -1 means the size has not been computed yet; real sizes are 0 or more, so the
      /// sentinel cannot collide with a cached size.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize {
        get {
          int size = memoizedSerializedSize;
          // Returns the cached value when one exists, so the sum below runs at most once per
          // instance.
          if (size != -1) return size;
          
          size = 0;
          if (HasSpeed) {
            // Each present field costs 5 bytes: one tag byte, because field numbers below 16 fit
            // in a single tag byte, plus 4 bytes of float. With all eight set the total is 8 × 5 =
            // 40; with only Speed and Time set it is 10.
            size += pb::CodedOutputStream.ComputeFloatSize(1, Speed);
          }
          if (HasTime) {
            size += pb::CodedOutputStream.ComputeFloatSize(2, Time);
          }
          if (HasFromX) {
            size += pb::CodedOutputStream.ComputeFloatSize(3, FromX);
          }
          if (HasFromY) {
            size += pb::CodedOutputStream.ComputeFloatSize(4, FromY);
          }
          if (HasFromZ) {
            size += pb::CodedOutputStream.ComputeFloatSize(5, FromZ);
          }
          if (HasDestX) {
            size += pb::CodedOutputStream.ComputeFloatSize(6, DestX);
          }
          if (HasDestY) {
            size += pb::CodedOutputStream.ComputeFloatSize(7, DestY);
          }
          if (HasDestZ) {
            size += pb::CodedOutputStream.ComputeFloatSize(8, DestZ);
          }
          memoizedSerializedSize = size;
          return size;
        }
      }
      
      /// <summary>
      /// Starts from the runtime type's hash and XORs in the hash of each present field, so unset
      /// fields contribute nothing whatever value they hold.
      /// </summary>
      public override int GetHashCode() {
        int hash = GetType().GetHashCode();
        if (hasSpeed) hash ^= speed_.GetHashCode();
        if (hasTime) hash ^= time_.GetHashCode();
        if (hasFromX) hash ^= fromX_.GetHashCode();
        if (hasFromY) hash ^= fromY_.GetHashCode();
        if (hasFromZ) hash ^= fromZ_.GetHashCode();
        if (hasDestX) hash ^= destX_.GetHashCode();
        if (hasDestY) hash ^= destY_.GetHashCode();
        if (hasDestZ) hash ^= destZ_.GetHashCode();
        return hash;
      }
      
      /// <summary>
      /// Two messages are equal only if every field has the same presence flag and, where present,
      /// equal values, so Speed set to 0 differs from Speed unset. Null and objects of any other
      /// type give false.
      /// </summary>
      public override bool Equals(object obj) {
        MsgFireSphere other = obj as MsgFireSphere;
        if (other == null) return false;
        if (hasSpeed != other.hasSpeed || (hasSpeed && !speed_.Equals(other.speed_))) return false;
        if (hasTime != other.hasTime || (hasTime && !time_.Equals(other.time_))) return false;
        if (hasFromX != other.hasFromX || (hasFromX && !fromX_.Equals(other.fromX_))) return false;
        if (hasFromY != other.hasFromY || (hasFromY && !fromY_.Equals(other.fromY_))) return false;
        if (hasFromZ != other.hasFromZ || (hasFromZ && !fromZ_.Equals(other.fromZ_))) return false;
        if (hasDestX != other.hasDestX || (hasDestX && !destX_.Equals(other.destX_))) return false;
        if (hasDestY != other.hasDestY || (hasDestY && !destY_.Equals(other.destY_))) return false;
        if (hasDestZ != other.hasDestZ || (hasDestZ && !destZ_.Equals(other.destZ_))) return false;
        return true;
      }
      
      /// <summary>
      /// Prints each field under its proto name (from_X rather than FromX) and passes its presence
      /// flag to PrintField alongside the value.
      /// </summary>
      public override void PrintTo(global::System.IO.TextWriter writer) {
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("speed", hasSpeed, speed_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("time", hasTime, time_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("from_X", hasFromX, fromX_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("from_Y", hasFromY, fromY_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("from_Z", hasFromZ, fromZ_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("dest_X", hasDestX, destX_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("dest_Y", hasDestY, destY_, writer);
        Google.ProtocolBuffers.GeneratedMessageLite<MsgFireSphere, MsgFireSphere.Builder>.PrintField("dest_Z", hasDestZ, destZ_, writer);
      }
      #region Static methods
      /// <summary>
      /// Every ParseFrom overload follows one pattern: a fresh Builder decodes the input through
      /// MergeFrom, and BuildParsed then yields the message. The overloads differ only in input
      /// type and in whether an extension registry is supplied.
      /// </summary>
      public static MsgFireSphere ParseFrom(pb::ByteString data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(byte[] data) {
        return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      /// <summary>
      /// The delimited variants first read a varint length prefix and decode only that many bytes.
      /// This lets several messages be read one after another from one stream.
      /// </summary>
      public static MsgFireSphere ParseDelimitedFrom(global::System.IO.Stream input) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
      }
      public static MsgFireSphere ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(pb::CodedInputStream input) {
        return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
      }
      public static MsgFireSphere ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
      }
      #endregion
      
      public static Builder CreateBuilder() { return new Builder(); }
      /// <summary>
      /// ToBuilder copies this message's present fields into a new builder through
      /// CreateBuilder(prototype), so edits made on that builder leave this instance unchanged.
      /// </summary>
      public override Builder ToBuilder() { return CreateBuilder(this); }
      public override Builder CreateBuilderForType() { return new Builder(); }
      public static Builder CreateBuilder(MsgFireSphere prototype) {
        return new Builder().MergeFrom(prototype);
      }
      
      /// <summary>
      /// Owns one mutable MsgFireSphere in result. The setters write its private fields directly,
      /// and BuildPartial hands that same object to the caller.
      /// </summary>
      public sealed class Builder : pb::GeneratedBuilderLite<MsgFireSphere, Builder> {
        private MsgFireSphere result = new MsgFireSphere();
      
        protected override Builder ThisBuilder {
          get { return this; }
        }
        protected override MsgFireSphere MessageBeingBuilt {
          get { return result; }
        }
        
        /// <summary>
        /// Replaces result with a fresh empty message instead of resetting each field. This also
        /// makes the builder usable again after BuildPartial has set result to null.
        /// </summary>
        public override Builder Clear() {
          result = new MsgFireSphere();
          return this;
        }
        
        /// <summary>
        /// Copies only the present fields of result into a new builder; after that the two builders
        /// change independently.
        /// </summary>
        public override Builder Clone() {
          return new Builder().MergeFrom(result);
        }
        
        public override MsgFireSphere DefaultInstanceForType {
          get { return global::RaceProtocol.MsgFireSphere.DefaultInstance; }
        }
        
        /// <summary>
        /// Gives result away and nulls it, so the returned message cannot be altered through this
        /// builder. A second call throws, and setters called in between fail with a
        /// NullReferenceException until Clear is called.
        /// </summary>
        public override MsgFireSphere BuildPartial() {
          if (result == null) {
            throw new global::System.InvalidOperationException("build() has already been called on this Builder");
          }
          MsgFireSphere returnMe = result;
          result = null;
          return returnMe;
        }
        
        /// <summary>
        /// Messages of the same type use the typed overload below; any other message type is handed
        /// to the base class.
        /// </summary>
        public override Builder MergeFrom(pb::IMessageLite other) {
          if (other is MsgFireSphere) {
            return MergeFrom((MsgFireSphere) other);
          } else {
            base.MergeFrom(other);
            return this;
          }
        }
        
        public override Builder MergeFrom(MsgFireSphere other) {
          // The reference check against the shared empty instance skips all work. An empty message
          // that is a different instance still runs the checks below and changes nothing.
          if (other == global::RaceProtocol.MsgFireSphere.DefaultInstance) return this;
          // Only fields present in other overwrite this builder; fields absent in other keep their
          // current values. For example, merging {Speed=3} into {Speed=1, Time=2} gives {Speed=3,
          // Time=2}.
          if (other.HasSpeed) {
            Speed = other.Speed;
          }
          if (other.HasTime) {
            Time = other.Time;
          }
          if (other.HasFromX) {
            FromX = other.FromX;
          }
          if (other.HasFromY) {
            FromY = other.FromY;
          }
          if (other.HasFromZ) {
            FromZ = other.FromZ;
          }
          if (other.HasDestX) {
            DestX = other.DestX;
          }
          if (other.HasDestY) {
            DestY = other.DestY;
          }
          if (other.HasDestZ) {
            DestZ = other.DestZ;
          }
          return this;
        }
        
        public override Builder MergeFrom(pb::CodedInputStream input) {
          return MergeFrom(input, pb::ExtensionRegistry.Empty);
        }
        
        /// <summary>
        /// Reads tags until the input ends. A field that appears more than once in the stream is
        /// simply overwritten, so its last occurrence wins.
        /// </summary>
        public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          while (true) {
            uint tag = input.ReadTag();
            switch (tag) {
              // A tag of 0 signals the end of input.
              case 0: {
                return this;
              }
              default: {
                // An end-group tag means this message was embedded as a group and its end has been
                // reached, so decoding stops here.
                if (pb::WireFormat.IsEndGroupTag(tag)) {
                  return this;
                }
                // Tags with unrecognised field numbers go to ParseUnknownField instead of being
                // assigned. So do known numbers with another wire type, such as field 1 encoded as
                // a varint, which gives tag 8.
                ParseUnknownField(input, extensionRegistry, tag);
                break;
              }
              // Here 13 = (1 << 3) | 5, and each case below adds 8 for the next field number,
              // ending at 69 for field 8.
              case 13: {
                Speed = input.ReadFloat();
                break;
              }
              case 21: {
                Time = input.ReadFloat();
                break;
              }
              case 29: {
                FromX = input.ReadFloat();
                break;
              }
              case 37: {
                FromY = input.ReadFloat();
                break;
              }
              case 45: {
                FromZ = input.ReadFloat();
                break;
              }
              case 53: {
                DestX = input.ReadFloat();
                break;
              }
              case 61: {
                DestY = input.ReadFloat();
                break;
              }
              case 69: {
                DestZ = input.ReadFloat();
                break;
              }
            }
          }
        }
        
        
        public bool HasSpeed {
          get { return result.HasSpeed; }
        }
        public float Speed {
          get { return result.Speed; }
          set { SetSpeed(value); }
        }
        /// <summary>
        /// Marks the field present even when the value is 0; this setter and ClearSpeed are the
        /// only places the flag changes.
        /// </summary>
        public Builder SetSpeed(float value) {
          result.hasSpeed = true;
          result.speed_ = value;
          return this;
        }
        /// <summary>
        /// Resets both the flag and the value, so afterwards HasSpeed is false and Speed reads 0;
        /// every other Clear method below works the same way for its own field.
        /// </summary>
        public Builder ClearSpeed() {
          result.hasSpeed = false;
          result.speed_ = 0F;
          return this;
        }
        
        public bool HasTime {
          get { return result.HasTime; }
        }
        public float Time {
          get { return result.Time; }
          set { SetTime(value); }
        }
        public Builder SetTime(float value) {
          result.hasTime = true;
          result.time_ = value;
          return this;
        }
        public Builder ClearTime() {
          result.hasTime = false;
          result.time_ = 0F;
          return this;
        }
        
        public bool HasFromX {
          get { return result.HasFromX; }
        }
        public float FromX {
          get { return result.FromX; }
          set { SetFromX(value); }
        }
        public Builder SetFromX(float value) {
          result.hasFromX = true;
          result.fromX_ = value;
          return this;
        }
        public Builder ClearFromX() {
          result.hasFromX = false;
          result.fromX_ = 0F;
          return this;
        }
        
        public bool HasFromY {
          get { return result.HasFromY; }
        }
        public float FromY {
          get { return result.FromY; }
          set { SetFromY(value); }
        }
        public Builder SetFromY(float value) {
          result.hasFromY = true;
          result.fromY_ = value;
          return this;
        }
        public Builder ClearFromY() {
          result.hasFromY = false;
          result.fromY_ = 0F;
          return this;
        }
        
        public bool HasFromZ {
          get { return result.HasFromZ; }
        }
        public float FromZ {
          get { return result.FromZ; }
          set { SetFromZ(value); }
        }
        public Builder SetFromZ(float value) {
          result.hasFromZ = true;
          result.fromZ_ = value;
          return this;
        }
        public Builder ClearFromZ() {
          result.hasFromZ = false;
          result.fromZ_ = 0F;
          return this;
        }
        
        public bool HasDestX {
          get { return result.HasDestX; }
        }
        public float DestX {
          get { return result.DestX; }
          set { SetDestX(value); }
        }
        public Builder SetDestX(float value) {
          result.hasDestX = true;
          result.destX_ = value;
          return this;
        }
        public Builder ClearDestX() {
          result.hasDestX = false;
          result.destX_ = 0F;
          return this;
        }
        
        public bool HasDestY {
          get { return result.HasDestY; }
        }
        public float DestY {
          get { return result.DestY; }
          set { SetDestY(value); }
        }
        public Builder SetDestY(float value) {
          result.hasDestY = true;
          result.destY_ = value;
          return this;
        }
        public Builder ClearDestY() {
          result.hasDestY = false;
          result.destY_ = 0F;
          return this;
        }
        
        public bool HasDestZ {
          get { return result.HasDestZ; }
        }
        public float DestZ {
          get { return result.DestZ; }
          set { SetDestZ(value); }
        }
        public Builder SetDestZ(float value) {
          result.hasDestZ = true;
          result.destZ_ = value;
          return this;
        }
        public Builder ClearDestZ() {
          result.hasDestZ = false;
          result.destZ_ = 0F;
          return this;
        }
      }
      /// <summary>
      /// Reading ICarProto.Descriptor runs that type's static initializer before any MsgFireSphere
      /// member is used; the comparison's result is discarded.
      /// </summary>
      static MsgFireSphere() {
        object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
      }
    }
    
    
    #endregion
    
}
