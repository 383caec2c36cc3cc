// Stand-in for Google.ProtocolBuffers.CodedInputStream (protobuf-csharp-port Lite): reads protobuf wire format from a byte window.
using System;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public sealed class CodedInputStream
    {
        private readonly byte[] m_buffer;
        private int m_position;
        // The end of the window, narrowed while a nested message is read.
        private int m_limit;

        private CodedInputStream(byte[] buffer, int offset, int length)
        {
            m_buffer = buffer;
            m_position = offset;
            m_limit = offset + length;
        }

        /// <summary>
        /// Reads only buffer[offset .. offset+length); ReadTag returns 0 at the window's end.
        /// </summary>
        public static CodedInputStream CreateInstance(byte[] buffer, int offset, int length)
        {
            ThrowHelper.ThrowIfNull(buffer, "buffer");
            if (offset < 0 || length < 0 || offset + length > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            return new CodedInputStream(buffer, offset, length);
        }

        /// <summary>
        /// Returns 0 at the end of the input (or of the current nested message).
        /// </summary>
        public uint ReadTag()
        {
            if (m_position == m_limit)
            {
                return 0;
            }
            uint tag = (uint)ReadRawVarint64();
            if ((tag >> WireFormat.TagTypeBits) == 0)
            {
                throw new IOException("Protocol message contained an invalid tag (zero).");
            }
            return tag;
        }

        public int ReadInt32()
        {
            return (int)ReadRawVarint64();
        }

        public uint ReadUInt32()
        {
            return (uint)ReadRawVarint64();
        }

        public bool ReadBool()
        {
            return ReadRawVarint64() != 0;
        }

        public float ReadFloat()
        {
            uint bits = ReadRawByte();
            bits |= (uint)ReadRawByte() << 8;
            bits |= (uint)ReadRawByte() << 16;
            bits |= (uint)ReadRawByte() << 24;
            return BitConverter.Int32BitsToSingle((int)bits);
        }

        public string ReadString()
        {
            int length = ReadLength();
            string value = Encoding.UTF8.GetString(m_buffer, m_position, length);
            m_position += length;
            return value;
        }

        /// <summary>
        /// Reads a length-prefixed message into builder, which stops at the prefixed length.
        /// </summary>
        public void ReadMessage(IBuilderLite builder, ExtensionRegistry extensionRegistry)
        {
            // Nested messages are read with no depth limit in this stub, unlike
            // protobuf-csharp-port, whose ReadMessage throws once nesting passes its recursion
            // limit (64 by default).
            int length = ReadLength();
            int oldLimit = m_limit;
            m_limit = m_position + length;
            builder.WeakMergeFrom(this, extensionRegistry);
            if (m_position != m_limit)
            {
                throw new IOException("A nested protocol message was not read to its end.");
            }
            m_limit = oldLimit;
        }

        /// <summary>
        /// Skips one field by its wire type; returns false for an end-group tag.
        /// </summary>
        internal bool SkipField(uint tag)
        {
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireFormat.WireTypeVarint:
                    ReadRawVarint64();
                    return true;
                case WireFormat.WireTypeFixed64:
                    SkipRawBytes(8);
                    return true;
                case WireFormat.WireTypeLengthDelimited:
                    SkipRawBytes(ReadLength());
                    return true;
                case WireFormat.WireTypeStartGroup:
                    // This stub ends a skipped group at any end-group tag or at the end of the
                    // input, without checking which one it met; protobuf-csharp-port instead
                    // requires the end-group tag with the same field number and throws otherwise.
                    while (true)
                    {
                        uint inner = ReadTag();
                        if (inner == 0 || !SkipField(inner))
                        {
                            return true;
                        }
                    }
                case WireFormat.WireTypeEndGroup:
                    return false;
                case WireFormat.WireTypeFixed32:
                    SkipRawBytes(4);
                    return true;
                default:
                    throw new IOException("Protocol message tag had invalid wire type.");
            }
        }

        private int ReadLength()
        {
            int length = (int)ReadRawVarint64();
            if (length < 0 || length > m_limit - m_position)
            {
                throw new IOException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
            }
            return length;
        }

        private ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte();
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new IOException("CodedInputStream encountered a malformed varint.");
        }

        private byte ReadRawByte()
        {
            if (m_position == m_limit)
            {
                throw new IOException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
            }
            return m_buffer[m_position++];
        }

        private void SkipRawBytes(int count)
        {
            if (count > m_limit - m_position)
            {
                throw new IOException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
            }
            m_position += count;
        }
    }
}
