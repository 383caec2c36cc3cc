/*
 * Tracks whether this device runs standalone, as a local-net server or as a client, and wraps the
 * CyvoRio local net for starting, stopping, joining and sending. StartServer and StartClient
 * create the local net for the platform, set ConnectionType and register message handlers with
 * NetHandlerRegistry. StopServer and StopClient unregister the same handlers, stop the net and
 * reset the peer fields, but only when ConnectionType matches their role. The handlers fill
 * AvailableServers with discovered servers, record the connected client and the last received
 * time, and quit the online game when a peer disconnects or goes to the background.
 */
using System.Collections.Generic;
using Google.ProtocolBuffers;
using RaceProtocol;

namespace GameNetwork
{
    /// <summary>
    /// This class is the core network manager.
    /// </summary>
    public class NetworkManager
    {
        /// <summary>
        /// One-shot flag: when it is set, the next OnPeerDisconnected call clears it and returns
        /// without doing anything else.
        /// </summary>
        public bool notDealPeerDisconnected = false;

        /// <summary>
        /// Starts in standalone mode with empty peer ids and names and an empty server list;
        /// StopServer and StopClient restore these same values.
        /// </summary>
        private NetworkManager()
        {
            this.ConnectionType = 0;
            this.ClientPeerId = string.Empty;
            this.ClientPeerName = string.Empty;
            this.ServerPeerId = string.Empty;
            this.ServerPeerName = string.Empty;
            this.RecvNowTime = string.Empty;
            AvailableServers = new Dictionary<string, string>();
        }

