/*
 * Runs a TCP client as a Unity singleton component that connects asynchronously and then reads and
 * writes without blocking in Update. Progress is carried by the static connectState. ConnectToHost
 * sets tryConnecting, the connect callback sets connected or disConnected, and Update turns these
 * into connectedWorking or a close, posting HostConnected or HostDisconnected through
 * NetHandlerRegistry. Incoming bytes collect in recvBuff and are split into length-prefixed
 * frames, which are decoded and dispatched. Outgoing messages are encoded into writeBuff, and any
 * bytes the socket does not accept stay queued for the next send.
 */
using System;
using System.Net;
using System.Net.Sockets;
using RaceProtocol;
using CyvoRio;
using Google.ProtocolBuffers;

using UnityEngine;

class MyTcpClient : MonoBehaviour
{

	public enum connectStatus
	{
		noConnect,       // 没有连线的状态   
		tryConnecting,   // 正在尝试连线   
		connected,       // 刚刚连接上   
		disConnected,    // 刚刚断线   
		connectedWorking = 5,// 连线并工作中，比如发送、接收   
	}

	private static MyTcpClient instance = null;

	public static MyTcpClient Instance {
		get {
			if(instance == null) {
				// The instance lives on its own GameObject that survives scene loads.
				instance = new GameObject("MyTcpClient").AddComponent<MyTcpClient>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}

	private class Client
	{
		public TcpClient tcpClient;
		/// <summary>
		/// Each buffer is 61440 bytes, the same upper limit Update accepts for the length of one
		/// frame.
		/// </summary>
		public byte[] recvBuff = new byte[61440];
		public int recvPos = 0;
		public byte[] writeBuff = new byte[61440];
		public int writePos = 0;
	}


	/// <summary>
	/// Static because the connect callback, which is static and can run on a thread-pool thread,
	/// writes it.
	/// </summary>
	public static connectStatus connectState = connectStatus.noConnect;

	private Client client = null;

	private float connectTime = 0;

	public bool SendMsg(IMessageLite msg)
	{
		if(client == null)
			return false;
		
		// Queued bytes are flushed first to keep the order of messages. For example, with writePos
		// 100 and Send taking 60 bytes, the remaining 40 move to the front. A new 30-byte message
		// is then appended at offset 40, writePos becomes 70, and Update sends it later.
		if(client.writePos > 0) {
			int sendSize = Send(client.writeBuff, client.writePos);
			if(sendSize > 0) {
				client.writePos -= sendSize;
				Array.Copy(client.writeBuff, sendSize,
				           client.writeBuff, 0,
				           client.writePos);
			}
		}
		
		// Send closes the connection and sets client to null on a hard socket error.
		if(client == null)
			return false;
		// A new message is sent at once only when nothing is left queued; otherwise it waits
		// behind the pending bytes.
		int encodeSize = MyTcpClientProtoCodec.Encode(msg, client.writeBuff, client.writePos);
		if(encodeSize > 0) {
			if(client.writePos <= 0) {
				client.writePos += encodeSize;
				int sendSize = Send(client.writeBuff, client.writePos);
				if(sendSize > 0) {
					client.writePos -= sendSize;
					Array.Copy(client.writeBuff, sendSize,
					           client.writeBuff, 0,
					           client.writePos);
				}
			}
			else {
				client.writePos += encodeSize;
			}
		}

		return true;
	}

	private int Send(byte[] buff, int lenth)
	{
		int sendLenth = 0;
		// Loops until every byte is sent or an exception stops it. WouldBlock from the
		// non-blocking socket ends the loop but keeps the connection; other errors close it.
		while(sendLenth < lenth) {
			try {
				int realSend = client.tcpClient.Client.Send(buff, sendLenth, lenth-sendLenth, SocketFlags.None);
				if(realSend > 0)
					sendLenth += realSend;
			}
			catch(SocketException ex) {
				if(ex.SocketErrorCode != SocketError.WouldBlock) {
					CloseClient();
				}
				break;
			}
			catch(System.IO.IOException) {
				CloseClient();
				break;
			}
			catch(ObjectDisposedException) {
				CloseClient();
				break;
			}
		}

		// Returns 0 when the connection was closed during the send, so callers do not shift a
		// buffer that has been dropped.
		return client == null ? 0 : sendLenth;
	}

	/// <summary>  
	/// 连线到主机。  
	/// </summary>  
	public void ConnectToHost(
		string hostIp,
		int hostPort
		)
	{
		// A connection starts only from noConnect, which CloseClient restores.
		if(connectState != connectStatus.noConnect)
			return;

		client = new Client();
		client.tcpClient  = new System.Net.Sockets.TcpClient();
		try {
			connectState = connectStatus.tryConnecting;
			client.tcpClient.BeginConnect(hostIp, hostPort,
			                              new AsyncCallback(CallBackMethod), client.tcpClient);
		}
		catch(Exception) {
			connectState = connectStatus.disConnected;
		}
	}

	// 连接回调方法  
	private static void CallBackMethod( IAsyncResult result )
	{
		TcpClient tcpClient = ( TcpClient )result.AsyncState;
		if(tcpClient.Client != null) {
			try {
				tcpClient.EndConnect(result);
			}
			catch(Exception) {
				// The state changes only while it is still tryConnecting, so a CloseClient that
				// happened in the meantime is not overwritten.
				if(connectState == connectStatus.tryConnecting)
					connectState = connectStatus.disConnected;
				return;
			}
			// Non-blocking mode makes Receive and Send in Update return with WouldBlock instead of
			// stalling the frame.
			tcpClient.Client.Blocking = false;
			if(connectState == connectStatus.tryConnecting)
				connectState = connectStatus.connected;
		}
		else {
			if(connectState == connectStatus.tryConnecting)
				connectState = connectStatus.disConnected;
		}
	}

	public void CloseClient()
	{
		connectState = connectStatus.noConnect;
		if(client != null) {
			if(client.tcpClient.Client != null)
				client.tcpClient.Close();
			client = null;
		}
	}

	void Update()
	{
		// The callback's result is acted on here, on the main thread.
		if(connectState == connectStatus.connected) {
			OnConnected();
		}
		else if(connectState == connectStatus.disConnected) {
			OnDisconnect();
		}
		
		try {
			// Reads until the socket has no more data, which raises WouldBlock and is caught below
			// without disconnecting. A zero-byte read means the peer closed the connection.
			while(client != null && connectState == connectStatus.connectedWorking) {
				if(client.tcpClient.Client == null)
					break;

				int recvLenth = client.tcpClient.Client.Receive(client.recvBuff, client.recvPos,
				                                                client.recvBuff.Length - client.recvPos, SocketFlags.None);
				if(recvLenth <= 0) {
					OnDisconnect();
					break;
				}
				
				client.recvPos += recvLenth;
				// Each frame starts with a 4-byte big-endian length that includes the prefix
				// itself; lengths below 6 or above 61440 drop the connection. For example, a
				// prefix giving 20 with recvPos 32 dispatches 20 bytes and moves the remaining 12
				// to the front.
				while(client.recvPos >= sizeof(int)) {
					int headSize = BitConverter.ToInt32(client.recvBuff, 0);
					headSize = IPAddress.NetworkToHostOrder(headSize);
					
					if(headSize < 6 ||
					   headSize > 61440) {
						OnDisconnect();
						break;
					}

					if(client.recvPos >= headSize) {
						OnRecv(client.recvBuff, headSize);
						// Handlers run from OnRecv may close the client and set it to null.
						if(client == null)
							break;
						client.recvPos -= headSize;
						Array.Copy(client.recvBuff, headSize,
						           client.recvBuff, 0,
						           client.recvPos);
					}
					else
						break;
				}
			}

			// Any bytes left queued by SendMsg are flushed once per frame.
			if(connectState == connectStatus.connectedWorking && client != null && client.writePos > 0) {
				int sendSize = Send(client.writeBuff, client.writePos);
				if(client == null)
					OnDisconnect();
				if(sendSize > 0) {
					client.writePos -= sendSize;
					Array.Copy(client.writeBuff, sendSize,
					           client.writeBuff, 0,
					           client.writePos);
				}
			}
		}
		catch(SocketException ex) {
			if(ex.SocketErrorCode != SocketError.WouldBlock) {
				OnDisconnect();
			}
		}
		catch(System.IO.IOException) {
			OnDisconnect();
		}
		catch(ObjectDisposedException) {
			OnDisconnect();
		}
		catch(Exception ex) {
			Debug.Log(ex);
			throw ex;
		}
	}

	private void OnConnected()
	{
		Debug.Log("tcp connected!");
		MyTcpClient.connectState = MyTcpClient.connectStatus.connectedWorking;
		
		RaceProtocol.HostConnected.Builder boradCast = HostConnected.CreateBuilder();
		RaceProtocol.HostConnected msg = boradCast.Build();
		
		// Posted with a null peer id, so handlers receive null as the peer.
		CyvoRio.NetHandlerRegistry.Instance.ProcessMsg(null, msg);	
	}

	private void OnDisconnect()
	{
		Debug.Log("tcp disconnected!");
		
		CloseClient();

		RaceProtocol.HostDisconnected.Builder boradCast = HostDisconnected.CreateBuilder();
		RaceProtocol.HostDisconnected msg = boradCast.Build();
		
		CyvoRio.NetHandlerRegistry.Instance.ProcessMsg(null, msg);
	}

	private void OnRecv(byte[] buff, int lenth)
	{
		RaceProtocol.MsgHead head = null;
		IMessageLite msg = null;
		try {
			// Decode errors are swallowed: the frame is dropped and dispatch happens only when
			// both the head and the message were filled.
			CyvoRio.MyTcpClientProtoCodec.Decode(buff, 0, lenth, 
													   ref head, ref msg);
		}
		catch(Exception){
			
		}
		if(head != null && msg != null) {
			CyvoRio.NetHandlerRegistry.Instance.ProcessMsg(null, msg);
		}
	}
}
