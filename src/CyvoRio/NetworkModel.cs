using Google.ProtocolBuffers;

namespace CyvoRio {
    /// <summary>
    /// 网络类型常量
    /// </summary>
    public enum NetworkType {
        /// <summary>
        /// Values are powers of two and can be combined. For example, wireless local net plus
        /// internet is 5.
        /// </summary>
        enNoNetWork = 0,
        enWirelessLocalNet = 1,
        enIpLocalNet = 2,
        enIpInternet = 4,
        NET_GARVOBEX = 8
    };
    /// <summary>
    /// 本地网络的三种模式
    /// </summary>
    public enum NetMod {
        /// <summary>
        /// noNet is single-player play, and NetServer is the hosting side.
        /// </summary>
        noNet = 0,          //单机
        NetClient = 1,       //客户端
        NetServer = 2        //服务器
    };
    /// <summary>
    /// 本地网络委托类型
    /// </summary>
    public delegate void Handler<T>(string peerId, T message);

    /// <summary>
    /// 本地网络接口类
    /// </summary>
    public interface ILocalNetInterface {
        ISessionManager SessionManager { get; }

        /// <summary>
        /// Reports which of the three NetMod modes the local network is currently in.
        /// </summary>
        NetMod NetMode { get; }
        #region common methods
        void Init(string gameName);
        void Uninit();
        #endregion

        #region Server methods
        /// <summary>
        /// 以serverName为服务器名建立 服务器
        /// </summary>
        /// <param name="serverName"></param>
        bool StartServer(string serverName);
        /// <summary>
        /// 关闭服务器
        /// </summary>
        void StopServer();
        #endregion

        #region Client methods
        /// <summary>
        /// 启动客户端并且寻找服务器
        /// </summary>
        /// <param name="myselfPeerName"></param>
        bool StartClientAndSearchServer(string myselfPeerName);

        /// <summary>
        /// Closed local client and disconnect server
        /// </summary>
        void StopClient();

        /// <summary>
        /// 让对方采取连接动作
        /// </summary>
        /// <param name="reliable"></param>
        void SetServerAvailable(bool reliable);

        /// <summary>
        /// 加入到服务器
        /// </summary>
        /// <param name="serverPeerId"></param>
        void JoinServer(string serverPeerId);
        #endregion

        void SendRawBytesToPeers(string[] peerIds, byte[] bytes, int lenth, bool reliable);

        string GetMyselfPeerId();

        /// <summary>
        /// 是否发送heart，超时检测
        /// </summary>
        /// <param name="isSend"></param>
        void SetSendHeartbeat(bool isSend);

        string GetDisplayName(string peerId);
    }
    /// <summary>
    /// session管理器
    /// </summary>
    public interface ISessionManager {
        /// <summary>
        /// 让所有的session都无效
        /// </summary>
        void NetworkAllDisable();

        /// <summary>
        /// 收到peer变为可用
        /// </summary>
        void PeerBecameAvailable(string peerID);

        /// <summary>
        /// 收到peer变为不可用
        /// </summary>
        void PeerBecameUnavailable(string peerID);

        /// <summary>
        /// client不能connect这个peer
        /// </summary>
        void OnCannotConnected(string peerID);

        /// <summary>
        /// 创建新的session
        /// </summary>
        ISession OnCreateSession(string peerID);

        /// <summary>
        /// 销毁一个session
        /// </summary>
        void OnDisconnectSession(string peerID);

        /// <summary>
        /// session收到了数据
        /// </summary>
        void OnReceiveBytes(string peerId, byte[] buff, int index, int recvLen);

        /// <summary>
        /// 广播数据，reliable表示是否是可靠数据
        /// </summary>
        bool BroadCastMsgPacket(IMessageLite message, bool reliable);

        /// <summary>
        /// Works like BroadCastMsgPacket, but no packet is sent to the peer named by
        /// excludedPeerId.
        /// </summary>
        bool BroadCastMsgPacketExcept(IMessageLite message, string excludedPeerId, bool reliable);

        /// <summary>
        /// 向所有的peer发送数据
        /// </summary>
        void EndSend();

        /// <summary>
        /// 向所有的peer发送数据
        /// </summary>
        void EndUnrelieableSend();

        /// <summary>
        /// 寻找session
        /// </summary>
        /// <param name="peerId"></param>
        ISession FindSessionByPeerId(string peerId);

        /// <summary>
        /// 返回连接的所有peer的名字
        /// </summary>
        string[] GetConnectedPeers();

        /// <summary>
        /// 做清除数据工作
        /// </summary>
        void Clear();

        /// <summary>
        /// serve模式下给所有client发送miniron表OnMonstersMoveList
        /// </summary>
        void SendMonstersMoveList();

        /// <summary>
        /// serve模式下给发送所有车的表现信息CarMove
        /// </summary>
        void SendCarsMoves();
    }
    /// <summary>
    /// 一个peer的session
    /// </summary>
    public interface ISession {
        /// <summary>
        /// Each session holds one peer's id and name, set through SetPeerID and SetPeerName.
        /// </summary>
        bool Send(IMessageLite msg, bool available);

        void EndSend();

        void EndUnreliableSend();

        void OnRecv(byte[] package, int nLength);

        void SetPeerID(string peerID);
        string GetPeerID();

        void SetPeerName(string peerName);
        string GetPeerName();
    }
}
