/*
 * Runs a networked race scene from setup to result. Init builds the local and remote cars, way
 * points, the AI race world and the message handlers, then locks the cars while a scripted camera
 * intro plays. UpdateMode runs each frame and switches on m_currentRaceState: camera intro, then
 * start countdown, then race, then a result state once TotalTime is reached. The intro ends by
 * reporting this player ready. The race start then sets m_bReadyToReceivePkg, which gates both
 * sending local car movement and updating RaceWorld monsters. Remote car state arrives as
 * MsgPlayerData2 and is written straight onto those cars.
 */
#define ENABLE_PROFILER
using System;
using System.Collections;
using UnityEngine;
using CyvoRio;
using RaceProtocol;
using GameNetwork;
using FrameWork;

class OnlineModeBase  : RaceModeBase
{
    /// <summary>
    /// Intro length in seconds. StartShowTimeCamera replaces 20 with CameraManager's GetAllTime
    /// whenever a CameraManager instance exists.
    /// </summary>
    float fMoveCameraTime = 20.0f;
	bool m_bFade = false;
    /// <summary>
    /// Stays false until the race starts: OnStartRace sets it on a client, BeginCountTime on the
    /// server. While false, movement sends are skipped and RaceWorld monsters are not updated.
    /// </summary>
    bool m_bReadyToReceivePkg;
    /// <summary>
    /// The handler instances are kept so UninitNetwork can unregister the same objects it
    /// registered.
    /// </summary>
    Handler<MsgPlayerData2> playerInfoHandler;
    Handler<MsgStartRace> startRaceHandler;
    IRaceLogicModule pkModule;
    /// <summary>
    /// Time.time of the last movement send, used to throttle SendLocalPlayerInformationToServer.
    /// </summary>
    float fLastUpdateTime;
    /// <summary>
    /// Latches so the ready notice goes out only once per instance.
    /// </summary>
    bool readyMessageSent;

    public OnlineModeBase()
    {

    }

    public override void Init(SceneRace scene)
    {
        // m_SceneRaceComp is assigned before InitPropWayPoints and InitRaceAI because both look up
        // the scene ID through it. m_HeroCar is assigned only in CreatePlayerCar in this code, so
        // that method must have run before the lock below.
        base.Init(scene);
        m_SceneRaceComp = scene;
        InitPropWayPoints(scene.iSceneID);
        CreateRemoteCars();
        InitRaceAI();
        InitNetwork();

        // Setting camera
        StartShowTimeCamera();

        // Setting Scene UI
        SceneUIManager.Instance.ShowIntroUI();

        // Lock Local Player's control at first
        m_HeroCar.LockMovement(true);
        // Kinematic keeps physics from moving the car during the intro. UpdateGameStartCounter
        // reverses this once the countdown timer passes 4.5 seconds.
        m_HeroCar.EnableKinematic();

        // Lock other Player's control at first
        for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            GameObject carActor = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
			// Only cars carrying a PlayerCar component are locked in this loop.
			if ( null != carActor && null != carActor.GetComponent<PlayerCar>() )
			{
				PlayerCar playerCar = carActor.GetComponent<PlayerCar>();
				playerCar.LockCarActor();
				playerCar.EnableKinematic();
			}
        }

        // Cleared so nothing is sent and no monsters update until the start message arrives.
        m_bReadyToReceivePkg = false;

