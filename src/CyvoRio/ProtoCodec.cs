/*
 * Frames protobuf messages into length-prefixed packets and parses them back. Encode builds a
 * header carrying the message's runtime type name, serializes header and body after two big-endian
 * 16-bit fields (total length and header length), then appends a 16-bit checksum computed over
 * everything before it. Decode checks the length and checksum, reads the header, and uses the type
 * name to find a registered handler whose second parameter type decides which message to build
 * from the body. Both methods share the private CheckSum, so its rules must match on both ends.
 */
using System;
using System.Net;
using Google.ProtocolBuffers;
using UnityEngine;

namespace CyvoRio
{
    /// <summary>
    /// 协议编码,解码器
    /// 协议格式 totalLen(2byte), (headerLen,headData), (bodyData), checkSum(2byte)
    /// </summary>
    public class ProtoCodec
    {
        #region Constructors
        public ProtoCodec()
        {
        }
        #endregion Constructors
        /// <summary>
        /// 协议编码
        /// </summary>
        /// <param name="msg">protobuf消息体</param>
        /// <param name="buff">编码后的缓冲区</param>
        /// <param name="startIndex">开始写入的起始位置</param>
        /// <returns>返回包长,若失败返回-1</returns>
        /// 
        #region 编码
        public static int Encode(IMessageLite msg, byte[] buff, int startIndex)
        {
            int msgLen = -1;
            try
            {
                //构建msg head
                RaceProtocol.MsgHead msgHead = RaceProtocol.MsgHead.CreateBuilder()
                    .SetMsgTypeName(msg.GetType().Name)
                    .Build();

                //将消息编码到buff
                short totalLen = (short)(msgHead.SerializedSize + msg.SerializedSize + 6);//6=2(totalLen)+2(checkSum)+2(headLen)
                // A buffer smaller than the whole packet can never hold it, so this is reported as
                // -1.
                if (buff.Length < totalLen)
                {
                    Debug.Log("buff.Length " + buff.Length + " < totalLen " + totalLen);
                    return -1;
                }

                // The packet would fit in the buffer but not from startIndex, so 0 is returned,
                // separate from the -1 failure value.
                if (buff.Length < (totalLen + startIndex))
                {
                    return 0;
                }

                // prepare CodedOutputStream
                CodedOutputStream output = CodedOutputStream.CreateInstance(buff, startIndex + 4, totalLen - 6);

                // write msg head
                msgHead.WriteTo(output);
                // The bytes the header used are measured from the space left in the fixed-size
                // stream.
                short headLen = (short)(totalLen - 6 - output.SpaceLeft);//msgHead length

                if (headLen != msgHead.SerializedSize)
                {
                    Debug.Log("headLen " + headLen + " != seriSize " + msgHead.SerializedSize);
                    return -1;
                }

                // The stored header length counts its own 2-byte field, so a 10-byte header is
                // written as 12. Decode subtracts the 2 again.
                headLen += (short)2;

                byte[] shortArray = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(headLen));
                Array.Copy(shortArray, 0, buff, startIndex + 2, 2);

                // write protobuf msg
                msg.WriteTo(output);
                // The body must fill the rest of the stream exactly, or the length fields would
                // not match the data.
                if (output.SpaceLeft != 0)
                {
                    Debug.Log("spaceleft != 0");
                    return -1;
                }

                byte[] shortArrayLength = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(totalLen));
                Array.Copy(shortArrayLength, 0, buff, startIndex, 2);

                // The checksum is computed only after both length fields are in the buffer,
                // because it covers them. In the 36-byte example it reads the first 34 bytes.
                short checkSum = CheckSum(buff, startIndex, totalLen - 2);
                byte[] shortArraySum = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(checkSum));
                Array.Copy(shortArraySum, 0, buff, startIndex + totalLen - 2, 2);

