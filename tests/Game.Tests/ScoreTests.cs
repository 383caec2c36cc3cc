using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CyvoRio;
using FrameWork;
using RaceProtocol;
using UnityEngine;
using Xunit;

// Score upload and the leaderboard, through MyTcpClient, against the stand-in score server on loopback.
public class ScoreTests : GameTest
{
    private readonly ScoreServer m_Server = new ScoreServer();
    private readonly List<uint> m_Acks = new List<uint>();

    public ScoreTests()
    {
        Environment.SetEnvironmentVariable("KART_SCORE_SERVER", "127.0.0.1");
        m_Server.Start();
        NetHandlerRegistry.Instance.RegistHandler<SaveScoreAck>(OnSaveScoreAck);
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrame();
        SceneManager.Instance.LoadLevel(SceneLevelNumber.FACTORY);
        PlayerLoop.RunFrame();
        ScenePlayer.Execute("add MainCamera");
        TSingleton<CarManager>.Instance.DestroyCar();
        TSingleton<CarManager>.Instance.CreateCar(0, CarLogicType.RT_HERO, "hero", Vector3.zero, Quaternion.identity, CarModeType.CAR_MOMO);
    }

    public override void Dispose()
    {
        NetHandlerRegistry.Instance.UnregistHandler<SaveScoreAck>(OnSaveScoreAck);
        m_Server.Stop();
        base.Dispose();
    }

    private void OnSaveScoreAck(string peerId, SaveScoreAck ack)
    {
        m_Acks.Add(ack.SavedScore.Score);
    }

    // The hero finishes a race of this type in this time, and the results screen reports it.
    private static void FinishRace(RacingType type, float seconds)
    {
        (CFrameWork.GetFrameWork().GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule).SetCurrentRaceType(type);
        PlayerData data = new PlayerData();
        data.NormalFinish = true;
        data.SpendTime = seconds;
        RaceSceneData.SetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, data);
        ScoreReportManager.Instance.ReportScoreToGameCenter();
    }

    // Frames at the pace of real sockets until the condition holds, 5 s at most.
    private static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(10);
        }
    }

    // The leaderboard screen of a mode on Factory: rows of three (top three) and four labels.
    private static ExtendScrollList OpenLeaderboard(int mode)
    {
        foreach (string line in new[] {
            "add rows/top/no SpriteText", "add rows/top/name SpriteText", "add rows/top/time SpriteText",
            "add rows/normal/rank SpriteText", "add rows/normal/no SpriteText", "add rows/normal/name SpriteText",
            "add rows/normal/time SpriteText", "add Leaderboard/list ExtendScrollList",
            "add Leaderboard/ranks rankController rankList=Leaderboard/list rankList_no1=rows/top rankList_no2=rows/top rankList_no3=rows/top rankList_normal=rows/normal",
            "add LeadboardController LeaderboardController mode=" + mode + " trackSceneId=1109" })
        {
            ScenePlayer.Execute(line);
        }
        return GameObject.Find("Leaderboard/list").GetComponent<ExtendScrollList>();
    }

    // The README's sessions: the player's wait runs frames at Unity's pace, long enough for each answer.
    [Fact]
    public void PlayerWaitGetsTheScoreKeptAndTheLeaderboardPageListingIt()
    {
        FinishRace(RacingType.SpeedSingleMode, 75f);
        ScenePlayer.Execute("wait 2");
        Assert.Contains(7500u, m_Acks);

        ExtendScrollList list = OpenLeaderboard(2);
        ScenePlayer.Execute("wait 2");
        Assert.Equal(1, list.Count);
    }

    [Fact]
    public void FinishedRaceScoresAreAcknowledgedThenListedBestFirstPageByPage()
    {
        FinishRace(RacingType.PropSingleMode, 83.5f);
        RunUntil(() => m_Acks.Contains(8350));
        Assert.Contains(8350u, m_Acks);
        // Ten more; had the ack left the first on the queue, it would go again and be listed twice.
        for (int i = 0; i < 10; i++)
        {
            FinishRace(RacingType.PropSingleMode, 69f - i);
        }
        RunUntil(() => m_Acks.Contains(6000));

        // Prop races on Factory.
        ExtendScrollList list = OpenLeaderboard(1);
        RunUntil(() => list.Count == 11);
        Assert.Equal(11, list.Count);   // ten rows and "load more"

        // "Load more" asks for the next page.

        list.DidSelect(list.transform.GetChild(10).GetComponent<UIListItem>());
        rankController.instance.clickMoreDownBtn();
        RunUntil(() => list.SelectedItem == null);

        List<string> times = new List<string>();
        for (int i = 0; i < list.transform.childCount; i++)
        {
            SpriteText[] labels = list.transform.GetChild(i).GetComponentsInChildren<SpriteText>();
            if (labels.Length > 0)
            {
                times.Add(labels[labels.Length - 1].Text);
            }
        }
        Assert.Equal(new[] { "01:00.00", "01:01.00", "01:02.00", "01:03.00", "01:04.00", "01:05.00", "01:06.00",
            "01:07.00", "01:08.00", "01:09.00", "01:23.50" }, times);

        // A server that reads the next score and closes the connection unanswered: the loss is reported.
        m_Server.Stop();
        TcpListener closer = new TcpListener(IPAddress.Loopback, ScoreServer.PORT);
        closer.Start();
        bool lost = false;
        Handler<HostDisconnected> onLost = (peerId, msg) => lost = true;
        NetHandlerRegistry.Instance.RegistHandler(onLost);
        FinishRace(RacingType.PropSingleMode, 70f);
        RunUntil(() => closer.Pending());
        Socket peer = closer.AcceptSocket();
        RunUntil(() => peer.Available > 0);
        peer.Receive(new byte[peer.Available]);
        peer.Close();
        RunUntil(() => lost);
        NetHandlerRegistry.Instance.UnregistHandler(onLost);
        closer.Stop();
        Assert.True(lost);
    }

    // A team race has no leaderboard mode: its score must not be queued ahead of the next one.
    [Fact]
    public void ScoreOfARaceOutsideTheTimingAndPropModesIsNotSent()
    {
        FinishRace(RacingType.SpeedTeamMode, 70f);
        FinishRace(RacingType.SpeedSingleMode, 80f);
        RunUntil(() => m_Acks.Contains(8000));
        Assert.Contains(8000u, m_Acks);
        Assert.DoesNotContain(7000u, m_Acks);
    }
}
