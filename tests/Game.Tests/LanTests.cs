using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CyvoRio;
using FrameWork;
using GameNetwork;
using RaceProtocol;
using UnityEngine;
using Xunit;

// LAN play on loopback. All networking state is static, so the host is a second stand-in player (a child
// process fed commands on stdin) and this process is the client.
public class LanTests : GameTest
{
    private const string Lobby = "add GameObject3 UIRadioBtn\nadd radar_active\nadd radar\nadd searchGame\nadd Tip\nadd cantFind\nadd NetworkGameUI NetworkGameUI";
    private const string Room = "add TrackPreview/1100\nadd TrackPreview/1101\nadd Mode/propMode\nadd Mode/timingMode\nadd PlayerAndCar\nadd CarObject";
    // Port's objects (the scene is not written) and the car prefab's parts (missing art), as the README's session adds them.
    private const string Track = "add Prefabs/Car/2003_low:leftback/wheel\nadd Prefabs/Car/2003_low:rightback/wheel\n"
        + "add Prefabs/Car/2003_low:leftfront/wheel\nadd Prefabs/Car/2003_low:rightfront/wheel\nadd Prefabs/Car/2003_low:car/root/body/mesh\n"
        + "add HeightMap HeightMap m_Left=-120 m_Right=120 m_Bottom=-20 m_Top=120\nadd StartLine localEulerAngles=0,90,0\n"
        + "add StartLine/0 position=-6,0,3\nadd StartLine/1 position=-6,0,-3\nadd MainCamera Camera\n"
        + "add CyclicCamAni/CameraManager/Camera1 Camera iTweenEvent m_Values=time:2\n"
        + "add CyclicCamAni/CameraManager/Camera2 Camera iTweenEvent m_Values=time:2\nadd Scene/Item\nadd SceneUI SceneUIController\n"
        + "add GameRaceModehook GameRaceModehook iSceneID=1101";

    private readonly HostPlayer m_Host;
    private readonly List<MsgPlayerJoinResp> m_Answers = new List<MsgPlayerJoinResp>();
    private bool m_RaceStarted;

    public LanTests()
    {
        Environment.SetEnvironmentVariable("KART_LAN_BROADCAST", "127.0.0.1");
        m_Host = new HostPlayer(Path.Combine(DataPath, "host"));
        m_Host.Send("frames 250\ntouch 500 400\nframes 5\n" + Lobby + "\nframes 2\nsend NetworkGameUI StartAsServer\nframes 2\n"
            + "add TrackPreview/1100\nadd TrackPreview/1101\nadd propBtn UIRadioBtn\nadd StartGame UIButton\nadd HostRoomUI HostRoomUI m_Items=9");
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrames(250);
        Input.QueueTouch(500, 400);
        PlayerLoop.RunFrames(5);
        // One discovery port per machine: the host's lobby has to give it up (open the room) before ours binds it.
        RunUntil(() => m_Host.Logged("Host On Start"));
    }

    public override void Dispose()
    {
        NetHandlerRegistry.Instance.UnregistHandler<MsgPlayerJoinResp>(OnJoinAnswer);
        NetHandlerRegistry.Instance.UnregistHandler<MsgStartRace>(OnStartRace);
        NetworkManager.Instance.StopClient();
        m_Host.Dispose();
        base.Dispose();
    }

    private void OnJoinAnswer(string peerId, MsgPlayerJoinResp answer)
    {
        m_Answers.Add(answer);
    }

    private void OnStartRace(string peerId, MsgStartRace message)
    {
        m_RaceStarted = true;
    }

    private static void Execute(string lines)
    {
        foreach (string line in lines.Split('\n'))
        {
            ScenePlayer.Execute(line);
        }
    }

    // Both players run frames at the pace of real sockets until the condition holds, 10 s at most.
    private void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            m_Host.Send("frames 2");
            PlayerLoop.RunFrame();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    [Fact]
    public void LobbyFindsTheRoomJoinsItSeesTheHostsPicksAndIsSentBackWhenTheHostLeaves()
    {
        Execute(Lobby);
        RunUntil(() => NetworkManager.Instance.AvailableServers.Count > 0);
        Assert.Equal("Mole", NetworkManager.Instance.AvailableServers["127.0.0.1:25000"]);

        PlayerLoop.QueueClick("Connect To Server");
        RunUntil(() => Application.loadedLevelName == "ClientRoom_zh-Hans");
        Assert.Equal(2, GameDataManager.Instance.GetPlayerDataList().Count);
        Assert.True(m_Host.Logged("recv MsgPlayerJoinReq from 127.0.0.1:"));

        Execute(Room);
        GameObject random = GameObject.Find("TrackPreview/1100");
        GameObject port = GameObject.Find("TrackPreview/1101");
        GameObject propMode = GameObject.Find("Mode/propMode");
        GameObject timingMode = GameObject.Find("Mode/timingMode");
        // As on the way back from a race (an online race type), the room checks its link to the host.
        (CFrameWork.GetFrameWork().GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule).SetCurrentRaceType(RacingType.OnlinePropMode);
        Execute("add ClientRoomUI ClientRoomUI");
        RunUntil(() => m_Host.Logged("recv MsgClientJoined"));
        m_Host.Send("send HostRoomUI SelectPort\nsend HostRoomUI SelectTimingMode");
        RunUntil(() => !propMode.activeSelf);
        Assert.True(timingMode.activeSelf);
        Assert.True(port.activeSelf);
        Assert.False(random.activeSelf);
        // The host echoes the link check, so the room is still shown past its 1.5 s wait for the answer.
        RunUntil(() => m_Host.Logged("recv MsgCheckLink"));
        float checkedAt = Time.time;
        RunUntil(() => Time.time > checkedAt + 2f);
        Assert.Equal("ClientRoom_zh-Hans", Application.loadedLevelName);

        m_Host.Send("send HostRoomUI GoBack");
        RunUntil(() => Application.loadedLevelName == "OnlineGame_zh-Hans");
    }

