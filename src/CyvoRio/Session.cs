/*
 * Packs protobuf messages into two 990-byte buffers, one for the reliable channel and one for the
 * unreliable channel, and sends the raw bytes to one peer through LocalNetFactory's LocalNet. Send
 * encodes each message at the chosen buffer's current position, and when the encoder returns 0 it
 * first sends out any bytes already held. EndSend and EndUnreliableSend send whatever is still
 * buffered on their channel. The one-slot peers array that every send targets is filled only by
 * SetPeerID.
 */
using System;

using Google.ProtocolBuffers;

namespace CyvoRio{
  //SendBuf 自定义类型, 记录缓存区位置
  internal class SendBuf {
    /// <summary>
    /// Number of encoded bytes held in buff, which is also the offset where the next message is
    /// encoded; it is set back to 0 after each send.
    /// </summary>
    public int pos;
    public byte[] buff = new byte[990];
  }

  public class Session : ISession
  {
    //当前 Session 的对端编号
    private string m_peerId;
    //当前 Session 的对端昵称
    private string m_peerName;
    //可靠信道缓冲区
    private SendBuf availableBuf = new SendBuf();
    //不可靠信道缓冲区
    private SendBuf unavailableBuf = new SendBuf();

    //对端列表保存
    private string[] peers = new string[1];

    public Session()
    {
    }

    public bool Send(Google.ProtocolBuffers.IMessageLite msg, bool reliable){
      try
      {
        if (msg is RaceProtocol.MsgUseProp)
        {
          RaceProtocol.MsgUseProp test = msg as RaceProtocol.MsgUseProp;
          UnityEngine.Debug.Log("send MsgUseProp carid=" + test.CarID + " propType=" + test.PropType);
        }
        // The reliable flag picks both the buffer and the channel flag later passed to
        // SendRawBytesToPeers, so each buffer only ever goes out on its own channel.
        SendBuf buf = null;
        if (reliable){
          buf = availableBuf;
        }
        else{
          buf = unavailableBuf;
        }
        string selfID = LocalNetFactory.Instance.LocalNet.GetMyselfPeerId();
        int ret = 0;
        // Example: pos is 900 and Encode returns 0, so the 900 bytes are sent and pos becomes 0;
        // the retry at offset 0 returns 40, and the loop ends.
        do
        {
          //使用自定义的编码器
          ret = ProtoCodec.Encode(msg, buf.buff, buf.pos);

          //缓冲区已满, 向对端发送数据
          if (ret == 0 && buf.pos > 0)
          {
            LocalNetFactory.Instance.LocalNet.SendRawBytesToPeers(peers, buf.buff, buf.pos, reliable);
            buf.pos = 0; // reset buffer
          }

          //编码不成功
          if (ret < 0)
          {
            // A negative result stops at once, and bytes already in the buffer stay there for a
            // later send.
            return false;
          }

          SessionManager.sendedSize += ret;
        } while (ret == 0 && buf.pos == 0);

        // ret is the encoded length of this message, and it is added to pos to form the next write
        // offset.
        buf.pos += ret;

      }catch(Exception e)
      {
        // Exceptions are only logged, so Send still returns true after one.
        UnityEngine.Debug.Log(e);
      }

      return true;
    }

    /// <summary>
    /// Call after a batch of reliable sends: bytes that are encoded but not yet sent stay in
    /// availableBuf until this call or a later overflowing Send.
    /// </summary>
    public void EndSend()
    {
      //flush reliable channel
      if (availableBuf.pos > 0)
      {
        LocalNetFactory.Instance.LocalNet.SendRawBytesToPeers(peers, availableBuf.buff, availableBuf.pos, true);
        availableBuf.pos = 0;
      }
    }

    public void EndUnreliableSend()
    {
      //flush unreliable channel
      if (unavailableBuf.pos > 0)
      {
        LocalNetFactory.Instance.LocalNet.SendRawBytesToPeers(peers, unavailableBuf.buff, unavailableBuf.pos, false);
        unavailableBuf.pos = 0;
      }
    }

    /// <summary>
    /// Incoming bytes are ignored here.
    /// </summary>
    public void OnRecv(byte[] buff, int lenth){}

    /// <summary>
    /// 设置当前 Session 的对端编号，并修正可靠发送列表的数据
    /// </summary>
    /// <param name="peerId">Session 的对端编号</param>
    public void SetPeerID(string peerId)
    {
      m_peerId = peerId;
      // peers holds only one slot, so each call replaces the single peer that sends go to.
      peers[0] = peerId;
    }

    /// <summary>
    /// 获取当前 Session 的对端编号
    /// </summary>
    /// <returns>当前 Session 的对端编号</returns>
    public string GetPeerID()
    {
      return m_peerId;
    }

    /// <summary>
    /// 设置当前 Session 的对端昵称
    /// </summary>
    /// <param name="peerName">Session 的对端昵称</param>
    public void SetPeerName(string peerName)
    {
      m_peerName = peerName;
    }

    /// <summary>
    /// 获取当前 Session 的对端昵称
    /// </summary>
    /// <returns>当前 Session 的对端昵称</returns>
    public string GetPeerName()
    {
      return m_peerName;
    }
  }
}
