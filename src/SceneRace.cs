/*
 * Holds one race scene. The constructor picks a race mode from the factory for the given racing
 * type and initialises it, and OnGUI, Update and FixedUpdate pass through to that mode. All three
 * do nothing until the height map is ready. FixedUpdate steps physics and cars only once
 * m_bFixUpdate is set, which the race mode does when its intro camera ends.
 */
using UnityEngine;

public class SceneRace
{
    public enum SceneType
    {
        ST_UNDEFINE = -1,

        ST_LOGIN,

        ST_SELECT,

        ST_RACING,

        ST_COMMUNITY,
    }

    public enum EndLineAxis
    {
        X,              // 平行-X航道   垂直-Z航道
        Z,              // 平行-Z航到   垂直-X航道
    }

    private IRaceMode m_iRaceMode;
    public RacingType m_eGameMode = RacingType.INVAID_MODE;

    GUIStyle style = new GUIStyle();

    public string s_DebugMessage;   // 非常简陋的内测期间使用的调试方法
    public int iSceneID;            // 场景ID
	/// <summary>
	/// Stays false until the race mode turns it on; gates the physics step and
	/// CarManager.FixedUpdate.
	/// </summary>
	public bool m_bFixUpdate;  

	

    public SceneRace( RacingType eType, int iSceneID)
    {
        m_eGameMode = eType;
        this.iSceneID = iSceneID;

   
        InitRaceMode();
    }

    /// <summary>
    /// Creates the mode only once. An invalid type just logs and leaves the mode null, which turns
    /// every pass-through into a no-op.
    /// </summary>
    private void InitRaceMode()
    {
        if (m_eGameMode != RacingType.INVAID_MODE)
        {
            if (m_iRaceMode == null)
            {
                m_iRaceMode = RaceModeFactory.CreateCurrentGameMode(m_eGameMode);
            }

            if (m_iRaceMode != null)
            {
                m_iRaceMode.Init(this);
                if (SceneUIManager.Instance.m_Loading != null)
                    SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            }
        }
        else
        {
			Debug.Log("Error--InVaild Game Mode!!");
        }
    }

    public void Uninit()
    {
        if (m_iRaceMode != null)
            m_iRaceMode.Uninit();
    }

    public void OnGUI()
    {
        if (!HeightMapManager.Instance.Inited)
            return;

        if (m_iRaceMode != null)
            m_iRaceMode.UpdateUI();

        if (NiLog.strMessage.Length > 0)
        {
            GUILayout.BeginArea(new Rect(10, 400, 410, 600));
            // Allows 18 pixels per line across both debug logs: 3 plus 2 lines give a 90-pixel
            // label.
            float height = 18 * (NiLog.GetLinesNumber() + NiLog.GetLinesNumberX());
            style.active.textColor = Color.blue;
            GUI.Label(new Rect(0, 0, 600, height), NiLog.strMessage, style);
            GUILayout.EndArea();
        }
    }

    public void Update()
    {
		if(!HeightMapManager.Instance.Inited)
			return;
		
        // Update clears the X log and FixedUpdate clears the other, so each loop keeps its own
        // debug lines.
        NiLog.ClearX();
        Utility.CPU_Profile_Begin_X();

        if (m_iRaceMode != null)
        {
			m_iRaceMode.UpdateMode();
            // UpdateUI runs here and again from OnGUI.
            m_iRaceMode.UpdateUI();
        }
        if ( SmoothCameraWithBumper.Instacne != null )
            SmoothCameraWithBumper.Instacne.UpdateEx();

        Utility.CPU_Profile_End_X("m_iRaceMode.UpdateMode = ");
    }

    public void FixedUpdate()
    {
		if(!HeightMapManager.Instance.Inited)
			return;
		
		NiLog.Clear ();
		Utility.CPU_Profile_Begin();
		
		if (m_bFixUpdate)
		{
			// Physics is stepped only while a RaceModeBase is in START_RACE_STATE, so during the
			// countdown cars are not simulated even with m_bFixUpdate on.
			RaceModeBase racemode = m_iRaceMode as RaceModeBase;
			if ( racemode != null && racemode.m_currentRaceState == ERaceState.START_RACE_STATE )
				Engine.UpdatePhysx();
		}
        Utility.CPU_Profile_End("Engine:UpdatePhysx = ");

        if (SmoothCameraWithBumper.Instacne != null)
            SmoothCameraWithBumper.Instacne.FixedUpdateEx();
        Utility.CPU_Profile_End("SmoothCameraWithBumper:UpdatePhysx = ");

		if (m_bFixUpdate && m_iRaceMode != null)
        {
            TSingleton<CarManager>.Instance.FixedUpdate();
        }
        Utility.CPU_Profile_End("CarManager:FixedUpdate= ");
    }
    /// <summary>
    /// 当前游戏状态基类
    /// </summary>
    public IRaceMode GetIRaceMode()
    {
        return m_iRaceMode;
    }
}
