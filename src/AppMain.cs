/*
 * Keeps one persistent AppMain object that runs the game loop and handles app-level transitions.
 * The Instance getter creates it on first access and keeps it across scene loads. Start loads
 * resources, while Init is not called from this class and guards itself with m_bInit. Update,
 * FixedUpdate and OnGUI forward each frame to the framework. OnApplicationPause tears down an
 * online race and networking when the app goes to the background, and on return routes back to the
 * lobby. The fields showAlert and onCallBack hold a pending alert across those scene loads until
 * OnLevelWasLoaded sees the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using FrameWork;
using GameLogic;
using GameNetwork;
using CyvoRio;

public class AppMain : MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance; OnApplicationQuit resets it to null, so a later access builds a
	/// new object.
	/// </summary>
	static AppMain instance;

	/// <summary>
	/// Set at the end of Init and cleared by Uninit, so Init does its setup once per Uninit cycle.
	/// </summary>
	private bool m_bInit = false;
    private string m_currentPlatform = string.Empty;
    /// <summary>
    /// When true, Update and FixedUpdate return at once, so no input, resource, framework, engine
    /// or network work runs; OnGUI is not gated by it.
    /// </summary>
    public bool Pause = false;
    public string channel;
    public string currVersion;
	
	/// <summary>
	/// Fetched once in the constructor for the per-frame calls, while the mode properties below
	/// call CFrameWork.GetFrameWork again on every access.
	/// </summary>
	private FrameWork.CFrameWork framework;
    private RaceLogicModule m_RaceSceneModule;
    private ResourceModule m_ResourceModule;
    private LoginModule m_LoginModule;
		
	/// <summary>
	/// Creates the three modules without initializing them: StartLoadResource initializes the
	/// resource module, and Init initializes the race and login modules.
	/// </summary>
	private AppMain()
	{
		framework = CFrameWork.GetFrameWork() as FrameWork.CFrameWork;
        m_RaceSceneModule = new RaceLogicModule();
        m_ResourceModule = new ResourceModule();
        m_LoginModule = new LoginModule();
	}
    public InputManager Input
    {
        get { return InputManager.Instance; }
    }

    public SceneManager SceneMgr
    {
        get { return SceneManager.Instance; }
    }
    public bool GameCenterTried
    {
        get;
        set;
    }
	public static AppMain Instance
    {
		get
        {
			if(instance == null)
            {
				// The component lives on a new GameObject, and DontDestroyOnLoad keeps it alive
				// across scene loads, so the alert state below survives the lobby reloads.
				instance = new GameObject("AppMain").AddComponent<AppMain>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
        print("Starting " + Time.time);
        // The scene object named "GUI Text" is also kept across scene loads.
        GameObject aa = GameObject.Find("GUI Text");
        DontDestroyOnLoad(aa);

        //Load data
        StartCoroutine("StartLoadResource");
        print("Before WaitAndPrint Finishes " + Time.time);
	}
	
    private IEnumerator StartLoadResource()
    {
        // Initializes the resource module with the framework, then yields once, so the coroutine
        // ends on the following frame.
        m_ResourceModule.Init(framework);
        yield return 0;
    }
    /// <summary>
    /// 初始化程序
    /// </summary>
	public void Init()
    {
        if (m_bInit)
        {
            return;
        }
		
		// Config is loaded before the shop data, engine, scenes, modules and network are set up,
		// and Uninit saves it back.
		SystemConfig.Instance.Load();
        TSingleton<ShopDataManager>.Instance.Init();

        //初始化AngleLanguage库
        Engine.Init();
		UTResourceManager.Start();
		SceneManager.Instance.Init();

        m_RaceSceneModule.Init(framework);
        m_LoginModule.Init(framework);
		NetworkManager.Instance.Init();

        // The FlurryBinding session started here is stopped in Uninit, and the screen is kept
        // awake until a pause turns wake off.
        FlurryBinding.StartSession();
        UtilBinding.SetScreenWake(true);

		m_bInit = true;
	}
	/// <summary>
    /// 帧时间 UPDATE
    /// </summary>
	void Update()
	{
        if(true == Pause)
        {
        	return;
        }
		
        // Each time CheckI returns true, the AutoUseProps setting flips.
        if (InputManager.Instance.CheckI ())
		{
			SystemConfig.Instance.AutoUseProps = !SystemConfig.Instance.AutoUseProps;
		}
        // Per-frame order: resource manager, then the framework with the current time, then the
        // engine, then the pending network send.
        UTResourceManager.FixedUpdate();

        framework.Update(Time.time);

        Engine.Update();

        // Runs only when a local network with a session manager exists, and comes after the other
        // updates so it is the frame's last step.
        if (LocalNetFactory.Instance.LocalNet != null && LocalNetFactory.Instance.LocalNet.SessionManager != null)
        {
            LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();
        }
	}

    /// <summary>
    /// FixedUpdae 固定更新物理帧
    /// </summary>
    void FixedUpdate()
    {
        if (true == Pause)
        {
            return;
        }

        framework.FixedUpdate();

    }
	
	/// <summary>
	/// Unlike Update and FixedUpdate, this forwards to the framework even while Pause is set.
	/// </summary>
	void OnGUI()
    {

		// 刷新UIHelper
		
		framework.OnGUI();
	}
	/// <summary>
    /// 退出 必须调用
    /// </summary>
	public void Uninit()
	{
        // The session is stopped and config saved before the modules and engine shut down;
        // clearing m_bInit lets Init run again.
        FlurryBinding.StopSession();

        SystemConfig.Instance.Save();
        m_RaceSceneModule.Uninit();
        m_LoginModule.Uninit();
        m_ResourceModule.Uninit();
        Engine.Shutdown();
        m_bInit = false;
	}

    public void OnApplicationQuit()
    {
        // Runs Uninit first, then clears the static instance.
        Uninit();

        Debug.Log("OnApplicationQuit()!");

        instance = null;
    }
    public string GetCurrentSystemLanguage()
    {
        // Returns the fixed code "zh-Hans", so each language check in the alert methods below
        // takes its first branch.
        string language = "zh-Hans";
        return language;
    }
    public string GetCurrentPlatform()
    {
        if (m_currentPlatform != string.Empty)
        {
            return m_currentPlatform;
        }
        return m_currentPlatform;
    }
    /// <summary>
    /// 竞速模式Speed
    /// </summary>
    public bool IsSpeedMode
    {
        get
        {
            // True only for OnlineTimingMode or SpeedSingleMode; a missing framework or race logic
            // module yields false.
            IFrameWork fw = CFrameWork.GetFrameWork();
            if (fw != null)
            {
                IRaceLogicModule module = fw.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                if (module != null)
                {
                    if (module.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                        module.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

    }

    /// <summary>
    /// 当前是否在线模式下(竞速在线模式和普通在线模式)
    /// </summary>
    public bool IsOnlineMode
    {
        get
        {
            // Asks the race logic module on each access; false when the framework or the module is
            // missing.
            IFrameWork fw = CFrameWork.GetFrameWork();
            if (fw != null)
            {
                IRaceLogicModule module = fw.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                if (module != null && module.IsOnlineMode())
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool IsServer
    {
        get
        {
            IFrameWork fw = CFrameWork.GetFrameWork();
            if (fw != null)
            {
                IRaceLogicModule module = fw.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                // Server and client both require online mode and split on IsYouServer, so for a
                // given module state at most one of IsServer and IsClient is true.
                if (module != null && module.IsOnlineMode() && module.IsYouServer())
                {
                    return true;
                }
            }

            return false;
        }
    }

    public bool IsClient
    {
        get
        {
            IFrameWork fw = CFrameWork.GetFrameWork();
            if (fw != null)
            {
                IRaceLogicModule module = fw.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                if (module != null && module.IsOnlineMode() && !module.IsYouServer())
                {
                    return true;
                }
            }

            return false;
        }
    }

    public IRaceMode RaceMode
    {
        get
        {
            // Returns null when the framework or race logic module is unavailable, so callers must
            // check the result.
            IFrameWork fw = CFrameWork.GetFrameWork();
            if (fw != null)
            {
                IRaceLogicModule module = fw.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                if (module != null)
                {
                    return module.GetCurrentRaceMode();
                }
            }

            return null;
        }
    }




    public delegate void AlertDismissedDelegate();
    /// <summary>
    /// True only from a pause until the end of the matching resume handling.
    /// </summary>
    public bool isIntoBackground = false;
    public bool showAlert = false;
    /// <summary>
    /// Invoked by OnLevelWasLoaded once the lobby is loaded; set by LoadOnlineGameLevel,
    /// QuitOnlineGame and the race-scene resume path.
    /// </summary>
    public AlertDismissedDelegate onCallBack = null;
    /// <summary>
    /// Timer from the latest LoadOnlineGameLevel or QuitOnlineGame;
    /// DelayLoadingOnlineGameLobbyLevel destroys its GameObject.
    /// </summary>
    private DelayDelegateTimer timer;
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            isIntoBackground = true;

            Debug.Log("Into Pause");
            // In online mode the race is torn down before suspension: all sounds stop, sound 60002
            // starts unless already playing, the race mode is uninitialized, props cleared, rank
            // UI hidden and stereo audio cleared.
            if (IsOnlineMode)
            {
                Debug.Log("into background");
                SoundManager.Instance.StopAllSound();
                if (!SoundManager.Instance.IsPlaying(60002))
                {
                    SoundManager.Instance.PlaySoundEx(60002);
                }

                RaceModeFactory.CurrentRaceMode.Uninit();
                TSingleton<PropManager>.Instance.Clear();
                SceneUIManager.Instance.HideRankUI();
                SoundManager.Instance.ClearSteroAudios();
            }
            else
            {
                Debug.Log("Not online Mode");
            }

            // Networking is stopped on every pause, online or not, in whichever role is active.
            if (NetworkManager.Instance.IsClient)
            {
                NetworkManager.Instance.StopClient();
            }
            else if (NetworkManager.Instance.IsServer)
            {
                NetworkManager.Instance.StopServer();
            }



        }
        else
        {
            Debug.Log("Out Pause");

            // On resume the network is marked available and driving is reset before deciding
            // whether the player may drive.
            NetworkManager.Instance.IsNetworkAvaliable = true;
            DriveManager.Instance.Reset();

            // The cast yields null when the current race mode is not a RaceModeBase, and then
            // driving is re-enabled.
            RaceModeBase CurrentRaceMode = RaceModeFactory.CurrentRaceMode as RaceModeBase;
            if (CurrentRaceMode != null && CurrentRaceMode.GetRaceOver())
            {
                DriveManager.Instance.SetCanDrive(false);
            }
            else
            {
                DriveManager.Instance.SetCanDrive(true);
            }

            // Flags the eight online multiplayer scenes; the flag picks the reload route below and
            // decides whether the pause UI is shown.
            bool isInOnlinePvPScene = false;
            switch (SceneManager.Instance.CurGameSceneId)
            {
                case (int)GameSceneId.OnlineTandomModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineBalloonModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineBombModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineCollectionModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineProgressiveModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineSpeedModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineTourTheGlobeModeScene:
                    isInOnlinePvPScene = true;
                    break;
                case (int)GameSceneId.OnlineTreasureModeScene:
                    isInOnlinePvPScene = true;
                    break;
                default:
                    break;
            }

            if (SceneManager.Instance.CurGameSceneId == (int)GameSceneId.HallMainScene)
            {
                //如果当前场景为Loby 游戏场景 先清空玩家信息列表 然后实例化对象 
                GameDataManager.Instance.RemoveAllPlayers();
                NetworkManager.Instance.StartClient();
            }
            else if (SceneManager.Instance.CurGameSceneId == (int)GameSceneId.RaceScene ||
                SceneManager.Instance.CurGameSceneId == (int)GameSceneId.RaceBuildingScene)
            {
                //从游戏场景推出后 一定会重新load lobbyscene  此时会触发OnLevelWasLoaded方法，此方法会调用弹出警告窗口

                onCallBack = ShowIntoBackgroundAlert;
                showAlert = true;
                SceneManager.Instance.LoadLevel((int)GameSceneId.HallMainScene);
            }
            else if (IsOnlineMode && isInOnlinePvPScene)
            {
                // The other online multiplayer scenes go through the empty level and a delayed
                // lobby load.
                LoadOnlineGameLevel(ShowIntoBackgroundAlert);
            }

            // The pause UI is shown only in an online multiplayer scene while online mode is off;
            // otherwise only a log line is written.
            if (isInOnlinePvPScene && !IsOnlineMode)
            {
                if (SceneUIManager.Instance.m_SceneUIController != null)
                {
                   
                    SceneUIManager.Instance.m_SceneUIController.ShowPause();
                }
            }
            else
            {
                Debug.Log("Can't Pause Now");
            }

            isIntoBackground = false;
        }
        // Screen wake is turned off while paused and back on when resumed.
        UtilBinding.SetScreenWake(!pause);

    }

    public void LoadOnlineGameLevel(AlertDismissedDelegate callBack)
    {

        // The pending alert and callback are set before any level loads, so OnLevelWasLoaded finds
        // them when the lobby arrives.
        showAlert = true;
        onCallBack = callBack;
        NetworkManager.Instance.notDealPeerDisconnected = true;

        if (null !=  SceneUIManager.Instance.m_Loading)
        {
            SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
        }

        // Loads the empty level and unloads unused assets, then starts a 3 second timer that loads
        // the lobby. The timer's object is kept across loads so the empty level does not destroy
        // it.
        SceneManager.Instance.LoadEmptyLevel();
		Resources.UnloadUnusedAssets();	
        timer = DelayDelegateTimer.Create();
        timer.InitTimer(3.0f, DelayLoadingOnlineGameLobbyLevel);
        timer.StartTimer();
        DontDestroyOnLoad(timer.gameObject);
    }

        
    public void QuitOnlineGame(AlertDismissedDelegate callBack)
    {
        // The current network role is stopped first. The alert state is set on every call, but the
        // teardown and delayed lobby load run only in an online multiplayer scene with online mode
        // on.
        if (NetworkManager.Instance.IsClient)
        {
            NetworkManager.Instance.StopClient();
        }
        else if (NetworkManager.Instance.IsServer)
        {
            NetworkManager.Instance.StopServer();
        }

        showAlert = true;
        onCallBack = callBack;
        bool isOnlinePvPScene = false;
        switch (SceneManager.Instance.CurGameSceneId)
        {
            case (int)GameSceneId.OnlineTandomModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineBalloonModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineBombModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineCollectionModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineProgressiveModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineSpeedModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineTourTheGlobeModeScene:
                isOnlinePvPScene = true;
                break;
            case (int)GameSceneId.OnlineTreasureModeScene:
                isOnlinePvPScene = true;
                break;
            default:
                break;
        }

        if(isOnlinePvPScene && Instance.IsOnlineMode)
        {   
            // Show Loading Object
            if (null != SceneUIManager.Instance.m_Loading)
            {
                SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
                SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
            }
            // The empty level load starts before the race mode, props, rank UI and audio are
            // cleared, as in the online pause path.
            SceneManager.Instance.LoadEmptyLevel();
            Debug.Log("One player leave the race, back to lobby!!!");
            SoundManager.Instance.StopAllSound();
            RaceModeFactory.CurrentRaceMode.Uninit();
            TSingleton<PropManager>.Instance.Clear();
            SceneUIManager.Instance.HideRankUI();
            SoundManager.Instance.ClearPauseMonoSound();
            SoundManager.Instance.ClearSteroAudios();
			Resources.UnloadUnusedAssets();	
            timer = DelayDelegateTimer.Create();
            timer.InitTimer(3.0f, DelayLoadingOnlineGameLobbyLevel);
            timer.StartTimer();
            DontDestroyOnLoad(timer.gameObject);
        }   
    }
    private void DelayLoadingOnlineGameLobbyLevel()
    {
        Debug.Log("Reload DelayLoadingOnlineGameLobbyLevel ");
        // Requires LocalNet to be set, since it is used here without the null check that Update
        // applies.
        LocalNetFactory.Instance.LocalNet.StopClient();
        SceneManager.Instance.LoadLevel((int)GameSceneId.HallMainScene);
        DestroyObject(timer.gameObject);

    }
    public void ShowIntoBackgroundAlert()
    {
        Debug.Log("ShowIntoBackgroundAlert");
        string title, ok;
        string language = AppMain.Instance.GetCurrentSystemLanguage();

        if (language == "zh-Hans")
        {
            title = "游戏进入后台模式时将断开网络连接";
            ok = "好";
        }
        else if (language == "zh-Hant")
        {

            title = "遊戲進入後臺模式時將斷開網絡連接";
            ok = "好";
        }
        else
        {
            title = "You will be disconnected if the App is in background mode.";
            ok = "OK";
        }
    }
    public void ShowOtherDisconnectedAlert()
    {
        Debug.Log("ShowOtherDisconnectedAlert");

        string title, ok;
        string language = AppMain.Instance.GetCurrentSystemLanguage();

        if (language == "zh-Hans")
        {
            title = "网络连接丢失。";
            ok = "好";
        }
        else if (language == "zh-Hant")
        {

            title = "網絡連接丟失。";
            ok = "好";
        }
        else
        {
            title = "Connection lost.";
            ok = "OK";
        }
    }
    public void ShowHostLeaveAlert()
    {
        Debug.Log("ShowHostLeaveAlert");

        string title, ok;
        
        if(GetCurrentSystemLanguage() =="zh-Hans")
        {
            title="网络连接已断开";
            ok= "好";
        }
        else if(GetCurrentSystemLanguage()=="zh-Hant")
        {
            title="網絡連接已斷開";
            ok= "好";
        }
        else
        {
            title="Network disconnected.";
            ok= "OK";
        }
    }
    void OnLevelWasLoaded(int level)
    {
        Debug.Log("On Level Was Loaded");

        Debug.Log("ShowAlert:" + showAlert);
        
        
        UtilBinding.ShowWaitingView(false);

        // The callback fires only when a level load lands in the lobby while showAlert is set;
        // showAlert is cleared even when the callback is null.
        if (showAlert && SceneManager.Instance.CurGameSceneId == (int)GameSceneId.HallMainScene)
        {
            Debug.Log("Into Show Alert");
            if(onCallBack != null)
            {
                Debug.Log("Call back on lobby level was loaded");
                onCallBack();
            }

            showAlert = false;
        }
        // The callback survives the intermediate empty level. For LoadOnlineGameLevel the empty
        // level loads and the callback is kept; 3 s later the lobby loads, the callback runs and
        // is then cleared. Any other level clears it.
        if (Application.loadedLevelName.ToLower() != "emptylevel")
            onCallBack = null;
    }	
    #region 转移到AppMain

    //按键返回游戏上级菜单
    private void OnApplicationBack(string arg)
    {
        // Dispatches the back action by current scene: the login scene quits the app, and four
        // menu scenes send a method name via SendMessage to an object found by name. Other scenes
        // do nothing, and a missing object is skipped.
        switch (SceneManager.Instance.CurGameSceneId)
        {
            case (int)GameSceneId.LoginScene:
                Application.Quit();
                break;
            case (int)GameSceneId.UIMainScene:
                GameObject gobj = GameObject.Find("Panel/PanelEvent");
                if (gobj != null)
                {
                    gobj.SendMessage("OnBack");
                }
                break;
            case (int)GameSceneId.ItemStoreScene:
                GameObject gobjMain = GameObject.Find("Controller");
                if (gobjMain != null)
                {
                    gobjMain.SendMessage("Return");
                }
                break;
            case (int)GameSceneId.SettingsScene:
                GameObject gobjPanel = GameObject.Find("SettingsController");
                if (gobjPanel != null)
                {
                    gobjPanel.SendMessage("BackToMainMenu");
                }
                break;
            case (int)GameSceneId.LeadboardScene:
                GameObject gobjPanel2 = GameObject.Find("LeadboardController");
                if (gobjPanel2 != null)
                {
                    gobjPanel2.SendMessage("BackToMainMenu");
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