        /// <summary>
        /// Holder for the singleton: Instance is created the first time Nested is accessed. The
        /// explicit static constructor stops the runtime from running the field initializer
        /// earlier.
        /// </summary>
        private sealed class Nested
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "ForSingleton")]
            static Nested()
            {
            }
            
            internal static readonly NetworkManager Instance = new NetworkManager();
        }

        public static NetworkManager Instance
        {
            get
            {
                return Nested.Instance;
            }
        }

        /// <summary>
        /// Passed as the game identifier to CreateLocalNet in Init, StartServer and StartClient.
        /// </summary>
        private const string GameName = "MoleKart";

        /// <summary>
        /// Only Init and the IsNetworkAvaliable setter change this value.
        /// </summary>
        private bool isNetworkAvaliable = true; // 当前手机的网络状态

        // 0: standalone, 1: server, 2: client
        public int ConnectionType { get; set; }

        public string ClientPeerId { get; set; }
        public string ClientPeerName { get; set; }

        public string ServerPeerId { get; set; }
        public string ServerPeerName { get; set; }

        public string RecvNowTime { get; set; }

        public Dictionary<string, string> AvailableServers { get; set; }
        
        // is server?
        public bool IsServer
        {
            get
            {
                return 1 == this.ConnectionType;
            }
        }

        // is client
        public bool IsClient
        {
            get
            {
                return 2 == this.ConnectionType;
            }
        }

        public bool IsStandAlone
        {
            get
            {
                return 0 == this.ConnectionType;
            }
        }

        /// <summary>
        /// init the LocalNet to find available servers
        /// </summary>
        public void Init()
        {
            // Acts only on iPhone. It creates a wireless local net, starts a client search and
            // stops the client right away, leaving ConnectionType unchanged.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                CyvoRio.LocalNetFactory.Instance.CreateLocalNet(GameName, CyvoRio.NetworkType.enWirelessLocalNet);
                string userName = LocalUserConfig.Instance.userName;
                CyvoRio.LocalNetFactory.Instance.LocalNet.StartClientAndSearchServer(userName);
                CyvoRio.LocalNetFactory.Instance.LocalNet.StopClient();
                this.isNetworkAvaliable = true;
            }
        }

        /// <summary>
        /// start the local net as server.
        /// </summary>
        public void StartServer()
        {
            // iPhone uses the wireless local net type and other platforms the IP type; StartClient
            // chooses the same way.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                CyvoRio.LocalNetFactory.Instance.CreateLocalNet(GameName, CyvoRio.NetworkType.enWirelessLocalNet);
            }
            else
            {
                CyvoRio.LocalNetFactory.Instance.CreateLocalNet(GameName, CyvoRio.NetworkType.enIpLocalNet);
            }

            CyvoRio.LocalNetFactory.Instance.LocalNet.StartServer(LocalUserConfig.Instance.userName);

            // Must be 1 for StopServer to pass its guard and tear the server down.
            this.ConnectionType = 1;

            // register messages client --> server
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgOnPeerConnected>(this.OnPeerConnected);
		    CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgNowTime>(this.OnRecvTime);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgIntoBackground>(this.OnOtherIntoBackground);
        }

        /// <summary>
        /// stop the local net .
        /// </summary>
        public void StopServer()
        {
            // This guard makes StopServer do nothing in client or standalone mode, so it cannot
            // stop a client's net or clear its fields.
            if (this.ConnectionType != 1)
            {
                return;
            }

            // unregister messages client --> server
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgOnPeerConnected>(this.OnPeerConnected);
		    CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgNowTime>(this.OnRecvTime);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgIntoBackground>(this.OnOtherIntoBackground);

            CyvoRio.LocalNetFactory.Instance.LocalNet.StopServer();
            AvailableServers.Clear();

            this.ConnectionType = 0;
            this.ServerPeerId = string.Empty;
            this.ServerPeerName = string.Empty;
            this.ClientPeerId = string.Empty;
            this.ClientPeerName = string.Empty;
            this.RecvNowTime = string.Empty;
        }

        /// <summary>
        /// start the net as client, search server
        /// </summary>
        public void StartClient() 
        {
            // Set before the net is created, so IsClient is already true while the search runs.
            this.ConnectionType = 2;

            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                CyvoRio.LocalNetFactory.Instance.CreateLocalNet(GameName, CyvoRio.NetworkType.enWirelessLocalNet);
            }
            else
            {
                CyvoRio.LocalNetFactory.Instance.CreateLocalNet(GameName, CyvoRio.NetworkType.enIpLocalNet);
            }
            
            string userName = LocalUserConfig.Instance.userName;

            // The client registers handlers for server discovery instead of the connect handler,
            // five in all; StopClient unregisters the same five.
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgPeerBecameAvailable>(this.OnPeerBecameAvailable);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgPeerBecameUnavailable>(this.OnPeerBecameUnavailable);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgNowTime>(this.OnRecvTime);
            CyvoRio.NetHandlerRegistry.Instance.RegistHandler<MsgIntoBackground>(this.OnOtherIntoBackground);

            CyvoRio.LocalNetFactory.Instance.LocalNet.StartClientAndSearchServer(userName);
        }

        /// <summary>
        /// stop the network as a client.
        /// </summary>
        public void StopClient()
        {
            // This guard makes StopClient do nothing unless this device is currently a client.
            if (this.ConnectionType != 2)
            {
                return;
            }
            
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgPeerBecameAvailable>(this.OnPeerBecameAvailable);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgPeerBecameUnavailable>(this.OnPeerBecameUnavailable);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgNowTime>(this.OnRecvTime);
            CyvoRio.NetHandlerRegistry.Instance.UnregistHandler<MsgIntoBackground>(this.OnOtherIntoBackground);

            CyvoRio.LocalNetFactory.Instance.LocalNet.StopClient();
            AvailableServers.Clear();

            this.ConnectionType = 0;
            this.ServerPeerId = string.Empty;
            this.ServerPeerName = string.Empty;
            this.ClientPeerId = string.Empty;
            this.ClientPeerName = string.Empty;
            this.RecvNowTime = string.Empty;
        }

        public void ClientJoinServer(string peerId)
        {
            // No role check is made here; the peer id is passed straight to the local net.
            CyvoRio.LocalNetFactory.Instance.LocalNet.JoinServer(peerId);
        }

        /// <summary>
        /// client or server broadcast a message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="reliable">是否可靠消息，一定消息为true,相当与tcp,不可靠消息为false，在于udp,视频，音频等，对延迟有要求的传输</param>
        /// <returns></returns>
        public bool BroadCastMessage(IMessageLite message, bool reliable)
        {
            return CyvoRio.LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(message, reliable);
        }

		public bool BroadCastMessageExcept(IMessageLite message, string excludedPeerId, bool reliable)
		{
			return CyvoRio.LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacketExcept(message, excludedPeerId, reliable);
		}

        /// <summary>
        /// send a message from client/server to peer
        /// </summary>
        /// <param name="peerId"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SendMessageToPeer(string peerId, IMessageLite message)
        {
            // Returns false when no session exists for peerId. Otherwise the message is sent with
            // true as the reliable flag that BroadCastMessage takes from its caller.
            CyvoRio.ISession session = CyvoRio.LocalNetFactory.Instance.LocalNet.SessionManager.FindSessionByPeerId(peerId);
            if (session == null) 
			{
				return false;
			}

            return session.Send(message, true);
        }

        #region Private error handling delegates
        private void OnPeerBecameAvailable(string peerId, MsgPeerBecameAvailable message)
        {
            // Keeps the first display name reported for a peer; later availability messages with
            // the same id do not overwrite it.
            if (!AvailableServers.ContainsKey(peerId))
            {
                AvailableServers.Add(peerId, message.PeerDisplayName);
            }
        }

        private void OnPeerBecameUnavailable(string peerId, MsgPeerBecameUnavailable message)
        {
            // Dictionary.Remove on a missing key just returns false, so unknown peers are ignored.
            AvailableServers.Remove(peerId);
        }

        /// <summary>
        /// Registered only in server mode. It overwrites any earlier client, so only the most
        /// recent connection is held.
        /// </summary>
        public void OnPeerConnected(string peerId, MsgOnPeerConnected message)
        {
            this.ClientPeerId = peerId;
            this.ClientPeerName = message.PeerDisplayName;
        }

        private void OnPeerDisconnected(string peerId, MsgOnPeerDisconnect message)
        {
            // Consumes the flag so that exactly one disconnect is skipped.
            if(this.notDealPeerDisconnected)
            {
                this.notDealPeerDisconnected = false;
                return;
            }
            // While the current scene id is 1006 or 1007, disconnects are ignored and the client
            // fields are left as they are.
            if (SceneManager.Instance.CurGameSceneId == 1006 || SceneManager.Instance.CurGameSceneId == 1007) 
			{
				return;
			}

            // A peer for which GetPlayerId returns uint.MaxValue is ignored, and the client fields
            // are kept.
            if (GameDataManager.Instance.GetPlayerId(peerId) == uint.MaxValue) 
			{
				return;
			}

            // While this app is itself in the background, the game is not quit here, but the
            // client fields below are still cleared.
            if (!AppMain.Instance.isIntoBackground)
            {
                AppMain.Instance.QuitOnlineGame(AppMain.Instance.ShowOtherDisconnectedAlert);
            }
            this.ClientPeerId = string.Empty;
            this.ClientPeerName = string.Empty;
        }
        #endregion

        #region 心跳机制
        public void SetSendHeartbeat(bool isSend)
        {
            CyvoRio.LocalNetFactory.Instance.SetSendHeartbeat(isSend);
        }

        private void OnRecvTime(string peerId, MsgNowTime message)
        {
            // Only the latest time string is kept; both stop methods reset it to empty.
            this.RecvNowTime = message.NowTime;
        }
        #endregion

        // 进入后台通知其他玩家
        private void OnOtherIntoBackground(string peerId, MsgIntoBackground message)
        {
            // A background notice from any peer ends the online game, without the scene and player
            // checks that OnPeerDisconnected makes.
            AppMain.Instance.QuitOnlineGame(AppMain.Instance.ShowOtherDisconnectedAlert);
        }

        public bool IsNetworkAvaliable
        {
            get { return isNetworkAvaliable; }
            set { isNetworkAvaliable = value; }
        }
    }
}
