/*
 * A race against the clock, run as a state machine in UpdateMode. Init loads prop waypoints and
 * the AI track, creates and profiles the NPC cars, hides the scene's item boxes, locks every car
 * and starts the intro camera. The camera state ends after its full duration or on swap input; it
 * then turns on the scene's fixed update and starts the countdown. The countdown unlocks the cars
 * after 4.5 seconds and then enters the race state. Each race frame advances the clock, race data,
 * UI and driving until TotalTime is reached, when the race ends and unfinished cars get a finish
 * time.
 */
using UnityEngine;

/// <summary>
/// 计时模式
/// </summary>
class TimingRaceMode : RaceModeBase
{
    // 相机运镜相关变量
    protected bool m_bFade;
    protected float m_fFadeTime;

    /// <summary>
    /// Replaced by the camera path's total length when a CameraManager exists.
    /// </summary>
    protected float fMoveCameraTime = 20.0f;
    protected float fFadeOutAndInTime = 2.0f;
    protected float fBeginCameraAni = 4.0f;
	
	/// <summary>
	/// Lets sound 10001 start once, on the first camera frame after the loading panel goes
	/// inactive.
	/// </summary>
	private bool bLoadingisFinish = false;
    /// <summary>
    /// <see cref="IRaceMode.Init"/>
    /// </summary>
    public override void Init(SceneRace scene)
    {
        base.Init(scene);

        // Must be set before InitPropWayPoints, which reads the id from this field rather than
        // from its parameter, and before InitRaceAI.
        m_SceneRaceComp = scene;
        InitPropWayPoints(scene.iSceneID);

        CreateNPCCars();
        // Profiles are built after the NPC cars exist, so every car in CarManager gets one.
        RaceTrack.PlayerAIProfileBuilder.Build(TSingleton<CarManager>.Instance.Cars, LocalUserInfo.Instance.TrackLevel);
        InitRaceAI();

        InitScenePropBox();

        // 初始化镜头动画
        StartShowTimeCamera();
        SceneUIManager.Instance.ShowIntroUI();

        //修改状态
        m_HeroCar.LockMovement(true);

        m_HeroCar.EnableKinematic();

        // NPC cars stay locked and kinematic, like the hero, until the countdown passes 4.5
        // seconds.
        for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            GameObject obj = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
            if (obj != null && obj.GetComponent<NPCCar>() != null)
            {
                NPCCar m_NPCCar = obj.GetComponent<NPCCar>();
                m_NPCCar.LockCarActor();
                m_NPCCar.EnableKinematic();
            }
        }


