/*
 * Drives the end-of-race ranking screen for an online race using Unity's immediate-mode GUI plus
 * scene objects for banners and medals. Awake reads the language and platform, finds the hero's
 * rank, collects ten countdown child objects, copies textures from SceneUIManager and picks layout
 * rects, then calls Init to load the remaining textures and time rects. The finish, unfinished and
 * break-record banners are scene objects handed over by InitRankRoot, and the finish field is
 * reassigned to whichever banner ends up shown. OnGUI draws only while ShowUI is true and state
 * equals SHOWRANK, when it paints the network rank table from rankList.
 */
using System.Collections;
using System.Collections.Generic;
using RaceProtocol;
using UnityEngine;

public class OnlineRankUIBase : MonoBehaviour
{
	/// <summary>
	/// Steps of the rank screen in numeric order; within this class only SHOWRANK is tested, in
	/// OnGUI.
	/// </summary>
	protected enum RANKUI_STATE
	{
		RANKUI_STATE_BEGIN                      = 0,
		RANKUI_STATE_COUNT_TEN_SEC              = 1,
		RANKUI_STATE_WAIT_TEN_SEC               = 2,
		RANKUI_STATE_COMPLETE_SCALE             = 3,
		RANKUI_STATE_COMPLETE_SHOW              = 4,
		RANKUI_STATE_SHOWRANK                   = 5,
		RANKUI_STATE_FINISH                     = 6,
	}
	
	protected static string xml_path = "Config/xmlConfig/RankUIConfig";
	// UI state
	protected OnlineRankUIBase.RANKUI_STATE state = OnlineRankUIBase.RANKUI_STATE.RANKUI_STATE_COUNT_TEN_SEC;
	/// <summary>
	/// Number of rows DrawRankBar paints, set from outside through PlayerNum.
	/// </summary>
	protected int playerNum = 0; 
	/// <summary>
	/// One-based rank of the hero car, left at -1 when Awake finds no positive ranking; DrawRankBar
	/// and PlayFinishSound both read it.
	/// </summary>
	protected int playerRank = -1;
	protected Texture2D finishTex;
	protected Rect finishRect;
	/// <summary>
	/// ShowingFinishUI shrinks this by Time.deltaTime per frame toward 1, so with the 0.5 second
	/// first phase it only falls from 6 to about 5.5 before that phase ends.
	/// </summary>
	protected Vector2 finishScale = new Vector2(6, 6);
	protected Texture2D unFinishTex;
	protected Texture2D rankImgTex;
	protected Rect rankImgRect;
	protected Texture2D timePointTex;
	protected Texture2D timePoint2Tex;
	protected Texture2D nullTimeTex;
	/// <summary>
	/// Index 0 is the normal row bar and index 1 the highlighted bar for the hero's row.
	/// </summary>
	protected Texture2D[] rankBarTex  = new Texture2D[2];
	/// <summary>
	/// Rank digit textures for ranks 1 to 6, indexed by rank minus one.
	/// </summary>
	protected Texture2D[] rankNumTex  = new Texture2D[6];
	/// <summary>
	/// Digit textures indexed by the digit value 0 to 9.
	/// </summary>
	protected Texture2D[] rankTimeNumTex = new Texture2D[10];
	// 当前排名表上的玩家头像纹理
	protected Dictionary<string, Texture2D> rankIconTex  = new Dictionary<string, Texture2D>();
	// 排名表上条目的rect
	protected Rect[] rankBarRect = new Rect[6];
	// 排名表上排名数字的rect
	protected Rect[] rankNumRect = new Rect[6];
	// 排名表上玩家头像的rect
	protected Rect[] rankIconRect = new Rect[6];
	/// <summary>
	/// Eight time slots: minute tens and units, a separator, second tens and units, a second
	/// separator, then the two hundredths digits.
	/// </summary>
	protected Rect[] rankTimeNumRect = new Rect[8];

