/*
 * Sends a finished race's score to a score server over TCP. ReportScoreToGameCenter checks that
 * the hero car finished, works out mode, track and time, queues a request through BuildScore and
 * starts a connection. The connected handler sends every queued request, each successful ack drops
 * the oldest one, and the client closes when the queue empties. A disconnect with requests still
 * queued reconnects, up to MAX_RETRY times. Network handlers and the id map are set up on first
 * access.
 */
using UnityEngine;
using System.Collections.Generic;
using Leaderboard;
using CyvoRio;

public class ScoreReportManager
{

    
    internal const string HOST_IP = "203.0.113.10";
    /// <summary>
    /// The KART_SCORE_SERVER environment variable, when set, overrides the built-in host.
    /// </summary>
    internal static string HostIp { get { return System.Environment.GetEnvironmentVariable("KART_SCORE_SERVER") ?? HOST_IP; } }
    internal const int HOST_PORT = 25113;
    private const int MAX_RETRY = 3;
    private const float TIME_OUT = 5f;
    private int currentRetry = 0;
    private bool tcpConnected = false;
    /// <summary>
    /// Holds the time of the latest send, or 0 when no ack is awaited. Update uses it for the
    /// timeout.
    /// </summary>
    private float sendScoreTime = 0;
    private Dictionary<string, string> _OFIDDict = new Dictionary<string, string>();
    private Dictionary<string, RaceProtocol.SaveScoreReq> scoreToSend = new Dictionary<string, RaceProtocol.SaveScoreReq>();

    private List<RaceProtocol.SaveScoreReq> scoreToSendList = new List<RaceProtocol.SaveScoreReq>();
    