        RaceTrack.RaceWorld.Instance.Init();
        Misc.FunMaker.Instance.StartState();
        // UpdateMode and Uninit do nothing until this is set.
        m_Init = true;
    }

    private void InitRaceAI()
    {
        if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
        {
            Debug.LogError("Do not set the right scene id");
        }
        RaceTrack.RaceWorld raceWorld = RaceTrack.RaceWorld.Instance;
        RaceTrack.RaceWorldTextAssetReader reader = new RaceTrack.RaceWorldTextAssetReader(raceWorld, RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].RaceTrackPath);
        bool read = reader.Read();
        // A failed read is only logged; the mode carries on.
        if (!read)
        {
            Debug.LogError("AI: RaceWorld read fail!");
        }
    }

    private void InitPropWayPoints(int sceneID)
    {
        if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
        {
            Debug.LogError("Do not set the right scene id: " + m_SceneRaceComp.iSceneID);
            return;
        }

        WayPoint.Instance.Init(RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].PropWay);
    }

    /// <summary>
    /// Deactivates the scene's Scene/Item object, so its item boxes are absent in this mode.
    /// </summary>
    private void InitScenePropBox()
    {
        string strPath = "Scene/Item";

        GameObject objPath = GameObject.Find(strPath);

        if (objPath != null)
        {
            objPath.active = false;
        }
    }

    /// <summary>
    /// <see cref="IRaceMode.Uninit"/>
    /// </summary>
    public override void Uninit()
    {
        if (!m_Init)
            return;
        WayPoint.Instance.Destroy();
        for (int i = 1; i <= 5; ++i )
        {
            Car car = TSingleton<CarManager>.Instance.GetCar(i);//Hero已经在CarManager里面删除了，这里要删除其他的NPC
			TSingleton<CarManager>.Instance.DestroyCar(((Component)car).gameObject);
        }

        Misc.FunMaker.Instance.UninitState();
        base.Uninit();
        m_Init = false;
    }

    /// <summary>
    /// Puts cars 1 to 5 back at their start slots with zero velocity on the ground and replays the
    /// intro camera. It also clears the clock and lap fields in the player data of every car other
    /// than the hero.
    /// </summary>
    public override void ReStartGame()
    {
        base.ReStartGame();

        for (int i = 1; i <= 5; ++i)
        {
            Car car = TSingleton<CarManager>.Instance.GetCar(i);
            car.SetPosition(StartPosition(i));
            car.SetRotation(StartRotation);
            car.SetVecGlobal(Vector3.zero);
            car.MoveToGround();
        }

        // 初始化镜头动画
        StartShowTimeCamera();

        //修改状态
        m_HeroCar.LockMovement(true);

        for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            Car m_NPCCar = TSingleton<CarManager>.Instance.GetCarByIndex(i);
            GameObject obj = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
            if (m_NPCCar != null && m_NPCCar != m_HeroCar)
            {
                PlayerData playerData = new PlayerData();
                if (RaceSceneData.GetPlayerData((ulong)m_NPCCar.ID, ref playerData))
                {
                    playerData.SpendTime = 0;
                    playerData.ShowLaps = 0;
                    playerData.CurLaps = 0;
                    playerData.PreBlockNum = 0;
                    playerData.TotalBlockNum = 0;
                    RaceSceneData.SetPlayerData((ulong)m_NPCCar.ID, playerData);
                }
            }
            if (obj != null && obj.GetComponent<NPCCar>() != null)
            {
                NPCCar npcCar = obj.GetComponent<NPCCar>();
                npcCar.LockCarActor();
            }
        }
    }

    /// <summary>
    /// 更新计时模式
    /// <see cref="IRaceMode.UpdateMode"/>
    /// </summary>
    public override void UpdateMode()
    {
        if (!m_Init)
            return;
        // States not listed here only reach base.UpdateMode.
        switch (m_currentRaceState)
        {
            case ERaceState.MOVE_CAMMER_STATE: // 相机运动
                {
                    UpdateShowTimeCamera();
                }
                break;
            case ERaceState.START_TIME_COUNT_STATE:// 倒计时
                {
                    // Each countdown frame stops sound 10001 and sets its volume to 0.5.
                    SoundManager.Instance.StopSound(10001);
                    SoundManager.Instance.SetVolumn(10001, 0.5f);
                    UpdateGameStartCounter();
                }
                break;
            case ERaceState.END_TIME_COUNT_STATE:
            case ERaceState.START_RACE_STATE://开始比赛
                {
                    // Runs once, on the first race frame: starts the music, calls RaceOver(false)
                    // and marks the UI as racing.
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

                    // 驾驶处理
                    DriveManager.Instance.Drive();
                }
                break;
        }
        base.UpdateMode();
    }
    // 更改数据
    private void UpdateRaceData()
    {
        RaceSceneData.UpdateRaceData(this);
    }
    
    /// <summary>
    /// 计算时间
    /// </summary>
    public void UpdateTime()
    {
        //更新一次总时间
        m_iSpendTime += Time.deltaTime;

        if (m_iSpendTime >= TotalTime())
        {
            m_iSpendTime = TotalTime();

            m_currentRaceState = ERaceState.GAME_OVER_RESULT_STATE; //比赛结束

            RaceOver(true);             // 比赛结束，进行结果处理
        }
    }
    // 游戏中的UI 
    private void UpdateUIInRace()
    {
        PlayerData playerData = new PlayerData();
        if (RaceSceneData.GetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, ref playerData))
        {
            SceneUIManager.Instance.ShowTime(playerData.SpendTime);
            SceneUIManager.Instance.ShowLap(playerData.ShowLaps);
            SceneUIManager.Instance.ShowSmallMap();
            SceneUIManager.Instance.ShowSlider(true);
            SceneUIManager.Instance.ShowRealtimeRank();
        }
    }

    // 游戏开始倒计时
    private void UpdateGameStartCounter()
    {
        // 镜头运动完成，开始倒计时
        if (m_fTimer < 5.7f && m_fTimer != -1)// -1 开始比赛
        {
            SoundManager.Instance.PlaySoundEx(60004);
        }
        else
        {
            SoundManager.Instance.StopSound(60004);
        }

        if (m_fTimer == -1)
        {
            m_currentRaceState = ERaceState.START_RACE_STATE;
        }

        m_fTimer += Time.deltaTime;

        if (m_fTimer > 5.5f)
        {
            m_fTimer = -1;
        }

        //开始比赛
        if (m_fTimer > 4.5f)
        {
            m_HeroCar.LockMovement(false);
            m_HeroCar.DisableKinematic();

            for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
            {
                GameObject obj = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
                if (obj != null && obj.GetComponent<NPCCar>() != null)
                {
                    NPCCar m_NPCCar = obj.GetComponent<NPCCar>();
                    m_NPCCar.UnLockCarActor();
                    m_NPCCar.DisableKinematic();
                }
            }

            DriveManager.Instance.SetCanDrive(true);
            DriveManager.Instance.Drive();

            // Holding boost during this window gives the start acceleration.
            if (InputManager.Instance.CheckBoost())
            {
                AccelerateCarWhenGo();
            }

            UpdateTime();
            UpdateRaceData();
            UpdateUIInRace();
            Misc.FunMaker.Instance.Active = true;
        }
    }
    // 开始展示镜头
    private void StartShowTimeCamera()
    {
        ResetTimer();
        m_currentRaceState = ERaceState.MOVE_CAMMER_STATE;
        if (CameraManager.instance != null)
        {
            CameraManager.instance.Init();
            fMoveCameraTime = CameraManager.instance.GetAllTime();
        }
        m_bFade = false;
    }
    // 实时更新镜头
    private void UpdateShowTimeCamera()
    {
		if(!bLoadingisFinish && SceneUIManager.Instance.m_Loading!=null && !SceneUIManager.Instance.m_Loading.active ) {
			bLoadingisFinish = true;
			SoundManager.Instance.PlaySound(10001);
		}
		
        bool bSwap = false;

        bSwap = InputManager.Instance.CheckSwap();

        m_fTimer += Time.deltaTime;

        if (m_fTimer > fMoveCameraTime || bSwap || m_bFade)
        {
            SceneUIManager.Instance.HideIntroUI();
            SoundManager.Instance.FadeSoundToStop(10001, 5.0f);//循环音效的

            if (!m_bFade)
            {
                m_bFade = true;
            }

			CameraManager.instance.ChangeNormal();

			m_SceneRaceComp.m_bFixUpdate = true;
            // 逻辑修改
            m_currentRaceState = ERaceState.START_TIME_COUNT_STATE;
            SceneUIManager.Instance.InitSceneUI();
            ResetTimer();
        }
        else
        {
            CameraManager.instance.Update();
        }
    }
    /// <summary>
    /// 比赛结束
    /// </summary>
    public override void RaceOver(bool over)
    {
        base.RaceOver(over);
        
        if (over)
        {
            StopAllNPCCar();
            SceneUIManager.Instance.ShowRankUI();
        }
    }

    /// <summary>
    /// Covers every car in CarManager, hero included. Each unfinished car gets its current time
    /// plus Ranking*4 + (Ranking*3 % 4) + Ranking*0.17: rank 2 adds 8 + 2 + 0.34 = 10.34 seconds,
    /// and rank 3 adds 12 + 1 + 0.51 = 13.51.
    /// </summary>
    private void StopAllNPCCar()
    {
        for (int i = 0; i <TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            Car m_NPCCar = TSingleton<CarManager>.Instance.GetCarByIndex(i);
            if (m_NPCCar != null)
            {
                PlayerData playerData = new PlayerData();
                if (RaceSceneData.GetPlayerData((ulong)m_NPCCar.ID, ref playerData))
                {
                    if (!playerData.IsFinish)
                    {
                        playerData.SpendTime = playerData.SpendTime + playerData.Ranking * 4 + playerData.Ranking * 3 % 4 + playerData.Ranking * 0.17f;
                        playerData.IsFinish = true;
                        RaceSceneData.SetPlayerData((ulong)m_NPCCar.ID, playerData);
                    }
                }
            }
        }
    }
}
