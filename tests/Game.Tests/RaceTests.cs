using FrameWork;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    // The data track's scene (Port, 1101) as the example session adds it: the hero's car parts, the height map,
    // the start grid facing +x, the cameras and the HUD root.
    internal static readonly string[] TrackScene =
    {
        "add Prefabs/Car/2101_low:leftback/wheel",
        "add Prefabs/Car/2101_low:rightback/wheel",
        "add Prefabs/Car/2101_low:leftfront/wheel",
        "add Prefabs/Car/2101_low:rightfront/wheel",
        "add Prefabs/Car/2101_low:car/root/body/mesh",
        "add Prefabs/Car/2101_low:collision/bodybox BoxCollider localPosition=0,0.8,0",
        "add Prefabs/Car/2101_low:collision/bodyhead BoxCollider localPosition=0,0.8,0.8",
        "add Prefabs/Car/2101_low:collision/bodytail BoxCollider localPosition=0,0.8,-0.8",
        "add Prefabs/Car/2101_low:WheelColliders/LFWheel WheelCollider localPosition=-0.5,0.15,0.7",
        "add Prefabs/Car/2101_low:WheelColliders/RFWheel WheelCollider localPosition=0.5,0.15,0.7",
        "add Prefabs/Car/2101_low:WheelColliders/LBWheel WheelCollider localPosition=-0.5,0.15,-0.7",
        "add Prefabs/Car/2101_low:WheelColliders/RBWheel WheelCollider localPosition=0.5,0.15,-0.7",
        "add HeightMap HeightMap m_Left=-120 m_Right=120 m_Bottom=-20 m_Top=120",
        "add StartLine localEulerAngles=0,90,0",
        "add StartLine/0 position=-6,0,3",
        "add StartLine/1 position=-6,0,-3",
        "add StartLine/2 position=-12,0,3",
        "add StartLine/3 position=-12,0,-3",
        "add StartLine/4 position=-18,0,3",
        "add StartLine/5 position=-18,0,-3",
        "add MainCamera Camera",
        "add CyclicCamAni/CameraManager/Camera1 Camera iTweenEvent m_Values=time:2",
        "add CyclicCamAni/CameraManager/Camera2 Camera iTweenEvent m_Values=time:2",
        "add SceneUI SceneUIController",
    };

    // The start, through the title screen; Fred and his car picked as on the character screen; then the track level
    // and its objects. (Cars an earlier test left in the car manager are cleared.)
    private static IRaceLogicModule StartTrack(RacingType type)
    {
        System.Environment.SetEnvironmentVariable("KART_SCORE_SERVER", "127.0.0.1");
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrames(250);
        Input.QueueTouch(500, 400);
        PlayerLoop.RunFrames(5);
        TSingleton<CarManager>.Instance.DestroyCar();
        SelectCharacterUIEvent select = new GameObject("select").AddComponent<SelectCharacterUIEvent>();
        select.SaveSelectedCharacter((ushort)RoleType.EBear);
        Object.DestroyImmediate(select.gameObject);
        IRaceLogicModule race = (IRaceLogicModule)CFrameWork.GetFrameWork().GetModule(enmModuleID.MI_RACELOGIC);
        race.SetCurrentRaceType(type);
        // The track screen's loading UI, which it keeps for the race scene.
        ScenePlayer.Execute("add LoadingUI/Camera/Loading/randomtext");
        ScenePlayer.Execute("add LoadingUI LoadingController");
        Object.DontDestroyOnLoad(GameObject.Find("LoadingUI"));
        SceneUIManager.Instance.m_Loading = GameObject.Find("LoadingUI");
        SceneManager.Instance.LoadLevel(1101);
        PlayerLoop.RunFrame();
        foreach (string line in TrackScene)
        {
            ScenePlayer.Execute(line);
        }
        PlayerLoop.RunFrame();
        return race;
    }

    private static PlayerData Data(Car car)
    {
        PlayerData d = new PlayerData();
        Assert.True(RaceSceneData.GetPlayerData((ulong)car.ID, ref d));
        return d;
    }

    [Fact]
    public void TimingRaceOnTheDataTrackEndsWithEveryAiKartPastTheLapTotal()
    {
        IRaceLogicModule race = StartTrack(RacingType.SpeedSingleMode);
        race.CreateGame(1101);
        IRaceMode mode = race.GetCurrentRaceMode();
        Assert.Equal("TimingRaceMode", mode.GetType().Name);
        CarManager cars = TSingleton<CarManager>.Instance;
        Assert.Equal(6, cars.GetCarCount());
        Car hero = cars.GetHeroCar();

        // The hero is not steered: it leaves the track, so the race ends on the time limit.
        int frames = 0;
        while (!RaceSceneData.CarIsFinish(hero.ID) && frames < 20000)
        {
            PlayerLoop.RunFrames(50);
            frames += 50;
            // Ranking: finished karts first, then more laps, then more distance along the line.
            for (int i = 0; i < cars.GetCarCount(); i++)
            {
                for (int j = 0; j < cars.GetCarCount(); j++)
                {
                    PlayerData a = Data(cars.GetCarByIndex(i));
                    PlayerData b = Data(cars.GetCarByIndex(j));
                    if (!a.IsFinish && !b.IsFinish && (a.CurLaps > b.CurLaps || (a.CurLaps == b.CurLaps && a.m_Distance > b.m_Distance)))
                    {
                        Assert.True(a.Ranking < b.Ranking, "rank of " + i + " vs " + j);
                    }
                }
            }
        }

        Assert.True(RaceSceneData.CarIsFinish(hero.ID), "the race never ended");
        Assert.False(RaceSceneData.IsFinish(hero.ID));
        Assert.Equal(6, Data(hero).Ranking);
        Assert.InRange(Data(hero).SpendTime, mode.TotalTime(), mode.TotalTime() + 30f);
        float last = 0f;
        for (int rank = 1; rank <= 5; rank++)
        {
            Car npc = null;
            for (int i = 0; i < cars.GetCarCount(); i++)
            {
                if (Data(cars.GetCarByIndex(i)).Ranking == rank)
                {
                    npc = cars.GetCarByIndex(i);
                }
            }
            Assert.IsType<NPCCar>(npc);
            PlayerData d = Data(npc);
            Assert.True(d.NormalFinish);
            Assert.True(d.CurLaps > mode.TotalLap());
            Assert.True(d.SpendTime >= last);
            last = d.SpendTime;
        }
    }

    // The slider, the default control type (DriveManager): a finger held in the screen's bottom-left quarter and
    // moved right turns the hero right; moved left of where it went down, back left at once.
    [Fact]
    public void HeldSliderFingerTurnsTheHeroThatWayAndTheOppositeWayTurnsItBack()
    {
        IRaceLogicModule race = StartTrack(RacingType.SpeedSingleMode);
        // The AI karts draw from UnityEngine.Random; a fixed seed gives every run the same race around the hero.
        UnityEngine.Random.seed = 1;
        race.CreateGame(1101);
        Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
        PlayerLoop.RunFrames(600);
        // A finger held on the right half of the screen before the slider finger comes first in the touches.
        ScenePlayer.Execute("finger 0 down 700 300");
        PlayerLoop.RunFrame();
        ScenePlayer.Execute("finger 1 down 200 200");
        PlayerLoop.RunFrame();
        float straight = hero.GetRotation().eulerAngles.y;
        ScenePlayer.Execute("finger 1 move 245 200");
        PlayerLoop.RunFrames(50);
        float right = hero.GetRotation().eulerAngles.y;
        // Full lock at racing speed is a turn of some 30 m (the steering table's 2-3 degrees): 40 degrees a second,
        // less while a wheel leaves the ground (a tyre capped by the load gave a tenth of a degree).
        Assert.InRange((right - straight + 360f) % 360f, 8f, 60f);
        ScenePlayer.Execute("finger 1 move 155 200");
        PlayerLoop.RunFrames(50);
        Assert.InRange((right - hero.GetRotation().eulerAngles.y + 360f) % 360f, 8f, 60f);

        // Once that finger is lifted the slider finger moves to the front and keeps its own origin: still full left.
        ScenePlayer.Execute("finger 0 up");
        PlayerLoop.RunFrames(2);
        Assert.Equal(-1f, InputManager.Instance.CurrentSteering);
    }

    [Fact]
    public void HeroCrossingTheLinePastTheLapTotalEndsTheRaceAndTheResultsSaveRecordAndMedal()
    {
        IRaceLogicModule race = StartTrack(RacingType.SpeedSingleMode);
        race.CreateGame(1101);
        Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
        PlayerLoop.RunFrames(600);
        // The hero crosses the start line (left to right) until past the lap total, round the far side in between.
        for (int lap = 0; lap <= race.GetCurrentRaceMode().TotalLap(); lap++)
        {
            foreach (Vector3 p in new[] { new Vector3(-5f, 0f, 50f), new Vector3(-5f, 0f, 3f), new Vector3(5f, 0f, 3f) })
            {
                hero.SetPosition(p);
                PlayerLoop.RunFrame();
            }
        }
        Assert.True(RaceSceneData.IsFinish(hero.ID));
        Assert.Equal(1, RaceSceneData.Rank(hero.ID));
        float time = RaceSceneData.SpendTime(hero.ID);

        // The results scene's root and art; the "again" button is 200 x 100 at (0, 665).
        SceneUIManager.Instance.againNoremal = SceneUIManager.Instance.againSelected = new Texture2D(200, 100);
        ScenePlayer.Execute("add FinishUI RankUI fontTextAsset=Font/RankNames");
        PlayerLoop.RunFrames(300);
        Assert.InRange(LocalUserConfig.Instance.Record(1101), time * 100f - 1f, time * 100f);
        Assert.Equal(1, LocalUserConfig.Instance.Medals(1101));
        Assert.Equal("1", EncryptXMLDocument.Load(System.IO.Path.Combine(DataPath, "Achievements.xml")).SelectSingleNode("root/golds").InnerText);

        // Again: the same track, and the restart timer (3 s) asks for that track too, not for level -1.
        System.IO.TextWriter stdout = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Input.QueueTouch(100f, 768f - 700f);
        PlayerLoop.RunFrames(250);
        System.Console.SetOut(stdout);
        Assert.Contains("Reload level 1101", log.ToString());
        Assert.Equal(1101, SceneManager.Instance.CurGameSceneId);
        Assert.Equal("Port_zh-Hans", Application.loadedLevelName);
    }
}