    private static ScoreReportManager instance = null;
    public static ScoreReportManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScoreReportManager();
                // Handlers are registered here once, so acks and connection events reach this
                // instance from the first access.
                instance.Init();
                instance.SetOFIDDict();
            }
            return instance;
        }
    }

    private void Init()
    {
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.HostConnected>(OnConnectedToHost);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.HostDisconnected>(OnDisconnectedToHost);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.SaveScoreAck>(OnMyScoreReported);

    }

    private void Update()
    {
        // Closes the client when an ack is more than TIME_OUT (5 s) late, counting from the latest
        // send.
        if (sendScoreTime != 0 && UnityEngine.Time.time - sendScoreTime > TIME_OUT)
        {
            MyTcpClient.Instance.CloseClient();
        }
    }

    private void OnMyScoreReported(string peerId, RaceProtocol.SaveScoreAck msg)
    {
        sendScoreTime = 0;
        // A failed ack leaves the request queued, so it is sent again after a reconnect.
        if (msg.Succeed)
        {
            // Each successful ack is taken as confirming the oldest queued request.
            if (scoreToSendList.Count > 0 && scoreToSendList[0] != null)
            {
                scoreToSendList.RemoveAt(0);
            }

            if (scoreToSendList.Count == 0)
            {
                MyTcpClient.Instance.CloseClient();
            }

        }
    }
    private void OnConnectedToHost(string peerId, RaceProtocol.HostConnected msg)
    {
        // Resets the retry count, so after each successful connection a later disconnect gets a
        // fresh MAX_RETRY attempts.
        currentRetry = 0;
        ReportScoreToGarvobex();
    }
    private void OnDisconnectedToHost(string peerId, RaceProtocol.HostDisconnected msg)
    {
        if (scoreToSendList.Count >0)
        {
            ConnectToHost();
        }
    }

    private void ConnectToHost()
    {
        // With MAX_RETRY at 3, a report's first connect plus two reconnects use up the attempts.
        // No further connection is tried until the next report resets the count.
        if (currentRetry < MAX_RETRY && !tcpConnected)
        {
            MyTcpClient.Instance.ConnectToHost(HostIp, HOST_PORT);
            currentRetry++;
        }
    }

    //temp solution for matching with OF
    private void SetOFIDDict()
    {
        // Maps "mode.track" keys, the same shape ReportScoreToGameCenter builds, to fixed id
        // strings.
        _OFIDDict.Add("Time.Sky", "1053807");
        _OFIDDict.Add("Prop.Sky", "1053797");
        _OFIDDict.Add("Time.Volcano", "1053757");
        _OFIDDict.Add("Prop.Volcano", "1053767");
        _OFIDDict.Add("Time.Ice", "1053777");
        _OFIDDict.Add("Prop.Ice", "1053787");

        _OFIDDict.Add("Time.Port", "1082127");
        _OFIDDict.Add("Prop.Port", "1082117");
        _OFIDDict.Add("Time.Maple", "1090467");
        _OFIDDict.Add("Prop.Maple", "1090457");
        _OFIDDict.Add("Time.Farm", "1106547");
        _OFIDDict.Add("Prop.Farm", "1106537");
        _OFIDDict.Add("Prop.Manor", "1106557");
        _OFIDDict.Add("Time.Manor", "1106567");
        _OFIDDict.Add("Prop.Mushroom", "1106657");
        _OFIDDict.Add("Time.Mushroom", "1106667");
    }
    private string GetRaceModeString()
    {
        

        FrameWork.IFrameWork frameWork = FrameWork.CFrameWork.GetFrameWork();
        IRaceLogicModule raceLogicModule = frameWork.GetModule(FrameWork.enmModuleID.MI_RACELOGIC) as IRaceLogicModule;

        RacingType rtype = raceLogicModule.GetCurrentRaceType();

        // Single-player and online variants map to the same mode word. Any other race type gives
        // null, which stops the report.
        switch (rtype)
        {
            case RacingType.SpeedSingleMode:
                return "Time";
            case RacingType.OnlineTimingMode:
                return "Time";
            case RacingType.PropSingleMode:
                return "Prop";
            case RacingType.OnlinePropMode:
                return "Prop";
            default:
                Debug.Log("Error to get race mode.");
                return null;
        }

    }
    private string GetTrackNameString()
    {
        int trackId = SceneManager.Instance.CurGameSceneId;

        // Scene ids 1101 to 1109 map to track names. Any other id gives null and stops the report.
        switch (trackId)
        {
            case 1101:
                return "Port";
            case 1102:
                return "Farm";
            case 1103:
                return "Mushroom";
            case 1104:
                return "Sky";
            case 1105:
                return "Volcano";
            case 1106:
                return "Ice";
            case 1107:
                return "Manor";
            case 1108:
                return "Maple";
            case 1109:
                return "Factory";
            default:
                Debug.Log("Error to get track name");
                return null;
        }
    }
    public void ReportScoreToGameCenter()
    {
           if (!RaceSceneData.IsFinish(TSingleton<CarManager>.Instance.GetHeroCar().ID))
        {
            Debug.Log("Not report score");
           return;
        }
      
        currentRetry = 0;
        string mode = GetRaceModeString();
        string track = GetTrackNameString();

        string ID = mode+"."+track;
        // SpendTime is scaled by 100 and truncated to give centiseconds, so 83.456 s becomes 8345.
        long time = (long)(RaceSceneData.SpendTime(TSingleton<CarManager>.Instance.GetHeroCar().ID) * 100);



        if (mode != null && track != null &&time >0){

        Debug.Log("Report to game center!!!  Time =" + time + "ID = "+ ID);
        // Splits centiseconds into parts, e.g. 8345 gives 1 minute, 23 seconds and 45
        // centiseconds.
        int minuteCount = (int)(time / (60 * 100));
        int secondCount = (int)((time - minuteCount*60*100)/ 100);
        int centiSecondCount = (int)(time - minuteCount*60*100 - secondCount*100 );

        string scoreString = "0:"+minuteCount+":"+secondCount+"."+centiSecondCount;

        // The queued score is the centisecond count. The connected handler sends it once
        // ConnectToHost succeeds.
        BuildScore(mode, (uint)time);

        ConnectToHost();
        }
    }

    private void BuildScore(string mode, uint score)
    {
        uint playMode;
        // The mode code is 1 for prop races and 2 for anything else.
        if (mode == "Prop")
        {
            playMode = 1;
        }
        else
        {
            playMode = 2;
        }


        RaceProtocol.SavedScore.Builder scoreBuild = new RaceProtocol.SavedScore.Builder();
        scoreBuild.Mode = playMode;
        scoreBuild.Track = (uint)global::Leaderboard.LeaderboardDataManager.ConvertTrackID(SceneManager.Instance.CurGameSceneId);
        Debug.Log("track old "+SceneManager.Instance.CurGameSceneId);
        Debug.Log("track new " + scoreBuild.Track);
        scoreBuild.Score = score;
        // The time is whole seconds since the Unix epoch in UTC, cast to uint.
        scoreBuild.Time = (uint)ToUnixTime(System.DateTime.UtcNow);
        RaceProtocol.SavedScore bscore = scoreBuild.Build();

        RaceProtocol.SaveScoreReq.Builder reqBuilder = new RaceProtocol.SaveScoreReq.Builder();
        reqBuilder.DeviceId = SystemConfig.Instance.UUID;
        reqBuilder.NickName = LocalUserConfig.Instance.userName;
        reqBuilder.SavedScore = bscore;

        RaceProtocol.SaveScoreReq req = reqBuilder.Build();
        scoreToSendList.Add(req);

    }

    private void ReportScoreToGarvobex()
    {
        // Sends all queued requests back to back and restamps sendScoreTime each time. Only acks
        // change the list, not this loop.
        foreach (RaceProtocol.SaveScoreReq e in scoreToSendList)
        {
            Debug.Log("Report a score to Garvobex");
            sendScoreTime = UnityEngine.Time.time;
            MyTcpClient.Instance.SendMsg(e);
        }
    }

    /// <summary>
    /// Does the inverse of ToUnixTime by adding the given seconds to the Unix epoch in UTC.
    /// </summary>
    private System.DateTime FromUnixTime(long unixTime)
    {
        var epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return epoch.AddSeconds(unixTime);
    }

    private long ToUnixTime(System.DateTime date)
    {
        var epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Convert.ToInt64 rounds the fractional seconds to the nearest whole second instead of
        // truncating.
        return System.Convert.ToInt64((date - epoch).TotalSeconds);
    }

}