	// 再来一次 按钮是否按下
	protected bool touchAgainButton = false;
	protected bool touchBackButton = false;
	protected bool[] nameLabelIsSet = new bool[6];
	/// <summary>
	/// Seconds for the shrinking phase of ShowingFinishUI; finishDeltaTime2 is the following hold
	/// phase, and Reset restores them to 0.5 and 5.
	/// </summary>
	protected float finishDeltaTime1 = 0.5f;
	protected float finishDeltaTime2 = 4f;
	protected bool ShowUI = true;
	protected float showRankTime = 5f; // 显示排名的时间
	protected float waitTime     = 10f;// 进度条动画时间
	// 倒计时的数字集合(10个)
	protected Dictionary<int, GameObject> countNumbers = new Dictionary<int, GameObject>();
	// 3个结算画面[完成，未完成，打破记录]
	protected GameObject finish;
	protected GameObject unFinish;
	protected GameObject breakRec;
	// 3张单词 easy normal master
	protected GameObject medal;
	protected GameObject words;
	protected GameObject easyWord;
	protected GameObject normalWord;
	protected GameObject masterWord;
	protected GameObject background;
	protected GameObject congra;
	protected GameObject aero;
	// 所用语言
	protected string language;
	// 网络排名信息列表
	protected ArrayList rankList = new ArrayList();

	/// <summary>
	/// Set by DealBreakRecord when the hero's spent time is within the race mode's total time.
	/// </summary>
	protected bool selfIsFinished  = false;
	protected bool isBreakRecord   = false;

	/// <summary>
	/// Guards SetFinishWord so the banner choice is made once.
	/// </summary>
	private bool finishWordSet     = false;

	private bool m_isFinished      = false;
	private bool effectPlayed      = false;

	/// <summary>
	/// Its game object is destroyed by both delayed loading callbacks, so it must reference a live
	/// object before they run.
	/// </summary>
	private DelayDelegateTimer timer;
	private int lastPlayGameLevel = -1;
	protected float delayTime = 1f;//进度条动画时间

	private bool finishSoundPlayed = false;

	protected string plat;
	
	protected float m_PreSendTime = 0f;

	// 动画保存时间
	private Dictionary<GameObject, float> posAniTimeDic = new Dictionary<GameObject, float>();
	/// <summary>
	/// Start time per animated object; entries are added on the first call and never removed, so
	/// later calls for the same object keep measuring from that first start.
	/// </summary>
	private Dictionary<GameObject, float> scaleAniTimeDic = new Dictionary<GameObject, float>();
	
	private bool wordSet = false;

	/// <summary>
	/// Copies the scene object references from a RankUI; SetGameObject, SetFinishWord and SetWord
	/// dereference them, so this must run before those.
	/// </summary>
	public void InitRankRoot(RankUI root)
	{
		this.finish    = root.finish;
		this.unFinish  = root.unFinish;
		this.breakRec  = root.breakRec;
		this.medal     = root.medal;
		this.words     = root.words;
		this.easyWord  = root.easyWord;
		this.normalWord= root.normalWord;
		this.masterWord= root.masterWord;
		this.background= root.background;
		this.congra    = root.congra;
		this.aero      = root.aero;
	}


