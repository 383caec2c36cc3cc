/*
 * Runs the in-race pause menu, which has a pause button, a first menu level (resume, restart,
 * control setting, finish), a second level for picking one of four control schemes, and a
 * confirmation dialog for restart or exit. InitUI must run first: it finds every widget by path
 * under the given transform, stores them in four maps keyed by element, and hides them all.
 * ShowFirstLevel freezes time, pauses audio and hides the race HUD, and BackToGame undoes this.
 * Confirm tears down the race and loads a level after a three-second timer that outlives the scene
 * change. The integer canClickBtn and the flags showSecondLevel and isShowingConfirmView decide
 * which menu transitions are allowed at any moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PauseUI : ISceneUI
{
    private enum PAUSE_ELEMENTS
    {
        BACKGROUND,
        PAUSE_BTN,
        PAUSE_MARK,
        BACK_TO_GAME_BTN,
        RESTART_BTN,
        CONTROL_SETTING_BTN,
        FINISH_GAME_BTN,
        BACK_BTN,
        RIGHT_ARROW_BTN,
        LEFT_ARROW_BTN,
        BABY_PANEL,
        CHILD_PANEL,
        DAXIA_PANEL,
        MASTER_PANEL,
        OK_BTN,
        CANCEL_BTN,
        EXIT_TEXT,
        EXIT_TITLE,
        RESTART_TEXT,
        RESTART_TITLE,
        BACK_BAR
    }
    private enum CONFIRM_TYPE
    {
        CONFIRM_TYPE_NONE,
        CONFIRM_TYPE_RESTART,
        CONFIRM_TYPE_EXIT
    }

    #region private properties

    /// <summary>
    /// Widgets grouped by menu layer. Each map is filled once in InitUI, and the Show and Hide
    /// methods switch a whole map at a time. Later code indexes these maps directly, so every key
    /// added in InitUI must stay present.
    /// </summary>
    private Dictionary<PAUSE_ELEMENTS, GameObject> backgroundObjects = new Dictionary<PAUSE_ELEMENTS, GameObject>();
    private Dictionary<PAUSE_ELEMENTS, GameObject> firstLevelObjects = new Dictionary<PAUSE_ELEMENTS, GameObject>();
    private Dictionary<PAUSE_ELEMENTS, GameObject> secondLevelObjects = new Dictionary<PAUSE_ELEMENTS, GameObject>();
    private Dictionary<PAUSE_ELEMENTS, GameObject> confirmLevelObjects = new Dictionary<PAUSE_ELEMENTS, GameObject>();
    /// <summary>
    /// Control-scheme panels indexed by the integer value of CONTROL_TYPE. The index is loaded from
    /// and saved back as CONTROL_TYPE, so slots 0 to 3 must match that order: baby, child, daxia,
    /// master, as set in InitUI.
    /// </summary>
    private GameObject[] controls = new GameObject[4];
    /// <summary>
    /// Whether the slider reappears on resume. It is false for tilt and touch control and true for
    /// the other schemes, and it is recomputed whenever controlIndex changes.
    /// </summary>
    private bool canShowSlider = false;
    private bool showFirstLevel = false;
    private bool showSecondLevel = false;
    /// <summary>
    /// Remembers that the tutorial overlay was visible when the menu opened, so BackToGame can show
    /// it again.
    /// </summary>
    private bool canShowTutorialUI = false;
    private CONFIRM_TYPE m_confirmType = CONFIRM_TYPE.CONFIRM_TYPE_NONE;
    /// <summary>
    /// Stored on-screen position of each control panel, keyed by the same 0 to 3 index used for
    /// controls.
    /// </summary>
    Dictionary<int, Vector3> modeShowPosDic = new Dictionary<int, Vector3>();
    private int controlIndex;
    /// <summary>
    /// Click gate, where 0 lets menu buttons act. ShowSecondLevel, Restart and FinishGame claim it
    /// with 2, 3 and 4, then ignore further clicks until it is reset to 0. BackToGame sets 1, which
    /// blocks those buttons until ShowFirstLevel reopens the menu.
    /// </summary>
    private int canClickBtn = 0;
    /// <summary>
    /// Scene id captured by ConfirmRestart, so the delayed reload can load it after the current
    /// scene is gone. It stays -1 until a restart is confirmed.
    /// </summary>
    private int lastPlayGameLevel = -1;
    // 是否正在显示退出或跳过的二级确认视图
    private bool isShowingConfirmView = false;
    /// <summary>
    /// Timer that fires the delayed level load. Its object is destroyed by whichever callback it
    /// runs.
    /// </summary>
    private DelayDelegateTimer timer = null;
    #endregion

    #region public methods
    /// <summary>
    /// Looks up each widget by its path under transform and stores it in the map for its menu
    /// layer. Reading .gameObject on a path that is not found would throw, so the hierarchy must
    /// contain every path used here.
    /// </summary>
    public void InitUI(Transform transform)
    {
        //init background
        GameObject go = transform.FindChild("Pause/pauseBtn").gameObject;
        backgroundObjects.Add(PAUSE_ELEMENTS.PAUSE_BTN, go);
        go = transform.FindChild("Pause/background").gameObject;
        backgroundObjects.Add(PAUSE_ELEMENTS.BACKGROUND, go);
        go = transform.FindChild("Pause/pauseMark").gameObject;
        backgroundObjects.Add(PAUSE_ELEMENTS.PAUSE_MARK, go);

        //init first level
        go = transform.FindChild("Pause/FirstLevel/backToGame").gameObject;
        firstLevelObjects.Add(PAUSE_ELEMENTS.BACK_TO_GAME_BTN, go);
        go = transform.FindChild("Pause/FirstLevel/restart").gameObject;
        firstLevelObjects.Add(PAUSE_ELEMENTS.RESTART_BTN, go);
        go = transform.FindChild("Pause/FirstLevel/controlSetting").gameObject;
        firstLevelObjects.Add(PAUSE_ELEMENTS.CONTROL_SETTING_BTN, go);
        go = transform.FindChild("Pause/FirstLevel/finishGame").gameObject;
        firstLevelObjects.Add(PAUSE_ELEMENTS.FINISH_GAME_BTN, go);

        //init second level
        go = transform.FindChild("Pause/SecondLevel/back").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.BACK_BTN, go);
        go = transform.FindChild("Pause/SecondLevel/rightArrow").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.RIGHT_ARROW_BTN, go);
        go = transform.FindChild("Pause/SecondLevel/leftArrow").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.LEFT_ARROW_BTN, go);
        go = transform.FindChild("Pause/SecondLevel/baby").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.BABY_PANEL, go);
        // The four scheme panels also go into controls by position, which ties each array index to
        // one scheme.
        controls[0] = go;
        go = transform.FindChild("Pause/SecondLevel/child").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.CHILD_PANEL, go);
        controls[1] = go;
        go = transform.FindChild("Pause/SecondLevel/daxia").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.DAXIA_PANEL, go);
        controls[2] = go;
        go = transform.FindChild("Pause/SecondLevel/master").gameObject;
        secondLevelObjects.Add(PAUSE_ELEMENTS.MASTER_PANEL, go);
        controls[3] = go;

        // init confirm level
        go = transform.FindChild("Pause/ConfirmLevel/backBar").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.BACK_BAR, go);
        go = transform.FindChild("Pause/ConfirmLevel/backBar/exit_text").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.EXIT_TEXT, go);
        go = transform.FindChild("Pause/ConfirmLevel/backBar/exit_title").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.EXIT_TITLE, go);
        go = transform.FindChild("Pause/ConfirmLevel/backBar/restart_text").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.RESTART_TEXT, go);
        go = transform.FindChild("Pause/ConfirmLevel/backBar/restart_title").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.RESTART_TITLE, go);
        go = transform.FindChild("Pause/ConfirmLevel/okBtn").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.OK_BTN, go);
        go = transform.FindChild("Pause/ConfirmLevel/cancelBtn").gameObject;
        confirmLevelObjects.Add(PAUSE_ELEMENTS.CANCEL_BTN, go);

        //显示位置
        if (AppMain.Instance.GetCurrentPlatform() == "iphone")
        {
            modeShowPosDic.Add(0, new Vector3(-0.6532135f, -69.2854f, 0));
            modeShowPosDic.Add(1, new Vector3(-29.85599f, -69.2854f, 0));
            modeShowPosDic.Add(2, new Vector3(-32.51961f, -69.28534f, 0));
            modeShowPosDic.Add(3, new Vector3(-29.85091f, -69.2854f, 0));
        }
        else
        {
            modeShowPosDic.Add(0, new Vector3(-20.82462f, -77.30441f, 0));
            modeShowPosDic.Add(1, new Vector3(-49.92397f, -75.15741f, 0));
            modeShowPosDic.Add(2, new Vector3(-47.7756f, -73.01074f, 0));
            modeShowPosDic.Add(3, new Vector3(-47.77559f, -75.15729f, 0));
        }
        // Everything starts hidden, including the pause button, so ShowPauseBtn has to be called
        // before the menu can be reached.
        HideAllObjects();
    }

    /// <summary>
    /// Leaves a UIButton in its NORMAL state by passing through HIGHLIGHTED first. Objects without
    /// a UIButton are skipped.
    /// </summary>
    void SetStateToNormal(GameObject button)
    {
        if (button.GetComponent<UIButton>() != null)
        {
            button.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.HIGHLIGHTED);
            button.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
    }

    CONTROL_TYPE LoadControlType()
    {
        return InputManager.Instance.LoadControlType();
    }

    void SaveControlType(CONTROL_TYPE controlType)
    {
        InputManager.Instance.SaveControlType(controlType);
    }

    /// <summary>
    /// Activates only the pause button and resets its visual state. The loop stops at the first
    /// match.
    /// </summary>
    public void ShowPauseBtn()
    {
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in backgroundObjects)
        {
            if (item.Key == PAUSE_ELEMENTS.PAUSE_BTN)
            {
                item.Value.SetActiveRecursively(true);
                SetStateToNormal(item.Value);
                break;
            }
        }
    }

    public void HidePauseBtn()
    {
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in backgroundObjects)
        {
            if (item.Key == PAUSE_ELEMENTS.PAUSE_BTN)
            {
                item.Value.SetActiveRecursively(false);
                break;
            }
        }
    }

    /// <summary>
    /// Deactivates every widget in all four maps and resets their button states. The active check
    /// only skips the recursive call for objects that are already off.
    /// </summary>
    public void HideAllObjects()
    {
        //first level
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in firstLevelObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for first level
            SetStateToNormal(item.Value);
        }

        //second level
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in secondLevelObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for second level
            SetStateToNormal(item.Value);
        }

        //backgrounds
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in backgroundObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for backgrounds
            SetStateToNormal(item.Value);
        }

        // confirm level
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in confirmLevelObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for confirm level
            SetStateToNormal(item.Value);
        }
    }

    /// <summary>
    /// Turns on the background and the pause mark while hiding the pause button, so the button is
    /// not visible behind the open menu.
    /// </summary>
    public void ShowBackground()
    {
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in backgroundObjects)
        {
            if (item.Key == PAUSE_ELEMENTS.PAUSE_BTN)
            {
                item.Value.SetActiveRecursively(false);
            }
            else
            {
                item.Value.SetActiveRecursively(true);
            }
        }
    }

    public void ShowPauseMark(bool show)
    {
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in backgroundObjects)
        {
            if (item.Key == PAUSE_ELEMENTS.PAUSE_MARK)
            {
                item.Value.SetActiveRecursively(show);
                break;
            }
        }
    }

    /// <summary>
    /// Refused while the control-scheme page or a confirmation dialog is up. Any caller returning
    /// to this level must clear showSecondLevel or isShowingConfirmView first, as BackBtnPressed
    /// and Cancel do.
    /// </summary>
    public void ShowFirstLevel()
    {
        if (showSecondLevel || isShowingConfirmView)
        {
            return;
        }
        // Reopening the first level unlocks its buttons.
        canClickBtn = 0;
        SceneUIManager.Instance.SetCanShowSlider(false);
        SceneUIManager.Instance.SetCanShowDrift(false);
        SceneUIManager.Instance.ShowSlider(false);
        // If the tutorial is showing, hide it and remember to restore it. If it is not showing and
        // the background is off, this is a fresh pause, so the flag is cleared. When coming back
        // from a sub-page the background is still on, so the earlier choice is kept.
        if (SceneUIManager.Instance.isShowingTutorialUI)
        {
            canShowTutorialUI = true;
            SceneUIManager.Instance.ShowTutorialUI(false);
        }
        else if (!backgroundObjects[PAUSE_ELEMENTS.BACKGROUND].active)
            canShowTutorialUI = false;
        SceneUIManager.Instance.HideRealtimeRank() ;
        // Freezing time stops the race while the menu is open. BackToGame, ConfirmExit and
        // ConfirmRestart set it back to 1.
        Time.timeScale = 0.0f;
        AppMain.Instance.Pause = true ;
        ShowBackground();
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in firstLevelObjects)
        {
            item.Value.SetActiveRecursively(true);

            //first level
            SetStateToNormal(item.Value);
        }
        SceneUIManager.Instance.HideProp();
        SceneUIManager.Instance.HideSmallMap();
        SceneUIManager.Instance.HideTime();
        SceneUIManager.Instance.HideLap();
        SceneUIManager.Instance.HideReverseUI();
        SoundManager.Instance.PauseSteroSound();
        SoundManager.Instance.PauseAllMonoSound();
        // Reads the saved scheme so the second level opens on it, and derives canShowSlider from
        // it. For example, a saved tilt or touch scheme gives false.
        controlIndex = (int)LoadControlType();
        if (controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TILT || controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TOUCH)
        {
            canShowSlider = false;
        }
        else
        {
            canShowSlider = true;
        }
    }

    public void HideFirstLevel()
    {
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in firstLevelObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for first level
            SetStateToNormal(item.Value);
        }
    }

    public void ShowSecondLevel()
    {
        // Proceeds only when no other button has claimed the gate, then claims it with 2 until
        // BackBtnPressed resets it.
        if (canClickBtn == 0)
            canClickBtn = 2;
        else
            return;
        showSecondLevel = true;
        HideFirstLevel();
        ShowPauseMark(false);
        // No key in this map is BACKGROUND, so this pass switches every entry off. The next pass
        // then switches them all on and resets their button state.
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in secondLevelObjects)
        {
            if (item.Key == PAUSE_ELEMENTS.BACKGROUND)
            {
                item.Value.SetActiveRecursively(true);
            }
            else
            {
                item.Value.SetActiveRecursively(false);
            }
        }

        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in secondLevelObjects)
        {
            item.Value.SetActiveRecursively(true);

            //second level
            SetStateToNormal(item.Value);
        }
        // Places the current scheme's panel and shows only its children. controlIndex is set by
        // ShowFirstLevel, so that call must come first.
        controls[controlIndex].transform.localPosition = modeShowPosDic[controlIndex];
        ShowMode(controlIndex);
    }

    public void HideSecondLevel()
    {
        showSecondLevel = false;
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in secondLevelObjects)
        {
            if (item.Value.active)
                item.Value.SetActiveRecursively(false);

            //set for second level
            SetStateToNormal(item.Value); 
        }
    }

    /// <summary>
    /// Steps to the next scheme with wrap-around: index 3 becomes 4 and then 0. The chosen panel
    /// moves to its stored position, the other three move out to x = -1000, and the slider flag is
    /// recomputed for the new scheme.
    /// </summary>
    public void RightArrowClicked()
    {
        controlIndex++;
        if (controlIndex > 3)
            controlIndex = 0;
        for (int i = 0; i <= 3; i++)
        {
            if (i == controlIndex)
            {
                controls[i].transform.localPosition = modeShowPosDic[controlIndex];
                ShowMode(controlIndex);
            }
            else
            {
                controls[i].transform.localPosition = new Vector3(-1000, 0, 0);
            }
        }
        if (controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TILT || controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TOUCH)
        {
            canShowSlider = false;
        }
        else
        {
            canShowSlider = true;
        }
    }

    // 显示选中的操作方式
    private void ShowMode(int index)
    {
        // Toggles the children of each panel rather than the panel object itself, so only the
        // panel at index shows content. index must be 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < controls[i].transform.GetChildCount(); j++)
            {
                if (i == index)
                {
                    controls[i].transform.GetChild(j).gameObject.SetActiveRecursively(true);
                }
                else
                {
                    controls[i].transform.GetChild(j).gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    // 隐藏所有操作方式
    private void HideMode()
    {
        // Turns off the children of all four panels. It is used when leaving the scheme page.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < controls[i].transform.GetChildCount(); j++)
            {
                controls[i].transform.GetChild(j).gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Mirror of RightArrowClicked, stepping backwards: index 0 becomes -1 and wraps to 3.
    /// </summary>
    public void LevtArrowClicked()
    {
        controlIndex--;
        Debug.Log("Index:" + controlIndex);
        if (controlIndex < 0)
            controlIndex = 3;
        for (int i = 0; i <= 3; i++)
        {
            if (i == controlIndex)
            {
                controls[i].transform.localPosition = modeShowPosDic[controlIndex];
                ShowMode(controlIndex);
            }
            else
            {
                controls[i].transform.localPosition = new Vector3(-1000, 0, 0);
            }
        }
        if (controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TILT || controlIndex == (int)CONTROL_TYPE.CONTROL_TYPE_TOUCH)
        {
            canShowSlider = false;
        }
        else
        {
            canShowSlider = true;
        }
    }

    /// <summary>
    /// Saves the scheme chosen on the second level, then returns to the first. HideSecondLevel must
    /// run before ShowFirstLevel because it clears showSecondLevel, which would otherwise make
    /// ShowFirstLevel return early. Resetting the gate lets the first-level buttons respond again.
    /// </summary>
    public void BackBtnPressed()
    {
        canClickBtn = 0;
        HideMode();
        SaveControlType((CONTROL_TYPE)controlIndex);
        HideSecondLevel();
        ShowFirstLevel();
        ShowPauseMark(true);
    }

    /// <summary>
    /// Resumes the race by restoring time, driving, audio and the HUD parts that ShowFirstLevel
    /// hid. The gate is set to 1, so Restart, FinishGame and ShowSecondLevel ignore clicks until
    /// the menu is reopened.
    /// </summary>
    public void BackToGame()
    {
        this.canClickBtn = 1;
        isShowingConfirmView = false;
        showSecondLevel = false;

        //reset drive
        DriveManager.Instance.Reset();
        DriveManager.Instance.SetCanDrive(true);
        AppMain.Instance.Pause = false ;
        HideAllObjects();
        ShowPauseBtn();
        // The slider comes back only for schemes where canShowSlider is true, which reflects any
        // change made on the second level.
        SceneUIManager.Instance.SetCanShowSlider(canShowSlider);
        SceneUIManager.Instance.SetCanShowDrift(true);
        SceneUIManager.Instance.ShowSlider(canShowSlider);
        SceneUIManager.Instance.ShowHandbreak(true);
        if (canShowTutorialUI)
        {
            SceneUIManager.Instance.ShowTutorialUI(true);
        }
        SceneUIManager.Instance.ShowRealtimeRank() ;
        Time.timeScale = 1.0f;
        //显示
        PlayerData pdata = new PlayerData();
        // Time, lap, map, prop and reverse widgets come back only when player data for the hero
        // car is found. Otherwise they stay hidden.
        if (RaceSceneData.GetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, ref pdata))
        {
            SceneUIManager.Instance.ShowTime(pdata.SpendTime);
            SceneUIManager.Instance.ShowLap(pdata.ShowLaps);
            SceneUIManager.Instance.ShowSmallMap();
            SceneUIManager.Instance.ShowProp();
            SceneUIManager.Instance.ShowReverseUI();
        }

        SoundManager.Instance.ContiueSteroSound();
        SoundManager.Instance.ContinueAllMonoSound();
    }

    public void Restart()
    {
        // Claims the gate with 3 so repeated taps do nothing, records which action OK should
        // perform, then shows the restart confirmation.
        if (canClickBtn == 0)
            canClickBtn = 3;
        else
            return;
        this.m_confirmType = CONFIRM_TYPE.CONFIRM_TYPE_RESTART;
        ShowRestartConfirmView();
    }

    public void FinishGame()
    {
        if (canClickBtn == 0)
            canClickBtn = 4;
        else
            return;
        this.m_confirmType = CONFIRM_TYPE.CONFIRM_TYPE_EXIT;
        ShowExitConfirmView();
    }

    private void ShowRestartConfirmView()
    {
        // Replaces the first level with the dialog and sets isShowingConfirmView, which blocks
        // ShowFirstLevel until Cancel clears it. The Unity object checks skip entries that have
        // been destroyed. Only the restart text and title are enabled here; the exit pair stays
        // off.
        HideFirstLevel();
        isShowingConfirmView = true;
        if (confirmLevelObjects[PAUSE_ELEMENTS.BACK_BAR])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.BACK_BAR].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.OK_BTN])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.OK_BTN].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.CANCEL_BTN])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.CANCEL_BTN].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.RESTART_TEXT])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.RESTART_TEXT].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.RESTART_TITLE])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.RESTART_TITLE].active = true;
        }
    }

    private void ShowExitConfirmView()
    {
        // Same dialog as the restart view, but with the exit text and title enabled instead.
        HideFirstLevel();
        isShowingConfirmView = true;
        if (confirmLevelObjects[PAUSE_ELEMENTS.BACK_BAR])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.BACK_BAR].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.OK_BTN])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.OK_BTN].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.CANCEL_BTN])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.CANCEL_BTN].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.EXIT_TEXT])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.EXIT_TEXT].active = true;
        }
        if (confirmLevelObjects[PAUSE_ELEMENTS.EXIT_TITLE])
        {
            confirmLevelObjects[PAUSE_ELEMENTS.EXIT_TITLE].active = true;
        }
    }

    private void ConfirmExit()
    {
        // Time is restored first because ShowFirstLevel left it at 0. The race is then torn down,
        // an empty level is loaded, and a timer loads scene 1003 after three seconds.
        // DontDestroyOnLoad keeps the timer object through the load, so its callback still fires
        // after the scene change.
        Time.timeScale = 1.0f;
        QuitLevel(false);
        SceneManager.Instance.LoadEmptyLevel();
        DriveManager.Instance.Reset();
        DriveManager.Instance.SetCanDrive(true);
        InputManager.Instance.bTouchMode_Break = false;
        Resources.UnloadUnusedAssets();
        timer = DelayDelegateTimer.Create();
        timer.InitTimer(3.0f, DelayLoadingCharacterAndSelectTrackLevel);
        timer.StartTimer();
        UnityEngine.GameObject.DontDestroyOnLoad(timer.gameObject);
    }

    private void ConfirmRestart()
    {
        Time.timeScale = 1.0f;
        // The current scene id is stored before the scene is unloaded, so
        // DelayLoadingCurrentGameLevel can reload it.
        lastPlayGameLevel = SceneManager.Instance.CurGameSceneId;
        LocalUserInfo.Instance.TrackLevel = TrackLockManager.Instance.CheckDiffculty(SceneManager.Instance.CurGameSceneId);
        QuitLevel(true);
        SceneManager.Instance.LoadEmptyLevel();
        DriveManager.Instance.Reset();
        DriveManager.Instance.SetCanDrive(true);
        InputManager.Instance.bTouchMode_Break = false;
        Resources.UnloadUnusedAssets();

        timer = DelayDelegateTimer.Create();
        timer.InitTimer(3.0f, DelayLoadingCurrentGameLevel);
        timer.StartTimer();
        UnityEngine.GameObject.DontDestroyOnLoad(timer.gameObject);
    }

    public void Confirm()
    {
        // Resets the gate and runs the action chosen by Restart or FinishGame. With
        // CONFIRM_TYPE_NONE nothing happens beyond the reset.
        this.canClickBtn = 0;
        switch (m_confirmType)
        {
            case CONFIRM_TYPE.CONFIRM_TYPE_EXIT:
                ConfirmExit();
                break;
            case CONFIRM_TYPE.CONFIRM_TYPE_RESTART:
                ConfirmRestart();
                break;
            default:
                break;
        }
    }

    public void Cancel()
    {
        // Closes the dialog and returns to the first level. isShowingConfirmView is cleared before
        // ShowFirstLevel, which would otherwise return without showing anything.
        this.canClickBtn = 0;
        isShowingConfirmView = false;
        m_confirmType = CONFIRM_TYPE.CONFIRM_TYPE_NONE;
        HideConfirmLevel();
        ShowFirstLevel();
    }

    // 隐藏退出视图或跳过视图
    private void HideConfirmLevel()
    {
        // Turns off every confirm widget, both the exit and the restart pair, so the next dialog
        // shows only the pair its Show method enables.
        foreach (KeyValuePair<PAUSE_ELEMENTS, GameObject> item in confirmLevelObjects)
        {
            item.Value.active = false;
        }
    }

    public void QuitLevel(bool restart)
    {
        // Shared race teardown for exit and restart. It stops and clears audio, uninitializes the
        // current race mode, clears props, shows the loading screen when one exists, and clears
        // the pause flag.
        SoundManager.Instance.StopAllSound();
        RaceModeFactory.CurrentRaceMode.Uninit();
        TSingleton<PropManager>.Instance.Clear();
        SoundManager.Instance.ClearSteroAudios();
        if (null != SceneUIManager.Instance.m_Loading)
        {
            SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
        }
        AppMain.Instance.Pause = false;
    }

    private void DelayLoadingCharacterAndSelectTrackLevel()
    {
        // Runs when the exit timer fires. It loads scene 1003, then destroys the timer's object,
        // which DontDestroyOnLoad would otherwise keep alive.
        Debug.Log("Reload DelayLoadingCharacterAndSelectTrackLevel ");
        SceneManager.Instance.LoadLevel(1003);
        GameObject.DestroyObject(timer.gameObject);
    }

    private void DelayLoadingCurrentGameLevel()
    {
        // Restart counterpart that reloads the scene saved in lastPlayGameLevel, then destroys the
        // timer object.
        Debug.Log("Reload level " + lastPlayGameLevel);
        SceneManager.Instance.LoadLevel(lastPlayGameLevel);
        GameObject.DestroyObject(timer.gameObject);
    }

    public void UpdateUI()
    {
    }
    #endregion
}
