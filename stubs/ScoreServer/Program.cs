// Stand-in for the game's score server (a plain one, not the real server): on 127.0.0.1:25113 it keeps the scores it is
// sent in memory, answers each SaveScoreReq with SaveScoreAck and each RankingListReq with a page of them, best first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CyvoRio;
using Google.ProtocolBuffers;
using RaceProtocol;

public class ScoreServer
{
    public const int PORT = 25113;

    private class KeptScore
    {
        public uint m_UserId;
        public string m_NickName;
        public uint m_Mode;
        public uint m_Track;
        public uint m_Score;
    }

    private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, PORT);
    private readonly List<KeptScore> m_Scores = new List<KeptScore>();
    private readonly Dictionary<string, uint> m_UserIds = new Dictionary<string, uint>();
    private readonly Dictionary<string, Socket> m_Peers = new Dictionary<string, Socket>();
    private readonly object m_Lock = new object();

    // The codec picks a body type by the handler registered for its name, as in the game.
    public void Start()
    {
        NetHandlerRegistry.Instance.RegistHandler<SaveScoreReq>(OnSaveScoreReq);
        NetHandlerRegistry.Instance.RegistHandler<RankingListReq>(OnRankingListReq);
        m_Listener.Start();
        Thread accept = new Thread(AcceptLoop);
        accept.IsBackground = true;
        accept.Start();
    }

    public void Stop()
    {
        NetHandlerRegistry.Instance.UnregistHandler<SaveScoreReq>(OnSaveScoreReq);
        NetHandlerRegistry.Instance.UnregistHandler<RankingListReq>(OnRankingListReq);
        m_Listener.Stop();
        lock (m_Lock)
        {
            foreach (Socket s in m_Peers.Values)
            {
                s.Close();
            }
            m_Peers.Clear();
        }
    }

    private void AcceptLoop()
    {
        try
        {
            while (true)
            {
                Socket s = m_Listener.AcceptSocket();
                string peerId = s.RemoteEndPoint.ToString();
                lock (m_Lock)
                {
                    m_Peers[peerId] = s;
                }
                Console.WriteLine("connected: " + peerId);
                Thread t = new Thread(() => Serve(peerId, s));
                t.IsBackground = true;
                t.Start();
            }
        }
        catch (Exception)
        {
            // Stop closed the listener.
        }
    }

    // Frames as MyTcpClient reads them: a 4-byte big-endian total length first.
    private void Serve(string peerId, Socket s)
    {
        byte[] buff = new byte[61440];
        int pos = 0;
        try
        {
            int n;
            while ((n = s.Receive(buff, pos, buff.Length - pos, SocketFlags.None)) > 0)
            {
                pos += n;
                while (pos >= 4)
                {
                    int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buff, 0));
                    if (len < 6 || len > buff.Length || pos < len)
                    {
                        break;
                    }
                    MsgHead head = null;
                    IMessageLite msg = null;
                    MyTcpClientProtoCodec.Decode(buff, 0, len, ref head, ref msg);
                    if (msg != null)
                    {
                        NetHandlerRegistry.Instance.ProcessMsg(peerId, msg);
                    }
                    pos -= len;
                    Array.Copy(buff, len, buff, 0, pos);
                }
            }
        }
        catch (Exception e)
        {
            // The peer went away (or Stop closed it) while a frame was read or answered.
            Console.WriteLine(peerId + ": " + e.GetBaseException().Message);
        }
        lock (m_Lock)
        {
            m_Peers.Remove(peerId);
        }
        s.Close();
        Console.WriteLine("closed: " + peerId);
    }

    private void Send(string peerId, IMessageLite msg)
    {
        byte[] buff = new byte[61440];
        int len = MyTcpClientProtoCodec.Encode(msg, buff, 0);
        Socket s;
        lock (m_Lock)
        {
            m_Peers.TryGetValue(peerId, out s);
        }
        if (s != null && len > 0)
        {
            s.Send(buff, 0, len, SocketFlags.None);
        }
    }

    private void OnSaveScoreReq(string peerId, SaveScoreReq req)
    {
        KeptScore kept = new KeptScore();
        kept.m_NickName = req.NickName;
        kept.m_Mode = req.SavedScore.Mode;
        kept.m_Track = req.SavedScore.Track;
        kept.m_Score = req.SavedScore.Score;
        int count;
        lock (m_Lock)
        {
            // Each device gets a player number on its first score.
            if (!m_UserIds.TryGetValue(req.DeviceId, out kept.m_UserId))
            {
                kept.m_UserId = (uint)m_UserIds.Count + 1;
                m_UserIds.Add(req.DeviceId, kept.m_UserId);
            }
            m_Scores.Add(kept);
            count = m_Scores.Count;
        }
        Console.WriteLine("SaveScoreReq: " + kept.m_NickName + " mode " + kept.m_Mode + " track " + kept.m_Track
            + " score " + kept.m_Score + " (" + count + " kept)");
        Send(peerId, SaveScoreAck.CreateBuilder().SetSucceed(true).SetSavedScore(req.SavedScore).Build());
    }

    private void OnRankingListReq(string peerId, RankingListReq req)
    {
        List<KeptScore> sorted;
        lock (m_Lock)
        {
            // Best first: the lowest time; equal times keep the order they came in.
            sorted = m_Scores.Where(k => k.m_Mode == req.Mode && k.m_Track == req.Track).OrderBy(k => k.m_Score).ToList();
        }
        RankingListAck.Builder ack = RankingListAck.CreateBuilder().SetMode(req.Mode).SetTrack(req.Track)
            .SetRankType(req.RankType).SetPageNo(req.PageNo).SetPageMax(req.PageMax);
        long first = (long)req.PageNo * req.PageMax;
        for (long i = first; i < first + req.PageMax && i < sorted.Count; i++)
        {
            KeptScore k = sorted[(int)i];
            ack.AddRankList(MsgScore.CreateBuilder().SetRankNo((int)i + 1).SetUserId(k.m_UserId)
                .SetNickName(k.m_NickName).SetScore(k.m_Score));
        }
        Console.WriteLine("RankingListReq: mode " + req.Mode + " track " + req.Track + " page " + req.PageNo
            + ": " + ack.RankListCount + " of " + sorted.Count);
        Send(peerId, ack.Build());
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        ScoreServer server = new ScoreServer();
        server.Start();
        Console.WriteLine("score server on 127.0.0.1:" + ScoreServer.PORT);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
