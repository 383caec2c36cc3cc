/*
 * Checks kart behaviour in a live timing race and in direct calls on one wheel and on
 * CollisionTable. StartRace boots the game, picks a character and race type, loads level 1101 with
 * the track scene and creates the game, optionally running 600 frames past the countdown. Tests
 * then step frames and check the AI karts that Karts returns, using In, Turned and Wheels to read
 * state, heading change and private wheel data.
 */
using System.Collections.Generic;
using System.Reflection;
using FrameWork;
using UnityEngine;
using Xunit;

public class VehicleTests : GameTest
{
    // A timing race on the data track (the hero and five AI karts spawned by the race mode), run through the
    // intro and the countdown when asked, as RaceTests starts one, in the track scene as RaceTests adds it.
    private static CarManager StartRace(bool pastCountdown)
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
        race.SetCurrentRaceType(RacingType.SpeedSingleMode);
        SceneManager.Instance.LoadLevel(1101);
        PlayerLoop.RunFrame();
        foreach (string line in RaceTests.TrackScene)
        {
            ScenePlayer.Execute(line);
        }
        PlayerLoop.RunFrame();
        race.CreateGame(1101);
        if (pastCountdown)
        {
            // 600 frames carry the race past the intro and countdown, so callers passing true get
            // karts that can already be driven.
            PlayerLoop.RunFrames(600);
        }
        return TSingleton<CarManager>.Instance;
    }

    private static List<Car> Karts(CarManager cars)
    {
        // Keeps only NPCCar entries in the manager's index order, so only AI karts are returned
        // and index 0 is the first NPCCar.
        List<Car> karts = new List<Car>();
        for (int i = 0; i < cars.GetCarCount(); i++)
        {
            if (cars.GetCarByIndex(i) is NPCCar)
            {
                karts.Add(cars.GetCarByIndex(i));
            }
        }
        return karts;
    }

    private static bool In(Car car, CarState state)
    {
        // CarState is a bit mask, so this is true when any bit of state is set, whatever other
        // states the car holds at the same time.
        return (car.CarState & (uint)state) != 0;
    }

    private static float Turned(float from, float to)
    {
        // Smallest angle between two headings, from 0 to 180: from 350 to 10, (10 - 350 + 540) %
        // 360 = 200, minus 180 gives 20. The +540 keeps the dividend positive for headings in 0 to
        // 360.
        return Mathf.Abs(((to - from + 540f) % 360f) - 180f);
    }

    private static List<btWheelInfo> Wheels(btVehicleBase kart)
    {
        // m_wheelInfo is private to btRaycastVehicle and is read by reflection; GetValue throws if
        // the kart's vehicle is not a btRaycastVehicle.
        return (List<btWheelInfo>)typeof(btRaycastVehicle).GetField("m_wheelInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kart);
    }



    [Fact]
    public void AiKartDrivesAlongTheTrackAndTurnsThroughTheBend()
    {
        CarManager cars = StartRace(false);
        Car kart = Karts(cars)[0];
        // 2.5 s after it moves off the grid (a gesture can end the intro early)
        Vector3 grid = kart.GetPosition();
        // Capped at 1000 frames; if the kart never moves, the loop simply ends and the distance
        // assert below fails.
        for (int i = 0; i < 1000 && (kart.GetPosition() - grid).magnitude < 0.5f; i++)
        {
            PlayerLoop.RunFrame();
        }
        PlayerLoop.RunFrames(125);
        Vector3 p0 = kart.GetPosition();
        float yaw0 = kart.vehicle.GetEulerAngleY();
        PlayerLoop.RunFrames(200);
        Assert.True(kart.GetPosition().x - p0.x > 10f, "kart did not drive along +x: " + p0 + " -> " + kart.GetPosition());
        PlayerLoop.RunFrames(100);
        // Round the first bend (at the far end of the straight, turning toward +z).
        Assert.True(kart.GetPosition().z > 30f && Turned(yaw0, kart.vehicle.GetEulerAngleY()) > 45f, "kart heading " + yaw0 + " -> " + kart.vehicle.GetEulerAngleY());
    }


    [Fact]
    public void KartRammingAStillKartFromTheSideSlidesItAsideUntilItRunsOnTheGroundAgain()
    {
        CarManager cars = StartRace(true);
        Kart a = (Kart)Karts(cars)[0].vehicle;
        Kart b = (Kart)Karts(cars)[1].vehicle;
        // Both on the straight z = 50 heading +x; b a metre to a's right (-z); a at 20 m/s, b still.
        a.SetRotation(Quaternion.Euler(0f, 90f, 0f));
        b.SetRotation(Quaternion.Euler(0f, 90f, 0f));
        a.SetPosition(new Vector3(0f, 0.5f, 50f));
        b.SetPosition(new Vector3(0f, 0.5f, 49f));
        a.SetVecGlobal(new Vector3(20f, 0f, 0f));
        b.SetVecGlobal(Vector3.zero);
        // The collision is resolved at once by calling the physics update directly, before any
        // frame could move or turn the karts.
        CollisionCenter.Instance.UpdatePhysx();
        Assert.True((a.CollisionSide & VehicleCollisionSide.CS_RIGHT) != 0, "side " + a.CollisionSide);
        Assert.Equal(RUNNING_MDOE.RM_SIDESLIP, b.RunningMode);
        Assert.NotEqual(RUNNING_MDOE.RM_SIDESLIP, a.RunningMode);
        float z0 = b.GetPosition().z;
        // n counts frames of sideslip; the 200-frame cap keeps the loop finite if b never stops
        // sliding, and the next assert then fails.
        int n = 0;
        while (b.RunningMode == RUNNING_MDOE.RM_SIDESLIP && n < 200)
        {
            PlayerLoop.RunFrame();
            n++;
        }
        Assert.Equal(RUNNING_MDOE.RM_GROUNDRUNING, b.RunningMode);
        // The slide must last more than 5 frames and move b more than 0.1 toward -z, away from a,
        // which was placed at z 50.
        Assert.True(n > 5 && z0 - b.GetPosition().z > 0.1f, "slide of " + n + " frames moved z " + z0 + " -> " + b.GetPosition().z);
    }

    [Fact]
    public void AccelerateAndBananaSetTheirCarStateAndTheCarReturnsToNormal()
    {
        CarManager cars = StartRace(true);
        Car kart = Karts(cars)[0];
        kart.AccelerateCar(1f);
        PlayerLoop.RunFrames(3);
        Assert.True(In(kart, CarState.ACCLERATE));
        PlayerLoop.RunFrames(150);
        Assert.False(In(kart, CarState.ACCLERATE));

        kart.HitByBanana();
        PlayerLoop.RunFrames(3);
        Assert.True(In(kart, CarState.ROTATE));
        Assert.False(kart.CanDrive());
        PlayerLoop.RunFrames(300);
        Assert.False(In(kart, CarState.ROTATE));
        Assert.True(kart.CanDrive());
    }

    [Fact]
    public void WheelOnTheGroundTakesTheChassisSpeedIntoItsSpringWheelInTheAirHangsAtRestAndPushesNot()
    {
        // The wheel rule: in contact, the spring's relative speed is the chassis speed along the contact normal.
        GameObject chassis = new GameObject("chassis");
        Rigidbody body = chassis.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0f, -2f, 0f);
        // ci is a struct filled without new, so C# requires every field to be assigned before it
        // is passed; a field added to it must be set here too.
        btWheelInfoConstructionInfo ci;
        ci.m_chassisConnectionCS = Vector3.zero;
        ci.m_wheelDirectionCS = Vector3.down;
        ci.m_wheelAxleCS = Vector3.right;
        ci.m_suspensionRestLength = 0.3f;
        ci.m_wheelRadius = 0.2f;
        ci.m_suspensionStiffness = 30f;
        ci.m_wheelsDampingCompression = 0.8f;
        ci.m_wheelsDampingRelaxation = 0.83f;
        ci.m_frictionSlip = 10f;
        ci.m_bIsFrontWheel = true;
        ci.m_maxSuspensionTravel = 0.4f;
        ci.m_maxSuspensionForce = 6000f;
        btWheelInfo w = new btWheelInfo(ci);
        w.m_raycastInfo.m_isInContact = true;
        w.m_raycastInfo.m_contactNormalWS = Vector3.up;
        w.m_raycastInfo.m_wheelDirectionWS = Vector3.down;
        w.m_raycastInfo.m_contactPointWS = new Vector3(0f, -0.5f, 0f);
        // Worked case: the wheel points straight down onto an upward normal, so normal · direction
        // is -1 and the clipped inverse is 1. The body has no spin, so the speed along the normal
        // is the body's -2.
        w.updateWheel(body, ref w.m_raycastInfo);
        Assert.Equal(-2f, w.m_suspensionRelativeVelocity, 4);
        Assert.Equal(1f, w.m_clippedInvContactDotSuspension, 4);
        // Out of contact: the spring hangs at its rest length and has no speed.
        w.m_raycastInfo.m_isInContact = false;
        w.m_raycastInfo.m_suspensionLength = 0.1f;
        w.updateWheel(body, ref w.m_raycastInfo);
        Assert.Equal(0.3f, w.m_raycastInfo.m_suspensionLength);
        Assert.Equal(0f, w.m_suspensionRelativeVelocity);

        // A race kart lifted off the track: no wheel touches and none pushes the chassis.
        CarManager cars = StartRace(true);
        Car car = Karts(cars)[0];
        Assert.All(Wheels(car.vehicle), x => Assert.True(x.m_raycastInfo.m_isInContact));
        car.SetPosition(car.GetPosition() + new Vector3(0f, 30f, 0f));
        PlayerLoop.RunFrame();
        Assert.All(Wheels(car.vehicle), x => Assert.False(x.m_raycastInfo.m_isInContact));
        Assert.All(Wheels(car.vehicle), x => Assert.True(x.m_wheelsSuspensionForce <= 0f));
    }

    [Fact]
    public void CollisionOffsetPushesTheCarWithLessMomentumAndEqualMomentaALittle()
    {
        Assert.Equal(2f, CollisionTable.GetCollisionOffset(3, 3));
        Assert.Equal(22f, CollisionTable.GetCollisionOffset(0, 5));
        Assert.Equal(0f, CollisionTable.GetCollisionOffset(5, 0));
        Assert.Equal(50f, CollisionTable.GetCollisionOffset(0, 12));
        Assert.Equal(2f, CollisionTable.GetCollisionOffset(20, 12));
    }
}
