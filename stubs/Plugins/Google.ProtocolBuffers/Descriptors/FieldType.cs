// Stand-in for Google.ProtocolBuffers.Descriptors.FieldType (protobuf-csharp-port): the declared protobuf type of a field.
namespace Google.ProtocolBuffers.Descriptors
{
    public enum FieldType
    {
        Double,
        Float,
        Int64,
        UInt64,
        Int32,
        Fixed64,
        Fixed32,
        Bool,
        String,
        Group,
        Message,
        Bytes,
        UInt32,
        SFixed32,
        SFixed64,
        SInt32,
        SInt64,
        Enum
    }
}