                msgLen = totalLen;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                throw e;
            }

            return msgLen;
        }
        #endregion

        /// <summary>
        /// 协议解码
        /// </summary>
        /// <param name="package">缓冲区</param>
        /// <param name="startIndex">package起始位置</param>
        /// <param name="length">包的长度</param>
        /// <param name="msgHead">返回的消息头</param>
        /// <param name="msg">返回的消息体</param>
        /// <returns>包长,若解析失败返回-1</returns>
        #region 解码
        public static int Decode(byte[] package, int startIndex, int length, ref RaceProtocol.MsgHead msgHead, ref IMessageLite msg)
        {
            //从消息的buff中解码出msg
            if (length < 6)//2(totalLen)+2(checkSum)+2(headLen)
            {
                return -1;
            }
            // Length fields are read in network byte order, matching Encode.
            short totalLen = BitConverter.ToInt16(package, startIndex);
            totalLen = IPAddress.NetworkToHostOrder(totalLen);

            // A totalLen above the available length (an incomplete packet) returns the same -1 as
            // a corrupt one.
            if (totalLen < 6 || totalLen > length)
            {
                Debug.Log("totalLen " + totalLen + "< length " + length);
                return -1;//error
            }

            short inBuffCheckSum = BitConverter.ToInt16(package, startIndex + totalLen - 2);
            inBuffCheckSum = IPAddress.NetworkToHostOrder(inBuffCheckSum);
            short checkSum = CheckSum(package, startIndex, totalLen - 2);

            if (checkSum != inBuffCheckSum)
            {
                Debug.Log("checkSum fail! inBuffCheckSum="+inBuffCheckSum+" checkSum="+checkSum);
                return -1;
            }

            short headLen = BitConverter.ToInt16(package, startIndex + 2);
            headLen = IPAddress.NetworkToHostOrder(headLen);
            // The smallest valid value, 2, means an empty header. The upper bound keeps the header
            // inside the packet, leaving room for totalLen and the checksum.
            if (headLen < 2 || headLen > totalLen - 4)
            {
                Debug.Log("headLen " + headLen + " out of range, totalLen " + totalLen);
                return -1;
            }
            CodedInputStream input = CodedInputStream.CreateInstance(package, startIndex + 4, headLen - 2);
            msgHead = RaceProtocol.MsgHead.ParseFrom(input);
            // The body starts right after the header and takes the bytes left before the checksum.
            // In the example it starts at offset 14 and runs 36-12-4=20 bytes.
            input = CodedInputStream.CreateInstance(package, startIndex + 2 + headLen, totalLen - headLen - 4);
            Delegate method = NetHandlerRegistry.Instance.FindHandler(msgHead.MsgTypeName);
            if (method == null)
            {
                Debug.Log("ProtoCodec.Decode:" + msgHead.MsgTypeName + " handler == null");
                // Without a handler the packet still counts as consumed, and msg is left as the
                // caller passed it.
                return totalLen;
            }
            // The handler delegate's second parameter type selects the message type, and its
            // default instance supplies the builder.
            Type msgType = method.Method.GetParameters()[1].ParameterType;
            IMessageLite defaultMsg = MessageUtil.GetDefaultMessage(msgType);
            IBuilderLite builder = defaultMsg.WeakCreateBuilderForType();
            builder.WeakMergeFrom(input);
            msg = builder.WeakBuild();
            return totalLen;
        }
        /// <summary>
        /// check sum
        /// </summary>
        /// <param name="buff">data buff</param>
        /// <param name="startIndex">start index</param>
        /// <param name="lenth">length</param>
        /// <returns></returns>
        private static Int16 CheckSum(byte[] buff, int startIndex, int lenth)
        {
            int sum = 0;
            // The sum adds lenth/4 whole 32-bit words in host byte order, so up to 3 trailing
            // bytes are left out. For 34 bytes, 8 words (32 bytes) are summed.
            for (int i = 0; i < lenth / 4; i++)
            {
                sum += BitConverter.ToInt32(buff, startIndex + i * 4);
            }

            // Only the low 16 bits of the int sum are returned, and that sum wraps on overflow.
            return (short)sum;
        }
        #endregion
    }
}
