/*
 * Frames protobuf messages for a TCP byte stream and reads them back. Encode writes one packet
 * into a caller's buffer: total length, header length, a serialized MsgHead with the message's
 * type name and device fields, the message body, then a trailing checksum, all integers
 * big-endian. Decode reads the same layout, verifies the checksum, and looks up a registered
 * handler by the MsgHead type name; the handler's second parameter type decides which message
 * class the body becomes. CheckSum is shared by both sides, so any change to the layout or the sum
 * must be made in both methods together.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using UnityEngine;
using Google.ProtocolBuffers;
using RaceProtocol;

namespace CyvoRio
{
    /*消息编解码器*/
    public class MyTcpClientProtoCodec
    {

        public MyTcpClientProtoCodec()
        {
        }

        /// <summary>
        /// 协议代码格式约定为：netheader(4BYTE)+headlen+protoheader+protomsg+checksum(4BYTE)
        /// 
        /// 首4字节表示这个数据包总合的长度，检测是否完整包
        /// 次4字节表示protoheader的长度,为网络字节顺序，需要转换
        /// 接着是ProtoHeader，其中包含了protomsgname。
        /// 然后是实际的ProtoMsg
        /// </summary>
        /// <param name="msg">The msg.</param>
        /// <param name="buff">The buff.</param>
        /// <param name="startIndex">The start index.</param>
        /// <returns></returns>
        public static int Encode(IMessageLite msg, byte[] buff, int startIndex)
        {
            int result = -1;
            try
            {
                MsgHead msgHead = MsgHead.CreateBuilder()
                    .SetMsgTypeName(msg.GetType().Name)
                    .SetDeviceId(SystemInfo.deviceUniqueIdentifier)
                    .SetDeviceType(2)
                    .Build();

                // The 12 covers the three 4-byte fields: total length, header length and checksum.
                // E.g. a 20-byte head and a 30-byte body give 62 bytes in all.
                int msgBodySize = msgHead.SerializedSize + msg.SerializedSize + 12;

                // -1 means the packet cannot fit in this buffer at all; 0 means it would fit from
                // index 0 but not after startIndex.
                if (buff.Length < msgBodySize) return -1;
                if (buff.Length < (msgBodySize + startIndex)) return 0;

                // The stream covers only the head and body region, past the two length fields, so
                // writing it cannot run into them or into the checksum slot.
                CodedOutputStream outputstream = CodedOutputStream.CreateInstance(buff, startIndex + 8, msgBodySize - 12);
                msgHead.WriteTo(outputstream);

                //序列化protoHead的长度
                int headLen = msgBodySize - 12 - outputstream.SpaceLeft;

                //检查headlen的长度，是否正常序列化
                if (headLen != msgHead.SerializedSize)
                {
                    /*数据序列化错误*/
                    return -1;
                }

                // The stored header length counts the 4 checksum bytes too, and Decode subtracts
                // them again; in the example the field holds 24.
                headLen += 4; //4为checksum的长度

                //序列化ProtoHead长度成网络字节顺序
                byte[] tempData = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int32)headLen));
                Array.Copy(tempData, 0, buff, startIndex + 4, 4);

                //序列化消息协议到buff中
                msg.WriteTo(outputstream);
                // Space left over means the body wrote fewer bytes than its SerializedSize
                // announced.
                if (outputstream.SpaceLeft != 0)
                {
                    /*数据序列化错误*/
                    return -1;
                }

                //序列化整个包长度
                tempData = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int32)msgBodySize));
                Array.Copy(tempData, 0, buff, startIndex, 4);

                //计算checksum
                int checksum = CheckSum(buff, startIndex, msgBodySize - 4);

                //序列化校验值
                tempData = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(checksum));
                // The checksum covers every byte before it, length fields included, and fills the
                // last 4 bytes; in the example it sits at startIndex+58.
                Array.Copy(tempData, 0, buff, startIndex + msgBodySize - 4, 4);

                result = msgBodySize;
            }
            catch (Exception innerEx)
            {
                throw innerEx;
            }

            return result;
        }

        /// <summary>
        /// 响应成功，则返回值等于包的长度，否则返回-1
        /// </summary>
        /// <param name="package">The package.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="length">The length.</param>
        /// <param name="msgHead">The decoded message head.</param>
        /// <param name="msg">The decoded message.</param>
        /// <returns></returns>
        public static int Decode(byte[] package, int startIndex, int length,
                                     ref MsgHead msgHead, ref IMessageLite msg)
        {
            // Every failure returns -1, including a packet that has not fully arrived (pkgLen
            // larger than length), so the result alone does not tell a partial packet from a
            // corrupt one.
            if (length < 6) return -1;

            //数据头部表示的包长度
            int pkgLen = BitConverter.ToInt32(package, startIndex);
            pkgLen = IPAddress.NetworkToHostOrder(pkgLen);

            if (pkgLen < 6 || pkgLen > length) return -1;

            //获得校检和
            int checksum = BitConverter.ToInt32(package, startIndex + pkgLen - 4);
            checksum = IPAddress.NetworkToHostOrder(checksum);

            // The checksum is verified before the header length is read, so a header length is
            // only used from a packet whose sum matched.
            int computeChecksum = CheckSum(package, startIndex, pkgLen - 4);

            if (computeChecksum != checksum)
            {
                return -1;
            }

            if (pkgLen < 8) return -1;

            //获得协议头部的长度
            int pkgProtoHeadLen = BitConverter.ToInt32(package, startIndex + 4);
            pkgProtoHeadLen = IPAddress.NetworkToHostOrder(pkgProtoHeadLen);

            // The header length includes the 4 checksum bytes, so it is at least 4, and it may not
            // exceed pkgLen-8, which keeps the body length pkgLen-headLen-8 from going negative.
            if (pkgProtoHeadLen < 4 || pkgProtoHeadLen > pkgLen - 8) return -1;

            //创建buff
            CodedInputStream inputStream =
                CodedInputStream.CreateInstance(package, startIndex + 8, pkgProtoHeadLen - 4);

            msgHead = MsgHead.ParseFrom(inputStream);

            // With the header field 24 and pkgLen 62, the body starts at startIndex+28 and runs
            // 62-24-8 = 30 bytes, ending just before the checksum.
            inputStream = CodedInputStream.CreateInstance(package,
                                                          startIndex + 4 + pkgProtoHeadLen, pkgLen - pkgProtoHeadLen - 8);

            Delegate handler = NetHandlerRegistry.Instance.FindHandler(msgHead.MsgTypeName);
            // With no handler the packet still counts as consumed and msg keeps whatever the
            // caller passed in.
            if (handler == null) {
                //no need to abort just client 
                Debug.Log("ProtoCodec.Decode:" + msgHead.MsgTypeName + " handler == null");
                return pkgLen;
            }

            MethodInfo methodInfo = handler.Method;
            ParameterInfo[] parameterInfos = methodInfo.GetParameters();
            // The message class comes from the handler's second parameter, so each registered
            // handler needs at least two parameters.
            Type mesageType = parameterInfos[1].ParameterType;

            IMessageLite defaultMessageLite = MessageUtil.GetDefaultMessage(mesageType);
            IBuilderLite builderLite = defaultMessageLite.WeakCreateBuilderForType();
			builderLite.WeakMergeFrom(inputStream);
			msg = builderLite.WeakBuild();

            return pkgLen;
        }


        /// <summary>
        /// 计算检验和
        /// </summary>
        /// <param name="buff">The buff.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="lenth">The lenth.</param>
        /// <returns></returns>
        private static int CheckSum(byte[] buff, int startIndex, int lenth)
        {
            Int32 result = 0;
            // Adds the region as big-endian 32-bit words. Only lenth/4 whole words count, so 1 to
            // 3 trailing bytes are left out: 58 bytes give 14 words. In an unchecked context the
            // sum wraps on overflow.
            for (int i = 0; i < lenth / 4; i++)
            {
                int tempValue = BitConverter.ToInt32(buff, startIndex + i * 4);
                tempValue = IPAddress.NetworkToHostOrder(tempValue);
                result += tempValue;
            }
            return result;
        }
    }
}
