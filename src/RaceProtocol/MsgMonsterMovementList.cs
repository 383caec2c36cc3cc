// Written by hand in the ProtoGen 2.3 Lite shape of the files beside it (no .proto exists); its field number is chosen here.
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace RaceProtocol {

  /// <summary>
  /// Several monster movements in one message: repeated field 1 of MsgMonsterMovement.
  /// </summary>
  public sealed class MsgMonsterMovementList : pb::GeneratedMessageLite<MsgMonsterMovementList, MsgMonsterMovementList.Builder> {
    /// <summary>
    /// A new instance starts with an empty list_ that can still be added to.
    /// </summary>
    public MsgMonsterMovementList() { }
    /// <summary>
    /// The default is built through BuildPartial, so its list is empty and frozen, and
    /// IsInitialized is true for it since no element fails.
    /// </summary>
    private static readonly MsgMonsterMovementList defaultInstance = new Builder().BuildPartial();
    static MsgMonsterMovementList() {
      // Reading ICarProto.Descriptor makes ICarProto run its static initialization before this
      // type is used; the comparison result is ignored.
      object.ReferenceEquals(global::RaceProtocol.ICarProto.Descriptor, null);
    }

    public static MsgMonsterMovementList DefaultInstance {
      get { return defaultInstance; }
    }

    public override MsgMonsterMovementList DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override MsgMonsterMovementList ThisMessage {
      get { return this; }
    }

    /// <summary>
    /// A repeated field of nested messages on field 1, with length-delimited wire type: tag 1
    /// &lt;&lt; 3 | 2 = 10.
    /// </summary>
    public const int ListFieldNumber = 1;
    /// <summary>
    /// The list stays writable while a builder fills it; BuildPartial calls MakeReadOnly on it
    /// before the message is handed out.
    /// </summary>
    private pbc::PopsicleList<global::RaceProtocol.MsgMonsterMovement> list_ = new pbc::PopsicleList<global::RaceProtocol.MsgMonsterMovement>();
    /// <summary>
    /// Hands out list_ itself, not a copy; on a built message that list is already read-only.
    /// </summary>
    public scg::IList<global::RaceProtocol.MsgMonsterMovement> ListList {
      get { return list_; }
    }
    public int ListCount {
      get { return list_.Count; }
    }
    public global::RaceProtocol.MsgMonsterMovement GetList(int index) {
      return list_[index];
    }

    public override bool IsInitialized {
      get {
        // An empty list counts as initialized; one element missing its own required fields makes
        // the whole message uninitialized.
        foreach (global::RaceProtocol.MsgMonsterMovement element in ListList) {
          if (!element.IsInitialized) return false;
        }
        return true;
      }
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // SerializedSize is read before writing so the size cache is filled first.
      int size = SerializedSize;
      foreach (global::RaceProtocol.MsgMonsterMovement element in ListList) {
        // Each element becomes its own field-1 entry, in list order, preceded by its length.
        output.WriteMessage(1, element);
      }
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        foreach (global::RaceProtocol.MsgMonsterMovement element in ListList) {
          // Per element: one tag byte, a varint of the element's size, then the element itself; an
          // element of 20 bytes adds 22.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
        // The sum is cached, so later reads skip walking the list.
        memoizedSerializedSize = size;
        return size;
      }
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // XOR of element hashes ignores order, so [a, b] and [b, a] hash alike while Equals tells
      // them apart; an element present twice cancels out, so [a, a] hashes like an empty list.
      foreach(MsgMonsterMovement i in list_)
        hash ^= i.GetHashCode();
      return hash;
    }

    public override bool Equals(object obj) {
      MsgMonsterMovementList other = obj as MsgMonsterMovementList;
      if (other == null) return false;
      // Lists of different length are unequal; otherwise elements are compared position by
      // position, so order matters.
      if(list_.Count != other.list_.Count) return false;
      for (int ix=0; ix < list_.Count; ix++) {
        if (!list_[ix].Equals(other.list_[ix])) return false;
      }
      return true;
    }

    public override void PrintTo(global::System.IO.TextWriter writer) {
      // Prints the list's elements under the name "list".
      PrintField("list", list_, writer);
    }

    /// <summary>
    /// Every parse overload fills a new builder and ends with BuildParsed, which checks
    /// IsInitialized, so an element missing required fields fails the whole parse.
    /// </summary>
    public static MsgMonsterMovementList ParseFrom(pb::ByteString data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(byte[] data) {
      return CreateBuilder().MergeFrom(data).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// The delimited overloads read a length prefix first, so a stream can hold several lists one
    /// after another.
    /// </summary>
    public static MsgMonsterMovementList ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static MsgMonsterMovementList ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(pb::CodedInputStream input) {
      return CreateBuilder().MergeFrom(input).BuildParsed();
    }
    public static MsgMonsterMovementList ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(MsgMonsterMovementList prototype) {
      // The prototype's elements are appended to a new builder's empty list.
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilderLite<MsgMonsterMovementList, Builder> {
      /// <summary>
      /// The list being built; ListList, AddList and the other list methods all edit result.list_
      /// directly.
      /// </summary>
      private MsgMonsterMovementList result = new MsgMonsterMovementList();

      public Builder() {}

      protected override Builder ThisBuilder {
        get { return this; }
      }

      protected override MsgMonsterMovementList MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        // A fresh message gives a new writable list, which also makes the builder usable again
        // after BuildPartial.
        result = new MsgMonsterMovementList();
        return this;
      }

      public override Builder Clone() {
        // The copy is made through MergeFrom, so the new builder holds its own list with the same
        // elements.
        return new Builder().MergeFrom(result);
      }

      public override MsgMonsterMovementList DefaultInstanceForType {
        get { return global::RaceProtocol.MsgMonsterMovementList.DefaultInstance; }
      }

      public override MsgMonsterMovementList BuildPartial() {
        // A second BuildPartial without Clear finds result null and throws.
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        // Freezing first means that list, which the builder's ListList getter may already have
        // handed out, can no longer be changed once it belongs to the built message.
        result.list_.MakeReadOnly();
        MsgMonsterMovementList returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessageLite other) {
        // Another list of this type is merged here; other message types go to the base builder.
        if (other is MsgMonsterMovementList) {
          return MergeFrom((MsgMonsterMovementList) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(MsgMonsterMovementList other) {
        // The empty default has no elements to add.
        if (other == global::RaceProtocol.MsgMonsterMovementList.DefaultInstance) return this;
        if (other.list_.Count != 0) {
          // Other's elements are appended after those already held, duplicates kept: a builder
          // with [a] merged with [b, c] ends with [a, b, c].
          base.AddRange(other.list_, result.list_);
        }
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Reads tags until ReadTag returns 0 at the end of input; unlike a scalar field, each tag
        // 10 adds one more element instead of replacing the last.
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return this;
            }
            default: {
              // An end-group tag ends this message when it is nested as a group; other tags go to
              // ParseUnknownField, so undefined fields do not stop the loop.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                return this;
              }
              ParseUnknownField(input, extensionRegistry, tag);
              break;
            }
            case 10: {
              // Each element gets its own fresh sub-builder, read as a length-delimited nested
              // message with the same extension registry.
              global::RaceProtocol.MsgMonsterMovement.Builder subBuilder = global::RaceProtocol.MsgMonsterMovement.CreateBuilder();
              input.ReadMessage(subBuilder, extensionRegistry);
              // BuildPartial skips the required-field check, so an incomplete element is still
              // appended; the outer IsInitialized is where that shows.
              AddList(subBuilder.BuildPartial());
              break;
            }
          }
        }
      }

      /// <summary>
      /// Returns result.list_ itself, so changes made through it go straight into the message being
      /// built.
      /// </summary>
      public pbc::IPopsicleList<global::RaceProtocol.MsgMonsterMovement> ListList {
        get { return result.list_; }
      }
      public int ListCount {
        get { return result.ListCount; }
      }
      public global::RaceProtocol.MsgMonsterMovement GetList(int index) {
        return result.GetList(index);
      }
      public Builder SetList(int index, global::RaceProtocol.MsgMonsterMovement value) {
        // Null is rejected before the list is touched, and index must lie within the current
        // count.
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.list_[index] = value;
        return this;
      }
      public Builder SetList(int index, global::RaceProtocol.MsgMonsterMovement.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        // The element stored is whatever builderForValue.Build() returns at this call.
        result.list_[index] = builderForValue.Build();
        return this;
      }
      public Builder AddList(global::RaceProtocol.MsgMonsterMovement value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        // Appended at the end, after any elements merged or parsed earlier.
        result.list_.Add(value);
        return this;
      }
      public Builder AddList(global::RaceProtocol.MsgMonsterMovement.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.list_.Add(builderForValue.Build());
        return this;
      }
      public Builder AddRangeList(scg::IEnumerable<global::RaceProtocol.MsgMonsterMovement> values) {
        // The base AddRange appends the values in enumeration order to the same list.
        base.AddRange(values, result.list_);
        return this;
      }
      public Builder ClearList() {
        // Only the list is emptied; the builder stays usable.
        result.list_.Clear();
        return this;
      }
    }
  }

}
