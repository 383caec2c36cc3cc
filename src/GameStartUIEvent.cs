/*
 * Drives the start menu: on Start it closes the TCP client, reports the app run once per process
 * and plays a sound. Its public handlers pick a race type where needed and load the race, online,
 * configuration or leaderboard levels. Update clears a click latch about once a second, and the
 * press handlers use that latch.
 */
using System.Collections;
using UnityEngine;
using FrameWork;

public class GameStartUIEvent : MonoBehaviour
{	
	private bool buttonClicked = false;
	
	float deltaTimer = 1.0f;
	
	/// <summary>
	/// Static, so it keeps its value when this scene is loaded again; the run report fires once per
	/// process, not once per visit to the menu.
	/// </summary>
	private static bool appInfoReported = false;
	
	// Use this for initialization
	void Start () 
	{
        MyTcpClient.Instance.CloseClient();
		if( !appInfoReported)
		{
		    StartCoroutine("StartLoadResource");
			
			appInfoReported = true;
		}
		
		if(AppMain.Instance.GameCenterTried == false)
		{
			AppMain.Instance.GameCenterTried = true;
		}
        SoundManager.Instance.PlaySoundEx(60002);    
	}
	
	IEnumerator StartLoadResource()
	{
		FlurryBinding.ReportAppRun(AppMain.Instance.channel);
		yield return 0;
	}
	
	public void OnRace()
	{
        UtilBinding.ShowWaitingView(true);
        FrameWork.IModule module;
        FrameWork.IFrameWork frame = FrameWork.CFrameWork.GetFrameWork();
        if (frame != null)
        {
            // If the framework or the race logic module is missing, the race type stays as it was
            // and the race level still loads.
            module = frame.GetModule(FrameWork.enmModuleID.MI_RACELOGIC);
            IRaceLogicModule raceLogicModule = module as IRaceLogicModule;
            if (raceLogicModule != null)
            {
                raceLogicModule.SetCurrentRaceType(RacingType.SpeedSingleMode);
            }
        }

        SceneManager.Instance.LoadLevel((int)LevelAssist.LevelID.RACE);
	}

    public void OnProp()
	{
        UtilBinding.ShowWaitingView(true);
        IModule module;
        FrameWork.IFrameWork frame = FrameWork.CFrameWork.GetFrameWork();
        if (frame != null)
        {
            module = frame.GetModule(FrameWork.enmModuleID.MI_RACELOGIC);
            IRaceLogicModule raceLogicModule = module as IRaceLogicModule;
            if (raceLogicModule != null)
            {
                raceLogicModule.SetCurrentRaceType(RacingType.PropSingleMode);
            }
        }

        SceneManager.Instance.LoadLevel((int)LevelAssist.LevelID.RACE);
	}
	
	public void OnNet()
	{
		SceneManager.Instance.LoadLevel(SceneLevelNumber.ONLINEGAME);
	}

    public void OnConfiguration()
    {
        UtilBinding.ShowWaitingView(true);
        SceneManager.Instance.LoadLevel((int)LevelAssist.LevelID.CONFIGURE);
    }
    
    public void OnMKLeaderboard()
    {
        UtilBinding.ShowWaitingView(true);
        SceneManager.Instance.LoadLevel((int)LevelAssist.LevelID.MK_LEADER_BOARD);
    }
    
	void GameCenterButtonPressed()
	{
		// Only the first press gets through until Update clears the latch.
		if(buttonClicked == false)
		{
			buttonClicked = true;
		}
	}
	
	void OpenFeitButtonPressed()
	{
		if(buttonClicked == false)
		{
			buttonClicked = true;
			Debug.Log("Try to Login OpenFeit!");
		}
	}
	
	void GarvobexMoreGame()
	{
		Debug.Log("VelvivioMoreGame!");
	}

	// Update is called once per frame
	void Update ()
	{
		// The timer counts down from 1 second. Once it reaches zero, the latch is cleared and the
		// timer restarts, so a press is taken again about once per second.
		if(deltaTimer > 0.0f)
		{
			deltaTimer -= Time.deltaTime;
		}
		else
		{	
			buttonClicked = false;
			deltaTimer = 1.0f;
		}
	}
}