	protected void Awake()
	{
		Debug.Log("Register Handler on RankUI awake");
		language = AppMain.Instance.GetCurrentSystemLanguage();
		plat = AppMain.Instance.GetCurrentPlatform();
		// An empty platform string falls back to the iPad layout.
		if (plat == string.Empty) {
			plat = "ipad";
		}


		// Takes the first hero car whose player data reports a positive ranking; if none is found
		// playerRank stays at -1.
		for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); ++i) {
			Car c = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if (c != null) {
				PlayerData pdata = new PlayerData();
				if (RaceSceneData.GetPlayerData((ulong)c.ID, ref pdata) && c.isHero && pdata.Ranking > 0) {
					playerRank = pdata.Ranking;
					break;
				}
			}
		}
		// Expects child objects named "0" to "9"; the result of each lookup is dereferenced, so
		// every one must exist.
		for (int i = 0;i < 10; i++) {
			countNumbers.Add(i,transform.FindChild(i.ToString()).gameObject);
		}
		
		rankImgTex    = SceneUIManager.Instance.rankImgTex;
		timePointTex  = SceneUIManager.Instance.timePointTex;
		timePoint2Tex = SceneUIManager.Instance.timePoint2Tex;
		unFinishTex   = SceneUIManager.Instance.unFinishedTimeTex;
		
		// The rank image's x position depends on platform and language; English uses a smaller x,
		// and any language other than English shares the zh-Hans position.
		if (plat == "iphone") {
			if(language == "zh-Hans")
			{
				rankImgRect   = new Rect( 380, 0, rankImgTex.width, rankImgTex.height);
			} else if (language == "en"){
				rankImgRect   = new Rect( 313, 0, rankImgTex.width, rankImgTex.height);
			} else {
				rankImgRect   = new Rect( 380, 0, rankImgTex.width, rankImgTex.height);
			}
		} else {
			if(language == "zh-Hans")
			{
				rankImgRect   = new Rect( 449, 10, rankImgTex.width, rankImgTex.height);
			} else if (language == "en"){
				rankImgRect   = new Rect( 362, 10, rankImgTex.width, rankImgTex.height);
			} else {
				rankImgRect   = new Rect( 449, 10, rankImgTex.width, rankImgTex.height);
			}
		}


		// Runs last so plat is already known when Init calls SetTimeRect.
		Init();
	}

	/// <summary>
	/// Loads the textures before SetTimeRect builds rects, and re-enables drawing.
	/// </summary>
	public virtual void Init()
	{
		SetRankNumTex();
		SetTimeNumTex();
		SetBarTex();
		ParseRankUIConfig();
		SetTimeRect();
		ShowUI = true;
	}


	/// <summary>
	/// Picks one banner from the hero's finish state and the break-record flag; reassigning finish
	/// makes later uses of that field refer to the chosen banner.
	/// </summary>
	private void SetGameObject()
	{		
		if (!RaceSceneData.IsFinish(TSingleton<CarManager>.Instance.GetHeroCar().ID)) {
			finish.active = false;
			breakRec.active = false;
			unFinish.active = true;
			finish = unFinish;
		}
		else if(isBreakRecord) {
			finish.active = false;
			unFinish.active = false;
			breakRec.active = true;
			finish = breakRec;
		}
		else {
			finish.active = true;
			unFinish.active = false;
			breakRec.active = false;
		}
	}


	private void SetRankNumTex()
	{
		// Copies the first six rank digit textures from the shared manager.
		for (int i = 1; i <= 6; i++) {
			rankNumTex[i-1] = SceneUIManager.Instance.rankNumTex[i-1];
		}
	}
	
	private void SetTimeNumTex()
	{
		for (int i = 0; i < 10; i++) {
			rankTimeNumTex[i] = SceneUIManager.Instance.rankTimeNumTex[i]; 
		}
	}
	
	private void SetBarTex()
	{
		rankBarTex[0] = SceneUIManager.Instance.rankBarTex[0];
		rankBarTex[1] = SceneUIManager.Instance.rankBarTex[1];
	}

	public int PlayerNum
	{
		get{return playerNum;}
		set{playerNum = value;}
	}

	/// <summary>
	/// End-of-race sequence: clear scene UI, report the score, lock the hero car, reset driving,
	/// handle the record, then stop all sounds.
	/// </summary>
	protected void InitUIConfiguration()
	{
		SceneUIManager.Instance.RemoveAllSceneUI();
		
		ScoreReportManager.Instance.ReportScoreToGameCenter();
		
		LockMovement();
		
		DriveManager.Instance.Reset();
		
		// 处理打破记录
		DealBreakRecord();
		
		SoundManager.Instance.StopAllSound();
	}

	protected void Reset()
	{
		finishDeltaTime1 = 0.5f;
		finishDeltaTime2 = 5f;
	}


	/// <summary>
	/// Slots step 25 pixels across; on iPad slot 7 lands at x = 700 + 7 * 25 = 875, y 135.
	/// </summary>
	protected void SetTimeRect()
	{
		if (plat == "iphone") {
			for (int i = 0; i < 8; i++) {
				rankTimeNumRect[i] = new Rect (620 + i * 25, 110, 25, 30); 
			}
		} else {
			for (int i = 0; i < 8; i++) {
				rankTimeNumRect[i] = new Rect (700 + i * 25, 135, 25, 30);
			}
		}
	}

	/// <summary>
	/// Centres the bars horizontally with integer division, e.g. a 1024 wide screen and 600 wide
	/// bar give x = 212; the car count must not exceed six, the length of the rect arrays.
	/// </summary>
	protected void SetAllRect()
	{
		float draw_pos_x = (Screen.width - rankBarTex[0].width) / 2;
		for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++) { 
			// Bar
			rankBarRect[i]  = new Rect( draw_pos_x , 111 + i * 87, rankBarTex[0].width, rankBarTex[0].height);
			rankNumRect[i]  = new Rect( draw_pos_x + 22, 80 + i * 90, rankNumTex[i].width, rankNumTex[i].height);
			rankIconRect[i] = new Rect( draw_pos_x + 172, 100 + i * 87, 90, 90);
		}
	}

	/// <summary>
	/// Returns early when the hero has not finished; the rest compares the spent time with the
	/// stored record and may save a new one.
	/// </summary>
	protected void DealBreakRecord()
	{
		if (!SelfIfFinished()) {
			return;
		}
		
		int localCarId = TSingleton<CarManager>.Instance.GetHeroCar().ID;
		float recordTime = LocalUserConfig.Instance.Record(SceneManager.Instance.CurGameSceneId);

		if ( RaceModeFactory.CurrentRaceMode.TotalTime() >= RaceSceneData.SpendTime(localCarId) ) {
			selfIsFinished = true;
		}
		
		// 如果玩家花费时间小于记录存储的时间，则打破记录
		if (RaceSceneData.SpendTime(localCarId) < recordTime / 100.0f || recordTime == 0.0f) {
			if(selfIsFinished) {
				isBreakRecord = true;
				PlayBreakRecordEffect();
			}
		}
		
		// WaitForFinish中无法获得“已超时”完成的选手的时间，因此需要额外存储耗时
		PlayerData srd = new PlayerData();
		// Saves the spent time whenever it is strictly under the total time, independent of the
		// record comparison above.
		if (RaceSceneData.GetPlayerData((ulong)localCarId, ref srd)) {
			if (srd.SpendTime < RaceModeFactory.CurrentRaceMode.TotalTime()) {
				LocalUserConfig.Instance.SaveRecord( SceneManager.Instance.CurGameSceneId, LocalUserInfo.Instance.TrackLevel, srd.SpendTime);
			}
		}
	}
	
	/// <summary>
	/// Same banner choice as SetGameObject, but applied only on the first call.
	/// </summary>
	protected void SetFinishWord() {

		if (!finishWordSet)
		{
			if(SelfIfFinished()) {
				if(isBreakRecord) {
					breakRec.active = true;
					finish.active = false;
					unFinish.active = false;
					finish = breakRec;
					Debug.LogWarning("break");
				}
				else {
					breakRec.active = false;
					finish.active = true;
					unFinish.active = false;
					Debug.LogWarning("finish");

				}
			}
			else {
				breakRec.active = false;
				finish.active = false;
				unFinish.active = true;
				finish = unFinish;
				Debug.LogWarning("unfinish");
			}

			finishWordSet = true;
		}
	}

	/// <summary>
	/// Shares the manager's icon dictionary by reference and always returns true.
	/// </summary>
	protected bool ParseRankUIConfig()
	{
		rankIconTex   = SceneUIManager.Instance.rankIconTex;
		return true;
	}
	
	protected void SetSelfIfFinished(bool isFinish) {
		m_isFinished = isFinish;
	}
	
	protected bool SelfIsFinished() {
		return RaceSceneData.IsFinish(TSingleton<CarManager>.Instance.GetHeroCar().ID);
	}
	
	/// <summary>
	/// Highlights the row at playerRank - 1; with playerRank at -1 no row matches, so every bar
	/// uses the normal texture.
	/// </summary>
	protected void DrawRankBar()
	{
		for( int i=0; i < playerNum; i++)
		{
			if(i != playerRank - 1)
			{
				GUI.DrawTexture(rankBarRect[i], rankBarTex[0]);
			}
			else
			{
				GUI.DrawTexture(rankBarRect[i], rankBarTex[1]);
			}
		}
	}
	
	/// <summary>
	/// Returns true while either phase is still running and false once both timers have run out, so
	/// callers keep calling it each GUI pass until it returns false; the GUI matrix is restored
	/// before returning.
	/// </summary>
	protected bool ShowingFinishUI()
	{
		Matrix4x4 previousMatrix= GUI.matrix;
		if (finishDeltaTime1 > 0) {

			PlayFinishSound();

			Vector2 pivotPt = new Vector2(finishRect.xMin + finishRect.width / 2f, finishRect.yMin + finishRect.height / 2f);
			// Both axes shrink together and snap to exactly 1 once either would reach 1.
			if (finishScale.x > 1f && finishScale.y > 1f) {
				Vector2 temp = new Vector2(finishScale.x - Time.deltaTime, finishScale.y - Time.deltaTime);
				finishScale = temp;
			} else {
				finishScale = new Vector2(1f, 1f);
			}
			GUIUtility.ScaleAroundPivot( finishScale, pivotPt );
			GUI.DrawTexture(finishRect, finishTex);
			finishDeltaTime1 -= Time.deltaTime;
			GUI.matrix = previousMatrix;
			return true;
		} else if (finishDeltaTime2 > 0) {

			finishDeltaTime2 -= Time.deltaTime;
			GUI.DrawTexture(finishRect, finishTex);
			GUI.matrix = previousMatrix;
			return true;
		}
		return false;
	}
	
	protected void DrawNetworkRankDetail()
	{	
		// Vertical spacing between time rows, smaller on iPhone.
		int dY = 0;
		if (plat == "iphone") {
			dY = 68;
		} else {
			dY = 87;
		}
		
		GUI.DrawTexture(rankImgRect, rankImgTex);
		
		// Each entry's Rank selects its row, so ranks must lie between 1 and 6; the hero's row is
		// found through RaceSceneData.Rank rather than playerRank.
		foreach(MsgRank info in rankList) {
			int i = info.Rank - 1;
			if (i == (RaceSceneData.Rank(TSingleton<CarManager>.Instance.GetHeroCar().ID) - 1)) {
				GUI.DrawTexture(rankBarRect[i], rankBarTex[1]);
			} else {
				GUI.DrawTexture(rankBarRect[i], rankBarTex[0]);
			}
			
			GUI.DrawTexture(rankNumRect[i], rankNumTex[i]);
			
			// The role type's string form must be a key in rankIconTex.
			GUI.DrawTexture( rankIconRect[i], rankIconTex[info.RoleType.ToString()]);
			
			// Unfinished entries show a fixed texture at platform-specific positions instead of
			// digits; iPad and unknown platforms share coordinates.
			if(info.IsFinish == 0) {
				if(plat == "ipad") {
					GUI.DrawTexture( new Rect(710, 130 + i*85, unFinishTex.width, unFinishTex.height), unFinishTex);
				}else if(plat == "iphone") {
					GUI.DrawTexture( new Rect(622, 100 + i*70, unFinishTex.width, unFinishTex.height), unFinishTex);
				}else {
					GUI.DrawTexture( new Rect(710, 130 + i*85, unFinishTex.width, unFinishTex.height), unFinishTex);
				}				
			}
			else {
				// For 75.25 seconds this gives min1 = 1, sec = 15 and millisecond = 25, which here
				// holds hundredths of a second.
				float m_time  = info.Time;

				int min1 = (int)(m_time / 60);
				int sec = (int)(m_time - min1 * 60);
				int millisecond = (int)(m_time * 100 - sec * 100 - min1 * 60 * 100);

				// The tens-of-minutes digit is drawn only from ten minutes up, so no leading zero
				// appears; the next line draws the minute units digit.
				if(min1/10 > 0) {
					GUI.DrawTexture(new Rect(rankTimeNumRect[0].xMin, rankTimeNumRect[0].yMin + i * dY, rankTimeNumRect[0].width, rankTimeNumRect[0].height), rankTimeNumTex[min1/10]);
				}
				
				GUI.DrawTexture(new Rect(rankTimeNumRect[1].xMin, rankTimeNumRect[1].yMin + i * dY, rankTimeNumRect[1].width, rankTimeNumRect[1].height), rankTimeNumTex[min1- min1 /10 * 10]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[2].xMin, rankTimeNumRect[2].yMin + i * dY, timePointTex.width, timePointTex.height), timePointTex);
				int sec_first = sec / 10;
				int sec_final = sec - sec_first * 10;
				// Clamps digits into ranges the digit textures cover.
				if(sec_first >= 6){
					sec_first = 0;
				}
				if(sec_final > 9) {
					sec_final = 0;
				}
				GUI.DrawTexture(new Rect(rankTimeNumRect[3].xMin, rankTimeNumRect[3].yMin + i * dY, rankTimeNumRect[3].width, rankTimeNumRect[3].height), rankTimeNumTex[sec_first]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[4].xMin, rankTimeNumRect[4].yMin + i * dY, rankTimeNumRect[4].width, rankTimeNumRect[4].height), rankTimeNumTex[sec_final]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[5].xMin, rankTimeNumRect[5].yMin + i * dY, timePoint2Tex.width, timePoint2Tex.height), timePoint2Tex);
				int millisecond_first = millisecond / 10;
				int millisecond_final = millisecond - millisecond_first * 10;
				if(millisecond_first > 9) {
					millisecond_first = 0;
				}
				
				if(millisecond_final > 9) {
					millisecond_final = 0;
				}
				GUI.DrawTexture(new Rect(rankTimeNumRect[6].xMin, rankTimeNumRect[6].yMin + i * dY, rankTimeNumRect[6].width, rankTimeNumRect[6].height), rankTimeNumTex[millisecond_first]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[7].xMin, rankTimeNumRect[7].yMin + i * dY, rankTimeNumRect[7].width, rankTimeNumRect[7].height), rankTimeNumTex[millisecond_final]);
			}
		}
	}
	
	/// <summary>
	/// Spawns the break-record effect once, attached below the object named "LocalPlayer" with a
	/// 100 second lifetime; that object must exist.
	/// </summary>
	protected void PlayBreakRecordEffect() {
		
		if (!effectPlayed) {
			GameObject go = EffectManager.Instance.CreateEffect(eEffectType.WIN_BREAK_RECORD);
			Effect effect = go.GetComponent<Effect>();
			effect.AttachTo(GameObject.Find("LocalPlayer").transform, new Vector3(0f, -8.2f, 0f), Vector3.zero);
			effect.SetLifeTime(100f);
			effect.doReset();
			
			effectPlayed = true;
		}
	}
	
	// 车辆失去控制
	protected void LockMovement()
	{
		Debug.Log("Lock movement!!!!!!!");
		// The hero car must be a HeroCar because its braking and locking methods are called;
		// braking happens before the lock.
		HeroCar heroCar = TSingleton<CarManager>.Instance.GetHeroCar() as HeroCar;
		
		heroCar.BreakVehicle(1.5f);
		heroCar.LockMovement(true);

		// 屏蔽除了Count数字UI外的所有UI
		SceneUIManager.Instance.RemoveAllSceneUIExceptCount();
	}
	
	
	// 网络中返回到选择赛道
	protected void QuitNetworkLevel()
	{
		Debug.Log("Quit network level");
		
		// Turning ShowUI off first stops OnGUI drawing during the teardown that follows.
		ShowUI = false;
		
		SoundManager.Instance.StopAllSound();
		// 退出前先调用关卡对象的卸载
		RaceModeFactory.CurrentRaceMode.Uninit();
		
		TSingleton<PropManager>.Instance.Clear();
		
		SceneUIManager.Instance.HideRankUI();	
		SoundManager.Instance.ClearSteroAudios();
		
		DriveManager.Instance.SetCanDrive(true);
		
		if(null != SceneUIManager.Instance.m_Loading) {
			SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
			SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
		}
		
		if(null != SceneUIManager.Instance.m_Loading) {
			SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
		}
		
		if(AppMain.Instance.IsServer) {
			SceneManager.Instance.LoadLevel(1006); // 直接返回到网络房间（房间管理）
		}
		else {
			SceneManager.Instance.LoadLevel(1007); // 直接返回到网络房间（角色挑选）
		}
	}
	
	/// <summary>
	/// Loads scene 1003, then destroys the timer's game object.
	/// </summary>
	private void DelayLoadingCharacterAndSelectTrackLevel()
	{
		Debug.Log("Reload DelayLoadingCharacterAndSelectTrackLevel ");
		
		SceneManager.Instance.LoadLevel(1003);
		
		GameObject.DestroyObject(timer.gameObject);
	}
	
	/// <summary>
	/// Reloads the level stored in lastPlayGameLevel, then destroys the timer's game object.
	/// </summary>
	private void DelayLoadingCurrentGameLevel()
	{
		Debug.Log("Reload level " + lastPlayGameLevel);
		SceneManager.Instance.LoadLevel(lastPlayGameLevel);
		
		GameObject.DestroyObject(timer.gameObject);
	}

	/// <summary>
	/// Plays one cue for ranks 1 to 3 and another for 4 to 6; any other rank plays nothing, yet the
	/// flag still blocks later attempts.
	/// </summary>
	protected void PlayFinishSound() {
		if (!finishSoundPlayed) {

			if (playerRank <= 3 && playerRank >= 1) {
				SoundManager.Instance.PlaySound(60014);
			}
			else if (playerRank > 3 && playerRank <= 6) {
				SoundManager.Instance.PlaySound(60015);
			}
			
			finishSoundPlayed = true;
		}
	}

	/// <summary>
	/// Unlike the finish cue this has no once-only flag; it plays whenever neither finish cue is
	/// playing.
	/// </summary>
	protected void PlayRankSound()
	{
		if (!SoundManager.Instance.IsPlaying (60015) && !SoundManager.Instance.IsPlaying (60014)) {
			SoundManager.Instance.PlaySound (60016);
		}
	}

	/// <summary>
	/// Runs once when words is set, returning true only on that call; a medal is saved and shown
	/// when the hero finished first and this scene's medal count is below 3.
	/// </summary>
	protected bool SetWord()
	{
		if(words && !wordSet) {
			int track_level = LocalUserInfo.Instance.TrackLevel;
			if(SelfIfFinished() && RaceSceneData.Rank(TSingleton<CarManager>.Instance.GetHeroCar().ID) == 1 
			   && LocalUserConfig.Instance.MedalsCurrentMode(SceneManager.Instance.CurGameSceneId) < 3) {
				// 给予奖章并保存
				LocalUserConfig.Instance.SaveMedal(SceneManager.Instance.CurGameSceneId, LocalUserInfo.Instance.TrackLevel);
				// 显示恭喜获奖
				background.active = true;
				congra.active = true;
				medal.active = true;
				aero.active = true;
				
				// Track levels 0 to 2 pick the matching word; any other level hides the
				// congratulation objects again, though the medal has already been saved.
				switch(track_level){
				case 0:
					easyWord.active = true;  //简易奖章
					break;
				case 1:
					normalWord.active = true; //常规奖章
					break;
				case 2:
					masterWord.active = true;  //专业奖章
					break;
				default:
					background.active = false;
					congra.active = false;
					medal.active = false;
					aero.active = false;
					break;
				}				
			} else {
				background.active = false;
				congra.active = false;
				medal.active = false;
				aero.active = false;
			}
			wordSet = true;
			return true;
		}else {
			return false;
		}
	}
	
	/// <summary>
	/// deltaTime is the animation's duration, not the frame delta; Vector3.Lerp clamps, so with 0.5
	/// seconds the object is halfway after 0.25 seconds and stays at finalPos afterward.
	/// </summary>
	protected void AnimatePosition(GameObject theObj, Vector3 startPos, Vector3 finalPos, float deltaTime) {
		
		if(theObj == null) {
			return;
		}
		
		if(!posAniTimeDic.ContainsKey(theObj)) {
			posAniTimeDic.Add(theObj, Time.time);
		}
		theObj.transform.localPosition = Vector3.Lerp(startPos, finalPos, (Time.time - posAniTimeDic[theObj]) / deltaTime);
	}
	
	/// <summary>
	/// Uniform scale on all three axes, timed the same way as AnimatePosition.
	/// </summary>
	protected void AnimateScale(GameObject theObj, float fromScale, float toScale, float deltaTime) {
		
		if(theObj == null) { 
			return;
		}
		
		if(!scaleAniTimeDic.ContainsKey(theObj)) {
			scaleAniTimeDic.Add(theObj, Time.time);
		}
		
		float scale = Mathf.Lerp(fromScale, toScale, (Time.time - scaleAniTimeDic[theObj]) / deltaTime);
		
		theObj.transform.localScale = new Vector3(scale, scale, scale);
	}
	
	/// <summary>
	/// Destroys the ten countdown numbers and drops the dictionary; a second call finds it null and
	/// does nothing.
	/// </summary>
	protected void HideCountingView()
	{
		for(int i=0;i<10;i++)
		{
			if(countNumbers!=null&&countNumbers[i])
			{
				GameObject.DestroyImmediate(countNumbers[i]);
			}
		}
		if(countNumbers!=null)
		{
			countNumbers.Clear();
			countNumbers=null;
		}
	}
	
	
	/// <summary>
	/// Only a time strictly over the limit counts as late, matching the &gt;= test in
	/// DealBreakRecord.
	/// </summary>
	protected bool CheckSelfNotFinishInTime() {
		if (RaceSceneData.SpendTime(TSingleton<CarManager>.Instance.GetHeroCar().ID) > RaceModeFactory.CurrentRaceMode.TotalTime()) {
			return true;
		}
		return false;
	}

	protected bool SelfIfFinished() {
		return RaceSceneData.IsFinish(TSingleton<CarManager>.Instance.GetHeroCar().ID);
	}

	//- OnGUI
	private void OnGUI()
	{
		// Only the SHOWRANK state draws anything here.
		if(ShowUI) {
			switch(state){
			case RANKUI_STATE.RANKUI_STATE_SHOWRANK:
				DrawNetworkRankDetail();
				break;
				
			default:
				break;
			}

		}
	}
}
