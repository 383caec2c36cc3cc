/*
 * Defines a message of fifteen fields (an int32 PlayerId, thirteen floats and an int32 CarState)
 * together with the nested Builder, which is the only code that sets them. Data comes in through
 * the Builder's setters or its MergeFrom(CodedInputStream) loop, which every static ParseFrom
 * overload ends in. The Builder writes straight into the has-flags and backing fields of one
 * private MsgPlayerData2, and BuildPartial then hands that object out and drops its own reference.
 * On the way out, SerializedSize and WriteTo walk the present fields in field-number order. A
 * field's has-flag, not its value, decides whether it is written, hashed, compared or copied, and
 * IsInitialized needs all fifteen flags set.
 */
using pb = global::Google.ProtocolBuffers;

namespace RaceProtocol {
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.555")]
  public sealed class MsgPlayerData2 : pb::GeneratedMessageLite<MsgPlayerData2, MsgPlayerData2.Builder> {
    /// <summary>
    /// Leaves every has-flag false and every value zero, so a new instance is an empty message; the
    /// Builder starts from such instances and resets to them.
    /// </summary>
    public MsgPlayerData2() { }
    /// <summary>
    /// Taken from a fresh Builder with no setter called, so none of the fifteen fields is present
    /// and IsInitialized is false for it; Builder.MergeFrom treats it as a message with nothing to
    /// copy.
    /// </summary>
    private static readonly MsgPlayerData2 defaultInstance = new Builder().BuildPartial();
	public static MsgPlayerData2 DefaultInstance {
      get { return defaultInstance; }
    }
    
    /// <summary>
    /// Returns the same shared empty instance, so base-class code can get an empty message of this
    /// type without creating one.
    /// </summary>
    public override MsgPlayerData2 DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    /// <summary>
    /// Returns this under the concrete type, so the generic base class can hand back MsgPlayerData2
    /// without a cast.
    /// </summary>
    protected override MsgPlayerData2 ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Reading ICarProto.Descriptor makes that type run its static initialization when this type is
    /// initialized; the comparison with null only gives the read somewhere to happen, and its
    /// result is discarded.
    /// </summary>
    static MsgPlayerData2() {
      object.ReferenceEquals(RaceProtocol.ICarProto.Descriptor, null);
    }

