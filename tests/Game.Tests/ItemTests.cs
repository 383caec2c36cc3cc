using System.Collections.Generic;
using FrameWork;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    // The data track's scene as examples/item-race.txt adds it, with the banana's art (a trigger collider at its root).
    private static readonly string[] TrackScene =
    {
        "add Prefabs/Car/2101_low:leftback/wheel",
        "add Prefabs/Car/2101_low:rightback/wheel",
        "add Prefabs/Car/2101_low:leftfront/wheel",
        "add Prefabs/Car/2101_low:rightfront/wheel",
        "add Prefabs/Car/2101_low:car/root/body/mesh",
        "add Prefabs/Car/2101_low:collision/bodybox BoxCollider localPosition=0,0.8,0",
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
        "add Prefabs/Prop/1: BoxCollider isTrigger=true",
    };

    // The start through the title screen, Fred picked, the item race on the data track with these monsters,
    // through the intro and the countdown (as RaceTests starts a race).
    private static void StartItemRace(params string[] monsters)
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
        race.SetCurrentRaceType(RacingType.PropSingleMode);
        SceneManager.Instance.LoadLevel(1101);
        PlayerLoop.RunFrame();
        foreach (string line in TrackScene)
        {
            ScenePlayer.Execute(line);
        }
        foreach (string line in monsters)
        {
            ScenePlayer.Execute(line);
        }
        PlayerLoop.RunFrame();
        race.CreateGame(1101);
        Assert.Equal("PropRaceMode", race.GetCurrentRaceMode().GetType().Name);
    }

    public override void Dispose()
    {
        PlayerLoop.Quit();
        base.Dispose();
    }

    private static PlayerData Data(Car car)
    {
        PlayerData d = new PlayerData();
        Assert.True(RaceSceneData.GetPlayerData((ulong)car.ID, ref d));
        return d;
    }

    private static void Hold(Car car, ePropType type)
    {
        PlayerData d = Data(car);
        d.selProp = type;
        RaceSceneData.SetPlayerData((ulong)car.ID, d);
    }

    // Places a car on the straight z = 50, heading +x (it keeps the speed it had).
    private static void Place(Car car, float x)
    {
        car.SetPosition(new Vector3(x, 0.5f, 50f));
        car.SetRotation(Quaternion.Euler(0f, 90f, 0f));
    }

    private static bool In(Car car, CarState state)
    {
        return (car.CarState & (uint)state) != 0;
    }

    private static bool RunUntil(System.Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            PlayerLoop.RunFrame();
        }
        return done();
    }

    [Fact]
    public void ItemBoxGivesAnAiKartItsItemAtOnceTheHeroARouletteAndComesBackAfterFiveSeconds()
    {
        // The box prefab (BOX, 23) carries its own Prop here: each box is still recorded, to be destroyed at the end.
        StartItemRace("add Prefabs/Prop/23: Prop");
        // The race has just started (the karts are ranked): none has reached the first boxes (x = 30).
        Car npc = TSingleton<CarManager>.Instance.GetCar(1);
        Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
        Assert.True(RunUntil(() => Data(hero).Ranking > 0, 1000));
        List<Prop> boxes = new List<Prop>();
        foreach (Prop p in Object.FindObjectsOfType(typeof(Prop)))
        {
            if (p.GetType() == typeof(Prop))
            {
                boxes.Add(p);
            }
        }
        // The track's six box points (Config/track/PropBox), each box picked no more than once in 5 s.
        Assert.Equal(6, boxes.Count);
        Assert.Equal(6, TSingleton<PropManager>.Instance.PropBoxes.Count);
        Prop box = boxes.Find(b => b.transform.position == new Vector3(-20f, 1f, 100f));
        Assert.Equal(ePropType.NONE, Data(npc).selProp);

        // An AI kart driving into the box takes its item at once (a thunder cloud it uses at once); the box is used up.
        npc.SetPosition(new Vector3(-20f, 0.5f, 100f));
        PlayerLoop.RunFrames(2);
        Assert.True(box.IsPicked);
        Assert.True(Data(npc).selProp != ePropType.NONE || npc.m_Thunder != null);

        // The hero, right after, finds it used up; the other box beside it gives the roulette, which lands after 4 s.
        hero.SetPosition(new Vector3(-20f, 0.5f, 100f));
        PlayerLoop.RunFrames(2);
        Assert.Equal(ePropType.NONE, Data(hero).selProp);
        hero.SetPosition(new Vector3(-20f, 0.5f, 104f));
        PlayerLoop.RunFrames(2);
        PlayerLoop.RunFrames(150);
        Assert.Equal(ePropType.NONE, Data(hero).selProp);
        Assert.True(RunUntil(() => Data(hero).selProp != ePropType.NONE, 150));

        // 5 s after the pick-up the box is back.
        Assert.True(box.IsPicked);
        Assert.True(RunUntil(() => !box.IsPicked, 100));
    }

    [Fact]
    public void RandomItemTableGivesEachRankTheItemsOfItsRow()
    {
        StartItemRace();
        // Config/prop/RandomPickProp as the race loaded it: the items each rank's row gives a share (leaders get no
        // homing items, the last ones no banana or cheat box).
        ePropType[] all = { ePropType.BANANA, ePropType.TORTOISE_RED, ePropType.TORTOISE_GREEN, ePropType.TORTOISE_BLUE,
            ePropType.MUSHROOM_ONE, ePropType.MISSILE, ePropType.BOMB, ePropType.CHEAT_BOX, ePropType.THUNDER_CLOUD };
        ePropType[][] rows =
        {
            new[] { ePropType.NONE },
            new[] { ePropType.BANANA, ePropType.TORTOISE_GREEN, ePropType.MUSHROOM_ONE, ePropType.CHEAT_BOX },
            new[] { ePropType.BANANA, ePropType.TORTOISE_RED, ePropType.TORTOISE_GREEN, ePropType.MUSHROOM_ONE, ePropType.BOMB,
                ePropType.CHEAT_BOX, ePropType.THUNDER_CLOUD },
            new[] { ePropType.BANANA, ePropType.TORTOISE_RED, ePropType.TORTOISE_GREEN, ePropType.MUSHROOM_ONE, ePropType.MISSILE,
                ePropType.BOMB, ePropType.CHEAT_BOX, ePropType.THUNDER_CLOUD },
            all,
            all,
            new[] { ePropType.TORTOISE_RED, ePropType.TORTOISE_GREEN, ePropType.TORTOISE_BLUE, ePropType.MUSHROOM_ONE,
                ePropType.MISSILE, ePropType.BOMB, ePropType.THUNDER_CLOUD },
            new[] { ePropType.TORTOISE_RED, ePropType.TORTOISE_GREEN, ePropType.TORTOISE_BLUE, ePropType.MUSHROOM_ONE,
                ePropType.MISSILE, ePropType.BOMB, ePropType.THUNDER_CLOUD },
            new[] { ePropType.NONE },
        };
        // The draw is seeded from the fraction of the level time: a second's 50 frames give 50 draws per rank.
        List<HashSet<ePropType>> drawn = new List<HashSet<ePropType>>();
        for (int rank = 0; rank <= 8; rank++)
        {
            drawn.Add(new HashSet<ePropType>());
        }
        for (int frame = 0; frame < 50; frame++)
        {
            for (int rank = 0; rank <= 8; rank++)
            {
                drawn[rank].Add(RandomPickProp.Instance.GetProp(rank));
            }
            PlayerLoop.RunFrame();
        }
        for (int rank = 0; rank <= 8; rank++)
        {
            Assert.True(drawn[rank].SetEquals(rows[rank]), "rank " + rank + ": " + string.Join(",", drawn[rank]));
        }
    }

    [Fact]
    public void BananaThrownBackBySkillManagerSpinsTheKartThatRunsOverIt()
    {
        StartItemRace();
        PlayerLoop.RunFrames(600);
        Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
        Car npc = TSingleton<CarManager>.Instance.GetCar(1);
        Place(hero, 0f);
        Place(npc, -40f);
        PlayerLoop.RunFrames(5);
        Hold(hero, ePropType.BANANA);
        SkillManager.Instance.UseProp(hero, false);
        Assert.Equal(ePropType.NONE, Data(hero).selProp);

        // It flies back from the hero and lies on the road; a kart coming up the straight runs over it and spins.
        Banana banana = (Banana)Object.FindObjectOfType(typeof(Banana));
        Assert.NotNull(banana);
        PlayerLoop.RunFrames(50);
        Assert.Equal(0f, banana.transform.position.y);
        Assert.True(banana.transform.position.x < 2f);
        Place(npc, banana.transform.position.x - 8f);
        npc.SetPosition(new Vector3(banana.transform.position.x - 8f, 0.5f, banana.transform.position.z));
        Assert.True(RunUntil(() => In(npc, CarState.ROTATE), 100));
        Assert.False(In(hero, CarState.ROTATE));
        PlayerLoop.RunFrames(60);
        Assert.True(banana == null);
    }

    [Fact]
    public void CowIdlesWalksFlipsAFastKartAndIsKnockedOutByABanana()
    {
        // A cow grazing round (60, 50) on the straight; its knock clip is 1 s.
        StartItemRace("add monster/cow CowBehaviour Animation lengths=knock:1 Home=60,50 WalkRadius=0.5 position=60,0,50");
        CowBehaviour cow = GameObject.Find("monster/cow").GetComponent<CowBehaviour>();
        Assert.Contains(cow, RaceTrack.RaceWorld.Instance.Monsters);
        Animation anim = cow.GetComponent<Animation>();
        // Init, then 3 s idle, then a walk to the next point round its home, then idle again.
        PlayerLoop.RunFrames(2);
        Assert.True(anim.IsPlaying("idle"));
        Assert.True(RunUntil(() => anim.IsPlaying("walk"), 160));
        Assert.True(RunUntil(() => anim.IsPlaying("idle"), 100));

        // A kart driving into it faster than 15 is flipped over.
        PlayerLoop.RunFrames(600);
        Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
        Hold(hero, ePropType.NONE);
        Place(hero, 40f);
        hero.SetVecGlobal(new Vector3(25f, 0f, 0f));
        Assert.True(RunUntil(() => In(hero, CarState.BACKFLIP), 100));

        // A banana thrown back beside it knocks it out for its knock clip; then it walks again.
        Car npc = TSingleton<CarManager>.Instance.GetCar(1);
        npc.SetPosition(new Vector3(60f, 0.5f, 45f));
        npc.SetRotation(Quaternion.Euler(0f, 180f, 0f));
        npc.SetVecGlobal(Vector3.zero);
        Hold(npc, ePropType.BANANA);
        SkillManager.Instance.UseProp(npc, false);
        Assert.True(RunUntil(() => anim.IsPlaying("knock"), 100));
        PlayerLoop.RunFrames(40);
        Assert.True(anim.IsPlaying("knock"));
        Assert.True(RunUntil(() => anim.IsPlaying("walk"), 20));
    }
}
