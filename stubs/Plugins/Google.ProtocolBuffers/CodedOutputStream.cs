// Stand-in for Google.ProtocolBuffers.CodedOutputStream (protobuf-csharp-port Lite): writes protobuf wire format into a fixed byte window.
using System;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public sealed class CodedOutputStream
    {
        private readonly byte[] m_buffer;
        private readonly int m_limit;
        private int m_position;

        private CodedOutputStream(byte[] buffer, int offset, int length)
        {
            m_buffer = buffer;
            m_position = offset;
            m_limit = offset + length;
        }

        /// <summary>
        /// Writes go straight into flatArray from offset on; more than length bytes throw.
        /// </summary>
        public static CodedOutputStream CreateInstance(byte[] flatArray, int offset, int length)
        {
            ThrowHelper.ThrowIfNull(flatArray, "flatArray");
            if (offset < 0 || length < 0 || offset + length > flatArray.Length)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            return new CodedOutputStream(flatArray, offset, length);
        }

        public int SpaceLeft
        {
            get { return m_limit - m_position; }
        }

        #region Writers
        public void WriteInt32(int fieldNumber, int value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeVarint);
            WriteInt32NoTag(value);
        }

        public void WriteUInt32(int fieldNumber, uint value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeVarint);
            WriteRawVarint64(value);
        }

        public void WriteFloat(int fieldNumber, float value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeFixed32);
            uint bits = (uint)BitConverter.SingleToInt32Bits(value);
            WriteRawByte((byte)bits);
            WriteRawByte((byte)(bits >> 8));
            WriteRawByte((byte)(bits >> 16));
            WriteRawByte((byte)(bits >> 24));
        }

        public void WriteBool(int fieldNumber, bool value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeVarint);
            WriteRawByte(value ? (byte)1 : (byte)0);
        }

        public void WriteString(int fieldNumber, string value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeLengthDelimited);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteRawVarint64((uint)bytes.Length);
            WriteRawBytes(bytes);
        }

        public void WriteMessage(int fieldNumber, IMessageLite value)
        {
            WriteTag(fieldNumber, WireFormat.WireTypeLengthDelimited);
            WriteRawVarint64((uint)value.SerializedSize);
            value.WriteTo(this);
        }
        #endregion

        #region Size helpers
        public static int ComputeInt32Size(int fieldNumber, int value)
        {
            return ComputeTagSize(fieldNumber) + ComputeInt32SizeNoTag(value);
        }

        public static int ComputeUInt32Size(int fieldNumber, uint value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(value);
        }

        public static int ComputeFloatSize(int fieldNumber, float value)
        {
            return ComputeTagSize(fieldNumber) + 4;
        }

        public static int ComputeBoolSize(int fieldNumber, bool value)
        {
            return ComputeTagSize(fieldNumber) + 1;
        }

        public static int ComputeStringSize(int fieldNumber, string value)
        {
            int byteCount = Encoding.UTF8.GetByteCount(value);
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((uint)byteCount) + byteCount;
        }

        public static int ComputeMessageSize(int fieldNumber, IMessageLite value)
        {
            int size = value.SerializedSize;
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((uint)size) + size;
        }
        #endregion

        #region Raw writing
        /// <summary>
        /// A negative int32 is sign-extended to 64 bits, so it always takes 10 bytes.
        /// </summary>
        internal void WriteInt32NoTag(int value)
        {
            WriteRawVarint64((ulong)(long)value);
        }

        internal void WriteTag(int fieldNumber, uint wireType)
        {
            WriteRawVarint64(WireFormat.MakeTag(fieldNumber, wireType));
        }

        internal void WriteRawVarint64(ulong value)
        {
            while (value > 0x7F)
            {
                WriteRawByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            WriteRawByte((byte)value);
        }

        internal void WriteRawByte(byte value)
        {
            if (m_position == m_limit)
            {
                // Running out of room gives a plain IOException here, while protobuf-csharp-port
                // throws its OutOfSpaceException, an IOException subclass with this same message.
                throw new IOException("CodedOutputStream was writing to a flat byte array and ran out of space.");
            }
            m_buffer[m_position++] = value;
        }

        internal void WriteRawBytes(byte[] bytes)
        {
            // When the bytes do not fit, this stub throws before copying any of them; the library
            // copies what still fits into the array and then throws.
            if (m_limit - m_position < bytes.Length)
            {
                throw new IOException("CodedOutputStream was writing to a flat byte array and ran out of space.");
            }
            Buffer.BlockCopy(bytes, 0, m_buffer, m_position, bytes.Length);
            m_position += bytes.Length;
        }

        internal static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarint64Size(WireFormat.MakeTag(fieldNumber, 0));
        }

        internal static int ComputeInt32SizeNoTag(int value)
        {
            return value >= 0 ? ComputeRawVarint64Size((uint)value) : 10;
        }

        internal static int ComputeRawVarint64Size(ulong value)
        {
            int size = 1;
            while (value > 0x7F)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
        #endregion
    }
}