    /// <summary>
    /// The field number fixes the value's tag on the wire, which is the number shifted left three
    /// bits ORed with the wire type; field 1 as a varint (wire type 0) becomes tag 8 in the parsing
    /// switch.
    /// </summary>
    public const int PlayerIdFieldNumber = 1;
    /// <summary>
    /// Each field keeps a has-flag beside its value, and this flag is what tells a field set to 0
    /// apart from one never set.
    /// </summary>
    private bool hasPlayerId;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="long")]
    private int playerId_;
    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    /// <summary>
    /// Returns 0 when HasPlayerId is false, because the backing field starts at 0 and ClearPlayerId
    /// puts it back to 0.
    /// </summary>
    public int PlayerId {
      get { return playerId_; }
    }
    
    /// <summary>
    /// Floats use wire type 5, a fixed 32-bit value, so field 2 gets tag (2 &lt;&lt; 3) | 5 = 21.
    /// </summary>
    public const int PosXFieldNumber = 2;
    private bool hasPosX;
    private float posX_;
    public bool HasPosX {
      get { return hasPosX; }
    }
    public float PosX {
      get { return posX_; }
    }
    
    public const int PosYFieldNumber = 3;
    private bool hasPosY;
    private float posY_;
    public bool HasPosY {
      get { return hasPosY; }
    }
    public float PosY {
      get { return posY_; }
    }
    
    public const int PosZFieldNumber = 4;
    private bool hasPosZ;
    private float posZ_;
    public bool HasPosZ {
      get { return hasPosZ; }
    }
    public float PosZ {
      get { return posZ_; }
    }
    
    public const int EulerXFieldNumber = 5;
    private bool hasEulerX;
    private float eulerX_;
    public bool HasEulerX {
      get { return hasEulerX; }
    }
    public float EulerX {
      get { return eulerX_; }
    }
    
    public const int EulerYFieldNumber = 6;
    private bool hasEulerY;
    private float eulerY_;
    public bool HasEulerY {
      get { return hasEulerY; }
    }
    public float EulerY {
      get { return eulerY_; }
    }
    
    public const int EulerZFieldNumber = 7;
    private bool hasEulerZ;
    private float eulerZ_;
    public bool HasEulerZ {
      get { return hasEulerZ; }
    }
    public float EulerZ {
      get { return eulerZ_; }
    }
    
    public const int VecXFieldNumber = 8;
    private bool hasVecX;
    private float vecX_;
    public bool HasVecX {
      get { return hasVecX; }
    }
    public float VecX {
      get { return vecX_; }
    }
    
    public const int VecYFieldNumber = 9;
    private bool hasVecY;
    private float vecY_;
    public bool HasVecY {
      get { return hasVecY; }
    }
    public float VecY {
      get { return vecY_; }
    }
    
    /// <summary>
    /// Field 10 as a float gives tag (10 &lt;&lt; 3) | 5 = 85, which is the case that reads VecZ in
    /// the parsing switch.
    /// </summary>
    public const int VecZFieldNumber = 10;
    private bool hasVecZ;
    private float vecZ_;
    public bool HasVecZ {
      get { return hasVecZ; }
    }
    public float VecZ {
      get { return vecZ_; }
    }
    
    public const int AxFieldNumber = 11;
    private bool hasAx;
    private float ax_;
    public bool HasAx {
      get { return hasAx; }
    }
    public float Ax {
      get { return ax_; }
    }
    
    public const int AyFieldNumber = 12;
    private bool hasAy;
    private float ay_;
    public bool HasAy {
      get { return hasAy; }
    }
    public float Ay {
      get { return ay_; }
    }
    
    public const int AzFieldNumber = 13;
    private bool hasAz;
    private float az_;
    public bool HasAz {
      get { return hasAz; }
    }
    public float Az {
      get { return az_; }
    }
    
    /// <summary>
    /// Field 14 gives tag (14 &lt;&lt; 3) | 5 = 117.
    /// </summary>
    public const int WyFieldNumber = 14;
    private bool hasWy;
    private float wy_;
    public bool HasWy {
      get { return hasWy; }
    }
    public float Wy {
      get { return wy_; }
    }
    
    /// <summary>
    /// Field 15 is an int32 varint with tag 15 &lt;&lt; 3 = 120. Field numbers up to 15 keep the
    /// tag to one byte, which the size example below relies on.
    /// </summary>
    public const int CarStateFieldNumber = 15;
    private bool hasCarState;
    private int carState_;
    public bool HasCarState {
      get { return hasCarState; }
    }
    public int CarState {
      get { return carState_; }
    }
    
    /// <summary>
    /// All fifteen fields count as required and the check stops at the first one missing. A message
    /// with only PlayerId set, or the shared default instance, returns false.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasPlayerId) return false;
        if (!hasPosX) return false;
        if (!hasPosY) return false;
        if (!hasPosZ) return false;
        if (!hasEulerX) return false;
        if (!hasEulerY) return false;
        if (!hasEulerZ) return false;
        if (!hasVecX) return false;
        if (!hasVecY) return false;
        if (!hasVecZ) return false;
        if (!hasAx) return false;
        if (!hasAy) return false;
        if (!hasAz) return false;
        if (!hasWy) return false;
        if (!hasCarState) return false;
        return true;
      }
    }
    
    
    /// <summary>
    /// Writes each present field as tag plus value, in ascending field-number order; absent fields
    /// emit nothing, so an empty message writes zero bytes.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      // Reading the property fills memoizedSerializedSize as a side effect before any bytes go
      // out.
      int size = SerializedSize;
      if (hasPlayerId) {
        // Int32 values go out as varints; a negative PlayerId is sign-extended to 64 bits and
        // takes ten bytes after the tag.
        output.WriteInt32(1, PlayerId);
      }
      if (hasPosX) {
        // Each float takes its one tag byte followed by four bytes of the value in little-endian
        // order.
        output.WriteFloat(2, PosX);
      }
      if (hasPosY) {
        output.WriteFloat(3, PosY);
      }
      if (hasPosZ) {
        output.WriteFloat(4, PosZ);
      }
      if (hasEulerX) {
        output.WriteFloat(5, EulerX);
      }
      if (hasEulerY) {
        output.WriteFloat(6, EulerY);
      }
      if (hasEulerZ) {
        output.WriteFloat(7, EulerZ);
      }
      if (hasVecX) {
        output.WriteFloat(8, VecX);
      }
      if (hasVecY) {
        output.WriteFloat(9, VecY);
      }
      if (hasVecZ) {
        output.WriteFloat(10, VecZ);
      }
      if (hasAx) {
        output.WriteFloat(11, Ax);
      }
      if (hasAy) {
        output.WriteFloat(12, Ay);
      }
      if (hasAz) {
        output.WriteFloat(13, Az);
      }
      if (hasWy) {
        output.WriteFloat(14, Wy);
      }
      if (hasCarState) {
        output.WriteInt32(15, CarState);
      }
    }
    
    /// <summary>
    /// A value of -1 means the size has not been computed yet. Real sizes are never negative (the
    /// empty message is 0), so the marker cannot clash with a result. Nothing in this class resets
    /// the cache.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        // Example with all fields present, PlayerId 300 and CarState 2: PlayerId takes 1 tag byte
        // plus a 2-byte varint (3 bytes), the thirteen floats take 5 bytes each (65 bytes), and
        // CarState takes 1 + 1 (2 bytes), for a total of 70.
        size = 0;
        if (hasPlayerId) {
          // The computed size includes the tag byte as well as the encoded value.
          size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
        }
        if (hasPosX) {
          size += pb::CodedOutputStream.ComputeFloatSize(2, PosX);
        }
        if (hasPosY) {
          size += pb::CodedOutputStream.ComputeFloatSize(3, PosY);
        }
        if (hasPosZ) {
          size += pb::CodedOutputStream.ComputeFloatSize(4, PosZ);
        }
        if (hasEulerX) {
          size += pb::CodedOutputStream.ComputeFloatSize(5, EulerX);
        }
        if (hasEulerY) {
          size += pb::CodedOutputStream.ComputeFloatSize(6, EulerY);
        }
        if (hasEulerZ) {
          size += pb::CodedOutputStream.ComputeFloatSize(7, EulerZ);
        }
        if (hasVecX) {
          size += pb::CodedOutputStream.ComputeFloatSize(8, VecX);
        }
        if (hasVecY) {
          size += pb::CodedOutputStream.ComputeFloatSize(9, VecY);
        }
        if (hasVecZ) {
          size += pb::CodedOutputStream.ComputeFloatSize(10, VecZ);
        }
        if (hasAx) {
          size += pb::CodedOutputStream.ComputeFloatSize(11, Ax);
        }
        if (hasAy) {
          size += pb::CodedOutputStream.ComputeFloatSize(12, Ay);
        }
        if (hasAz) {
          size += pb::CodedOutputStream.ComputeFloatSize(13, Az);
        }
        if (hasWy) {
          size += pb::CodedOutputStream.ComputeFloatSize(14, Wy);
        }
        if (hasCarState) {
          // A negative CarState counts as eleven bytes here: one tag byte and a ten-byte varint.
          size += pb::CodedOutputStream.ComputeInt32Size(15, CarState);
        }
        // Cached so that later reads, including the one at the start of WriteTo, skip the fifteen
        // checks.
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Starts from the type's hash and XORs in the hash of each present value only, so messages
    /// that Equals treats as equal hash alike. For example, a message with only CarState = 0 hashes
    /// like the empty one, because the hash of int 0 is 0; Equals still tells them apart.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (hasPlayerId) hash ^= playerId_.GetHashCode();
      if (hasPosX) hash ^= posX_.GetHashCode();
      if (hasPosY) hash ^= posY_.GetHashCode();
      if (hasPosZ) hash ^= posZ_.GetHashCode();
      if (hasEulerX) hash ^= eulerX_.GetHashCode();
      if (hasEulerY) hash ^= eulerY_.GetHashCode();
      if (hasEulerZ) hash ^= eulerZ_.GetHashCode();
      if (hasVecX) hash ^= vecX_.GetHashCode();
      if (hasVecY) hash ^= vecY_.GetHashCode();
      if (hasVecZ) hash ^= vecZ_.GetHashCode();
      if (hasAx) hash ^= ax_.GetHashCode();
      if (hasAy) hash ^= ay_.GetHashCode();
      if (hasAz) hash ^= az_.GetHashCode();
      if (hasWy) hash ^= wy_.GetHashCode();
      if (hasCarState) hash ^= carState_.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Requires the same has-flag on every field, and equal values only where the field is present.
    /// PosX set to 0 and PosX absent therefore compare unequal, even though both getters return 0.
    /// </summary>
    public override bool Equals(object obj) {
      MsgPlayerData2 other = obj as MsgPlayerData2;
      // A null argument or an object of another type gives false.
      if (other == null) return false;
      if (hasPlayerId != other.hasPlayerId || (hasPlayerId && !playerId_.Equals(other.playerId_))) return false;
      if (hasPosX != other.hasPosX || (hasPosX && !posX_.Equals(other.posX_))) return false;
      if (hasPosY != other.hasPosY || (hasPosY && !posY_.Equals(other.posY_))) return false;
      if (hasPosZ != other.hasPosZ || (hasPosZ && !posZ_.Equals(other.posZ_))) return false;
      if (hasEulerX != other.hasEulerX || (hasEulerX && !eulerX_.Equals(other.eulerX_))) return false;
      if (hasEulerY != other.hasEulerY || (hasEulerY && !eulerY_.Equals(other.eulerY_))) return false;
      if (hasEulerZ != other.hasEulerZ || (hasEulerZ && !eulerZ_.Equals(other.eulerZ_))) return false;
      if (hasVecX != other.hasVecX || (hasVecX && !vecX_.Equals(other.vecX_))) return false;
      if (hasVecY != other.hasVecY || (hasVecY && !vecY_.Equals(other.vecY_))) return false;
      if (hasVecZ != other.hasVecZ || (hasVecZ && !vecZ_.Equals(other.vecZ_))) return false;
      if (hasAx != other.hasAx || (hasAx && !ax_.Equals(other.ax_))) return false;
      if (hasAy != other.hasAy || (hasAy && !ay_.Equals(other.ay_))) return false;
      if (hasAz != other.hasAz || (hasAz && !az_.Equals(other.az_))) return false;
      if (hasWy != other.hasWy || (hasWy && !wy_.Equals(other.wy_))) return false;
      if (hasCarState != other.hasCarState || (hasCarState && !carState_.Equals(other.carState_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes each field's label, has-flag and value to the base PrintField in field-number order.
    /// The labels appear as written here, so the first one starts in lower case unlike the rest.
    /// </summary>
    public override void PrintTo(global::System.IO.TextWriter writer) {
      PrintField("playerId", hasPlayerId, playerId_, writer);
      PrintField("PosX", hasPosX, posX_, writer);
      PrintField("PosY", hasPosY, posY_, writer);
      PrintField("PosZ", hasPosZ, posZ_, writer);
      PrintField("EulerX", hasEulerX, eulerX_, writer);
      PrintField("EulerY", hasEulerY, eulerY_, writer);
      PrintField("EulerZ", hasEulerZ, eulerZ_, writer);
      PrintField("VecX", hasVecX, vecX_, writer);
      PrintField("VecY", hasVecY, vecY_, writer);
      PrintField("VecZ", hasVecZ, vecZ_, writer);
      PrintField("Ax", hasAx, ax_, writer);
      PrintField("Ay", hasAy, ay_, writer);
      PrintField("Az", hasAz, az_, writer);
      PrintField("Wy", hasWy, wy_, writer);
      PrintField("CarState", hasCarState, carState_, writer);
    }
    /// <summary>
    /// Each ParseFrom overload builds a fresh Builder, merges the whole input through the tag
    /// switch and finishes with the base builder's BuildParsed. Fields may therefore arrive in any
    /// order, and a repeated field keeps its last value.
    /// </summary>
    public static MsgPlayerData2 ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// Expects a varint byte length before the message bytes, so several messages can follow one
    /// another in one stream.
    /// </summary>
    public static MsgPlayerData2 ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgPlayerData2 ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgPlayerData2 ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// ToBuilder and CreateBuilder(prototype) copy the present values into the new builder's own
    /// object, so later setter calls leave the source message unchanged.
    /// </summary>
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgPlayerData2 prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2105:ArrayFieldsShouldNotBeReadOnly")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.555")]
    public sealed class Builder : pb::GeneratedBuilderLite<MsgPlayerData2, Builder> {
      /// <summary>
      /// This is the message being filled, changed in place by every setter. BuildPartial sets it
      /// to null, after which the property getters and setters here have no object to use until
      /// Clear supplies a new one.
      /// </summary>
      private MsgPlayerData2 result = new MsgPlayerData2();
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      
      protected override MsgPlayerData2 MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Replaces the object instead of resetting its fields, so a message already handed out by
      /// BuildPartial keeps its values, and the builder becomes usable again.
      /// </summary>
      public override Builder Clear() {
        result = new MsgPlayerData2();
        return this;
      }
      
      /// <summary>
      /// Copies the present fields of the current result into an independent builder, so it has to
      /// be called before BuildPartial has taken result away.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override MsgPlayerData2 DefaultInstanceForType {
        get { return global::RaceProtocol.MsgPlayerData2.DefaultInstance; }
      }
      
      /// <summary>
      /// Hands over the very object the setters filled, without copying it and without checking
      /// IsInitialized, then gives up its reference. A second call finds null and throws.
      /// </summary>
      public override MsgPlayerData2 BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        MsgPlayerData2 returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// A MsgPlayerData2 goes to the typed overload, which copies field by field; any other
      /// message type is left to the base class.
      /// </summary>
      public override Builder MergeFrom(pb::IMessageLite other) {
        if (other is MsgPlayerData2) {
          MsgPlayerData2 o = (MsgPlayerData2) other;
          return MergeFrom(o);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Copies only the fields present in other, overwriting the same fields here and keeping the
      /// ones other lacks. For example, a builder with PosX = 1 merged with a message holding only
      /// PosY = 2 ends up with both. The default instance has nothing present, so it returns at
      /// once.
      /// </summary>
      public override Builder MergeFrom(MsgPlayerData2 other) {
        if (other == global::RaceProtocol.MsgPlayerData2.DefaultInstance) return this;
        if (other.HasPlayerId) {
          PlayerId = other.PlayerId;
        }
        if (other.HasPosX) {
          PosX = other.PosX;
        }
        if (other.HasPosY) {
          PosY = other.PosY;
        }
        if (other.HasPosZ) {
          PosZ = other.PosZ;
        }
        if (other.HasEulerX) {
          EulerX = other.EulerX;
        }
        if (other.HasEulerY) {
          EulerY = other.EulerY;
        }
        if (other.HasEulerZ) {
          EulerZ = other.EulerZ;
        }
        if (other.HasVecX) {
          VecX = other.VecX;
        }
        if (other.HasVecY) {
          VecY = other.VecY;
        }
        if (other.HasVecZ) {
          VecZ = other.VecZ;
        }
        if (other.HasAx) {
          Ax = other.Ax;
        }
        if (other.HasAy) {
          Ay = other.Ay;
        }
        if (other.HasAz) {
          Az = other.Az;
        }
        if (other.HasWy) {
          Wy = other.Wy;
        }
        if (other.HasCarState) {
          CarState = other.CarState;
        }
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        // With the empty registry, no extension is recognised, and tags outside the cases below go
        // to ParseUnknownField.
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Reads tag after tag until input ends or a group closes. Each known tag both names the
        // field and fixes how many bytes its value takes.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            // ReadTag gives 0 when the input is used up, which ends the message normally.
            case 0: {
              return this;
            }
            default: {
              // An end-group tag means this message was nested as a group inside another and its
              // closing tag has just been read, so parsing stops here.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              // Handles unknown field numbers, and also known numbers arriving with another wire
              // type. For example, field 2 sent as a varint has tag 16, matches no case and lands
              // here rather than in PosX.
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            // The setter overwrites, so if field 1 appears twice, the later value wins.
            case 8: {
              PlayerId = input.ReadInt32();
              break;
            }
            case 21: {
              PosX = input.ReadFloat();
              break;
            }
            case 29: {
              PosY = input.ReadFloat();
              break;
            }
            case 37: {
              PosZ = input.ReadFloat();
              break;
            }
            case 45: {
              EulerX = input.ReadFloat();
              break;
            }
            case 53: {
              EulerY = input.ReadFloat();
              break;
            }
            case 61: {
              EulerZ = input.ReadFloat();
              break;
            }
            case 69: {
              VecX = input.ReadFloat();
              break;
            }
            case 77: {
              VecY = input.ReadFloat();
              break;
            }
            case 85: {
              VecZ = input.ReadFloat();
              break;
            }
            case 93: {
              Ax = input.ReadFloat();
              break;
            }
            case 101: {
              Ay = input.ReadFloat();
              break;
            }
            case 109: {
              Az = input.ReadFloat();
              break;
            }
            case 117: {
              Wy = input.ReadFloat();
              break;
            }
            // Tag 120 is field 15 with wire type 0, read as a varint into CarState.
            case 120: {
              CarState = input.ReadInt32();
              break;
            }
          }
        }
      }
      
      
      /// <summary>
      /// These builder properties read through result, so they reflect every setter call so far.
      /// </summary>
      public bool HasPlayerId {
        get { return result.HasPlayerId; }
      }
      [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="long")]
      public int PlayerId {
        get { return result.PlayerId; }
        set { SetPlayerId(value); }
      }
      [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="value")]
      public Builder SetPlayerId(int value) {
        result.hasPlayerId = true;
        result.playerId_ = value;
        return this;
      }
      /// <summary>
      /// Clears the flag and zeroes the value, so the getter returns 0 and the field is no longer
      /// written, hashed, compared or copied by MergeFrom.
      /// </summary>
      public Builder ClearPlayerId() {
        result.hasPlayerId = false;
        result.playerId_ = 0;
        return this;
      }
      
      public bool HasPosX {
        get { return result.HasPosX; }
      }
      public float PosX {
        get { return result.PosX; }
        set { SetPosX(value); }
      }
      /// <summary>
      /// Stores the float exactly as given, with no range check, so NaN or infinity is kept and
      /// later written as is.
      /// </summary>
      public Builder SetPosX(float value) {
        result.hasPosX = true;
        result.posX_ = value;
        return this;
      }
      /// <summary>
      /// The zero written here keeps PosX reading 0 after a clear, matching a builder that never
      /// set it.
      /// </summary>
      public Builder ClearPosX() {
        result.hasPosX = false;
        result.posX_ = 0F;
        return this;
      }
      
      public bool HasPosY {
        get { return result.HasPosY; }
      }
      public float PosY {
        get { return result.PosY; }
        set { SetPosY(value); }
      }
      public Builder SetPosY(float value) {
        result.hasPosY = true;
        result.posY_ = value;
        return this;
      }
      public Builder ClearPosY() {
        result.hasPosY = false;
        result.posY_ = 0F;
        return this;
      }
      
      public bool HasPosZ {
        get { return result.HasPosZ; }
      }
      public float PosZ {
        get { return result.PosZ; }
        set { SetPosZ(value); }
      }
      public Builder SetPosZ(float value) {
        result.hasPosZ = true;
        result.posZ_ = value;
        return this;
      }
      public Builder ClearPosZ() {
        result.hasPosZ = false;
        result.posZ_ = 0F;
        return this;
      }
      
      public bool HasEulerX {
        get { return result.HasEulerX; }
      }
      public float EulerX {
        get { return result.EulerX; }
        set { SetEulerX(value); }
      }
      /// <summary>
      /// The EulerX, EulerY and EulerZ setters below follow the same pattern: set the flag, store
      /// the value, return the builder.
      /// </summary>
      public Builder SetEulerX(float value) {
        result.hasEulerX = true;
        result.eulerX_ = value;
        return this;
      }
      public Builder ClearEulerX() {
        result.hasEulerX = false;
        result.eulerX_ = 0F;
        return this;
      }
      
      public bool HasEulerY {
        get { return result.HasEulerY; }
      }
      public float EulerY {
        get { return result.EulerY; }
        set { SetEulerY(value); }
      }
      public Builder SetEulerY(float value) {
        result.hasEulerY = true;
        result.eulerY_ = value;
        return this;
      }
      public Builder ClearEulerY() {
        result.hasEulerY = false;
        result.eulerY_ = 0F;
        return this;
      }
      
      public bool HasEulerZ {
        get { return result.HasEulerZ; }
      }
      public float EulerZ {
        get { return result.EulerZ; }
        set { SetEulerZ(value); }
      }
      public Builder SetEulerZ(float value) {
        result.hasEulerZ = true;
        result.eulerZ_ = value;
        return this;
      }
      public Builder ClearEulerZ() {
        result.hasEulerZ = false;
        result.eulerZ_ = 0F;
        return this;
      }
      
      public bool HasVecX {
        get { return result.HasVecX; }
      }
      public float VecX {
        get { return result.VecX; }
        set { SetVecX(value); }
      }
      public Builder SetVecX(float value) {
        result.hasVecX = true;
        result.vecX_ = value;
        return this;
      }
      public Builder ClearVecX() {
        result.hasVecX = false;
        result.vecX_ = 0F;
        return this;
      }
      
      public bool HasVecY {
        get { return result.HasVecY; }
      }
      public float VecY {
        get { return result.VecY; }
        set { SetVecY(value); }
      }
      public Builder SetVecY(float value) {
        result.hasVecY = true;
        result.vecY_ = value;
        return this;
      }
      public Builder ClearVecY() {
        result.hasVecY = false;
        result.vecY_ = 0F;
        return this;
      }
      
      public bool HasVecZ {
        get { return result.HasVecZ; }
      }
      public float VecZ {
        get { return result.VecZ; }
        set { SetVecZ(value); }
      }
      public Builder SetVecZ(float value) {
        result.hasVecZ = true;
        result.vecZ_ = value;
        return this;
      }
      public Builder ClearVecZ() {
        result.hasVecZ = false;
        result.vecZ_ = 0F;
        return this;
      }
      
      public bool HasAx {
        get { return result.HasAx; }
      }
      public float Ax {
        get { return result.Ax; }
        set { SetAx(value); }
      }
      /// <summary>
      /// Like the other float setters, this sets HasAx, which IsInitialized needs just as it needs
      /// every other field.
      /// </summary>
      public Builder SetAx(float value) {
        result.hasAx = true;
        result.ax_ = value;
        return this;
      }
      public Builder ClearAx() {
        result.hasAx = false;
        result.ax_ = 0F;
        return this;
      }
      
      public bool HasAy {
        get { return result.HasAy; }
      }
      public float Ay {
        get { return result.Ay; }
        set { SetAy(value); }
      }
      public Builder SetAy(float value) {
        result.hasAy = true;
        result.ay_ = value;
        return this;
      }
      public Builder ClearAy() {
        result.hasAy = false;
        result.ay_ = 0F;
        return this;
      }
      
      public bool HasAz {
        get { return result.HasAz; }
      }
      public float Az {
        get { return result.Az; }
        set { SetAz(value); }
      }
      public Builder SetAz(float value) {
        result.hasAz = true;
        result.az_ = value;
        return this;
      }
      public Builder ClearAz() {
        result.hasAz = false;
        result.az_ = 0F;
        return this;
      }
      
      public bool HasWy {
        get { return result.HasWy; }
      }
      public float Wy {
        get { return result.Wy; }
        set { SetWy(value); }
      }
      /// <summary>
      /// Wy is the last float field; its tag 117 in the parsing switch leads here.
      /// </summary>
      public Builder SetWy(float value) {
        result.hasWy = true;
        result.wy_ = value;
        return this;
      }
      public Builder ClearWy() {
        result.hasWy = false;
        result.wy_ = 0F;
        return this;
      }
      
      public bool HasCarState {
        get { return result.HasCarState; }
      }
      public int CarState {
        get { return result.CarState; }
        set { SetCarState(value); }
      }
      /// <summary>
      /// CarState is stored as a plain int with no check on its value; a negative one costs ten
      /// varint bytes when written.
      /// </summary>
      public Builder SetCarState(int value) {
        result.hasCarState = true;
        result.carState_ = value;
        return this;
      }
      /// <summary>
      /// After ClearCarState, IsInitialized returns false again until CarState is set, since the
      /// check covers all fifteen fields.
      /// </summary>
      public Builder ClearCarState() {
        result.hasCarState = false;
        result.carState_ = 0;
        return this;
      }
    }
  }
  
}
