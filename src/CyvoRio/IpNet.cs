/*
 * Runs LAN play over raw sockets from one persistent MonoBehaviour whose per-frame Update does all
 * socket I/O without blocking. As a server it listens on TCP 25000 and broadcasts a
 * UdpBroadCastServer announcement to UDP 6768 every 45 frames. Accepted connections stay pending
 * until a MsgOnPeerConnected handshake arrives; after that, length-prefixed frames are read from
 * each client. As a client it listens on UDP 6768, collects announced servers, expires silent
 * ones, and reads frames from the one server joined through ConnectToServer. Complete frames go to
 * the SessionManager of LocalNetFactory's current network, and bytes that cannot be sent at once
 * wait in a per-connection buffer that the next Update flushes first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;

namespace CyvoRio
{
	class IpNet : MonoBehaviour
	{
		#region tcp private filed
		public string _servername;
		/// <summary>
		/// True between StartServer and StopServer; it picks the server branch in Update, Send,
		/// SendRawBytesToPeers, SendAllInBuff and GetDisplayName.
		/// </summary>
		bool youServer;
		
		/// <summary>
		/// Frame counter advanced once per Update; broadcast pacing and server expiry are both
		/// measured in these frames.
		/// </summary>
		uint circleCount;
		
		/// <summary>
		/// Frames between server broadcasts, and also the unit of the client's expiry timeout.
		/// </summary>
		private const uint udpSendInterv = 45;
		
		/// <summary>
		/// Own peer id: "serverName:25000" while hosting, the local TCP endpoint once connected as
		/// a client, null after a stop.
		/// </summary>
		private string _peerId;
		private string selfIp = string.Empty;
		
		private static IpNet instance;
		
		static public IpNet Instance {
			get { 
				if (instance == null) {
					// Created on first access as a GameObject that survives scene loads, so the
					// sockets and the Update loop outlive scene changes.
					instance = new GameObject("IpNet").AddComponent<IpNet>();
					DontDestroyOnLoad(instance);
				}
				return instance;
			}
		}
		
		/// <summary>
		/// UDP port that clients bind and servers broadcast to.
		/// </summary>
		private int udpRecvPort = 6768;
		private UdpClient udpClient;
		private IPEndPoint udpReceivePoint;
		
		private UdpClient udpServer;
		private string udpBroadcastIp = "255.255.255.255";
		/// <summary>
		/// Second broadcast target, set only when StartServer finds a second IPv4 interface
		/// address.
		/// </summary>
		private string udpBroadcastIp2 = null;
		
		private string AnyIp = "0.0.0.0";
		
		/// <summary>
		/// The server this client joined; it is the same PeerInfo object stored in
		/// serversPeersIdToInfo.
		/// </summary>
		private PeerInfo selfClient; //client time
		private string clientPeerName;

		private TcpListener tcplistener;
		private int tcpListenPort = 25000;
		
		/// <summary>
		/// Per-connection stream state. recvBuff holds up to one maximum frame (6144 bytes) of
		/// unparsed input, with recvPos valid bytes. writeBuff holds up to 60 KB still waiting to
		/// be sent, with writePos queued bytes.
		/// </summary>
		class Client{
			public TcpClient tcpClient;
			public byte[] recvBuff = new byte[1024 * 6];
			public int recvPos = 0;
			public byte[] writeBuff = new byte[1024 * 60];
			public int writePos = 0;
		}
		
		/// <summary>
		/// One remote peer. On a server it is a connected client keyed by its remote endpoint; on a
		/// client it is an announced server, and udpRecvTimes is the frame of its last
		/// announcement.
		/// </summary>
		class PeerInfo
		{
			public string peerId;
			public string peerName;
			public string ip;
			public int port;
			//server
			public uint udpRecvTimes;
			
			public Client client;
		}
		/// <summary>
		/// Gates only the periodic broadcast; accepting and reading go on while it is false.
		/// </summary>
		private bool _available;
		
		/// <summary>
		/// Client-side table of announced servers keyed "ip:tcpPort"; it exists only between
		/// StartClient and StopClient.
		/// </summary>
		private Dictionary<string, PeerInfo> serversPeersIdToInfo;
		/// <summary>
		/// Server-side table of handshaken clients keyed by remote endpoint text; it exists only
		/// between StartServer and StopServer.
		/// </summary>
		private Dictionary<string, PeerInfo> clientsPeersIdToInfo;
		
		/// <summary>
		/// Accepted connections whose handshake has not arrived yet.
		/// </summary>
		private HashSet< Client> _tempTcpClients = new HashSet<Client> ();
		#endregion

		#region private func
		public void OnUdpRecv(string peerId, RaceProtocol.UdpBroadCastServer message)
		{
		}

		#region public interface
		// sendMsg
		void Update()
		{
			// Queued output is flushed before any new input is read.
			SendAllInBuff ();
			++circleCount;
			if (youServer && _peerId != null && tcplistener != null) {
				// True on frames 45, 90, 135 and so on, while the server is available.
				if(_available && (circleCount % udpSendInterv == 0)){
					RaceProtocol.UdpBroadCastServer.Builder build = RaceProtocol.UdpBroadCastServer.CreateBuilder()
						.SetPeerDisplayName(_servername)
							.SetServerIp(selfIp)
							.SetServerport(tcpListenPort);

					RaceProtocol.UdpBroadCastServer message = build.Build();
					byte[] sendBytes = new byte[message.SerializedSize + 70];
					int len = ProtoCodec.Encode(message, sendBytes, 0);
					udpServer.Send (sendBytes, len, udpBroadcastIp, udpRecvPort);
					if(udpBroadcastIp2 != null){
						udpServer.Send (sendBytes, len, udpBroadcastIp2, udpRecvPort);
					}
				}

				try {
					// The listener is non-blocking, so with no pending connection AcceptTcpClient
					// throws and the empty catch moves on; at most one connection is accepted per
					// frame.
					TcpClient newClient = tcplistener.AcceptTcpClient ();
					if (null != newClient) {
						Client newClientNew = new Client ();
						// Non-blocking, so the Receive below throws WouldBlock instead of stalling
						// the frame.
						newClient.Client.Blocking = false;
						newClientNew.tcpClient = newClient;
						_tempTcpClients.Add (newClientNew);
					}
				} catch (Exception) {
				}
				
				List<Client> removeTempClients = new List<Client> ();
				foreach(Client client in _tempTcpClients)
				{
					// Reads until the socket has nothing more; a WouldBlock SocketException is the
					// normal way out.
					while (true) {
						try {
							// Appends after any bytes kept from an earlier partial frame.
							int recvLen = client.tcpClient.Client.Receive (client.recvBuff, client.recvPos, client.recvBuff.Length - client.recvPos, SocketFlags.None); 
							if(recvLen <= 0){
								break;
							}
							
							client.recvPos += recvLen;
							while(client.recvPos >= 2){
								// Each frame starts with a 16-bit big-endian total length that
								// counts the prefix itself; bytes 0x00 0x20 mean a 32-byte frame.
								Int16 totallength = BitConverter.ToInt16(client.recvBuff, 0);
								totallength = IPAddress.NetworkToHostOrder(totallength);
								// A length outside 6..6144 closes the socket; the next Receive on
								// it throws ObjectDisposedException, which removes the client.
								if(totallength < 6 /*min head*/ || totallength > 1024 * 6 /*max head*/){
									// error
									client.tcpClient.Close();
									break;
								}
								
								if(client.recvPos >= totallength){ //What's left is >= 1 Msg,deal with First msg
									RaceProtocol.MsgHead msgHead = null;
									Google.ProtocolBuffers.IMessageLite outMsgContent = null;
									if(removeTempClients.Contains(client)){
										// Frames after the handshake in the same read belong to the new session.
										LocalNetFactory.Instance.LocalNet.SessionManager.OnReceiveBytes(client.tcpClient.Client.RemoteEndPoint.ToString(), client.recvBuff, 0, totallength);
									}
									else if(0 < ProtoCodec.Decode(client.recvBuff, 0, totallength, ref msgHead, ref outMsgContent)){
										if(outMsgContent.GetType ().Name == "MsgOnPeerConnected"){
											RaceProtocol.MsgOnPeerConnected mpc = outMsgContent as RaceProtocol.MsgOnPeerConnected;
											
											PeerInfo info = new PeerInfo ();
											info.client = client;
											IPEndPoint ipe = client.tcpClient.Client.RemoteEndPoint as IPEndPoint;
											// The peer id is the remote "ip:port" text, the same
											// key the session manager receives for this client.
											info.peerId = client.tcpClient.Client.RemoteEndPoint.ToString ();
											info.peerName = mpc.PeerDisplayName;
											info.ip = ipe.Address.ToString ();
											info.port = ipe.Port;
											
											// Indexer assignment replaces an entry with the same
											// endpoint instead of throwing.
											clientsPeersIdToInfo [info.peerId] = info;
											// Marking it for removal also sends the rest of this
											// read's frames to the session manager, through the
											// branch above.
											removeTempClients.Add (client);
											OnPeerConnected(info.peerId);
										}
									}
									// Shifts the unread remainder to the front; recvPos 50 with a
									// 32-byte frame leaves 18 bytes at offset 0.
									client.recvPos -= totallength;
									Array.Copy(client.recvBuff, totallength, client.recvBuff, 0, client.recvPos);
								}
								else{//What's left is 1 MSG not completed,keep it
									break;
								}
							}
						} 
						catch (SocketException e) {
							if(e.SocketErrorCode != SocketError.WouldBlock)
							{
								client.tcpClient.Close ();
								removeTempClients.Add (client);
							}
							break;
						}
						catch (System.IO.IOException) {
							client.tcpClient.Close ();
							removeTempClients.Add(client);
							break;
						}
						catch (ObjectDisposedException) {
							client.tcpClient.Close ();
							removeTempClients.Add(client);
							break;
						}
						catch (Exception) {
							break;
						}
					}
				}
				// Removal waits until the loop ends because the set cannot change during foreach.
				foreach(Client client in removeTempClients)
				{
					_tempTcpClients.Remove(client);
				}
				removeTempClients = null;
				
				List<string> removeSocketPlayerIds = new List<string> ();
				foreach(KeyValuePair<string, PeerInfo> kvp in clientsPeersIdToInfo)
				{
					PeerInfo info = kvp.Value;
					// SendAllInBuff nulls the client after a failed send; that is reported here as
					// a disconnect.
					if(info.client == null)
					{
						OnPeerDisconnect(kvp.Key);
						removeSocketPlayerIds.Add(kvp.Key);
						continue;
					}
					Client conenctTcpClient = info.client;

					try {
						while (true) {
							int recvLen = conenctTcpClient.tcpClient.Client.Receive (conenctTcpClient.recvBuff, conenctTcpClient.recvPos, conenctTcpClient.recvBuff.Length - conenctTcpClient.recvPos, SocketFlags.None); 
							if(recvLen <= 0){
								// Zero means the peer closed the connection; any other
								// non-positive count only ends this read.
								if(recvLen == 0){
									OnPeerDisconnect(kvp.Key);
									conenctTcpClient.tcpClient.Close ();
									removeSocketPlayerIds.Add(kvp.Key);
								}
								break;
							}
							
							conenctTcpClient.recvPos += recvLen;
							while(conenctTcpClient.recvPos >= 2){
								Int16 totallength = BitConverter.ToInt16(conenctTcpClient.recvBuff, 0);
								totallength = IPAddress.NetworkToHostOrder(totallength);
								if(totallength < 6 /*min head*/ || totallength > 1024 * 6 /*max head*/){
									// error
									conenctTcpClient.tcpClient.Close ();
									break;
								}
								
								if(conenctTcpClient.recvPos >= totallength){//What's left is >= 1 Msg,deal with First msg
									// Frames are delivered under the client's endpoint id.
									LocalNetFactory.Instance.LocalNet.SessionManager.OnReceiveBytes(info.peerId, conenctTcpClient.recvBuff, 0, totallength);
									conenctTcpClient.recvPos -= totallength;
									Array.Copy(conenctTcpClient.recvBuff, totallength, conenctTcpClient.recvBuff, 0, conenctTcpClient.recvPos);
								}
								else{//What's left is 1 MSG not completed,keep it
									break;
								}
							}
						}
					}
					catch (SocketException e) {
						// WouldBlock only means no more data this frame; any other socket error
						// drops the client.
						if(e.SocketErrorCode != SocketError.WouldBlock)
						{
							OnPeerDisconnect(kvp.Key);
							conenctTcpClient.tcpClient.Close ();
							removeSocketPlayerIds.Add(kvp.Key);
						}
					}
					catch (System.IO.IOException) {
						OnPeerDisconnect(kvp.Key);
						conenctTcpClient.tcpClient.Close ();
						removeSocketPlayerIds.Add(kvp.Key);
					}
					catch (ObjectDisposedException) {
						OnPeerDisconnect(kvp.Key);
						conenctTcpClient.tcpClient.Close ();
						removeSocketPlayerIds.Add(kvp.Key);
					}
					catch (Exception) {
					}
				}

				// Entries are removed after the loop because the dictionary cannot change while
				// enumerated.
				foreach(string id in removeSocketPlayerIds)
				{
					clientsPeersIdToInfo.Remove(id);
				}
				
				removeSocketPlayerIds = null;
				
			} else if(udpClient != null) {
				// Drains every queued announcement this frame; the exception from the empty
				// non-blocking socket ends the loop.
				while (true) {
					try {
						// Receive overwrites udpReceivePoint with the sender, so it is reset
						// before each call.
						udpReceivePoint.Address = System.Net.IPAddress.Any;
						udpReceivePoint.Port = 0;

						byte[] msgBytes = udpClient.Receive(ref udpReceivePoint);
						if (msgBytes != null && msgBytes.Length > 0) {
							
							RaceProtocol.MsgHead retHead = null;
							Google.ProtocolBuffers.IMessageLite outMsgContent = null;
							// Datagrams that fail to decode or are not UdpBroadCastServer are
							// skipped.
							if (0 >= ProtoCodec.Decode(msgBytes, 0, msgBytes.Length, ref retHead, ref outMsgContent)) {
								continue;
							}
							RaceProtocol.UdpBroadCastServer broadcastMsg = outMsgContent as RaceProtocol.UdpBroadCastServer;
							if (broadcastMsg == null) {
								continue;
							}
							string peerId = udpReceivePoint.Address.ToString() + ":" + broadcastMsg.Serverport;
							
							if(serversPeersIdToInfo.ContainsKey(peerId))
							{
								serversPeersIdToInfo[peerId].peerName = broadcastMsg.PeerDisplayName;
								// Refreshing udpRecvTimes keeps the server from expiring.
								serversPeersIdToInfo[peerId].udpRecvTimes = circleCount;
							}
							else
							{
								PeerInfo info = new PeerInfo ();
								info.peerId = peerId;
								info.peerName = broadcastMsg.PeerDisplayName;
								info.ip = udpReceivePoint.Address.ToString();
								info.port = broadcastMsg.Serverport;
								info.udpRecvTimes = circleCount;
								serversPeersIdToInfo.Add(peerId, info);
							}
							// Reported on every announcement, not only the first.
							PeerBecameAvailable(peerId);
						}
						else {
							break;
						}
					}
					catch (SocketException) {
						break;
					}
					catch (System.IO.IOException) {
						break;
					}
					catch (ObjectDisposedException) {
						break;
					}
					catch (Exception e1) {
						throw e1;
					}
				}
				List<string> socketPlayerIds = new List<string> ();
				
				foreach(KeyValuePair<string, PeerInfo> kvp in serversPeersIdToInfo)
				{
					PeerInfo info = kvp.Value;
					uint difftimes = 0;
					// Absolute distance in frames between now and the last announcement.
					if(circleCount > info.udpRecvTimes){
						difftimes = circleCount - info.udpRecvTimes;
					}
					else{
						difftimes = info.udpRecvTimes - circleCount;
					}
					uint judgeTimes = 3;
					if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
					{
						judgeTimes = 80;
					}
					// A server expires after 45*3 = 135 silent frames, or 45*80 = 3600 frames in
					// the Unity editor.
					if(difftimes > udpSendInterv*judgeTimes)
					{
						// The timestamp is reset even for the joined server, so it is checked
						// again only after another full timeout.
						info.udpRecvTimes = circleCount;
						// The joined server is never reported unavailable or removed here.
						if(selfClient == null || kvp.Key != selfClient.peerId)
						{
							PeerBecameUnavailable(info.peerId);
							socketPlayerIds.Add(kvp.Key);
						}
						// The loop stops at the first expired entry, so at most one entry expires
						// per frame.
						break;
					}
				}
				
				foreach(string socketPlayerId in socketPlayerIds)
				{
					serversPeersIdToInfo.Remove(socketPlayerId);
				}
				socketPlayerIds = null;
				
				try{
					// Reads the joined server's stream with the same framing as the server side;
					// the loop ends by break or by the WouldBlock exception.
					while(selfClient != null)
					{
						Client client = selfClient.client;
						if(null == client.tcpClient.Client)
						{
							OnPeerDisconnect(selfClient.peerId);
							selfClient.client.tcpClient.Close();
							serversPeersIdToInfo.Remove(selfClient.peerId);
							break;
						}
						int recvLen = client.tcpClient.Client.Receive(client.recvBuff, client.recvPos, client.recvBuff.Length - client.recvPos, SocketFlags.None);
						if(recvLen <= 0){
							// A zero-byte read is an orderly close by the server.
							if(recvLen == 0){
								OnPeerDisconnect(selfClient.peerId);
								selfClient.client.tcpClient.Close();
								serversPeersIdToInfo.Remove(selfClient.peerId);
							}
							break;
						}
						
						client.recvPos += recvLen;
						while(client.recvPos >= 2){
							Int16 totallength = BitConverter.ToInt16(client.recvBuff, 0);
							totallength = IPAddress.NetworkToHostOrder(totallength);
							if(totallength < 6 /*min head*/ || totallength > 1024 * 6 /*max head*/){
								// error
								selfClient.client.tcpClient.Close();
								break;
							}
							
							if(client.recvPos >= totallength){//What's left is >= 1 Msg,deal with First msg
								// Frames are delivered under the server's "ip:port" id.
								LocalNetFactory.Instance.LocalNet.SessionManager.OnReceiveBytes(selfClient.peerId, client.recvBuff, 0, totallength);
								client.recvPos -= totallength;
								Array.Copy(client.recvBuff, totallength, client.recvBuff, 0, client.recvPos);
							}
							else{//What's left is 1 MSG not completed,keep it
								break;
							}
						}
					}
				} 
				catch (SocketException e) {
					// WouldBlock ends the read quietly; any other socket error disconnects from
					// the server.
					if(e.SocketErrorCode != SocketError.WouldBlock)
					{
						OnPeerDisconnect(selfClient.peerId);
						selfClient.client.tcpClient.Close();
						serversPeersIdToInfo.Remove(selfClient.peerId);
					}
				}
				catch (System.IO.IOException) {
					OnPeerDisconnect(selfClient.peerId);
					selfClient.client.tcpClient.Close();
					serversPeersIdToInfo.Remove(selfClient.peerId);
				}
				catch (ObjectDisposedException) {
					OnPeerDisconnect(selfClient.peerId);
					selfClient.client.tcpClient.Close();
					serversPeersIdToInfo.Remove(selfClient.peerId);
				}
				catch (Exception e) {
					UnityEngine.Debug.Log(e);
					throw e;
				}
			}
		}
		
		public void StartServer(string serverName)
		{
			// Both modes are torn down first so a host never keeps a discovery socket or a
			// connection to another server.
			StopServer();
			StopClient();

			clientsPeersIdToInfo = new Dictionary<string, PeerInfo>();

			// Server name "Room1" gives peer id "Room1:25000".
			this._peerId = serverName + ":" + tcpListenPort;
			// Listens on every IPv4 address at the fixed port 25000.
			this.tcplistener = new TcpListener (IPAddress.Parse (AnyIp), tcpListenPort);//Ask listen Port from sys
			// Non-blocking so Update can poll AcceptTcpClient each frame.
			tcplistener.Server.Blocking = false;
			tcplistener.Start ();
			
			this._servername = serverName;
			
			udpServer = new UdpClient ();
			udpServer.Client.Blocking = false;
			udpServer.EnableBroadcast = true;

			int finedIP = 0;
			
			// KART_LAN_BROADCAST, when set, is the only discovery target.
			string lanBroadcast = Environment.GetEnvironmentVariable("KART_LAN_BROADCAST");
			udpBroadcastIp = lanBroadcast ?? "255.255.255.255";
			NetworkInterface[] cards = lanBroadcast == null ? NetworkInterface.GetAllNetworkInterfaces () : new NetworkInterface[0];
			
			foreach (NetworkInterface card in cards) {
				// Loopback interfaces give no LAN broadcast target.
				if (card.NetworkInterfaceType != NetworkInterfaceType.Loopback) {
					IPInterfaceProperties ip = card.GetIPProperties ();
					foreach (UnicastIPAddressInformation uip in ip.UnicastAddresses) {
						if (uip.Address.AddressFamily == AddressFamily.InterNetwork) {
							IPAddress subnetMask = IPAddress.Parse ("255.255.255.0");
							long broadcastAddress = (subnetMask.Address & uip.Address.Address | ~subnetMask.Address) & 0xFFFFFFFFL;
							IPAddress broadcast = new IPAddress (broadcastAddress);

							// The first address found sets udpBroadcastIp and the second sets
							// udpBroadcastIp2; later addresses are counted but ignored.
							if (finedIP == 0) {
								udpBroadcastIp = broadcast.ToString ();
							} else if (finedIP == 1) {
								udpBroadcastIp2 = broadcast.ToString ();
							}
							finedIP++;
						}
					}
				}
			}

			RaceProtocol.UdpBroadCastServer.Builder build = RaceProtocol.UdpBroadCastServer.CreateBuilder()
				.SetPeerDisplayName(_servername)
					.SetServerIp(selfIp)
					.SetServerport(tcpListenPort);
			
			RaceProtocol.UdpBroadCastServer message = build.Build ();
			byte[] sendBytes = new byte[message.SerializedSize + 70];
			int len = ProtoCodec.Encode (message, sendBytes, 0);
			// One announcement goes out at once, so clients see the server before the first
			// 45-frame tick.
			if (len > 0) {
				udpServer.Send (sendBytes, len, udpBroadcastIp, udpRecvPort);
				if (udpBroadcastIp2 != null) {
					udpServer.Send (sendBytes, len, udpBroadcastIp2, udpRecvPort);
				}
			}
			this._available = true;
			youServer = true;
		}
		
		public void StopServer()
		{
			// Every resource is checked for null, so this also runs when no server was started, as
			// StartServer and StartClient require.
			_available = false;
			udpBroadcastIp2 = null;
			if (null != udpServer) {
				udpServer.Close ();
				udpServer = null;
			}
			this._peerId = null;
			this._servername = null;
			youServer = false;
			
			if (tcplistener != null) {
				tcplistener.Stop ();
				tcplistener = null;
			}
			// Connected and pending client sockets are all closed before the tables are dropped.
			if (clientsPeersIdToInfo != null) {
				foreach (PeerInfo info in clientsPeersIdToInfo.Values) {
					if (info.client != null) {
						info.client.tcpClient.Close ();
					}
				}
				clientsPeersIdToInfo.Clear ();
				clientsPeersIdToInfo = null;
			}
			foreach (Client client in _tempTcpClients) {
				client.tcpClient.Close ();
			}
			_tempTcpClients.Clear ();
			
			// StartClient sets clientPeerName only after calling StopServer, because this line
			// clears it.
			clientPeerName = null;
		}
		
		public void StartClient(string displayName)
		{
			StopServer();
			StopClient();

			this.serversPeersIdToInfo = new Dictionary<string, PeerInfo>();

			clientPeerName = displayName;

			// Binds the announcement port so this client receives server broadcasts.
			this.udpClient = new UdpClient(this.udpRecvPort);
			udpClient.EnableBroadcast = true;
			udpClient.Client.Blocking = false;
			// Reused by Update as the ref argument of Receive.
			this.udpReceivePoint = new System.Net.IPEndPoint(IPAddress.Parse(AnyIp), 0);

			// Paired with the unregistration at the start of StopClient.
			NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.UdpBroadCastServer>(OnUdpRecv);
		}
		
		public void StopClient()
		{
			NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.UdpBroadCastServer>(OnUdpRecv);
			
			if(this.serversPeersIdToInfo != null)
			{
				this.serversPeersIdToInfo.Clear();
				this.serversPeersIdToInfo = null;
			}
			_peerId = null;
			if (null != this.udpClient) {
				this.udpClient.Close ();
				this.udpClient = null;
			}
			
			// Closes the connection to the joined server; its PeerInfo leaves with the cleared
			// table.
			if(selfClient != null)
			{
				selfClient.client.tcpClient.Close();
				selfClient = null;
			}
			this.udpReceivePoint = null;
		}
		
		public void SetServerAvailable(bool available)
		{
			// Affects only the periodic broadcast in Update.
			_available = available;
		}

		#endregion public interface
		private void PeerBecameAvailable(string peerId){
			LocalNetFactory.Instance.LocalNet.SessionManager.PeerBecameAvailable (peerId);
		}

		private void  PeerBecameUnavailable(string peerId){
			LocalNetFactory.Instance.LocalNet.SessionManager.PeerBecameUnavailable (peerId);
		}
		
		public void OnPeerConnected(string peerId){
			LocalNetFactory.Instance.LocalNet.SessionManager.OnCreateSession (peerId);
		}
		public void OnPeerDisconnect(string peerId){
			LocalNetFactory.Instance.LocalNet.SessionManager.OnDisconnectSession (peerId);
		}

		/// <summary>
		/// Flushes each connection's writeBuff with non-blocking Send until it is empty or the
		/// socket would block. A partial send shifts the rest to the front: 1000 queued and 600
		/// sent leaves 400 at offset 0.
		/// </summary>
		private void SendAllInBuff() {
			if(youServer) {
				foreach(KeyValuePair<string, PeerInfo> kvp in clientsPeersIdToInfo)
				{
					PeerInfo info = kvp.Value;
					if(info.client != null){
						while (info.client.writePos > 0) {
							try {
								int sendLen = 0;
								sendLen = info.client.tcpClient.Client.Send (info.client.writeBuff, 0, info.client.writePos, SocketFlags.None);
								if(sendLen > 0)
								{
									info.client.writePos -= sendLen;
									Array.Copy(info.client.writeBuff, sendLen, info.client.writeBuff, 0, info.client.writePos);
								}
							}
							catch (SocketException e) {
								// Any failure other than WouldBlock closes the socket and nulls
								// the client, which the next Update reports as a disconnect.
								if(e.SocketErrorCode != SocketError.WouldBlock)
								{
									info.client.tcpClient.Close();
									info.client = null;
									UnityEngine.Debug.Log(e);
								}
								break;
							}
							catch (System.IO.IOException e) {
								info.client.tcpClient.Close();
								info.client = null;
								UnityEngine.Debug.Log(e);
								break;
							}
							catch (System.ObjectDisposedException e) {
								info.client.tcpClient.Close();
								info.client = null;
								UnityEngine.Debug.Log(e);
								break;
							}
						}
					}
				}
			} else if(selfClient != null){
				PeerInfo info = selfClient;
				if(info.client != null){
					while (info.client.writePos > 0) {
						try {
							int sendLen = 0;
							sendLen = info.client.tcpClient.Client.Send (info.client.writeBuff, 0, info.client.writePos, SocketFlags.None);
							if(sendLen > 0)
							{
								info.client.writePos -= sendLen;
								Array.Copy(info.client.writeBuff, sendLen, info.client.writeBuff, 0, info.client.writePos);
							}
						}
						catch (SocketException e) {
							if(e.SocketErrorCode != SocketError.WouldBlock)
							{
								// On the client side the connection is only closed here; the next
								// Update's read of it then reports the disconnect.
								info.client.tcpClient.Close();
								UnityEngine.Debug.Log(e);
							}
							break;
						}
						catch (System.IO.IOException e) {
							info.client.tcpClient.Close();
							UnityEngine.Debug.Log(e);
							break;
						}
						catch (System.ObjectDisposedException e) {
							info.client.tcpClient.Close();
							UnityEngine.Debug.Log(e);
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sends directly while nothing is queued. On WouldBlock the unsent tail is appended to
		/// writeBuff for SendAllInBuff; for example, 500 bytes with 200 accepted queue 300. If the
		/// tail does not fit in the free space, the whole queue is cleared and the tail is dropped.
		/// Other errors are only logged.
		/// </summary>
		public void Send(string peerId, byte[] buff, int lenth)
		{
			if (youServer) {
				PeerInfo serverClient = clientsPeersIdToInfo [peerId];
				if(serverClient != null)
				{
					if(serverClient.client != null){
						int sendLen = 0;
						int totalLength = 0;
						while(totalLength < lenth)
						{
							try {
								sendLen = 0;
								// Bytes still queued from an earlier would-block go out first, so new bytes queue behind them.
								if(serverClient.client.writePos > 0) throw new SocketException((int)SocketError.WouldBlock);
								sendLen = serverClient.client.tcpClient.Client.Send (buff, totalLength, lenth - totalLength, SocketFlags.None);
								if(sendLen > 0){
									totalLength += sendLen;
								}
							}
							catch (SocketException e) {
								if(e.SocketErrorCode != SocketError.WouldBlock)
								{
									UnityEngine.Debug.Log(e);
								}
								else{
									if(serverClient.client.writeBuff.Length - serverClient.client.writePos >= lenth - totalLength){
										Array.Copy(buff , totalLength, serverClient.client.writeBuff, serverClient.client.writePos, lenth - totalLength);
										serverClient.client.writePos += lenth - totalLength;
									}
									else
									{
										UnityEngine.Debug.LogError("!!! wouldBlock writenLen =" + totalLength);
										serverClient.client.writePos = 0;
									}
								}
								break;
							}
							catch (System.IO.IOException e) {
								UnityEngine.Debug.Log(e);
								break;
							}
							catch (System.ObjectDisposedException e) {
								UnityEngine.Debug.Log(e);
								break;
							}
						}
					}
				}
			} else {
				// A client always sends to its one joined server, whatever peerId says.
				PeerInfo clientServerPeerInfo = selfClient;
				if(clientServerPeerInfo != null && clientServerPeerInfo.client != null && clientServerPeerInfo.client.tcpClient != null)
				{
					int sendLen = 0;
					int totalLength = 0;
					while(totalLength < lenth)
					{
						try {
							sendLen = 0;
							// Bytes still queued from an earlier would-block go out first, so new bytes queue behind them.
							if(clientServerPeerInfo.client.writePos > 0) throw new SocketException((int)SocketError.WouldBlock);
							sendLen = clientServerPeerInfo.client.tcpClient.Client.Send (buff, totalLength, lenth - totalLength, SocketFlags.None);
							if(sendLen > 0){
								totalLength += sendLen;
							}
						}
						catch (SocketException e) {
							if(e.SocketErrorCode != SocketError.WouldBlock)
							{
								UnityEngine.Debug.Log(e);
							}
							else{
								if(clientServerPeerInfo.client.writeBuff.Length - clientServerPeerInfo.client.writePos >= lenth - totalLength){
									Array.Copy(buff , totalLength, clientServerPeerInfo.client.writeBuff, clientServerPeerInfo.client.writePos, lenth - totalLength);
									clientServerPeerInfo.client.writePos += lenth - totalLength;
								}
								else
								{
									UnityEngine.Debug.LogError("!!! wouldBlock writenLen =" + totalLength);
									clientServerPeerInfo.client.writePos = 0;
								}
							}
							break;
						}
						catch (System.IO.IOException e) {
							UnityEngine.Debug.Log(e);
							break;
						}
						catch (System.ObjectDisposedException e) {
							UnityEngine.Debug.Log(e);
							break;
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Same queuing rules as Send, applied to each listed peer in turn; a client ignores
		/// peerIds and sends once to its server.
		/// </summary>
		public void SendRawBytesToPeers(string[] peerIds, byte[] bytes, int lenth)
		{
			if (youServer) {
				for(int i = 0; i < peerIds.Length; i++)
				{
					string peerId = peerIds[i];
					PeerInfo serverClient = clientsPeersIdToInfo [peerId];
					if(serverClient != null)
					{
						if(serverClient.client != null){
							int sendLen = 0;
							int totalLength = 0;
							while(totalLength < lenth)
							{
								try {
									sendLen = 0;
									// Bytes still queued from an earlier would-block go out first, so new bytes queue behind them.
									if(serverClient.client.writePos > 0) throw new SocketException((int)SocketError.WouldBlock);
									sendLen = serverClient.client.tcpClient.Client.Send (bytes, totalLength, lenth - totalLength, SocketFlags.None);
									if(sendLen > 0){
										totalLength += sendLen;
									}
								}
								catch (SocketException e) {
									if(e.SocketErrorCode != SocketError.WouldBlock)
									{
										UnityEngine.Debug.Log(e);
									}
									else{
										if(serverClient.client.writeBuff.Length - serverClient.client.writePos >= lenth - totalLength){
											Array.Copy(bytes , totalLength, serverClient.client.writeBuff, serverClient.client.writePos, lenth - totalLength);
											serverClient.client.writePos += lenth - totalLength;
										}
										else
										{
											UnityEngine.Debug.LogError("!!! wouldBlock writenLen =" + totalLength);
											serverClient.client.writePos = 0;
										}
									}
									break;
								}
								catch (System.IO.IOException e) {
									UnityEngine.Debug.Log(e);
									break;
								}
								catch (System.ObjectDisposedException e) {
									UnityEngine.Debug.Log(e);
									break;
								}
							}
						}
					}
				}
			} else {
				PeerInfo clientServerPeerInfo = selfClient;
				if(clientServerPeerInfo != null && clientServerPeerInfo.client != null && clientServerPeerInfo.client.tcpClient != null)
				{
					int sendLen = 0;
					int totalLength = 0;
					while(totalLength < lenth)
					{
						try {
							sendLen = 0;
							// Bytes still queued from an earlier would-block go out first, so new bytes queue behind them.
							if(clientServerPeerInfo.client.writePos > 0) throw new SocketException((int)SocketError.WouldBlock);
							sendLen = clientServerPeerInfo.client.tcpClient.Client.Send (bytes, totalLength, lenth - totalLength, SocketFlags.None);
							if(sendLen > 0){
								totalLength += sendLen;
							}
						}
						catch (SocketException e) {
							if(e.SocketErrorCode != SocketError.WouldBlock)
							{
								UnityEngine.Debug.Log(e);
							}
							else{
								if(clientServerPeerInfo.client.writeBuff.Length - clientServerPeerInfo.client.writePos >= lenth - totalLength){
									Array.Copy(bytes , totalLength, clientServerPeerInfo.client.writeBuff, clientServerPeerInfo.client.writePos, lenth - totalLength);
									clientServerPeerInfo.client.writePos += lenth - totalLength;
								}
								else
								{
									UnityEngine.Debug.LogError("!!! wouldBlock writenLen =" + totalLength);
									clientServerPeerInfo.client.writePos = 0;
								}
							}
							break;
						}
						catch (System.IO.IOException e) {
							UnityEngine.Debug.Log(e);
							break;
						}
						catch (System.ObjectDisposedException e) {
							UnityEngine.Debug.Log(e);
							break;
						}
					}
				}
			}
		}
		
		public string GetMyselfPeerId()
		{
			return this._peerId;
		}
		
		
		public void ConnectToServer(string serverPeerId)
		{
			PeerInfo serverPeer = serversPeersIdToInfo[serverPeerId];
			if(serverPeer != null)
			{
				// Returns early while a connection to a server already exists.
				if(selfClient != null && selfClient.client != null && selfClient.client.tcpClient != null){
					return;
				}
				
				// The announced server's PeerInfo becomes selfClient and also holds the new
				// connection.
				selfClient = serverPeer;
				selfClient.client = new Client();
				selfClient.client.tcpClient = new TcpClient ();
				try {
					// Connect blocks, so this call can stall the frame until it succeeds or fails.
					selfClient.client.tcpClient.Connect (IPAddress.Parse(serverPeer.ip), serverPeer.port);
				}
				catch {
					// On failure all partial state is cleared and the session manager is told the
					// server could not be reached.
					selfClient.client.tcpClient = null;
					selfClient.client = null;
					selfClient = null;
					LocalNetFactory.Instance.LocalNet.SessionManager.OnCannotConnected(serverPeerId);
				}
				if (selfClient != null && selfClient.client.tcpClient != null) {
					// The client's own peer id is its local endpoint, the same text the server
					// uses as this client's key.
					_peerId = selfClient.client.tcpClient.Client.LocalEndPoint.ToString();
					UnityEngine.Debug.Log ("myPeerId:[" + _peerId + "]");
					
					RaceProtocol.MsgOnPeerConnected.Builder build = RaceProtocol.MsgOnPeerConnected.CreateBuilder ().SetPeerDisplayName (clientPeerName);
					RaceProtocol.MsgOnPeerConnected message = build.Build ();
					
					byte[] sendBuffer = new byte[message.SerializedSize + 70];
					int len = ProtoCodec.Encode (message, sendBuffer, 0);
					// The handshake goes out while the socket still blocks, before the switch
					// below; the server promotes this connection only after reading it.
					int sendLen = selfClient.client.tcpClient.Client.Send (sendBuffer, len, SocketFlags.None);
					
					selfClient.client.tcpClient.Client.Blocking = false;
					
					// The session is created under the server's "ip:port" id.
					OnPeerConnected(selfClient.peerId);
				}
			}
		}
		
		public string GetDisplayName(string peerId)
		{
			// The name comes from the table for the current mode: connected clients when hosting,
			// announced servers otherwise.
			if(youServer){
				return clientsPeersIdToInfo[peerId].peerName;
			}
			else{
				return serversPeersIdToInfo[peerId].peerName;
			}
		}
		#endregion
	}
}
