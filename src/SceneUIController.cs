/*
 * Runs the in-race user interface of a scene. One helper object per panel is created and attached
 * under this object's transform, and the show, hide and button calls are passed to whichever
 * helper currently exists. Start builds the intro and control panel, hands the control buttons to
 * the input gesture checker and registers the controller with SceneUIManager; InitSceneUI or
 * InitOnlineGameSceneUI later adds the racing panels. Each panel those methods create is appended
 * to m_UIGroup, which Update walks every frame to call UpdateUI. HalfUnInit drops the panel
 * references so the forwarding calls become no-ops, and the Remove methods then destroy child
 * objects by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Each panel field stays null until an init method creates it and goes back to null in HalfUnInit.
/// The public forwarding methods check for null, so calling them before setup or after teardown
/// does nothing.
/// </summary>
public class SceneUIController : MonoBehaviour
{
    private TimeUI m_TimeUI;
    private LoadingUI m_LoadingUI;
    private PropUI m_PropUI;
    private LapUI m_LapUI;
    private CountDownUI m_CountDownUI;
    private SmallMapUI m_SmallMapUI;
    private FadeInAndOut m_FadeInAndOut;
    private ReverseUI m_ReverseUI;
    private RealtimeRankUIController m_RealtimeRankUI;
    private PauseUI m_PauseUI;
    private ControlPanelUI m_ControlPanel;
    private SceneIntroUI m_SceneIntroUI;

    private TurorialUI m_TutorialUI;

    /// <summary>
    /// Holds the panels whose UpdateUI runs each frame, in the order they were added. Update casts
    /// every non-null entry to ISceneUI, so anything added here must implement it. ArrayList.Add
    /// does not reject duplicates, so running an init method twice makes the same panel update
    /// twice per frame.
    /// </summary>
    private ArrayList m_UIGroup = new ArrayList();

    public bool canShowSlider = true;

    private bool raceIsStarted = false;

    /// <summary>
    /// The instance created by ShowTutorial, kept so DestroyTutorialUI removes exactly that object.
    /// </summary>
    private UnityEngine.Object tutorial;

    private void Start()
    {
        // The shared manager is set up with the current language and platform before any panel is
        // built.
        SceneUIManager.Instance.Init(AppMain.Instance.GetCurrentSystemLanguage(), AppMain.Instance.GetCurrentPlatform());

        // An existing helper is reused; only its InitUI is repeated against this transform.
        if (m_SceneIntroUI == null)
        {
            m_SceneIntroUI = new SceneIntroUI();
        }
        m_SceneIntroUI.InitUI(this.transform);
        m_UIGroup.Add(m_SceneIntroUI);
        if (m_ControlPanel == null)
        {
            m_ControlPanel = new ControlPanelUI();
        }
        m_ControlPanel.InitUI(this.transform);
        m_UIGroup.Add(m_ControlPanel);

        // set slider state
        CONTROL_TYPE type = InputManager.Instance.LoadControlType();
        // Only the DAXIA and MASTER control types allow the slider; any other value hides it.
        if (type == CONTROL_TYPE.CONTROLTYPE_DAXIA || type == CONTROL_TYPE.CONTROLTYPE_MASTER)
        {
            m_ControlPanel.CanShowSlider = true;
        }
        else
        {
            m_ControlPanel.CanShowSlider = false;
        }

        // The intro stays visible until InitSceneUI or InitOnlineGameSceneUI hides it.
        ShowIntroUI();

        // These buttons are found by path under this transform, so renaming or moving them in the
        // hierarchy breaks the lookups.
        GameObject driftButton = this.transform.FindChild("ControlPanel/drift").gameObject;
        GameObject sliderButton = this.transform.FindChild("ControlPanel/background/slider").gameObject;

        GameObject brakeButton = this.transform.FindChild("ControlPanel/handbreak").gameObject;

        // The gesture checker is optional. When it exists, it receives each button object that was
        // found.
        if (InputManager.Instance.gestureChecker != null)
        {
            if (driftButton != null)
            {
                InputManager.Instance.gestureChecker.driftUI = driftButton;
            }
            if (brakeButton != null)
            {
                InputManager.Instance.gestureChecker.breakUI = brakeButton;
            }
            if (sliderButton != null)
            {
                InputManager.Instance.gestureChecker.sliderUI = sliderButton;
            }
        }

        // This controller is registered with SceneUIManager last, after the intro and control
        // panel exist.
        SceneUIManager.Instance.m_SceneUIController = this;
    }

    private void OnDestroy()
    {
        // The panel references are dropped and m_UIGroup is nulled (Update checks for that) before
        // the shared manager is torn down.
        this.HalfUnInit();
        this.m_UIGroup = null;
        this.m_FadeInAndOut = null;
        this.m_ReverseUI = null;

        Debug.Log("SceneUIController: OnDestroy()!");

        SceneUIManager.Instance.UnInit();
    }

    public void SetRaceIsStarted(bool started)
    {
        if (raceIsStarted != started)
        {
            raceIsStarted = started;
        }
    }

    public bool RaceIsStarted()
    {
        return raceIsStarted;
    }

    public void ShowPauseUI()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.ShowPauseBtn();
        }
    }

    public void ShowPause()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.ShowFirstLevel();
        }
    }

    /// <summary>
    /// Does the same as ShowPause: both open the first pause level.
    /// </summary>
    public void PauseBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.ShowFirstLevel();
        }
    }

    public void BackToGameBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.BackToGame();
        }
    }

    public void RestartBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.Restart();
        }
    }

    public void ControlBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.ShowSecondLevel();
        }
    }

    public void FinishBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.FinishGame();
        }
    }

    public void BackBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.BackBtnPressed();
        }
    }

    public void RightArrowBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.RightArrowClicked();
        }
    }

    public void LeftArrowBtnPressed()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.LevtArrowClicked();
        }
    }

    public void HidePauseUI()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.HideAllObjects();
        }
    }

    /// <summary>
    /// Null before either init method runs, after HalfUnInit, and after InitOnlineGameSceneUI in
    /// online mode.
    /// </summary>
    public PauseUI PauseUIController
    {
        get
        {
            return m_PauseUI;
        }
    }

    public RealtimeRankUIController RealtimeUI
    {
        get
        {
            return m_RealtimeRankUI;
        }
    }

    public void HideRealtimeRank()
    {
        if (m_RealtimeRankUI != null)
        {
            m_RealtimeRankUI.showUI(false);
        }
    }

    public void ShowRealtimeRank()
    {
        if (m_RealtimeRankUI != null)
        {
            m_RealtimeRankUI.showUI(true);
        }
    }

    public void HideIntroUI()
    {
        if (m_SceneIntroUI != null)
        {
            m_SceneIntroUI.HideIntroUI();
        }
    }

    public void ShowIntroUI()
    {
        if (m_SceneIntroUI != null)
        {
            m_SceneIntroUI.ShowIntroUI();
        }
    }

    /// <summary>
    /// Writes the control panel's own flag, not the public canShowSlider field of this class.
    /// </summary>
    public void SetCanShowSlider(bool canShow)
    {
        if (m_ControlPanel != null)
        {
            m_ControlPanel.CanShowSlider = canShow;
        }
    }

    public void SetCanShowDrift(bool canShow)
    {
        if (m_ControlPanel != null)
        {
            m_ControlPanel.CanShowDrift = canShow;
        }
    }

    public void ShowSlider(bool show)
    {
        if (m_ControlPanel != null)
        {
            m_ControlPanel.ShowSlider(show);
        }
    }

    /// <summary>
    /// Resets DriveManager and stops the live ranking from showing, then loads the additive scene
    /// 101 unless an object named FinishUI already exists. The reset and the ranking flag happen
    /// even when the method returns early.
    /// </summary>
    public void ShowRankUI()
    {
        DriveManager.Instance.Reset();

        if (m_RealtimeRankUI != null)
        {
            m_RealtimeRankUI.CanShowUI = false;
        }

        // Once an object named FinishUI is present, repeated calls stop here instead of loading
        // scene 101 again.
        if (GameObject.Find("FinishUI"))
        {
            return;
        }
        SceneUIManager.Instance.HidePauseUI();
        SceneManager.Instance.LoadLevelAdditive(101);
    }

    /// <summary>
    /// Unlike the parameterless overload, this one does not reset DriveManager. It also turns the
    /// live ranking off only after the load is requested, so on an early return the ranking flag
    /// stays as it was.
    /// </summary>
    public void ShowRankUI(bool isNetwork, bool isHost)
    {
        if (GameObject.Find("FinishUI"))
        {
            return;
        }
        SceneUIManager.Instance.HidePauseUI();
        SceneManager.Instance.LoadLevelAdditive(101);

        if (m_RealtimeRankUI != null)
        {
            m_RealtimeRankUI.CanShowUI = false;
        }
    }

    /// <summary>
    /// Tears down the race UI completely. Panel references are dropped, the update list is emptied,
    /// and every direct child except UICamera and UIManager is destroyed, followed by the tutorial
    /// copy.
    /// </summary>
    public void RemoveAllSceneUI()
    {
        this.HalfUnInit();
        m_UIGroup.Clear();
        // The children are first copied into a separate list, so the destroy loop runs over a
        // fixed set of transforms taken at this moment.
        ArrayList child = new ArrayList();
        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            child.Add(this.transform.GetChild(i));
        }
        for (int i = 0; i < child.Count; i++)
        {
            // The UI camera and the UI manager object survive, so the root can be reused for later
            // UI.
            if (((Transform)child[i]).name == "UICamera" || ((Transform)child[i]).name == "UIManager")
            {
                continue;
            }
            GameObject.Destroy(((Transform)child[i]).gameObject);
        }

        // An instance of a prefab named Tutorial, such as the one ShowTutorial creates, is found
        // by this name. DestroyImmediate removes it within this frame instead of at the end of it.
        if (GameObject.Find("Tutorial(Clone)"))
        {
            //引导关闭
            GameObject tutorial = GameObject.Find("Tutorial(Clone)");
            GameObject.DestroyImmediate(tutorial);
        }
    }

    public void RemoveAllSceneUIExceptCount()
    {
        this.HalfUnInit();
        UnityEngine.Debug.LogWarning("Remove all sceneui except count");
        m_UIGroup.Clear();
        ArrayList child = new ArrayList();
        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            child.Add(this.transform.GetChild(i));
        }
        for (int i = 0; i < child.Count; i++)
        {
            // Each entry is a direct child, so its parent is this object. The parent test
            // therefore keeps all children only if this object itself is named FinishCount;
            // otherwise only a child named FinishCount is kept.
            if (((Transform)child[i]).parent.name == "FinishCount" || ((Transform)child[i]).name == "FinishCount")
            {
                continue;
            }
            if (((Transform)child[i]).name == "UICamera" || ((Transform)child[i]).name == "UIManager")
            {
                continue;
            }
            GameObject.Destroy(((Transform)child[i]).gameObject);
        }
    }

    private RankUI m_RankUI;
    private Dictionary<int, GameObject> m_RankNumber = new Dictionary<int, GameObject>();

    /// <summary>
    /// Does nothing when finish is false. When it is true, the panel references are kept
    /// (HalfUnInit is not called), but the update list is reduced to the countdown panel and the
    /// other children are destroyed as in the parameterless overload.
    /// </summary>
    public void RemoveAllSceneUIExceptCount(bool finish)
    {
        if (finish)
        {
            m_UIGroup.Clear();
            // Update then ticks only the countdown. If m_CountDownUI is null, the entry is added
            // anyway and Update skips it.
            m_UIGroup.Add(m_CountDownUI);
            ArrayList child = new ArrayList();
            for (int i = 0; i < this.transform.GetChildCount(); i++)
            {
                child.Add(this.transform.GetChild(i));
            }
            for (int i = 0; i < child.Count; i++)
            {
                if (((Transform)child[i]).parent.name == "FinishCount" || ((Transform)child[i]).name == "FinishCount")
                {
                    continue;
                }
                if (((Transform)child[i]).name == "UICamera" || ((Transform)child[i]).name == "UIManager")
                {
                    continue;
                }
                GameObject.Destroy(((Transform)child[i]).gameObject);
            }
        }
    }

    /// <summary>
    /// Destroys the rank object if one is held, then clears the reference either way, so a second
    /// call does nothing.
    /// </summary>
    public void HideRankUI()
    {
        if (m_RankUI != null)
        {
            GameObject.Destroy(m_RankUI);
        }
        m_RankUI = null;
    }

    /// <summary>
    /// Builds the nine race panels in a fixed order, each reused if it already exists. Each one is
    /// initialised under this transform and appended to m_UIGroup; that order is also the per-frame
    /// update order. Calling this again re-runs InitUI and appends the same panels again.
    /// </summary>
    public void InitSceneUI()
    {
        Debug.Log("INTO INIT ONLINE GAME UI");

        if (m_SmallMapUI == null)
        {
            m_SmallMapUI = new SmallMapUI();
        }
        m_SmallMapUI.InitUI(this.transform);
        m_UIGroup.Add(m_SmallMapUI);

        if (m_CountDownUI == null)
        {
            m_CountDownUI = new CountDownUI();
        }
        m_CountDownUI.InitUI(this.transform);
        m_UIGroup.Add(m_CountDownUI);

        if (m_PropUI == null)
        {
            m_PropUI = new PropUI();
        }
        m_PropUI.InitUI(this.transform);
        m_UIGroup.Add(m_PropUI);

        if (m_TimeUI == null)
        {
            m_TimeUI = new TimeUI();
        }
        m_TimeUI.InitUI(this.transform);
        m_UIGroup.Add(m_TimeUI);

        if (m_LapUI == null)
        {
            m_LapUI = new LapUI();
        }
        m_LapUI.InitUI(this.transform);
        m_UIGroup.Add(m_LapUI);

        if (m_FadeInAndOut == null)
        {
            m_FadeInAndOut = new FadeInAndOut();
        }
        m_FadeInAndOut.InitUI(this.transform);
        m_UIGroup.Add(m_FadeInAndOut);

        if (m_ReverseUI == null)
        {
            m_ReverseUI = new ReverseUI();
        }
        m_ReverseUI.InitUI(this.transform);
        m_UIGroup.Add(m_ReverseUI);

        if (m_RealtimeRankUI == null)
        {
            m_RealtimeRankUI = new RealtimeRankUIController();
        }
        m_RealtimeRankUI.InitUI(this.transform);
        m_UIGroup.Add(m_RealtimeRankUI);

        if (m_PauseUI == null)
        {
            m_PauseUI = new PauseUI();
        }
        m_PauseUI.InitUI(this.transform);
        m_UIGroup.Add(m_PauseUI);

        // These steps run after every panel exists: the intro is hidden, the live ranking, slider
        // and drift are enabled, and the pause button is shown.
        HideIntroUI();
        ShowRealtimeRank();
        ShowSlider(true);
        SetCanShowDrift(true);
        ShowPauseUI();

        // In speed mode the child named Tutorial is destroyed at once, and unused assets are then
        // unloaded so the freed tutorial resources can be released.
        if (AppMain.Instance.IsSpeedMode)
        {
            Transform tran = this.transform.FindChild("Tutorial");
            if (null != tran)
            { 
                //引导关闭
                GameObject.DestroyImmediate(tran.gameObject);
                Resources.UnloadUnusedAssets();
            }
        }
    }

    /// <summary>
    /// Builds the same nine panels in the same order as InitSceneUI, but never calls ShowPauseUI.
    /// In online mode it also removes the pause panel.
    /// </summary>
    public void InitOnlineGameSceneUI()
    {
        Debug.Log("INTO INIT ONLINE GAME UI");

        if (m_SmallMapUI == null)
        {
            m_SmallMapUI = new SmallMapUI();
        }
        m_SmallMapUI.InitUI(this.transform);
        m_UIGroup.Add(m_SmallMapUI);

        if (m_CountDownUI == null)
        {
            m_CountDownUI = new CountDownUI();
        }
        m_CountDownUI.InitUI(this.transform);
        m_UIGroup.Add(m_CountDownUI);

        if (m_PropUI == null)
        {
            m_PropUI = new PropUI();
        }
        m_PropUI.InitUI(this.transform);
        m_UIGroup.Add(m_PropUI);

        if (m_TimeUI == null)
        {
            m_TimeUI = new TimeUI();
        }
        m_TimeUI.InitUI(this.transform);
        m_UIGroup.Add(m_TimeUI);

        if (m_LapUI == null)
        {
            m_LapUI = new LapUI();
        }
        m_LapUI.InitUI(this.transform);
        m_UIGroup.Add(m_LapUI);

        if (m_FadeInAndOut == null)
        {
            m_FadeInAndOut = new FadeInAndOut();
        }
        m_FadeInAndOut.InitUI(this.transform);
        m_UIGroup.Add(m_FadeInAndOut);

        if (m_ReverseUI == null)
        {
            m_ReverseUI = new ReverseUI();
        }
        m_ReverseUI.InitUI(this.transform);
        m_UIGroup.Add(m_ReverseUI);

        if (m_RealtimeRankUI == null)
        {
            m_RealtimeRankUI = new RealtimeRankUIController();
        }
        m_RealtimeRankUI.InitUI(this.transform);
        m_UIGroup.Add(m_RealtimeRankUI);

        if (m_PauseUI == null)
        {
            m_PauseUI = new PauseUI();
        }
        m_PauseUI.InitUI(this.transform);
        m_UIGroup.Add(m_PauseUI);

        HideIntroUI();
        ShowRealtimeRank();
        ShowSlider(true);
        SetCanShowDrift(true);

        if (AppMain.Instance.IsSpeedMode)
        {
            Transform tran = this.transform.FindChild("Tutorial");
            if (null != tran)
            {
                UnityEngine.GameObject.DestroyImmediate(tran.gameObject);
                Resources.UnloadUnusedAssets();
            }
        }

        // In online mode the Pause child is destroyed and m_PauseUI is cleared. After that, every
        // pause forwarding method and PauseUIController give no pause behaviour or return null.
        if (AppMain.Instance.IsOnlineMode)
        {
            Transform tran = this.transform.FindChild("Pause");
            if (null != tran)
            {
                UnityEngine.GameObject.DestroyImmediate(tran.gameObject);
                Resources.UnloadUnusedAssets();
            }
            m_PauseUI = null;
        }
    }

    /// <summary>
    /// Sets the handbrake object's active flag through the legacy GameObject.active property. When
    /// the handbrake is shown, both it and the drift button are forced back to their normal button
    /// state. Either lookup path failing throws, because .gameObject is read on the result without
    /// a check.
    /// </summary>
    public void ShowHandbreak(bool show)
    {
        GameObject handbreak = this.transform.FindChild("ControlPanel/handbreak").gameObject;
        handbreak.active = show;

        if (show)
        {
            GameObject drift = this.transform.FindChild("ControlPanel/drift").gameObject;
            UIButton buttonDrift = drift.GetComponent<UIButton>();
            buttonDrift.ForceNormal();

            UIButton buttonHandbreak = handbreak.GetComponent<UIButton>();
            buttonHandbreak.ForceNormal();
        }
    }

    /// <summary>
    /// With true, loads the tutorial prefab for the current system language and instantiates it at
    /// a fixed world position; with false, destroys the tracked instance. Showing twice without
    /// hiding replaces the stored reference, so only the newer instance can be removed through
    /// DestroyTutorialUI.
    /// </summary>
    public void ShowTutorial(bool show)
    {
        if (show)
        {
            //引导开启
            Vector3 position = new Vector3(119.6136f, -20.17294f, 40.68945f);
            // The resource path is built as Turorial/<language>/Tutorial, so each supported
            // language needs its own prefab folder under Resources.
            GameObject tutorial = Resources.Load("Turorial/" + AppMain.Instance.GetCurrentSystemLanguage() + "/Tutorial") as GameObject;
            this.tutorial = UnityEngine.Object.Instantiate(tutorial, position, new Quaternion());
        }
        else
        {
            DestroyTutorialUI();
        }
    } 

    /// <summary>
    /// The check uses Unity's object truthiness, so an instance already destroyed elsewhere counts
    /// as absent. The field is cleared afterwards so a repeated call does nothing.
    /// </summary>
    public void DestroyTutorialUI()
    {
        if (tutorial)
        {
            //引导关闭
            UnityEngine.Object.DestroyImmediate(tutorial);
            tutorial = null;
        }
    }
    private void Cancel()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.Cancel();
        }
    }

    private void Confirm()
    {
        if (m_PauseUI != null)
        {
            m_PauseUI.Confirm();
        }
    }

    public void RotateCar(Car car)
    {
        if (m_SmallMapUI != null)
        {
            m_SmallMapUI.RotateCar(car);
        }
    }

    public void ShowLap(int lap)
    {
        if(m_LapUI != null)
        {
            m_LapUI.ShowLap(lap);
        }
    }

    public void HideLap()
    {
        if (m_LapUI != null)
        {
            m_LapUI.HideLap();
        }
    }

    public void ShowSmallMap()
    {
        if (m_SmallMapUI != null)
        {
            m_SmallMapUI.ShowSmallMap();
        }
    }

    public void HideSmallMap()
    {
        if (m_SmallMapUI != null)
        {
            m_SmallMapUI.HideSmallMap();
        }
    }

    public void ShowTime(float fTime)
    {
        if(m_TimeUI != null)
        {
            m_TimeUI.ShowTime(fTime);
        }
    }

    public void HideTime()
    {
        if (m_TimeUI != null)
        {
            m_TimeUI.HideTime();
        }
    }

    public void FadeIn(float fTime)
    {
        if(m_FadeInAndOut != null)
        {
            m_FadeInAndOut.FadeIn(fTime);
        }
    }

    public void AutoFadeInAndOut(float fTime)
    {
        if(m_FadeInAndOut != null)
        {
            m_FadeInAndOut.AutoFadeInAndOut(fTime);
        }
    }

    public void DisableLoadingUI()
    {
        if(m_LoadingUI != null)
        {
            m_LoadingUI.DisableLoadingUI();
        }
    }

    /// <summary>
    /// Stops the countdown, destroys the CountDown child immediately and clears the reference, so
    /// later CountDown calls do nothing until an init method creates a new panel.
    /// </summary>
    public void DisableCountDown()
    {
        if(m_CountDownUI != null)
        {
            m_CountDownUI.DisableCountDown();
            Transform tran = this.transform.FindChild("CountDown");
            if (null != tran) { 
                //倒计时关闭
                UnityEngine.GameObject.DestroyImmediate(tran.gameObject);
            }
            m_CountDownUI = null;
        }
    }

    public void CountDown(int index)
    {
        if (m_CountDownUI != null)
        {
            m_CountDownUI.CountDown(index);
        }
    }

    public void ShowProp(ePropType type)
    {
        if (m_PropUI != null)
        {
            m_PropUI.ShowProp(type);
        }
    }

    public void RollPropUI(ePropType type)
    {
        if (m_PropUI != null)
        {
            m_PropUI.RollPropUI(type);
        }
    }

    public void HideProp()
    {
        if (m_PropUI != null)
        {
            m_PropUI.HideProp();
        }
    }

    public void ShowProp()
    {
        if (m_PropUI != null)
        {
            m_PropUI.ShowProp();
        }
    }

    public void HideReverseUI()
    {
        if(m_ReverseUI != null)
        {
            m_ReverseUI.HideReverseUI();
        }
    }

    public void ShowReverseUI()
    {
        if(m_ReverseUI != null)
        {
            m_ReverseUI.ShowReverseUI();
        }
    }

    /// <summary>
    /// Calls UpdateUI on every non-null entry each frame. The outer null check covers the time
    /// after OnDestroy has cleared the list.
    /// </summary>
    void Update()
    {
        if (m_UIGroup != null)
        {
            for (int i = 0; i < m_UIGroup.Count; ++i)
            {
                if (m_UIGroup[i] != null)
                {
                    ((ISceneUI)m_UIGroup[i]).UpdateUI();
                }
            }
        }
    }
    
    /// <summary>
    /// Resets the gesture checker and drops the race panel references, so the forwarding methods
    /// become no-ops. It does not touch m_SceneIntroUI, m_UIGroup or any game objects; the callers
    /// clear the list and destroy the children themselves.
    /// </summary>
    public void HalfUnInit()
    {
        if (InputManager.Instance.gestureChecker != null)
        {
            InputManager.Instance.gestureChecker.Reset();
        }
        m_TimeUI = null;
        m_LoadingUI = null;
        m_PropUI = null;
        m_LapUI = null;
        m_CountDownUI = null;
        m_SmallMapUI = null;
        m_FadeInAndOut = null;
        m_ReverseUI = null;
        m_ControlPanel = null;
        m_PauseUI = null;
        m_RealtimeRankUI = null;
    }

    /// <summary>
    /// Each of the following methods hands the hero car one fixed prop type through
    /// PickPropManager, using the same call shape and differing only in the ePropType value.
    /// </summary>
    public void BANANA()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.BANANA);
    }

    public void BANANA_THREE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.BANANA_THREE);
    }

    public void BOMB()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.BOMB);
    }

    public void CHEAT_BOX()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.CHEAT_BOX);
    }

    public void CUTTLE_FISH()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.CUTTLE_FISH);
    }

    public void LIGHTNING()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.LIGHTNING);
    }

    public void LUCKY_STAR()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.LUCKY_STAR);
    }

    public void MISSILE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.MISSILE);
    }

    public void MUSHROOM_BIG()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.MUSHROOM_BIG);
    }

    public void MUSHROOM_GOLDERN()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.MUSHROOM_GOLDERN);
    }

    public void MUSHROOM_ONE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.MUSHROOM_ONE);
    }

    public void MUSHROOM_THREE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.MUSHROOM_THREE);
    }

    public void QUAKE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.QUAKE);
    }

    public void THUNDER_CLOUD()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.THUNDER_CLOUD);
    }

    public void TORTOISE_BLUE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.TORTOISE_BLUE);
    }

    public void TORTOISE_GREEN()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.TORTOISE_GREEN);
    }

    public void TORTOISE_GREEN_THREE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.TORTOISE_GREEN_THREE);
    }

    public void TORTOISE_RED()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.TORTOISE_RED);
    }

    public void TORTOISE_RED_THREE()
    {
        PickPropManager.Instance.PickProp(CarManager.Instance.GetHeroCar(), ePropType.TORTOISE_RED_THREE);
    }
}