        // m_Init guards both UpdateMode and Uninit against running on a half-built mode.
        m_Init = true;
    }

    /// <summary>
    /// Loads the prop way points from the ScenePointMap entry. For an unknown scene ID it only
    /// logs, and WayPoint is left uninitialized.
    /// </summary>
    void InitPropWayPoints(int sceneID)
    {
        if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
        {
            Debug.LogError("Do not set the right scene id: " + m_SceneRaceComp.iSceneID);
            return;
        }

        WayPoint.Instance.Init(RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].PropWay);
    }

    #region RaceAI

    /// <summary>
    /// Reads the scene's race track text asset into the RaceWorld singleton. A failed read is only
    /// logged, and Init carries on.
    /// </summary>
    void InitRaceAI()
    {
        if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
        {
            Debug.LogError("Do not set the right scene id");
            return;
        }

        RaceTrack.RaceWorld raceWorld = RaceTrack.RaceWorld.Instance;
        RaceTrack.RaceWorldTextAssetReader reader = new RaceTrack.RaceWorldTextAssetReader(raceWorld, RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].RaceTrackPath);
        bool success = reader.Read();
        if (!success)
        {
            Debug.LogError("AI: RaceWorld read fail!");
        }
    }

    #endregion

    public override void Uninit()
    {
        if (!m_Init)
        {
            return;
        }
        // Network handlers are removed first, before the remote cars are destroyed below.
        UninitNetwork();
        WayPoint.Instance.Destroy();
        ArrayList playerDataList = GameDataManager.Instance.GetPlayerDataList();
        foreach (PlayerData playerData in playerDataList)
        {
            if (!playerData.IsMaster)
            {

                // Remote cars are found by PlayerId, the same ID CreateRemoteCars gave them.
                Car remoteCar = TSingleton<CarManager>.Instance.GetCar((int)playerData.PlayerId);
                TSingleton<CarManager>.Instance.DestroyCar(remoteCar.gameObject);
            }
        }
        base.Uninit();
    }

    /// <summary>
    /// Uses the first master entry only; the break ignores any later one. The car model comes from
    /// the local user's CarId, and the spawn point from the entry's StartPositionId.
    /// </summary>
    protected override void CreatePlayerCar()
    {
        ArrayList playerDataList = GameDataManager.Instance.GetPlayerDataList();
        foreach (PlayerData playerData in playerDataList)
        {
            if (playerData.IsMaster)
            {
                UserInfo userInfo = LocalUserInfo.Instance.UserInfo;

                GameObject actor = TSingleton<CarManager>.Instance.CreateCar((int)playerData.PlayerId, CarLogicType.RT_HERO, "LocalPlayer", StartPosition(playerData.StartPositionId), StartRotation, (CarModeType)userInfo.CarId);

                if (null != actor)
                {
                    HeroCar heroCar = actor.GetComponent<HeroCar>();

                    heroCar.Init((int)playerData.PlayerId, m_CarEffect);
                    m_HeroCar = heroCar;

                    // The same mass is given to remote cars in CreateRemoteCars.
                    actor.rigidbody.mass = 1000;
                    heroCar.MoveToGround();

                    GameObject heroGameObject = TSingleton<CarManager>.Instance.GetCar((int)playerData.PlayerId).gameObject;
                    // The role is created at the origin, then bound to the hero car by the
                    // compositer.
                    Role role = RoleFactory.Instance.CreateRole("LocalPlayer", new Vector3(0, 0, 0), new Quaternion(), (RoleType)userInfo.roleType);
                    RoleCarCompositerFactory.Instance.CreateCompositer(role, heroGameObject, true);
                }
                else
                {
                    Debug.LogError("PlayerCar is null, please check");
                }

                break;
            }
        }
    }

    /// <summary>
    /// Creates one RT_PHYSPLAYER car for each non-master entry, named after the player and using
    /// that entry's carType and role. Each gets the hero's mass and ground placement.
    /// </summary>
    void CreateRemoteCars()
    {
        ArrayList playerDataList = GameDataManager.Instance.GetPlayerDataList();
        foreach (PlayerData playerData in playerDataList)
        {
            if (playerData.IsMaster)
            {
                continue;
            }
            GameObject actor = TSingleton<CarManager>.Instance.CreateCar((int)playerData.PlayerId, CarLogicType.RT_PHYSPLAYER, playerData.name, StartPosition(playerData.StartPositionId), StartRotation, playerData.carType);

            Debug.Log("CreateRemoteCars!" + playerData.PlayerId);
            if (null != actor)
            {
                PhysxPlayerCar physxPlayerCar = actor.GetComponent<PhysxPlayerCar>();
                physxPlayerCar.Init((int)playerData.PlayerId, m_CarEffect);

                actor.rigidbody.mass = 1000;
                physxPlayerCar.MoveToGround();

                Role role = RoleFactory.Instance.CreateNpcRole("REMOTEPLAYER", new Vector3(0, 0, 0), new Quaternion(), playerData.role);
                RoleCarCompositerFactory.Instance.CreateCompositer(role, actor, false);
            }

        }
    }

    public override void UpdateMode()
    {
        if (!m_Init)
        {
            return;
        }

        switch (m_currentRaceState)
        {
            case ERaceState.MOVE_CAMMER_STATE:
                UpdateShowTimeCamera();
                // Movement is offered to the server in every handled state;
                // SendLocalPlayerInformationToServer does its own throttling and gating.
                SendLocalPlayerInformationToServer();
                break;
            case ERaceState.START_TIME_COUNT_STATE:
                // Stops the sound ID that UpdateShowTimeCamera started for the intro. This repeats
                // every frame of the countdown.
                SoundManager.Instance.StopSound(10001);
                SoundManager.Instance.SetVolumn(10001, 0.5f);
                UpdateGameStartCounter();
                SendLocalPlayerInformationToServer();
                break;
            case ERaceState.END_TIME_COUNT_STATE:
            case ERaceState.START_RACE_STATE:
                // m_BgSoundPlayed limits this block to the first race frame. RaceOver(false) runs
                // only the base handling and stops no cars.
                if (!m_BgSoundPlayed)
                {
                    SoundManager.Instance.PlayBackgroundMusic();
                    m_BgSoundPlayed = true;
                    RaceOver(false);

                    SceneUIManager.Instance.SetRaceStarted(true);
                }

                UpdateTime();
                UpdateRaceData();
                UpdateUIInRace();
                DriveManager.Instance.Drive();
                SendLocalPlayerInformationToServer();
                break;
            case ERaceState.GAME_OVER_RESULT_STATE:
                SendLocalPlayerInformationToServer();
                break;
            default:
                break;
        }

        // The profiler bracket times the car update and the monster update together.
        Utility.CPU_Profile_Begin_X();
        TSingleton<CarManager>.Instance.Update();
        if (m_bReadyToReceivePkg)
        {
            RaceTrack.RaceWorld.Instance.UpdateMonsters();
        }
        else
        {
            ATrace.Say("Not Ready to UpdateMonster!----------------");
        }

        Utility.CPU_Profile_End_X("CarManager.update = ");

    }

    void UpdateRaceData()
    {
        RaceSceneData.UpdateRaceData(this);
    }

    /// <summary>
    /// Accumulates race time and clamps it at the limit. Example: TotalTime 180, time 179.99, delta
    /// 0.02 gives 180.01, which is clamped to 180. The state then becomes GAME_OVER_RESULT_STATE
    /// and RaceOver(true) settles every unfinished driver.
    /// </summary>
    public void UpdateTime()
    {
        m_iSpendTime += Time.deltaTime;

        if (m_iSpendTime >= TotalTime())
        {
            m_iSpendTime = TotalTime();
            m_currentRaceState = ERaceState.GAME_OVER_RESULT_STATE;
            RaceOver(true);
        }
    }

    public void UpdateResultTime()
    {
        // Shares m_fTimer with the countdown and camera intro. OnGameResult resets it, and the
        // level chosen depends on whether this peer is the server.
        m_fTimer += Time.deltaTime;
        if (m_fTimer >= 5.0f)
        {
            IFrameWork frameWork = CFrameWork.GetFrameWork();
            IRaceLogicModule raceModule = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;

            if (raceModule.IsYouServer())
            {
                SceneManager.Instance.LoadLevel(1006);
            }
            else
            {
                SceneManager.Instance.LoadLevel(1007);
            }
        }
    }

    void UpdateUIInRace()
    {
        PlayerData playerData = new PlayerData();
        // The HUD is refreshed only when RaceSceneData has an entry for the hero car, keyed by its
        // ID cast to UInt64.
        if (RaceSceneData.GetPlayerData((UInt64)TSingleton<CarManager>.Instance.GetHeroCar().ID, ref playerData))
        {
            SceneUIManager.Instance.ShowTime(playerData.SpendTime);
            SceneUIManager.Instance.ShowLap(playerData.ShowLaps);
            SceneUIManager.Instance.ShowSmallMap();
            SceneUIManager.Instance.ShowSlider(true);
            SceneUIManager.Instance.ShowRealtimeRank();
        }
    }

    void UpdateGameStartCounter()
    {
        // -1 marks a finished countdown. Because the timer is set to -1 once it passes 5.5, the
        // stop branch in practice runs only on the call that sees -1.
        if (m_fTimer < 5.7f && m_fTimer != -1)
        {
            SoundManager.Instance.PlaySoundEx(60004);
        }
        else
        {
            SoundManager.Instance.StopSound(60004);
        }

        // Example at 60 fps: cars unlock on the frames after the timer passes 4.5, the timer
        // becomes -1 after 5.5, and the next call switches to START_RACE_STATE. From then on the
        // timer climbs from about -0.98, and UpdateMode no longer calls this method.
        if (m_fTimer == -1)
        {
            m_currentRaceState = ERaceState.START_RACE_STATE;
            InputManager.Instance.bTouchMode_Break = false;
        }

        m_fTimer += Time.deltaTime;

        if (m_fTimer > 5.5f)
        {
            // The -1 is written after the increment and before the 4.5 test, so the frame that
            // writes it skips the unlock block, which already ran on earlier frames.
            m_fTimer = -1;
        }

        if (m_fTimer > 4.5f)
        {
            // The unlock steps repeat on each frame between 4.5 and 5.5 seconds. Race time also
            // starts counting here, before the state changes.
            m_HeroCar.LockMovement(false);
            m_HeroCar.DisableKinematic();

            for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
            {
                GameObject carActor = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
                // Only cars carrying an NPCCar component are unlocked in this loop.
                if(null != carActor && null != carActor.GetComponent<NPCCar>())
                {
                    NPCCar npcCar = carActor.GetComponent<NPCCar>();
                    npcCar.UnLockCarActor();
                    npcCar.DisableKinematic();
                }
            }

            DriveManager.Instance.SetCanDrive(true);
            DriveManager.Instance.Drive();
            // boost
            if (InputManager.Instance.CheckBoost())
            {
                // A boost registered during the unlock window gives the launch acceleration on
                // each frame it is detected.
                AccelerateCarWhenGo();
            }

            UpdateTime();
            UpdateRaceData();
            UpdateUIInRace();
        }
    }

    /////////////////////////////////////////////
    // move camera
    /////////////////////////////////////////////
    void StartShowTimeCamera()
    {
        // Restarts the shared timer that UpdateShowTimeCamera compares against fMoveCameraTime.
        ResetTimer();

        m_currentRaceState = ERaceState.MOVE_CAMMER_STATE;

        if (CameraManager.instance != null)
        {
            CameraManager.instance.Init();
            fMoveCameraTime = CameraManager.instance.GetAllTime();
        }

        m_bFade = false;
    }

    /// <summary>
    /// Latches so the intro sound starts once, on the first frame the loading UI exists and is
    /// inactive.
    /// </summary>
    bool bLoadingisFinish = false;
    void UpdateShowTimeCamera()
    {
        if (!bLoadingisFinish && null != SceneUIManager.Instance.m_Loading && !SceneUIManager.Instance.m_Loading.active)
        {
            bLoadingisFinish = true;
            SoundManager.Instance.PlaySound(10001);
        }

        bool bCheck = false;
        bCheck = InputManager.Instance.CheckSwap();

        m_fTimer += Time.deltaTime;
        // m_bFade latches the exit. Once the intro ends, this branch runs every frame until the
        // start message changes state, hiding the UI and resetting the camera again each time.
        // Only the ready notice is kept to once.
        if (m_fTimer > fMoveCameraTime || bCheck || m_bFade)
        {
            SceneUIManager.Instance.HideIntroUI();
            SoundManager.Instance.FadeSoundToStop(10001, 5f);

            if (!m_bFade)
            {
                m_bFade = true;
            }

            CameraManager.instance.ChangeNormal();
            m_SceneRaceComp.m_bFixUpdate = true;

            SendReadyMessageToServer();
        }
        else
        {
            CameraManager.instance.Update();
        }
    }

    public override void RaceOver(Boolean over)
    {
        base.RaceOver(over);

        // Unfinished drivers get a finishing time before the current race mode is told to finish.
        if (over == true)
        {
            StopAllPlayerCar();
            IFrameWork frameWork = CFrameWork.GetFrameWork();
            IRaceLogicModule raceModule = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            IRaceMode raceMode = raceModule.GetCurrentRaceMode();
            raceMode.FinishRace();
        }
    }

    /// <summary>
    /// For every car with a PlayerData entry not yet finished, adds a ranking-based time and marks
    /// it finished, then writes the entry back with SetPlayerData.
    /// </summary>
    void StopAllPlayerCar()
    {
        for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            Car car = TSingleton<CarManager>.Instance.GetCarByIndex(i);
            if (null != car)
            {
                PlayerData data = new PlayerData();
                if (RaceSceneData.GetPlayerData((UInt64)car.ID, ref data))
                {
                    if (!data.IsFinish)
                    {
                        // Example: Ranking 1 adds 4 + 3 + 0.17 = 7.17 s; Ranking 2 adds 8 + 2 +
                        // 0.34 = 10.34 s; Ranking 3 adds 12 + 1 + 0.51 = 13.51 s.
                        data.SpendTime += data.Ranking * 4 + (data.Ranking * 3) % 4 + data.Ranking * 0.17f; //比上一名慢0。17s
                        data.IsFinish = true;
                        RaceSceneData.SetPlayerData((UInt64)car.ID, data);
                    }
                }
            }
        }
    }
    public override void FinishRace()
    {
        IFrameWork frameWork = CFrameWork.GetFrameWork();
        IRaceLogicModule raceModule = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;

        // The server reports through the race logic module. A client broadcasts MsgFinishRace
        // carrying its hero car ID.
        if (raceModule.IsYouServer())
        {
            raceModule.ServerIsFinishRace();
        }
        else
        {
            MsgFinishRace.Builder msg = new MsgFinishRace.Builder();
            msg.PlayerId = m_HeroCar.ID;
            MsgFinishRace data = msg.Build();
            LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(data, true);
        }
    }

    #region Synchronize Player Information
    void InitNetwork()
    {
        // The movement handler is registered only when EnableCarMovePkg is on. The start and
        // result handlers are always registered.
        playerInfoHandler = new Handler<MsgPlayerData2>(OnPlayerInfoChanaged);
        if (SystemConfig.Instance.EnableCarMovePkg)
        {
            NetHandlerRegistry.Instance.RegistHandler<MsgPlayerData2>(playerInfoHandler);
        }

        startRaceHandler = new Handler<MsgStartRace>(OnStartRace);
        NetHandlerRegistry.Instance.RegistHandler<MsgStartRace>(startRaceHandler);

        if (NetworkManager.Instance.IsClient)
        {
            RaceTrack.RaceWorld.Instance.SetupClient();
        }

        NetHandlerRegistry.Instance.RegistHandler<MsgGameResult>(new Handler<MsgGameResult>(OnGameResult));

        IFrameWork frameWork = CFrameWork.GetFrameWork();
        // Cached for SendReadyMessageToServer.
        pkModule = frameWork.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
    }

    void UninitNetwork()
    {
        // Mirrors InitNetwork, and a client also tears down its RaceWorld client side.
        NetHandlerRegistry.Instance.UnregistHandler<MsgGameResult>(new Handler<MsgGameResult>(OnGameResult));

        NetHandlerRegistry.Instance.UnregistHandler<MsgPlayerData2>(playerInfoHandler);
        NetHandlerRegistry.Instance.UnregistHandler<MsgStartRace>(startRaceHandler);
        if (NetworkManager.Instance.IsClient)
        {
            RaceTrack.RaceWorld.Instance.TeardownClient();
        }
    }

    void SendLocalPlayerInformationToServer()
    {
        if (!SystemConfig.Instance.EnableCarMovePkg)
        {
            return;
        }

        // Allows about 7 sends a second. fLastUpdateTime moves only when a send really happens.
        // Example: last send at 10.00, a call at 10.10 is skipped, a call at 10.15 sends.
        if (Time.time - fLastUpdateTime < 0.1429f)
        {
            return;
        }

        if (!m_bReadyToReceivePkg)
        {
            ATrace.Say("Can't Send LocalPlayer Information To Server!");
            return;
        }

        fLastUpdateTime = Time.time;

        LocalNetFactory.Instance.LocalNet.SessionManager.SendCarsMoves();
    }

    void OnPlayerInfoChanaged(string peerId, RaceProtocol.MsgPlayerData2 message)
    {
        Car casualCar = TSingleton<CarManager>.Instance.GetCar(message.PlayerId);

        // Updates for the local hero are ignored, so its own state is never overwritten. IDs with
        // no car are dropped.
        if (casualCar != null
            && casualCar.ID != m_HeroCar.ID)
        {
            Vector3 position = new Vector3(message.PosX, message.PosY, message.PosZ);
            Vector3 vector = new Vector3(message.VecX, message.VecY, message.VecZ);
            Vector3 accelate = new Vector3(message.Ax, message.Ay, message.Az);
            casualCar.SetPosition(position);
            // The Euler angles are taken in degrees, as Quaternion.Euler expects.
            casualCar.SetRotation(Quaternion.Euler(message.EulerX, message.EulerY, message.EulerZ));
            casualCar.SetVecGlobal(vector);
            casualCar.SetAccelate(accelate);
            casualCar.SetCarState((uint)message.CarState);
        }
    }

    void SendReadyMessageToServer()
    {
        if (!readyMessageSent)
        {
            Debug.Log("Into send ready message to server");
            // The server marks itself ready through the race logic module. A client broadcasts
            // MsgFinishLoadingMap with its hero car ID.
            if (pkModule.IsYouServer())
            {
                Debug.Log("server is ready");
                pkModule.ServerIsReady();
            }
            else
            {
                Debug.Log("client is ready");
                MsgFinishLoadingMap.Builder builder = new MsgFinishLoadingMap.Builder();
                builder.SetPlayerId(m_HeroCar.ID);
                var noticeBuilder = builder.Build();
                LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(noticeBuilder, true);
            }
            readyMessageSent = true;
        }
    }

    public void StopSynchronizeMovementPkg()
    {
        // Halts both movement sends and monster updates.
        m_bReadyToReceivePkg = false;
    }

    void OnStartRace(string peerId, RaceProtocol.MsgStartRace message)
    {
        // On a client, the start message sets the flag and initializes RaceWorld. Every receiver
        // then enters the countdown.
        if (NetworkManager.Instance.IsClient)
        {
            m_bReadyToReceivePkg = true;
            RaceTrack.RaceWorld.Instance.Init();
        }
        BeginCountTime();
        Debug.Log("Client ---->OnStartRace()!");
    }

    public override void BeginCountTime()
    {
        // On the server, the flag and RaceWorld set-up happen here rather than in OnStartRace.
        if (NetworkManager.Instance.IsServer)
        {
            Debug.Log("Server---->BeginCountTime!");
            m_bReadyToReceivePkg = true;
            RaceTrack.RaceWorld.Instance.Init();
        }
        m_currentRaceState = ERaceState.START_TIME_COUNT_STATE;
        SceneUIManager.Instance.InitOnlineGameSceneUI();
        NetworkManager.Instance.SetSendHeartbeat(true);
        // Restarts the timer that UpdateGameStartCounter counts up.
        ResetTimer();
    }

    void OnGameResult(string peerId, RaceProtocol.MsgGameResult msg)
    {
        ATrace.Say("OnGameResult----> Receive Server send finish racing message!");
        // Shows the ranking UI and restarts the shared timer that UpdateResultTime waits on.
        SceneUIManager.Instance.ShowRankUI(true, false);
        ResetTimer();
    }
    #endregion Synchronize Player Information
}
