// Stand-in for Google.ProtocolBuffers.ByteString (protobuf-csharp-port Lite): an immutable run of bytes.
namespace Google.ProtocolBuffers
{
    public sealed class ByteString
    {
        private readonly byte[] m_bytes;

        internal ByteString(byte[] bytes)
        {
            m_bytes = bytes;
        }

        internal byte[] Bytes
        {
            get { return m_bytes; }
        }
    }
}
