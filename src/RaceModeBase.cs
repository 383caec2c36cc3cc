/*
 * Shared base for race modes that builds a race scene and tracks its state. Init sets up the
 * global managers, registers the scene's colliders, triggers and start grid, and builds the effect
 * root before creating the hero car and camera. Per frame, UpdateMode drives cars and monsters and
 * UpdateUI draws the start countdown from m_fTimer. RaceOver plays the hero's end animation and
 * settles unfinished results in the shared RaceSceneData records. Uninit undoes the setup. Start
 * points and rotation from InitStartPosition are read by every car creation path and by
 * ReStartGame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 竞速模式基类
internal abstract class RaceModeBase : IRaceMode
{
	/// <summary>
	/// Reported by Inited; Uninit resets it to false.
	/// </summary>
	protected bool m_Init = false;

	/// <summary>
	/// UpdateUI only reacts while this equals START_TIME_COUNT_STATE, and FinishRace moves it to
	/// END_RACE_STATE.
	/// </summary>
	public ERaceState m_currentRaceState = ERaceState.INVAID_STATE;//当前比赛状态
	protected float m_LastGameTime;						// 上一帧的游戏逻辑时间

	protected HeroCar m_HeroCar;					// 玩家载具
	/// <summary>
	/// Root of the car effect objects; it is handed to each car's Init in CreatePlayerCar and
	/// CreateNPCCars.
	/// </summary>
	protected GameObject m_CarEffect;

	// 记录Start点
	protected List<Vector3> m_lstStartPoints = new List<Vector3>();

	// 主镜头
	protected GameObject m_MainCamera;

	// 赛车管理器
	protected SceneRace m_SceneRaceComp = null;

	/// <summary>
	/// Latched by RaceOver so the end-of-race sequence runs once; ReStartGame clears it.
	/// </summary>
	protected bool m_RaceOver = false;
	
	protected  bool m_BgSoundPlayed = false;
	protected float m_iSpendTime;
	#region IRaceMode接口
	// 初始化/反初始化
	protected Quaternion m_kStartRotation;

	protected RaceModeBase() {}

	//初始化
	public virtual void Init(SceneRace scene)
	{
		// Order matters here: CreatePlayerCar reads StartPosition(0) and StartRotation, which
		// exist only after InitStartPosition has run.
		m_SceneRaceComp = scene;
		
		//mission
		TSingleton<PropManager>.Instance.Init();
		TSingleton<CarManager>.Instance.Init();
		RoleFactory.Instance.Init(); //暂时调用
		RandomPickProp.Instance.Init();
		
		//Scene
		InitCollidersData();
		InitTriggers();
		InitStartPosition();
		
		// Runs before CreatePlayerCar, so m_CarEffect exists when HeroCar.Init receives it.
		InstallEffects();

		//create car
		CreatePlayerCar();
		
		//create camera
		m_MainCamera = GameObject.Find("MainCamera");
		// An object named MainCamera must exist. ReStartGame later fetches this component with
		// GetComponent, so it expects Init to have added it.
		SmoothCameraWithBumper followPlayerComponet = m_MainCamera.AddComponent<SmoothCameraWithBumper>();
		
		followPlayerComponet.ResetCamera();

		//disable auto rotate
		Engine.DisableAutoRotate();

		//清理内存
		Resources.UnloadUnusedAssets();
	}
	

	/// <summary>
	/// The hero always takes car slot 0 and start point 0. The user's CarId and UserId are cast
	/// straight to the car model and role enums.
	/// </summary>
	protected virtual void CreatePlayerCar()
	{
		//创建载具
		UserInfo userInfo = LocalUserInfo.Instance.UserInfo;
		GameObject carObject = TSingleton<CarManager>.Instance.CreateCar(0, CarLogicType.RT_HERO, "LocalPlayer", StartPosition(0), StartRotation, (CarModeType)userInfo.CarId);
		if(null != carObject)
		{
			HeroCar car = carObject.GetComponent<HeroCar>();
			car.Init(0, m_CarEffect);
			m_HeroCar = car;
			// NPC cars get the same 1000 mass in CreateNPCCars.
			carObject.rigidbody.mass = 1000.0f;
			
			//让车落地
			car.MoveToGround();
			
			//创建对应role
			GameObject go = TSingleton<CarManager>.Instance.GetCar(0).gameObject;
			
			//创建role
			Role role = RoleFactory.Instance.CreateRole("LocalPlayer",new Vector3(0.0f,0.0f,0.0f), new Quaternion(),(RoleType)userInfo.UserId);
			
			//组装compositer
			RoleCarCompositerFactory.Instance.CreateCompositer(role, go, true);
		}
		else
		{
			Debug.LogError("PlayerCar is null, please check");
		}
	}
	
	/// <summary>
	/// Fills car slots 1 to 5 with distinct NPC roles and skips the role whose car matches the
	/// user's CarId. value is 0 to 7, because Next is never negative, and it bars two roles. Taking
	/// role k in the order Rk, Bear, Molele, Mmt, KuLa, Momo, Puti, role k is skipped when value is
	/// k-1 or k. Yali is skipped when value is 0 or 7. At most three of the eight roles are barred,
	/// so every slot finds one.
	/// </summary>
	protected void CreateNPCCars()
	{
		Dictionary<int,RoleType> temp = new Dictionary<int, RoleType>();
		UserInfo userInfo = LocalUserInfo.Instance.UserInfo;
		// Seeded with whole seconds since startup, so races started within the same second get the
		// same lineup.
		System.Random rnd = new System.Random((int)Time.time);
		// Example: value 3 bars Molele and Mmt. If the user drives car 2002, Rk is barred too, so
		// slots 1 to 5 get Bear, KuLa, Momo, Puti and Yali.
		int value = rnd.Next() % 8;


		// Each slot takes the first allowed role in fixed order. continue moves to the next slot
		// once a car is placed, and temp stops a role being used twice.
		for(int i = 1; i < 6; i ++)
		{
			if(userInfo.CarId != 2002 && !temp.ContainsValue(RoleType.ERk))
			{
				if( value > 1 || value < 0)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_RK", StartPosition(i), StartRotation, CarModeType.CAR_RK);
					temp.Add(i, RoleType.ERk);
					continue;
				}
			}
			if(userInfo.CarId != 2101 && !temp.ContainsValue(RoleType.EBear))
			{
				if(value > 2 || value < 1)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_FRED", StartPosition(i), StartRotation, CarModeType.CAR_BEAR);
					temp.Add(i, RoleType.EBear);
					continue;
				}
			}
			if(userInfo.CarId != 2003 && !temp.ContainsValue(RoleType.EMolele))
			{
				if(value > 3 || value < 2)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_LELE", StartPosition(i), StartRotation, CarModeType.CAR_MOLELE);
					temp.Add(i, RoleType.EMolele);
					continue;
				}
			}
			if(userInfo.CarId != 2201 && !temp.ContainsValue(RoleType.EMmt))
			{
				if(value > 4 || value < 3)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_MMT", StartPosition(i), StartRotation, CarModeType.CAR_RADI);
					temp.Add(i, RoleType.EMmt);
					continue;
				}
				
				
			}
			if(userInfo.CarId != 2004 && !temp.ContainsValue(RoleType.EKuLa))
			{
				if(value > 5 || value < 4)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_KULA", StartPosition(i), StartRotation, CarModeType.CAR_KULA);
					temp.Add(i, RoleType.EKuLa);
					continue;
				}
			}
			if(userInfo.CarId != 2001 && !temp.ContainsValue(RoleType.EMomo))
			{
				if(value > 6 || value < 5)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_MOMO", StartPosition(i), StartRotation, CarModeType.CAR_MOMO);
					temp.Add(i, RoleType.EMomo);
					continue;
				}
			}
			if(userInfo.CarId != 2005 && !temp.ContainsValue(RoleType.EPuti))
			{
				if(value > 7 || value < 6)
				{
					TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_PUTI", StartPosition(i), StartRotation, CarModeType.CAR_PUTI);
					temp.Add(i, RoleType.EPuti);
					continue;
				}
			}
			if(userInfo.CarId != 2006 && !temp.ContainsValue(RoleType.EYali) && value%7 != 0)
			{
				TSingleton<CarManager>.Instance.CreateCar(i, CarLogicType.RT_NPC, "NPC_YALI", StartPosition(i), StartRotation, CarModeType.CAR_YALI);
				temp.Add(i, RoleType.EYali);
				continue;
			}
		}

		// Assumes manager slots 1 and up are exactly the NPCs made above, because temp[i] is read
		// by the same index and throws for a slot with no entry.
		for(int i = 1; i < TSingleton<CarManager>.Instance.GetCarCount(); i ++)
		{
			GameObject go = TSingleton<CarManager>.Instance.GetCar(i).gameObject;
			if(null != go)
			{
				NPCCar car = go.GetComponent<NPCCar>();
				car.Init(i, m_CarEffect);
				go.rigidbody.mass = 1000.0f;
				car.MoveToGround();
				//创建role
				Role role = RoleFactory.Instance.CreateNpcRole("NPC",new Vector3(0.0f,0.0f,0.0f), new Quaternion(),temp[i]);
			
				//组装compositer
				RoleCarCompositerFactory.Instance.CreateCompositer(role, go, false);
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Registers scene colliders with CollisionLayer by group. Road and speed meshes become ground,
	/// guard bars and trees are tagged, prop meshes become obstacles, and the two water objects
	/// become terrain bodies. A group whose root object is missing is skipped.
	/// </summary>
	private void InitCollidersData()
	{
		//Road
		GameObject roads = GameObject.Find("Colliders/Road");
		if(roads != null)
		{
			MeshCollider[] roadColliders = roads.transform.GetComponentsInChildren<MeshCollider>();
			if(roadColliders != null)
			{
				foreach(MeshCollider RC in roadColliders)
				{
					CStaticCollisionBody m_Road = new CStaticCollisionBody(RC.gameObject, EnmCollisionLayer.CL_GROUND);
					CollisionLayer.Instance.AddCollider(m_Road);
				}
			}
		}
		
		//speed Road
		GameObject speedRoads = GameObject.Find("Scene/speed");
		if(speedRoads != null)
		{
			MeshCollider[] speedColliders = speedRoads.transform.GetComponentsInChildren<MeshCollider>();
			if(speedColliders != null)
			{
				foreach(MeshCollider SC in speedColliders)
				{
					CStaticCollisionBody m_Road = new CStaticCollisionBody(SC.gameObject, EnmCollisionLayer.CL_GROUND);
					CollisionLayer.Instance.AddCollider(m_Road);
				}
			}
		}
		
		//Gardbar
		GameObject gardbar = GameObject.Find("Colliders/Gardbar");
		if(gardbar != null)
		{
			Collider[] gardbarColliders = gardbar.transform.GetComponentsInChildren<Collider>();
			if(gardbarColliders != null)
			{
				foreach(Collider GC in gardbarColliders)
				{
					CStaticCollisionBody m_Gardbar = new CStaticCollisionBody(GC.gameObject, EnmCollisionLayer.CL_GARDBAR);
					CollisionLayer.Instance.AddCollider(m_Gardbar);
					GC.tag = "COL_GARDBAR";
				}
			}
		}
		
		//tree
		GameObject tree = GameObject.Find("Colliders/tree");
		if(tree != null)
		{
			Collider[] treeColliders = tree.transform.GetComponentsInChildren<Collider>();
			if(treeColliders != null)
			{
				foreach(Collider TC in treeColliders)
				{
					CStaticCollisionBody m_Tree = new CStaticCollisionBody(TC.gameObject, EnmCollisionLayer.CL_TREE, 2.0f);
					CollisionLayer.Instance.AddCollider(m_Tree);
					TC.tag = "Tree";
				}
			}
		}
		
		//Prop
		GameObject props = GameObject.Find("Colliders/Props");
		if(props != null)
		{
			MeshCollider[] propsColliders = props.transform.GetComponentsInChildren<MeshCollider>();
			if(propsColliders != null)
			{
				foreach(MeshCollider PC in propsColliders)
				{
					CStaticCollisionBody m_Prop = new CStaticCollisionBody(PC.gameObject, EnmCollisionLayer.CL_OBSTACLE);
					CollisionLayer.Instance.AddCollider(m_Prop);
				}
			}
		}
		
		//deepwater
		GameObject deepwater = GameObject.Find("water/waterblack");
		// Only the collider on the water object itself is used, not any on its children.
		if(deepwater != null)
		{
			Collider dw = deepwater.transform.GetComponent<Collider>();
			if(null != dw)
			{
				CTerrainCollisionBody m_Deep = new CTerrainCollisionBody(dw.gameObject, EnmCollisionLayer.CL_DEEPWATER);
				CollisionLayer.Instance.AddCollider(m_Deep);
			}
		}
		
		//shallowwater
		GameObject shallowwater = GameObject.Find("water/waterblue");
		if(shallowwater != null)
		{
			MeshCollider sw = shallowwater.transform.GetComponent<MeshCollider>();
			if(null != sw)
			{
				CTerrainCollisionBody m_Shallow = new CTerrainCollisionBody(sw.gameObject, EnmCollisionLayer.CL_SHALLOWWATER);
				CollisionLayer.Instance.AddCollider(m_Shallow);
			}
		}
	}
	
	
	// 初始化碰撞触发器
	private void InitTriggers()
	{
		//死亡区，离场死亡
		GameObject deathCollide = GameObject.Find("Colliders/DeathCollide");
		if(deathCollide != null)
		{
			// 做个约束
			MeshCollider kMeshBox = deathCollide.transform.GetComponent<MeshCollider>();
			// The death script is attached only if DeathCollide carries a MeshCollider.
			if(null != kMeshBox)
			{
				ClipDeathCollider deathScript = (kMeshBox as MeshCollider).gameObject.AddComponent<ClipDeathCollider>();
			}
		}

		
	}

	//安装特效
	private void InstallEffects()
	{
		//获得摄像机
		UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(Camera));
		// Picks the first camera found with depth at or below -1. FindObjectsOfType gives no fixed
		// order, so when several cameras qualify any one may be chosen. If none qualifies,
		// sceneCamera keeps its previous value.
		foreach(Camera cam in objs)
		{
			if(cam.depth <= -1.0f)
			{
				EffectManager.sceneCamera = cam;
				break;
			}
		}

		//创建载具Graphics的父节点
		m_CarEffect = new GameObject("FX_Root");
		// FX_Root gets three children: a shadow manager node, a sprite manager, and the speed
		// effect that draws through that sprite manager.
		GameObject child = new GameObject("FX_MgrShadow");
		child.transform.parent = m_CarEffect.transform;

		child = new GameObject("FX_MgrSprite");
		child.transform.parent = m_CarEffect.transform;
		Shader puaraticle = Shader.Find(".Garvobex/Sprite");
		// Falls back to the shader asset under Resources when Shader.Find cannot locate it by
		// name.
		if(null == puaraticle)
		{
			puaraticle = Resources.Load("Shader/Sprite") as Shader;
		}
		Material accMat = new Material(puaraticle);
		
		Texture2D accTex = Resources.Load("Effects/texture/Speedy") as Texture2D;
		accMat.SetTexture("_MainTex", accTex);
		MgrSprite spriteMgr = child.AddComponent<MgrSprite>();
		spriteMgr.Init(accMat, 32, CameraClearFlags.Nothing);
		// child is reused for the next node. The sprite manager is initialised above because
		// FXSpeedy receives it in Init.
		child = new GameObject("FX_Speedy");
		child.transform.parent = m_CarEffect.transform;
		FXSpeedy fx = child.AddComponent<FXSpeedy>();
		fx.Init(spriteMgr);
	}

	public Quaternion StartRotation 
	{
		get
		{
			return m_kStartRotation;
		}
	}

	public bool GetRaceOver() 
	{ 
		return m_RaceOver; 
	}

	void InitStartPosition()
	{
		// Clearing first keeps a repeated call from appending a second set of points.
		m_lstStartPoints.Clear();

		// Requires a StartLine object. Its rotation becomes the shared StartRotation, and each
		// child, in hierarchy order, is one grid slot.
		Transform trans = GameObject.Find("StartLine").transform;

		m_kStartRotation = trans.rotation;

		for(int i = 0; i < trans.GetChildCount(); i++)
		{
			m_lstStartPoints.Add(trans.GetChild(i).position);
		}
	}

	public int StartPositionCount
	{
		get
		{
			return m_lstStartPoints.Count;
		}
	}
	
	/// <summary>
	/// Clamps idx into range, so with 4 points an index of 6 returns point 3, and surplus cars
	/// share the last slot. An empty list leaves idx at -1 and the indexer throws, so at least one
	/// StartLine child is needed.
	/// </summary>
	public Vector3 StartPosition(int idx)
	{
		if(idx < 0)
		{
			idx = 0;
		}

		if(idx >= m_lstStartPoints.Count)
		{
			idx = m_lstStartPoints.Count - 1;
		}
		return m_lstStartPoints[idx];
	}

	//反初始化比赛模式
	public virtual void Uninit()
	{
		// 销毁摄像机上的组件
		CameraManager.instance.UnInit();

		// 移除碰撞体
		CollisionLayer.Instance.RemoveAllColliders();
		
		// 摧毁汽车
		TSingleton<CarManager>.Instance.DestroyCar(m_HeroCar.gameObject);
	

		// 清除道具
		TSingleton<PropManager>.Instance.Clear();
        
        // 销毁场景RaceWorld
        RaceTrack.RaceWorld.Instance.Uninit();
        
		// 反初始化HeightMap
		HeightMapManager.Instance.UnInit();

		// 恢复以前摇杆的自动旋转状态
		Engine.EnableAutoRotate();
		
		//清除任务
		TSingleton<PropManager>.Instance.UnInit();
		// These manager teardowns run after the hero car has been destroyed through CarManager,
		// and PropManager is cleared before it is uninitialised.
		TSingleton<CarManager>.Instance.UnInit();
		
		RoleFactory.Instance.UnInit();
		m_Init = false;
		
		Resources.UnloadUnusedAssets();
	}
	
	//更新
	public virtual void UpdateMode()
	{
		// The profiling markers wrap both the car update and the monster update, so the logged
		// time covers both.
		Utility.CPU_Profile_Begin_X();
		TSingleton<CarManager>.Instance.Update();

        // update monster
        RaceTrack.RaceWorld.Instance.UpdateMonsters();

		Utility.CPU_Profile_End_X("CarManager.update = ");
    }

	// 比赛总时间
	public float TotalTime()
	{ 
		// Falls back to 1000 when no config exists for this scene's ID. It reads m_SceneRaceComp,
		// so Init must have run first.
		if(RaceModeFactory.ScenePointMap != null && RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
		{
			return RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].Total_Time;
		}else
		{
			return 1000;
		}
	}
	
	// 比赛总圈数
	public int TotalLap()
	{
		// Falls back to 3 laps, using the same lookup as TotalTime.
		if(RaceModeFactory.ScenePointMap != null && RaceModeFactory.ScenePointMap.ContainsKey(m_SceneRaceComp.iSceneID))
		{
			return RaceModeFactory.ScenePointMap[m_SceneRaceComp.iSceneID].Total_Laps;
		}
		else
		{
			return 3;
		}
	}
	
	// 上一帧的游戏逻辑时间
	public float LastGameTime
	{
		get{ return m_LastGameTime; }
		set{ m_LastGameTime = value; }
	}

	public virtual void RaceOver(bool over) 
	{ 
		// Runs the end sequence only on the first change to true; later calls just store the flag,
		// so RaceOver(false) re-arms it.
		if(over && !m_RaceOver)
		{
			PlayerData playerData = new PlayerData();
			if(RaceSceneData.GetPlayerData((ulong)m_HeroCar.ID, ref playerData))
			{
				// The suffix picks the role's own win or lose clip. Roles not listed here, such as
				// Bear and Mmt, play the bare win or lose clip.
				string playaniS = string.Empty;
				if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.EMomo)
				{
					playaniS = "_mo";
				}
				else if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.ERk)
				{
					playaniS = "_RK";
				}
				else if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.EKuLa)
				{
					playaniS = "_kula";
				}
				else if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.EMolele)
				{
					playaniS = "_molele";
				}
				else if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.EYali)
				{
					playaniS = "_yali";
				}
				else if(m_HeroCar.GetRole(0).RoleID == (int)RoleType.EPuti)
				{
					playaniS = "_puti";
				}
				
				SoundManager.Instance.StopAllSound();
				// Only a first place that actually finished counts as a win.
				if(playerData.Ranking <= 1 && playerData.IsFinish)
				{
					m_HeroCar.PlayAniOnly("win"+playaniS);
					m_HeroCar.GetRole(0).PlaySound(Role.SUCCESS);
				}
				else
				{
					m_HeroCar.PlayAniOnly("lose"+playaniS);
					m_HeroCar.GetRole(0).PlaySound(Role.FAIL);
				}
				if(!playerData.IsFinish)
				{
					// An unfinished hero gets a time penalty from its rank, where (Ranking*3)%4 is
					// integer math; rank 3 adds 12 + 1 + 0.51 = 13.51 seconds. Marking it finished
					// stops UpdateRaceData from adding more time.
					playerData.SpendTime += playerData.Ranking*4 + playerData.Ranking*3%4 + playerData.Ranking*0.17f;
					playerData.IsFinish = true;
					RaceSceneData.SetPlayerData((ulong)m_HeroCar.ID, playerData);
				}

				TSingleton<PropManager>.Instance.DestrotyPropBox();
			}
			// Movement is locked even when the hero has no stored data.
			m_HeroCar.LockMovement(true);
		}
		m_RaceOver = over; 
	}

	public virtual void ReStartGame()
	{
		// Puts the hero back on slot 0 at rest and resets the camera and race counters; Ranking
		// and IsFinish are left untouched.
		m_RaceOver = false;

		//重置载具
		m_HeroCar.SetPosition(StartPosition(0));
		m_HeroCar.SetRotation(StartRotation);
		m_HeroCar.SetVecGlobal(Vector3.zero);
		m_HeroCar.MoveToGround();
		
		//创建camera
		m_MainCamera = GameObject.Find("MainCamera");
		SmoothCameraWithBumper followPlayerComponet = m_MainCamera.GetComponent<SmoothCameraWithBumper>();
		followPlayerComponet.ResetCamera();
		
		if(m_HeroCar != null)
		{
			PlayerData playerData = new PlayerData();
			if(RaceSceneData.GetPlayerData((ulong)m_HeroCar.ID, ref playerData))
			{
				playerData.SpendTime = 0f;
				playerData.ShowLaps = 0;
				playerData.CurLaps = 0;
				playerData.PreBlockNum = 0;
			}
		}

		ResetTimer();
	}
	
	protected void ResetTimer()
	{
		m_fTimer = 0f;
	}

	// 追加倒计时动作
	protected float m_fTimer;

	public virtual void UpdateUI()
	{
		ERaceState paceState = m_currentRaceState;
		switch(paceState)
		{
		case ERaceState.START_TIME_COUNT_STATE:
			Car hero = TSingleton<CarManager>.Instance.GetHeroCar();

			if(m_fTimer > 0)
			{
				// Each number lasts 1.5 units of m_fTimer: 0.5 shows 3, 2.0 shows 2 and 4.0 shows
				// 1. At exactly 0 neither branch runs.
				int second = 3-(int)(m_fTimer/1.5f);
				SceneUIManager.Instance.CountDown(second);
			}
			else if(m_fTimer < 0)
			{
				// A negative timer hides the countdown.
				SceneUIManager.Instance.DisableCountDown();
			}
			break;
		}
	}

	public bool Inited 
	{ 
		get 
		{ 
			return m_Init; 
		} 
	}
	#endregion

	// 判断比赛中，不让重复调用
	protected bool m_InitAccelerate = false;

	// 开跑计算时间
	public virtual void BeginCountTime() {}

	// 结束比赛
	public virtual void FinishRace() 
	{ 
		m_currentRaceState = ERaceState.END_RACE_STATE; 
	}

	protected void AccelerateCarWhenGo()
	{
		// A one-shot boost for the hero; nothing here clears the guard, ReStartGame included.
		if(!m_InitAccelerate)
		{
			m_InitAccelerate = true;
			Car hero = TSingleton<CarManager>.Instance.GetHeroCar();
			if(null != hero)
			{
				hero.AccelerateCar(0.5f);
			}
		}
	}
}
