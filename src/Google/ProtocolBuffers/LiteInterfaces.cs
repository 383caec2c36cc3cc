/*
 * Declares the lite protocol buffer contracts. These are enum values with a number and a name, and
 * maps from numbers back to enum values. They also cover generated extensions, and messages that
 * serialize themselves to coded streams, plain streams, byte strings and arrays. A message also
 * hands back weakly typed builders and a default instance.
 */
using System.IO;

namespace Google.ProtocolBuffers
{
    public interface IEnumLite
    {
        int Number
        {
            get;
        }

        string Name
        {
            get;
        }
    }

    public interface IEnumLiteMap
    {
        bool IsValidValue(IEnumLite value);
        IEnumLite FindValueByNumber(int number);
    }

    public interface IEnumLiteMap<T> : IEnumLiteMap where T : IEnumLite
    {
        /// <summary>
        /// The generic map redeclares FindValueByNumber with new, so through IEnumLiteMap&lt;T&gt;
        /// a lookup returns T while the base interface still returns IEnumLite.
        /// </summary>
        new T FindValueByNumber(int number);
    }

    public interface IGeneratedExtensionLite
    {
        int Number
        {
            get;
        }

        object ContainingType
        {
            get;
        }

        IMessageLite MessageDefaultInstance
        {
            get;
        }

        IFieldDescriptorLite Descriptor
        {
            get;
        }
    }

    public interface IMessageLite
    {
        bool IsInitialized
        {
            get;
        }

        void WriteTo(CodedOutputStream output);
        /// <summary>
        /// WriteDelimitedTo puts a length prefix before the message, so several messages can be
        /// read back one by one from a shared stream.
        /// </summary>
        void WriteDelimitedTo(Stream output);

        int SerializedSize
        {
            get;
        }

        void PrintTo(TextWriter writer);
        ByteString ToByteString();
        byte[] ToByteArray();
        void WriteTo(Stream output);
        /// <summary>
        /// The Weak members use non-generic types, so code can build or copy a message without
        /// knowing its concrete class.
        /// </summary>
        IBuilderLite WeakCreateBuilderForType();
        IBuilderLite WeakToBuilder();

        IMessageLite WeakDefaultInstanceForType
        {
            get;
        }
    }

    public interface IMessageLite<TMessage> : IMessageLite
    {
        TMessage DefaultInstanceForType
        {
            get;
        }
    }
}

namespace Google.ProtocolBuffers.Descriptors
{
    /// <summary>
    /// MappedType numbers the C# types field values map to, from Int32 at 0 to Enum at 10.
    /// </summary>
    public enum MappedType
    {
        Int32 = 0,
        Int64 = 1,
        UInt32 = 2,
        UInt64 = 3,
        Single = 4,
        Double = 5,
        Boolean = 6,
        String = 7,
        ByteString = 8,
        Message = 9,
        Enum = 10,
    }
}
