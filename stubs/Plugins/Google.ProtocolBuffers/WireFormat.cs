// Stand-in for Google.ProtocolBuffers.WireFormat (protobuf-csharp-port Lite): tag layout of the protobuf wire format.
namespace Google.ProtocolBuffers
{
    public static class WireFormat
    {
        internal const int TagTypeBits = 3;
        internal const uint TagTypeMask = 7;

        internal const uint WireTypeVarint = 0;
        internal const uint WireTypeFixed64 = 1;
        internal const uint WireTypeLengthDelimited = 2;
        internal const uint WireTypeStartGroup = 3;
        internal const uint WireTypeEndGroup = 4;
        internal const uint WireTypeFixed32 = 5;

        public static bool IsEndGroupTag(uint tag)
        {
            return (tag & TagTypeMask) == WireTypeEndGroup;
        }

        internal static uint GetTagWireType(uint tag)
        {
            return tag & TagTypeMask;
        }

        internal static uint MakeTag(int fieldNumber, uint wireType)
        {
            return ((uint)fieldNumber << TagTypeBits) | wireType;
        }
    }
}
