/*
 * Drives a single-player prop race through a per-frame state machine built on RaceModeBase. Init
 * loads the scene's way points, prop boxes and AI track, spawns the NPC cars and freezes every
 * car. It then starts a camera flyover. UpdateMode steps through three phases: the flyover ends on
 * a timeout or swap input, a countdown unfreezes the cars after 4.5 seconds, and then the race
 * runs. During the race it advances the clock and updates the race data, the UI and the driving.
 * Reaching the total time ends the race, and RaceOver then adds ranking-based time penalties to
 * every car that has not finished. ReStartGame puts cars 1 to 5 back on the grid and resets the
 * other players' lap data.
 */
using GameLogic;
using RaceTrack;
using UnityEngine;

class PropRaceMode : RaceModeBase
{
	/// <summary>
	/// One PlayerData reused as the ref buffer for every RaceSceneData lookup in this class; any
	/// changes go back through SetPlayerData.
	/// </summary>
	private PlayerData data = new PlayerData();

	public PropRaceMode()
	{
	}

	public override void Init(SceneRace scene)
	{
		base.Init(scene);
		// This must be set before the helpers below, because they read the scene ID from it
		// instead of from their parameter.
		m_SceneRaceComp = scene;

		InitPropWayPoints(scene.iSceneID);
		InitScenePropBox();
		CreateNPCCars();
		PlayerAIProfileBuilder.Build(TSingleton<CarManager>.Instance.Cars, LocalUserInfo.Instance.TrackLevel);

		InitRaceAI();
		StartShowTimeCamera();

		SceneUIManager.Instance.ShowIntroUI();

		// The hero car is locked and kinematic, and so are the NPCs in the loop below, until
		// UpdateGameStartCounter passes 4.5 seconds.
		m_HeroCar.LockMovement(true);
		m_HeroCar.EnableKinematic();

		for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); ++i)
		{
			GameObject go = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
			if (null != go && null != go.GetComponent<NPCCar>())
			{
				NPCCar npcCar = go.GetComponent<NPCCar>();
				npcCar.LockCarActor();
				npcCar.EnableKinematic();
			}
		}

		RaceWorld.Instance.Init();

		Misc.FunMaker.Instance.StartState();
		
		m_Init = true;
	}
	
	void InitScenePropBox()
	{
		string parentName = "Scene/Item";
		GameObject gameLevelRoot = GameObject.Find(parentName);
		if (null == gameLevelRoot)
		{
			gameLevelRoot = new GameObject(parentName);
		}
		
		// If the scene ID has no entry, no prop boxes are placed, but the Item root object is
		// still created.
		if (RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
		{
			TSingleton<PropManager>.Instance.SetScenePropBoxes(RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].SceneBox,gameLevelRoot);
		}
	}
	
	void InitPropWayPoints(int sceneID)
	{
		if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
		{
			Debug.LogError("Do not set the right scene id: " + m_SceneRaceComp.iSceneID);
			return;
		}
		
		WayPoint.Instance.Init(RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].PropWay);
	}

	void InitRaceAI()
	{
		if (!RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
		{
			Debug.LogError("Do not set the right scene id");
			return;
		}
		
		RaceWorld rw = RaceWorld.Instance;
		// The AI track path comes from the same ScenePointMap entry; a failed read is only logged
		// and Init carries on.
		RaceWorldTextAssetReader reader = new RaceWorldTextAssetReader(rw, RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].RaceTrackPath);
		bool bRet = reader.Read();
        if (!bRet) Debug.LogError("AI: RaceWorld read fail!");
	}

	public override void Uninit()
	{
		if (!m_Init)
			return;
		
		WayPoint.Instance.Destroy();

		// Cars are looked up by IDs 1 to 5, which ReStartGame also assumes when it repositions the
		// grid.
		for (int i = 1; i <= 5; ++i)
		{			
			Car car = TSingleton<CarManager>.Instance.GetCar(i);
			TSingleton<CarManager>.Instance.DestroyCar(car.gameObject);
		}

		Misc.FunMaker.Instance.UninitState();

		base.Uninit();
	}
	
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

		StartShowTimeCamera();

		m_HeroCar.LockMovement(true);

		for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); ++i)
		{			
			Car tempCar = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			GameObject go = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
			// The hero's data is skipped here, and so is any car with no player data; NPCs get
			// their actor locked again, but not their kinematic state.
			if (null != tempCar && m_HeroCar != tempCar && RaceSceneData.GetPlayerData((ulong)tempCar.ID, ref data))
			{
				data.SpendTime = 0f;
				data.ShowLaps = 0;
				data.CurLaps = 0;
				data.PreBlockNum = 0;
				data.TotalBlockNum = 0;
				RaceSceneData.SetPlayerData((ulong)tempCar.ID, data);
			}
			if (null != go && null != go.GetComponent<NPCCar>())
			{
				NPCCar npcCar = go.GetComponent<NPCCar>();
				npcCar.LockCarActor();
			}
		}
	}

	private void CreateRemotePlayerCars()
	{
		int ID = 7;
		// Spawns car ID 7 on grid slot 5 as a player-type car with a 1000 mass, then pairs it with
		// a new role through the compositer factory.
		GameObject go = TSingleton<CarManager>.Instance.CreateCar(ID, CarLogicType.RT_PLAYER, "Player", StartPosition(5), StartRotation, CarModeType.CAR_RADI);
		PlayerCar playerCar = go.GetComponent<PlayerCar>();
		playerCar.Init(ID, m_CarEffect);
		go.rigidbody.mass = 1000f;
		playerCar.MoveToGround();

		Role role = RoleFactory.Instance.CreateRole("RemotePlayer", new Vector3(0, 0, 0), new Quaternion(), RoleType.EMmt);
		RoleCarCompositerFactory.Instance.CreateCompositer(role, go, false);
	}

	public override void UpdateMode()
	{
		if (!m_Init) return;
		
		switch (m_currentRaceState)
		{
		case ERaceState.MOVE_CAMMER_STATE:
		{
			UpdateShowTimeCamera();
		}
			break;
			
		case ERaceState.START_TIME_COUNT_STATE:
		{
			SoundManager.Instance.StopSound(10001);
			SoundManager.Instance.SetVolumn(10001, 0.5f);
			UpdateGameStartCounter();
		}
			break;

		// Both states share the race loop, and the guard makes the music, RaceOver(false) and the
		// race-started flag run once on the first frame.
		case ERaceState.END_TIME_COUNT_STATE:
		case ERaceState.START_RACE_STATE:
		{
			if (!m_BgSoundPlayed)
			{
				SoundManager.Instance.PlayBackgroundMusic();
				m_BgSoundPlayed=true;
				RaceOver(false);
				SceneUIManager.Instance.SetRaceStarted(true);		
			}

			UpdateTime();
			UpdateRaceData();
			UpdateUIInRace();
			DriveManager.Instance.Drive();
		}
			break;
		default:
			break;
		}

		base.UpdateMode();
	}

	private void UpdateRaceData()
	{
		RaceSceneData.UpdateRaceData(this);
	}

	/// <summary>
	/// The clock is clamped to TotalTime, so the final frame reports exactly the limit before
	/// switching to the result state and calling RaceOver(true).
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

	private void UpdateUIInRace()
	{
		if (RaceSceneData.GetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, ref data))
		{
			SceneUIManager.Instance.ShowTime(data.SpendTime);
			SceneUIManager.Instance.ShowLap(data.ShowLaps);
			SceneUIManager.Instance.ShowSmallMap();
			SceneUIManager.Instance.ShowSlider(true);
			SceneUIManager.Instance.ShowRealtimeRank();
		}
	}
    /// <summary>
    /// Runs each frame of the countdown and reuses the timer: for example, with 0.02 second frames,
    /// 5.49 becomes 5.51 and is set to -1, so the unlock block is skipped on that frame. On the
    /// next frame the -1 value stops the beep and switches to START_RACE_STATE.
    /// </summary>
    private void UpdateGameStartCounter()
	{
		if (m_fTimer < 5.7f && m_fTimer != -1f)
			SoundManager.Instance.PlaySoundEx(60004);
		else
			SoundManager.Instance.StopSound(60004);

		if (m_fTimer == -1f)
		{
			m_currentRaceState = ERaceState.START_RACE_STATE;
			InputManager.Instance.bTouchMode_Break = false;
		}
		
		m_fTimer += Time.deltaTime;		
		if (m_fTimer > 5.5f)
		{
			m_fTimer = -1f;
		}
		
		// From 4.5 to 5.5 seconds, every frame unlocks the cars and runs driving, timing and the
		// UI, so the race clock starts before the state changes. Boost input in this window calls
		// AccelerateCarWhenGo.
		if (m_fTimer > 4.5f)
		{
			m_HeroCar.LockMovement(false);
			m_HeroCar.DisableKinematic();

			for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); ++i)
			{
				GameObject go = TSingleton<CarManager>.Instance.GetCarByIndex(i).gameObject;
				if (null != go && null != go.GetComponent<NPCCar>())
				{
					NPCCar npcCar = go.GetComponent<NPCCar>();
					npcCar.UnLockCarActor();
					npcCar.DisableKinematic();
				}
			}

			DriveManager.Instance.SetCanDrive(true);
			DriveManager.Instance.Drive();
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

	private void StartShowTimeCamera()
	{
		ResetTimer();
		m_currentRaceState = ERaceState.MOVE_CAMMER_STATE;

		if (CameraManager.instance != null)
        {
            CameraManager.instance.Init();
            // The flyover length is 20 seconds unless a CameraManager exists to report the total
            // time of its path.
            fMoveCameraTime = CameraManager.instance.GetAllTime();
        }
		m_bFade = false;
	}
	
	/// <summary>
	/// The flag makes sound 10001 start only once, on the first frame where the loading UI exists
	/// and is inactive.
	/// </summary>
	bool bLoadingisFinish=false;
	float fMoveCameraTime=20f;
	private bool m_bFade;

	private void UpdateShowTimeCamera()
	{
		if(!bLoadingisFinish&&null!=SceneUIManager.Instance.m_Loading&&!SceneUIManager.Instance.m_Loading.active)
		{
			bLoadingisFinish=true;
			SoundManager.Instance.PlaySound(10001);
		}

		bool bSwap = false;

		bSwap = InputManager.Instance.CheckSwap();
		
		m_fTimer += Time.deltaTime;
		// Once m_bFade is set it stays set; any trigger ends the flyover in the same frame,
		// enables fixed updates on the scene and starts the countdown from a reset timer.
		if(m_fTimer > fMoveCameraTime || bSwap||m_bFade)
		{
			SceneUIManager.Instance.HideIntroUI();
			SoundManager.Instance.FadeSoundToStop(10001, 5.0f);

			if(!m_bFade)
			{
				m_bFade=true;
			}

			CameraManager.instance.ChangeNormal();

			m_SceneRaceComp.m_bFixUpdate = true;
			m_currentRaceState = ERaceState.START_TIME_COUNT_STATE;
			SceneUIManager.Instance.InitSceneUI();
			ResetTimer();
		}
		else
		{
			CameraManager.instance.Update();
		}
	}

	public override void RaceOver(bool over)
	{
		base.RaceOver(over);

		if (over)
		{
			StopAllNPCCar();
			
			SceneUIManager.Instance.ShowRankUI();
		}
	}

	private void StopAllNPCCar()
	{
		for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); ++i)
		{			
			Car tempCar = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if (null != tempCar && RaceSceneData.GetPlayerData((ulong)tempCar.ID, ref data) && !data.IsFinish)
			{
				// Adds a penalty that grows with ranking: ranking 2 gives 2*4 + (6 % 4) + 0.34 =
				// 10.34 seconds. Each car is then marked finished so it is not penalised twice.
				data.SpendTime += (data.Ranking) * 4f + (data.Ranking * 3) % 4 + 0.17f * (data.Ranking);
				data.IsFinish = true;
				RaceSceneData.SetPlayerData((ulong)tempCar.ID, data);
			}
		}
	}
}
