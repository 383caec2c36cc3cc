/*
 * Adapts the IpNet singleton to ILocalNetInterface. Init creates the session manager and makes
 * sure IpNet exists, and the server and client calls forward to IpNet while recording the current
 * NetMod. Peer names get the game name as a prefix and the device identifier as a suffix, so
 * GetDisplayName can strip the prefix again. Init must run before StartServer or
 * StartClientAndSearchServer, because both read _gameName.
 */
using System;

namespace CyvoRio
{
	/// <summary>
	/// Ip本地网络.
	/// </summary>
	class IpLocalNetwork : ILocalNetInterface {
		
		//会话管理.
		private ISessionManager sessionMgr;
		
		//网络类型.
		private NetMod netmod;
		private string _gameName;

		// 构造函数.
		public IpLocalNetwork()
		{
		}
		
		public ISessionManager SessionManager
		{
			get { return sessionMgr; }
		}
		
		public NetMod NetMode
		{
			get { return netmod; }
		}
		
		public void Init(string gameName) {
			this._gameName = gameName;
			sessionMgr = new SessionManager();
			// Reading Instance creates the IpNet GameObject if none exists yet, so its per-frame
			// Update runs from here on.
			IpNet usingN = IpNet.Instance;
			netmod = NetMod.noNet;
		}

		// 释放接口.
		public void Uninit()
		{
			// Both modes are stopped because IpNet may be in either one; afterwards sessionMgr is
			// null until Init runs again.
			IpNet.Instance.StopServer();
			IpNet.Instance.StopClient();
			sessionMgr = null;
			netmod = NetMod.noNet;
		}
		
		// 启动服务器.
		public bool StartServer(string serverName)
		{
			// For example, game "Race", server "Room1" and device "D7" give "RaceRoom1_-D7".
			string gameServerName = _gameName + serverName + "_-" + UnityEngine.SystemInfo.deviceUniqueIdentifier;
			IpNet.Instance.StartServer(gameServerName);
			netmod = NetMod.NetServer;
			return true;
		}

		// 停止服务器.
		public void StopServer()
		{
			IpNet.Instance.StopServer();
			sessionMgr.Clear();
			netmod = NetMod.noNet;
		}
		
		// 搜索服务器.
		public bool StartClientAndSearchServer(string myselfPeerName)
		{

			// Built like the server name; IpNet sends it to the server in the connect handshake.
			string gameSelfPeerName = _gameName + myselfPeerName + "_-" + UnityEngine.SystemInfo.deviceUniqueIdentifier;
			IpNet.Instance.StartClient(gameSelfPeerName);
			netmod = NetMod.NetClient;
			return true;
		}

		// 关闭客户端.
		public void StopClient()
		{
			IpNet.Instance.StopClient();
			sessionMgr.Clear();
			netmod = NetMod.noNet;
		}
		
		// 设置广播服务器 是否可用.
		public void SetServerAvailable(bool available)
		{
			IpNet.Instance.SetServerAvailable(available);
		}
			
		// 根据peerID发起到指定Server的连接.
		public void JoinServer(string serverPeerId)
		{
			IpNet.Instance.ConnectToServer(serverPeerId);
		}

		// 发送到指定连接(会话).
		public void Send(string peerId, byte[] bytes, int lenth)
		{
			IpNet.Instance.Send(peerId, bytes, lenth);
		}

		// 发送到指定连接(会话).
		public void SendRawBytesToPeers(string[] peerIds, byte[] bytes, int lenth, bool realiable)
		{
			IpNet.Instance.SendRawBytesToPeers(peerIds, bytes, lenth);
		}
		
		// 返回自己的peerId.
		public string GetMyselfPeerId()
		{
			return IpNet.Instance.GetMyselfPeerId();
		}
		
		public void SetSendHeartbeat(bool isSend)
		{
		}

		//响应每个clientPeer对应的displayName.
		public String GetDisplayName(String peerId)
		{
			string peerName = IpNet.Instance.GetDisplayName(peerId);
			// Drops everything up to and including the first occurrence of the game name: with
			// game "Race", "RaceRoom1_-D7" becomes "Room1_-D7", and a name without it gives null.
			int index = peerName.IndexOf(_gameName);
			if (index < 0) {
				return null;
			}
			int len = _gameName.Length;
			return peerName.Substring (index + len);
		}
	}
}