    // From the lobby into the host's room, which the host sees the client join.
    private void JoinTheRoom()
    {
        Execute(Lobby);
        RunUntil(() => NetworkManager.Instance.AvailableServers.Count > 0);
        PlayerLoop.QueueClick("Connect To Server");
        RunUntil(() => Application.loadedLevelName == "ClientRoom_zh-Hans");
        Execute(Room + "\nadd ClientRoomUI ClientRoomUI");
        RunUntil(() => m_Host.Logged("recv MsgClientJoined"));
    }

    // The lobby's loading screen is a blank that fills its unset field: the rooms start the race through it.
    [Fact]
    public void HostStartsTheRaceBothLoadTheTrackAndTheRaceStartsOnBothSides()
    {
        NetHandlerRegistry.Instance.RegistHandler<MsgStartRace>(OnStartRace);
        JoinTheRoom();

        m_Host.Send("send HostRoomUI SelectPort\nsend HostRoomUI SelectTimingMode\nsend HostRoomUI StartGameAsServer\nframes 2\n" + Track);
        RunUntil(() => Application.loadedLevelName == "Port_zh-Hans");
        Execute(Track);
        RunUntil(() => m_RaceStarted);
        Assert.True(m_Host.Logged("level loaded: Port_zh-Hans"));
        Assert.True(m_Host.Logged("recv MsgFinishLoadingMap"));

        // The host's notice that it went to the background ends the online game for the client.
        NetHandlerRegistry.Instance.ProcessMsg("127.0.0.1:25000", MsgIntoBackground.CreateBuilder().Build());
        Assert.False(NetworkManager.Instance.IsClient);
    }

    // The host's game ends without a word (its process quits): the client sees the connection close and leaves the room.
    [Fact]
    public void ClientLeavesTheRoomWhenTheHostsConnectionCloses()
    {
        JoinTheRoom();

        m_Host.Send("quit");
        for (int i = 0; i < 300 && Application.loadedLevelName != "OnlineGame_zh-Hans"; i++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(10);
        }
        Assert.Equal("OnlineGame_zh-Hans", Application.loadedLevelName);
    }

    [Fact]
    public void JoinOfAnotherVersionIsRefusedTheRightOneTakesTheFirstFreeSlotAndLeavingFreesIt()
    {
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerJoinResp>(OnJoinAnswer);
        Assert.Equal(-2, Join(3).Result);

        MsgPlayerJoinResp joined = Join(4);
        Assert.Equal(0, joined.Result);
        Assert.Equal(1, joined.StartPosition);
        Assert.Equal(2, joined.Playerlist.PlayerListCount);

        NetworkManager.Instance.StopClient();
        RunUntil(() => m_Host.Logged("remove FreeOneSlot!!= 1"));
        Assert.Equal(1, Join(4).StartPosition);
    }

    // A fresh client connects and sends its request right after the handshake (the request must not be lost
    // with it); returns the host's answer.
    private MsgPlayerJoinResp Join(int version)
    {
        int answers = m_Answers.Count;
        NetworkManager.Instance.StopClient();
        NetworkManager.Instance.StartClient();
        RunUntil(() => NetworkManager.Instance.AvailableServers.Count > 0);
        // The host goes idle, to read the handshake and the request together.
        Thread.Sleep(200);
        NetworkManager.Instance.ClientJoinServer("127.0.0.1:25000");
        MsgPlayerJoinReq.Builder request = MsgPlayerJoinReq.CreateBuilder().SetName("Tester").SetCarType(2003).SetRoleType(3003).SetPeerId("");
        request.Version = version;
        NetworkManager.Instance.BroadCastMessage(request.Build(), true);
        PlayerLoop.RunFrame();
        RunUntil(() => m_Answers.Count > answers);
        return m_Answers[answers];
    }

    // The host: a stand-in player in a child process, its log kept.
    private sealed class HostPlayer : IDisposable
    {
        private readonly Process m_Process;
        private readonly List<string> m_Log = new List<string>();

        public HostPlayer(string dataPath)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;
            info.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath;
            info.Environment["KART_LAN_BROADCAST"] = "127.0.0.1";
            m_Process = Process.Start(info);
            m_Process.OutputDataReceived += (sender, e) =>
            {
                lock (m_Log)
                {
                    m_Log.Add(e.Data ?? "");
                }
            };
            m_Process.BeginOutputReadLine();
        }

        public void Send(string lines)
        {
            m_Process.StandardInput.WriteLine(lines);
            m_Process.StandardInput.Flush();
        }

        public bool Logged(string text)
        {
            lock (m_Log)
            {
                return m_Log.Exists(line => line.Contains(text));
            }
        }

        public void Dispose()
        {
            try
            {
                Send("quit");
            }
            catch (IOException)
            {
            }
            if (!m_Process.WaitForExit(5000))
            {
                m_Process.Kill(true);
            }
            m_Process.Dispose();
        }
    }
}
