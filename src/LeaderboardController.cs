using System.Collections.Generic;
using UnityEngine;
using CyvoRio;
using Leaderboard;

/// <summary>
/// Leaderboard scene (object "LeadboardController"): asks the score server for one page of
/// rows at a time and hands them to rankController. The first page is asked for at Start,
/// later ones by rankController's "load more" item.
/// </summary>
public class LeaderboardController : MonoBehaviour
{
    public static LeaderboardController instance = null;

    /// <summary>
    /// rankController shows at most 200 rows, 20 pages of 10.
    /// </summary>
    private const int MAX_NUM_IN_ONE_PAGE = 10;

    public uint mode = 1;                               // 1 道具赛, 2 计时赛 (as ScoreReportManager sends them)
    public int trackSceneId = SceneLevelNumber.PORT;

    private uint m_PageNo = 0;
    private bool m_RequestPending = false;

    void Awake()
    {
        instance = this;
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.HostConnected>(OnConnectedToHost);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.RankingListAck>(OnRankingListAck);
    }

    void Start()
    {
        GetNewData("0");
    }

    void OnDestroy()
    {
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.HostConnected>(OnConnectedToHost);
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.RankingListAck>(OnRankingListAck);
        // Leaving the screen with a page still on its way ends the connection, so the next score
        // upload can connect again.
        if (MyTcpClient.connectState != MyTcpClient.connectStatus.noConnect)
        {
            MyTcpClient.Instance.CloseClient();
        }
        if (instance == this)
        {
            instance = null;
        }
    }

    public int getMaxNumInOnePage()
    {
        return MAX_NUM_IN_ONE_PAGE;
    }

    /// <summary>
    /// page counts from 0. The request goes out at once on a working connection, else when the
    /// connection to the score server is made.
    /// </summary>
    public void GetNewData(string page)
    {
        m_PageNo = uint.Parse(page);
        if (MyTcpClient.connectState == MyTcpClient.connectStatus.connectedWorking)
        {
            SendRequest();
        }
        else
        {
            m_RequestPending = true;
            MyTcpClient.Instance.ConnectToHost(ScoreReportManager.HostIp, ScoreReportManager.HOST_PORT);
        }
    }

    private void SendRequest()
    {
        RaceProtocol.RankingListReq req = RaceProtocol.RankingListReq.CreateBuilder()
            .SetMode(mode)
            .SetTrack((uint)LeaderboardDataManager.ConvertTrackID(trackSceneId))
            .SetRankType(0)
            .SetPageNo(m_PageNo)
            .SetPageMax(MAX_NUM_IN_ONE_PAGE)
            .Build();
        MyTcpClient.Instance.SendMsg(req);
    }

    private void OnConnectedToHost(string peerId, RaceProtocol.HostConnected msg)
    {
        if (m_RequestPending)
        {
            m_RequestPending = false;
            SendRequest();
        }
    }

    private void OnRankingListAck(string peerId, RaceProtocol.RankingListAck msg)
    {
        List<MKScore> list = new List<MKScore>();
        foreach (RaceProtocol.MsgScore score in msg.RankListList)
        {
            list.Add(new MKScore(score.RankNo, score.UserId, score.NickName, score.Score));
        }
        Debug.Log("Leaderboard page " + msg.PageNo + ": " + list.Count + " rows");
        foreach (MKScore row in list)
        {
            Debug.Log(row.getRank() + " " + row.getMimihao() + " " + row.getName() + " " + row.getScore());
        }
        // One connection per page, closed once it is answered, as ScoreReportManager does.
        MyTcpClient.Instance.CloseClient();
        if (rankController.instance != null)
        {
            rankController.instance.insertDataToRankList(list);
        }
    }

    // 返回键 (AppMain.OnApplicationBack)
    private void BackToMainMenu()
    {
        SceneManager.Instance.LoadLevel(SceneLevelNumber.GAMESTART);
    }
}
