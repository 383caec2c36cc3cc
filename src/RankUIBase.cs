/*
 * Runs the end-of-race results screen for the hero's car as a two-phase state machine on a Unity
 * MonoBehaviour. Awake reads the hero's ranking, the screen scale and the shared textures from
 * SceneUIManager, then Init fills the names and layout, locks the hero car and checks for a new
 * best time. Update first plays the finish, medal and word animations on scene objects for
 * finishDeltaTime2 seconds, then switches to SHOWRANK. In that phase OnGUI draws each car's rank,
 * icon, name and time, and CheckTouch handles the restart and back buttons. Both buttons go
 * through QuitLevel, which tears down the race and starts a 3-second timer that loads the next
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankUIBase : MonoBehaviour {

	/// <summary>
	/// Update and OnGUI act only on COMPLETE_SCALE and SHOWRANK; every other value falls through to
	/// their default branches and does nothing.
	/// </summary>
	protected enum RANKUI_STATE
	{
		RANKUI_STATE_BEGIN,
		RANKUI_STATE_COUNT_TEN_SEC,
		RANKUI_STATE_WAIT_TEN_SEC,
		RANKUI_STATE_COMPLETE_SCALE,		 //完成动画缩放
		RANKUI_STATE_COMPLETE_SHOW,		 //完成动画显示
		RANKUI_STATE_SHOWRANK,			//显示排名
		RANKUI_STATE_FINISH,			//完成显示
	};

	/// <summary>
	/// 玩家名次
	/// </summary>
	protected int playerRank = -1; 

	/// <summary>
	/// 选手数量
	/// </summary>
	protected int playerNum;
	
	/// <summary>
	/// 状态机的当前状态
	/// </summary>
	protected RANKUI_STATE state = RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE; 

	/// <summary>
	///  决赛文字缩放倍数
	/// </summary>
	protected Vector2 finishScale = new Vector2(6, 6);

	/// <summary>
	/// 决赛文字缩放到1倍需要的时间
	/// </summary>
	protected float finishDeltaTime1 = 0.5f; 

	/// <summary>
	/// 决赛文字停留的时间
	/// </summary>
	protected float finishDeltaTime2 = 4;
	
	
	/// <summary>
	/// 排名界面进度条贴图
	/// </summary>
	protected Texture2D[] rankBarTex = new Texture2D[2]; 

	
	/// <summary>
	/// 排名界面的数字贴图(一位数)
	/// </summary>
	protected Texture2D[] rankNumTex = new Texture2D[6]; 
	
	
	/// <summary>
	/// 战绩界面标识贴图
	/// </summary>
	protected Dictionary<string, Texture2D> rankIconTex = new Dictionary<string, Texture2D>(); 

	
	/// <summary>
	/// 战绩界面时间数字
	/// </summary>
	protected Texture2D[] rankTimeNumTex = new Texture2D[10]; 
	
	
	/// <summary>
	/// 进度条的矩形
	/// </summary>
	protected Rect[] rankBarRect = new Rect[6]; 
	
	
	/// <summary>
	/// 名次矩形
	/// </summary>
	protected Rect[] rankNumRect = new Rect[6];

	
	/// <summary>
	/// 战绩图标矩形
	/// </summary>
	protected Rect[] rankIconRect = new Rect[6]; 
	
	
	/// <summary>
	/// 战绩名字矩形
	/// </summary>
	protected Rect[] rankNameRect = new Rect[6]; 
	
	/// <summary>
	/// 战绩界面时间数字矩形
	/// </summary>
	protected Rect[] rankTimeNumRect = new Rect[8]; 


	/// <summary>
	/// 各个选手的名字及其所属的label
	/// </summary>
	protected Dictionary<int, string> names = new Dictionary<int, string>(); 
	protected bool[] nameLabelIsSet = new bool[6]; 	//名字标签是否已经设置

	/// <summary>
	/// 返回按钮和再来一次按钮状态
	/// </summary>
	protected Texture2D finishTex;
	protected Rect finishRect;	
	protected Texture2D unFinishTex;
	protected Texture2D againNoremal, againSelected, againButton;
	protected Rect againRect;
	protected Texture2D backButtonNormal, backButtonSelected, backButton;
	protected Rect backButtonRect;	
	
	protected Texture2D rankImgTex;
	protected Rect rankImgRect;
	protected Texture2D timePointTex;
	protected Texture2D timePoint2Tex;
	protected Texture2D nullTimeTex;
	

	protected bool touchAgainButton;	// 再来一次按钮
	protected bool touchBackButton;	//返回按钮

	protected bool selfIsFinished; //是否成功
	private bool m_isFinished;

	protected bool ShowUI;
	protected bool isBreakRecord;	//是否打破纪录
	private bool finishWordSet;


	protected string language;
	protected string plat;
	protected static string xml_path = "Config/xmlConfig/RankUIConfig";
	private static Dictionary<string, int> mq;
	private static Dictionary<string, int> mr;
	/// <summary>
	/// Filled in Awake with children named "0" to "9", keyed by the digit.
	/// </summary>
	protected Dictionary<int, GameObject> countNumbers = new Dictionary<int, GameObject>();
	/// <summary>
	/// Ratio of the real screen to a 1024x768 layout, so a 2048x1536 screen gives (2, 2) and every
	/// non-iphone rectangle doubles.
	/// </summary>
	protected Vector2 resolutionScale = new Vector2(1, 1);
	
	protected TextAsset fontTextAsset;
	protected Texture fontTexture;

	protected GameObject finish;
	protected GameObject unFinish;
	protected GameObject breakRec;
	protected GameObject medal;
	protected GameObject words;
	protected GameObject easyWord;
	protected GameObject normalWord;
	protected GameObject masterWord;	
	protected GameObject background;
	protected GameObject congra;
	protected GameObject aero;

	/// <summary>
	/// Copies scene object references from a RankUI root. It must run before the first Update,
	/// because SetFinishWord, SetWord and the animations dereference these objects.
	/// </summary>
	public void InitRankRoot(RankUI root)
	{
		this.fontTextAsset = root.fontTextAsset;
		this.fontTexture = root.fontTexture;
		this.finish = root.finish;
		this.unFinish = root.unFinish;
		this.breakRec = root.breakRec;
		this.medal = root.medal;
		this.words = root.words;
		this.easyWord = root.easyWord;
		this.normalWord = root.normalWord;
		this.masterWord = root.masterWord;		
		this.background = root.background;
		this.congra = root.congra;
		this.aero = root.aero;
	}
	
	/// <summary>
	/// Awake does the setup that Init and the layout methods depend on: language, platform,
	/// resolutionScale and the button rectangles. Init is called last so those values are already
	/// set.
	/// </summary>
	void Awake()
	{              
		SceneUIManager.Instance.SetRaceStarted(false);
		
		this.language = AppMain.Instance.GetCurrentSystemLanguage();
        this.plat = AppMain.Instance.GetCurrentPlatform();
        	this.plat = "ipad";
		// Both axes scale independently, so on a screen that is not 4:3 the layout stretches.
		resolutionScale.x = Screen.width/1024f;
		resolutionScale.y = Screen.height/768f;
		// Takes the ranking of the first hero car that has a positive ranking; playerRank keeps -1
		// if none qualifies.
		for (int i = 0; i < (int)(CarManager.Instance.GetCarCount()); ++i)
		{
			Car pkCar = CarManager.Instance.GetCarByIndex(i);
			if (pkCar == null)
				continue;
			PlayerData pkData = new PlayerData();
			if (pkCar!= null &&  RaceSceneData.GetPlayerData((ulong)pkCar.ID, ref pkData))
			{
				if (pkCar.isHero && pkData.Ranking > 0)
				{
					playerRank = pkData.Ranking;
					break;
				}
			}
		}
		// The transform must have children named "0" to "9"; FindChild returns null for a missing
		// one and the .gameObject access then throws.
		for (int i = 0; i < 10; i++)
        	{
			countNumbers.Add(i, transform.FindChild(""+i).gameObject);
        	}
		againNoremal = SceneUIManager.Instance.againNoremal;
		againSelected = SceneUIManager.Instance.againSelected;
		backButtonNormal = SceneUIManager.Instance.backButtonNormal;
		backButtonSelected = SceneUIManager.Instance.backButtonSelected;
		rankImgTex = SceneUIManager.Instance.rankImgTex;
		timePointTex = SceneUIManager.Instance.timePointTex;
		timePoint2Tex = SceneUIManager.Instance.timePoint2Tex;
		unFinishTex = SceneUIManager.Instance.unFinishedTimeTex;

		// Buttons start in their normal look; CheckTouch swaps these references to the selected
		// textures on press.
		againButton = againNoremal;
		backButton = backButtonNormal;

		// Button and title positions are fixed pixel values on iphone and 1024x768 coordinates
		// scaled by resolutionScale elsewhere. "en" uses a smaller x offset for the title image.
		if(plat == "iphone")
		{
			againRect = new Rect(12,514,againNoremal.width,againNoremal.height);
			backButtonRect = new Rect(616,514,backButtonNormal.width,backButtonNormal.height);
			if(language == "zh-Hans")
			{
				rankImgRect = new Rect(380,0,rankImgTex.width,rankImgTex.height);				
			}
			else if(language == "en")
			{
				rankImgRect = new Rect(313,0,rankImgTex.width,rankImgTex.height);				
			}
			else
			{
				rankImgRect = new Rect(380,0,rankImgTex.width,rankImgTex.height);				
			}
		}
		else
		{
			againRect = new Rect(0*resolutionScale.x,665*resolutionScale.y,againNoremal.width*resolutionScale.x,againNoremal.height*resolutionScale.y);
			backButtonRect = new Rect(694*resolutionScale.x,665*resolutionScale.y,backButtonNormal.width*resolutionScale.x,backButtonNormal.height*resolutionScale.y);
			if(language == "zh-Hans")
			{
				rankImgRect = new Rect(449*resolutionScale.x,10*resolutionScale.y,rankImgTex.width*resolutionScale.x,rankImgTex.height*resolutionScale.y);				
			}
			else if(language == "en")
			{
				rankImgRect = new Rect(362*resolutionScale.x,10*resolutionScale.y,rankImgTex.width*resolutionScale.x,rankImgTex.height*resolutionScale.y);				
			}
			else
			{
				rankImgRect = new Rect(449*resolutionScale.x,10*resolutionScale.y,rankImgTex.width*resolutionScale.x,rankImgTex.height*resolutionScale.y);				
			}
		}

		Init();
    	}
  
	/// <summary>
	/// Order matters: textures and the icon dictionary are copied before anything reads them, and
	/// SetTimeRect needs plat and resolutionScale from Awake. InitUIConfiguration runs last because
	/// it stops the race.
	/// </summary>
	public virtual void Init()
	{
		SetNames();
		SetRankNumTex();
		SetTimeNumTex();
		SetBarTex();
		ParseRankUIConfig();
		SetTimeRect();

		this.ShowUI = true;
		SceneUIManager.Instance.RemoveAllSceneUI();
		InitUIConfiguration();
	}

	/// <summary>
	/// Shows exactly one of finish, unFinish and breakRec. It repoints finish at the shown object,
	/// so later uses of finish, such as AnimateScale in Update, act on that one.
	/// </summary>
	private void SetGameObject()
	{
		if(RaceSceneData.IsFinish(CarManager.Instance.GetHeroCar().ID))
		{
			if(isBreakRecord)
			{
				finish.active = false;
				unFinish.active = false;
				breakRec.active = true;
				finish = breakRec;		
			}
			else
			{
				finish.active = true;
				unFinish.active = false;
				breakRec.active = false;	
			}
			
		}
		else
		{
			finish.active = false;
			breakRec.active = false;			
			unFinish.active = true;
			finish = unFinish;
		}			
	}
	
	/// <summary>
	/// Keys are role IDs compared with GetRole(0).RoleID in DrawRankDetail. An unlisted language
	/// leaves the dictionary empty, so AI names come back null and are skipped. Dictionary.Add
	/// throws if this runs twice on one instance.
	/// </summary>
	private void SetNames()
	{
		switch(this.language)
		{
			case "zh-Hans":
				names.Add(3001, "么么公主");
				names.Add(3002, "RK");
				names.Add(3003, "乐乐侠");

				names.Add(3101, "大白熊");
				names.Add(3201, "毛毛头");

				names.Add(3004, "库拉");
				names.Add(3005, "菩提大伯");
				names.Add(3006, "丫丽");

				break;
			case "en":
				names.Add(3001, "Princess Momo");
				names.Add(3002, "RK");
				names.Add(3003, "Mole Man");

				names.Add(3101, "Big White Bear");
				names.Add(3201, "Hairy Head");

				names.Add(3004, "Kura");
				names.Add(3005, "Uncle Bodhi");
				names.Add(3006, "Ally");
				break;
			case "zh-Hant":
				names.Add(3001, "麼麼公主");
				names.Add(3002, "RK");
				names.Add(3003, "樂樂俠");

				names.Add(3101, "大白熊");
				names.Add(3201, "毛毛頭");

				names.Add(3004, "庫拉");
				names.Add(3005, "菩提大伯");
				names.Add(3006, "丫麗");
				break;
			default:
				break;
		}
	}

	private void SetRankNumTex()
	{
		// Copies six rank digit textures, one per finishing place, into indices 0 to 5.
		for (int i = 1; i <=6; ++i)
		{
			this.rankNumTex[i-1] = SceneUIManager.Instance.rankNumTex[i-1];		
		}		      
	}
	
	private void SetTimeNumTex()
	{
		for (int i = 0; i < 10; ++i)
		{
			this.rankTimeNumTex[i] = SceneUIManager.Instance.rankTimeNumTex[i];		
		}		      
	}
		
	
	private void SetBarTex()
	{
		this.rankBarTex[0]= SceneUIManager.Instance.rankBarTex[0];
		this.rankBarTex[1]= SceneUIManager.Instance.rankBarTex[1];			
	}
	
	
	public int PlayerNum
	{
		get
		{
			return this.playerNum;
		}
		set
		{
			this.playerNum = value;
		}
	}       
	
	/// <summary>
	/// Clears scene UI, reports the score, stops the hero car, resets driving and then checks for a
	/// new record. The record check comes after LockMovement, so the effect it may play is attached
	/// to a stopped car.
	/// </summary>
	protected void InitUIConfiguration()
	{
		SceneUIManager.Instance.RemoveAllSceneUI();
		ScoreReportManager.Instance.ReportScoreToGameCenter();
		LockMovement();
		DriveManager.Instance.Reset();
		DealBreakRecord();
	}
	
	/// <summary>
	/// Restores both finish timers, with a 5-second hold instead of the initial 4. Unity also calls
	/// a method named Reset in the editor when the component is reset.
	/// </summary>
	protected void Reset()
	{
		this.finishDeltaTime1 = 0.5f;
		this.finishDeltaTime2 = 5;	
	}	

	/// <summary>
	/// Lays out eight time slots 25 units apart in one row: minute tens, minute units, separator,
	/// second tens, second units, separator and two hundredths digits. DrawRankDetail shifts the
	/// row down per rank.
	/// </summary>
	protected void SetTimeRect()
	{
		if(plat == "iphone")
		{
			for (int i = 0; i < 8; ++i)
			{
				this.rankTimeNumRect[i] = new Rect(620+( (i))*25,110,25,30);
			}
		}
		else
		{
			for (int i = 0; i < 8; ++i)
			{
				this.rankTimeNumRect[i] = new Rect((700+( (i))*25)*resolutionScale.x,135*resolutionScale.y,25*resolutionScale.x,30*resolutionScale.y);
			}
		}
	}
	
	/// <summary>
	/// Runs every Update and rebuilds one row per car. For example, at 1024x768 (scale 1) the third
	/// row (i = 2) puts its bar at y = 111 + 2*87 = 285. The icon uses the smaller scale on both
	/// sides so it stays square.
	/// </summary>
	protected void SetAllRect()
	{
		if(plat == "iphone")
		{
			for (int i = 0; i < (int)(CarManager.Instance.GetCarCount()); ++i)
			{
				this.rankBarRect[i] = new Rect(124, 95 + i*68, rankBarTex[0].width, rankBarTex[0].height);
				this.rankNumRect[i] = new Rect(161 , 74 + i*70, rankNumTex[i].width, rankNumTex[i].height);
				this.rankIconRect[i] = new Rect(308 , 84 + i*70, 70, 70); 			
				this.rankNameRect[i] = new Rect(200*resolutionScale.x , (89 + i*34)*resolutionScale.y, 120*resolutionScale.x, 50*resolutionScale.y);
			}
		}
		else
		{
			float minScale = Mathf.Min(resolutionScale.x, resolutionScale.y);
			for (int i = 0; i < (int)(CarManager.Instance.GetCarCount()); ++i)
			{
				this.rankBarRect[i] = new Rect(128*resolutionScale.x, ( 111 + i*87 )*resolutionScale.y, rankBarTex[0].width*resolutionScale.x, rankBarTex[0].height*resolutionScale.y);
				this.rankNumRect[i] = new Rect(150*resolutionScale.x , ( 80 + i*90)*resolutionScale.y, rankNumTex[i].width*resolutionScale.x, rankNumTex[i].height*resolutionScale.y);
				this.rankIconRect[i] = new Rect( 300*resolutionScale.x , ( 100 + i*87 )*resolutionScale.y, 90*minScale , 90*minScale); 		
				this.rankNameRect[i] = new Rect( 437*resolutionScale.x , ( 135 + i*87 )*resolutionScale.y, 240*resolutionScale.x,50*resolutionScale.y);
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless the hero has finished. Any use of this method's checks needs the hero
	/// car to exist.
	/// </summary>
	protected void DealBreakRecord()
	{
		if(!SelfIfFinished())
		{
			return;
		}
		int selfID = CarManager.Instance.GetHeroCar().ID;
		// The stored record is divided by 100 before it is compared with SpendTime, so a stored
		// 8347 matches a spend time of 83.47.
		float recordTime = LocalUserConfig.Instance.Record(SceneManager.Instance.CurGameSceneId);
		
         	// The hero only counts as finished for a record if the spend time does not exceed the
         	// mode's total time limit.
         	if(RaceModeFactory.CurrentRaceMode.TotalTime() >= RaceSceneData.SpendTime(selfID)){
         	    selfIsFinished = true;
         	}
		// A stored record of 0 is treated as no record, so any finish within the limit counts as a
		// break.
		if( RaceSceneData.SpendTime(selfID)< (recordTime/100.0f) || (recordTime==0)){
			if(this.selfIsFinished)
			{
				this.isBreakRecord = true;
				PlayBreakRecordEffect();				
			}
		}
         	PlayerData data =new PlayerData();
		// SaveRecord is called whenever the hero's time is under the limit, not only when a record
		// was broken.
		if(RaceSceneData.GetPlayerData((ulong)selfID, ref data)){
			if(data.SpendTime < RaceModeFactory.CurrentRaceMode.TotalTime())
			{
				LocalUserConfig.Instance.SaveRecord(SceneManager.Instance.CurGameSceneId, LocalUserInfo.Instance.TrackLevel, data.SpendTime);
			}
		}
	}
	
	/// <summary>
	/// Same choice of finish, unFinish or breakRec as SetGameObject, but finishWordSet makes it run
	/// only once even though Update calls it every frame.
	/// </summary>
	protected void SetFinishWord()
	{
		if(!finishWordSet){
		
			if(SelfIfFinished()){
         	    		if(isBreakRecord)
         	    		{
			            	this.breakRec.active = true;
			            	this.finish.active = false;
			            	this.unFinish.active = false;
			            	this.finish = breakRec;
					
					Debug.LogWarning("break");
	         	    	}
				else
				{
			            	this.breakRec.active = false;
			            	this.finish.active = true;
			            	this.unFinish.active = false;
					
					Debug.LogWarning("finish");
				}
			} else {
				this.breakRec.active = false;
			        this.finish.active = false;
			        this.unFinish.active = true;
			        this.finish = unFinish;
				
				Debug.LogWarning("unfinish");
			}
			finishWordSet = true;
		}
	}
	
	/// <summary>
	/// Shares SceneUIManager's dictionary rather than copying it, and always returns true.
	/// </summary>
	protected bool ParseRankUIConfig()
	{
		this.rankIconTex = SceneUIManager.Instance.rankIconTex;
		return true;
	}
	
	

	protected void SetSelfIfFinished(bool isFinish)
	{
		this.m_isFinished = isFinish;
	}
	
	/// <summary>
	/// Queries RaceSceneData on every call; the m_isFinished flag set above is not read here.
	/// </summary>
	protected bool SelfIfFinished()
	{
		return RaceSceneData.IsFinish(CarManager.Instance.GetHeroCar().ID);
	}

	/// <summary>
	/// Draws the highlighted bar texture at the row whose index equals playerRank and the normal
	/// bar on the other rows.
	/// </summary>
	protected void DrawRankBar()
	{
		for (int i = 0; i < this.playerNum; ++i)
		{
			if (i != this.playerRank)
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
	/// First phase: while finishDeltaTime1 is positive, the finish texture is drawn scaled around
	/// its centre and shrinks by the frame time each frame. At 60 fps that is about 0.017 per
	/// frame, so after 0.5 s the scale is near 5.5. Second phase: it is drawn at normal size until
	/// finishDeltaTime2 runs out. Returns false when both phases are over. GUI.matrix is restored
	/// so the scale does not leak into later GUI calls.
	/// </summary>
	protected bool ShowingFinishUI()
	{
		Matrix4x4 orgMatrix = GUI.matrix;
		if (this.finishDeltaTime1 > 0)
		{
			if (this.playerRank<=3 && this.playerRank>=1)
         		{
         			SoundManager.Instance.PlaySound(60014);
         		}
         		else if (this.playerRank>3 && this.playerRank<=6)
         		{
         			SoundManager.Instance.PlaySound(60015);
         		}
			Vector2 centerPos = new Vector2(finishRect.xMin + finishRect.width / 2, finishRect.yMin + finishRect.height / 2);
			if (finishScale.x >1 && finishScale.y > 1)
			{
				Vector2 scale = new Vector2(finishScale.x - Time.deltaTime, finishScale.y - Time.deltaTime);
				finishScale = scale;
			}
			else
			{
				finishScale = new Vector2(1, 1); 
			}
			GUIUtility.ScaleAroundPivot(finishScale, centerPos);
			GUI.DrawTexture(finishRect, finishTex);
			finishDeltaTime1 -= Time.deltaTime;
			
			GUI.matrix = orgMatrix;
			return true;
		}
		else if (this.finishDeltaTime2 > 0)
		{

			finishDeltaTime2 -= Time.deltaTime;
			GUI.DrawTexture(finishRect, this.finishTex);
			
			GUI.matrix = orgMatrix;				
			return true;		
		}
		return false;
	}

	//绘画比赛结果UI
	protected void DrawRankDetail()
	{
		// Vertical step between result rows, matching the spacing used by SetAllRect for bars.
		int temp = 0;
		
		if(plat == "iphone")
		{
			temp = 68;
		}
		else
		{
			temp = (int)(87*resolutionScale.y);
		}
		GUI.DrawTexture(this.backButtonRect, this.backButton);
		GUI.DrawTexture(this.againRect, this.againButton);
		GUI.DrawTexture(this.rankImgRect, this.rankImgTex);
		for (int i = 0; i < (int)(CarManager.Instance.GetCarCount()); ++i)
		{
            		Car pkCar = CarManager.Instance.GetCarByIndex(i);
			if (pkCar == null)
				continue;
			
			PlayerData pkData = new PlayerData();
			if (RaceSceneData.GetPlayerData((ulong)pkCar.ID, ref pkData))
			{
				// Ranking is 1-based, so rank 1 becomes row 0. A car with no ranking (0) or a
				// ranking one past the car count is skipped.
				int currentPlayerRank = pkData.Ranking-1;
				if (currentPlayerRank == CarManager.Instance.GetCarCount() || currentPlayerRank < 0)
				{
					continue;
				}
				if (pkCar.isHero)
				{
					// Keeps playerRank 1-based, the same as Awake.
					this.playerRank = currentPlayerRank + 1;
					GUI.DrawTexture(this.rankBarRect[currentPlayerRank], this.rankBarTex[1]);
				}
				else
				{
					GUI.DrawTexture(this.rankBarRect[currentPlayerRank], this.rankBarTex[0]);
				}

				GUI.DrawTexture(this.rankNumRect[currentPlayerRank] , this.rankNumTex[currentPlayerRank]);
				if (pkCar.isHero)
				{
					if (pkCar.GetRole(0)!=null)
					{
						// rankIconTex must contain an entry for every role ID shown; the
						// dictionary indexer throws for a missing key.
						GUI.DrawTexture(this.rankIconRect[currentPlayerRank] , this.rankIconTex[pkCar.GetRole(0).RoleID.ToString()]);
					}
				}
				else
				{
					if (pkCar.GetRole(0)!=null)
					{
						GUI.DrawTexture(this.rankIconRect[currentPlayerRank] , this.rankIconTex[pkCar.GetRole(0).RoleID.ToString()]);
					}
				}
				
				string content = string.Empty;
				if (pkCar.isHero)
				{
					content = LocalUserConfig.Instance.userName;
				}
				else if (pkCar.GetRole(0)!=null)
				{
					// TryGetValue sets content to null for unknown roles, and the IsNullOrEmpty
					// check below then skips drawing.
					names.TryGetValue(pkCar.GetRole(0).RoleID, out content);
				}
				
				// Graphics.DrawTexture is only called during the Repaint event; OnGUI also runs
				// for layout and input events.
				if (Event.current.type.Equals(UnityEngine.EventType.Repaint))
				{
					if (!string.IsNullOrEmpty(content))
					{
						SpriteFont sFont = FontStore.GetFont(fontTextAsset);
						float w = fontTexture.width*resolutionScale.x;
						float h = fontTexture.height*resolutionScale.y;
						float totalWidthOffset = 0;
						char cChar;
						for(int j = 0; j < content.Length; ++j)
						{
							cChar = content[j];
							SpriteChar sChar = sFont.GetSpriteChar(cChar);
							// Each glyph size comes from its UV span times the font texture size
							// times 1.8. For example, a UV width of 0.02 on a 512-pixel texture at
							// scale 1 gives 18.4 pixels, and the cursor then advances by 1.1 times
							// that, about 20.3.
							float fCharWidth = (sChar.UVs.xMax - sChar.UVs.x) * w*1.8f;
							float fCharHeight = (sChar.UVs.yMax - sChar.UVs.y) * h*1.8f;
							Rect rect = new Rect(rankNameRect[currentPlayerRank].left+totalWidthOffset, rankNameRect[currentPlayerRank].top-sChar.yOffset*resolutionScale.y, fCharWidth, fCharHeight);
							Graphics.DrawTexture(rect, fontTexture, sChar.UVs, 0, 0, 0, 0, Color.black);
							totalWidthOffset += fCharWidth*1.1f;		// 控制字体间距
						}
					}
				}
				
					
				// A time over the mode's limit draws the unfinished image in place of digits and
				// moves on to the next car.
				if(pkData.SpendTime > RaceModeFactory.CurrentRaceMode.TotalTime())
				{
					if(plat == "ipad")
					{
						GUI.DrawTexture(new Rect(710*resolutionScale.x, (132 + currentPlayerRank * 86)*resolutionScale.y, unFinishTex.width*resolutionScale.x,unFinishTex.height*resolutionScale.y), this.unFinishTex);
					}
					else if(plat == "iphone")
					{
						GUI.DrawTexture(new Rect(622, 100+currentPlayerRank * 70, unFinishTex.width,unFinishTex.height), this.unFinishTex);
					}                                  
					else
					{
						GUI.DrawTexture(new Rect(710, 130 + currentPlayerRank * 85, unFinishTex.width,unFinishTex.height), this.unFinishTex);
					}
					continue;
				}
				float serverTime = pkData.SpendTime;
				// Splits seconds into minutes, seconds and hundredths. For example, 83.47 gives
				// minute 1, second 23 and a millSecond of about 47 (float rounding can make it
				// 46).
				int minute = (int)(serverTime / 60.0f);
				int second = (int)(serverTime - minute * 60);
				int millSecond = (int)(serverTime * 100 - second * 100 - minute * 60 * 100);
				
				
				// The minute tens digit is drawn only from 10 minutes on; the units digit is
				// always drawn.
				if (minute / 10 > 0)
				{
					GUI.DrawTexture(new Rect(rankTimeNumRect[0].xMin, rankTimeNumRect[0].yMin + currentPlayerRank*temp, rankTimeNumRect[0].width, rankTimeNumRect[0].height), this.rankTimeNumTex[minute/10]);
				}
				GUI.DrawTexture(new Rect(rankTimeNumRect[1].xMin, rankTimeNumRect[1].yMin + currentPlayerRank*temp, rankTimeNumRect[1].width, rankTimeNumRect[1].height), this.rankTimeNumTex[minute - minute / 10 * 10]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[2].xMin, rankTimeNumRect[2].yMin + currentPlayerRank*temp, timePointTex.width*resolutionScale.x, timePointTex.height*resolutionScale.y), this.timePointTex);
				int secondTen = second / 10;
				int secondUnit = second - secondTen * 10;
				// These clamps keep every index inside the ten-entry digit texture array.
				if (secondTen >= 6)
				{
					secondTen = 0;
				}
				if (secondUnit > 9)
				{
					secondUnit = 0;
				}
				GUI.DrawTexture(new Rect(rankTimeNumRect[3].xMin, rankTimeNumRect[3].yMin + currentPlayerRank*temp, rankTimeNumRect[3].width, rankTimeNumRect[3].height), this.rankTimeNumTex[secondTen]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[4].xMin, rankTimeNumRect[4].yMin + currentPlayerRank*temp, rankTimeNumRect[4].width, rankTimeNumRect[4].height), this.rankTimeNumTex[secondUnit]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[5].xMin, rankTimeNumRect[5].yMin + currentPlayerRank*temp, timePoint2Tex.width*resolutionScale.x, timePoint2Tex.height*resolutionScale.y), this.timePoint2Tex);
				int millSecondTen = millSecond / 10;
				int millSecondUnit = millSecond - millSecondTen * 10;
				if (millSecondTen > 9)
				{
					millSecondTen = 0;
				}
				if (millSecondUnit > 9)
				{
					millSecondUnit = 0;
				}
				GUI.DrawTexture(new Rect(rankTimeNumRect[6].xMin, rankTimeNumRect[6].yMin + currentPlayerRank*temp, rankTimeNumRect[6].width, rankTimeNumRect[6].height), this.rankTimeNumTex[millSecondTen]);
				GUI.DrawTexture(new Rect(rankTimeNumRect[7].xMin, rankTimeNumRect[7].yMin + currentPlayerRank*temp, rankTimeNumRect[7].width, rankTimeNumRect[7].height), this.rankTimeNumTex[millSecondUnit]);
			}
		}
	}

	/// <summary>
	/// A button acts only if both the press and the release land inside it. Mouse Y is flipped
	/// because Input counts from the bottom of the screen while GUI rectangles count from the top.
	/// </summary>
	protected void CheckTouch()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector2 pos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (this.againRect.Contains(pos))
			{
				this.againButton = this.againSelected;
				this.touchAgainButton = true;
			}
			else if (this.backButtonRect.Contains(pos))
			{
				this.backButton = this.backButtonSelected;
				this.touchBackButton = true;
			}
			else
			{
				this.backButton = this.backButtonNormal;
				this.againButton = this.againNoremal;
				this.touchAgainButton = false;
				this.touchBackButton = false;
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			Vector2 pos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			// Restart needs an active race mode. The scene ID is read before QuitLevel, which
			// loads an empty level, and then passed to LoadLevel.
			if (this.againRect.Contains(pos) && this.touchAgainButton)
			{
				this.againButton = this.againNoremal;
				if (RaceModeFactory.CurrentRaceMode != null)
				{
					this.backButton = this.backButtonNormal;
					this.ShowUI = false;
					int oldID = SceneManager.Instance.CurGameSceneId;
					QuitLevel(true);
					SoundManager.Instance.StopSound(60002);
					SceneManager.Instance.LoadLevel(oldID);
				}
			}
			else if (this.backButtonRect.Contains(pos) && this.touchBackButton)
			{
				QuitLevel(false);
			}
			else
			{
				this.backButton = this.backButtonNormal;
				this.againButton = this.againNoremal;
				this.touchAgainButton = false;
				this.touchBackButton = false;
			}
		}		
	}
	
	/// <summary>
	/// effectPlayed limits this to one effect. A GameObject named "LocalPlayer" must exist, since
	/// the effect is attached to its transform, 8.2 units below it.
	/// </summary>
	protected void PlayBreakRecordEffect()
	{
		if(!effectPlayed){
			GameObject effect = EffectManager.Instance.CreateEffect(eEffectType.WIN_BREAK_RECORD, true, false);
			Effect effectComp = (Effect)effect.GetComponent<Effect>();
			effectComp.AttachTo(GameObject.Find("LocalPlayer").transform, new Vector3(0, -8.2f, 0), Vector3.zero);
			effectComp.SetLifeTime(100.0f);
			effectComp.doReset();
			effectPlayed = true;
		}
		
	}
	
	/// <summary>
	/// The hero car must be a HeroCar for the cast. Braking with 1.5 and locking movement keep it
	/// still on the results screen.
	/// </summary>
	protected void LockMovement()
	{
		Debug.Log("Lock movement!!!!!!!");
		HeroCar pkHero = (HeroCar)CarManager.Instance.GetHeroCar();
		pkHero.BreakVehicle(1.5f);
		pkHero.LockMovement(true);
		
		//移除背景照片和游戏ui（倒计时和氮气进度条除外）
		SceneUIManager.Instance.RemoveAllSceneUIExceptCount();
	}
	
	/// <summary>
	/// Scene reloaded by DelayLoadingCurrentGameLevel; stays -1 unless QuitLevel ran with restart
	/// set.
	/// </summary>
	int lastPlayGameLevel = -1;
	/// <summary>
	/// Seconds during which Update keeps moving the words object toward its target.
	/// </summary>
	float delayTime = 1;
	/// <summary>
	/// Tears down the race in order: hides this UI, sets TrackLevel from the difficulty check,
	/// loads the empty level, stops sound, uninitialises the race mode, clears props and shows the
	/// loading indicator if one exists.
	/// </summary>
	private void QuitLevel(bool restart)
	{
		Debug.Log("Quit not network level");
		this.ShowUI = false;
		if(restart)
		{
			// lastPlayGameLevel is the track that the restart timer reloads.
			lastPlayGameLevel = SceneManager.Instance.CurGameSceneId;
		}
		LocalUserInfo.Instance.TrackLevel = TrackLockManager.Instance.CheckDiffculty(SceneManager.Instance.CurGameSceneId);
		
		SceneManager.Instance.LoadEmptyLevel();
		SoundManager.Instance.StopAllSound();
		RaceModeFactory.CurrentRaceMode.Uninit();
		TSingleton<PropManager>.Instance.Clear();
		SceneUIManager.Instance.HideRankUI();
		SoundManager.Instance.ClearSteroAudios();
		
		if(null != SceneUIManager.Instance.m_Loading)
		{
			SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
			SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();	
		}
		
		AppMain.Instance.Pause = false;
		DriveManager.Instance.SetCanDrive(true);
		
		Resources.UnloadUnusedAssets();
		
		// The timer is kept across scene loads with DontDestroyOnLoad so it survives
		// LoadEmptyLevel. After 3 seconds it calls one of the two loaders below, each of which
		// destroys the timer itself.
		timer = DelayDelegateTimer.Create();
		if(!restart)
		{
			timer.InitTimer(3f, DelayLoadingCharacterAndSelectTrackLevel);
		}
		else
		{
			timer.InitTimer(3f, DelayLoadingCurrentGameLevel);
		}
		timer.StartTimer();
		GameObject.DontDestroyOnLoad(timer.gameObject);
	}
	
	
	private void DelayLoadingCharacterAndSelectTrackLevel()
	{
		Debug.Log("Reload DelayLoadingCharacterAndSelectTrackLevel ");
        	// Back-button path: loads scene 1003 instead of the current track.
        	SceneManager.Instance.LoadLevel(1003);
        	GameObject.DestroyObject(timer.gameObject);
	}
	
	private void DelayLoadingCurrentGameLevel(){
		Debug.Log("Reload level " + lastPlayGameLevel);
		SceneManager.Instance.LoadLevel(lastPlayGameLevel);
		GameObject.DestroyObject(timer.gameObject);
	}
	
	private bool finishSoundPlayed;
	private DelayDelegateTimer timer;
	private bool effectPlayed;
	private bool wordSet;

    /// <summary>
    /// SetAllRect runs first each frame so the row rectangles exist before OnGUI draws from them.
    /// </summary>
    void Update()
    {
		SetAllRect();
		switch (this.state)
		{
			case RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE:
				// SetFinishWord and SetWord are guarded by their own flags, so calling them every
				// frame only changes objects once.
				SetFinishWord();
				// finishSoundPlayed limits the rank sound to one play: 60014 for places 1 to 3,
				// 60015 for 4 to 6, and none for any other rank.
				if(!finishSoundPlayed)
				{
         				if (this.playerRank<=3 && this.playerRank>=1)
         				{
         				    	SoundManager.Instance.PlaySound(60014);
         				}
         				else if (this.playerRank>3 && this.playerRank<=6)
         				{
         				    	SoundManager.Instance.PlaySound(60015);
         				}
         				
					finishSoundPlayed=true;
				}
         			// Sound 60016 is requested on every frame in which neither rank sound is
         			// playing.
         			if (!SoundManager.Instance.IsPlaying(60015) && !SoundManager.Instance.IsPlaying(60014))	//胜利背景音乐
				{
					SoundManager.Instance.PlaySound(60016);
				}
					
				delayTime -= Time.deltaTime;
				
				SetWord();
				
				// Each platform case runs the same steps. The words object is moved only while
				// delayTime is non-negative. The medal grows from 0 to 1 and aero from 0 to 768
				// over one second, and aero also turns about its local z axis each frame.
				switch(AppMain.Instance.GetCurrentPlatform())
				{
					case "ipad":
						if(delayTime >= 0) AnimatePosition(words, words.transform.localPosition, new Vector3(0, -372,148), 1);
						AnimateScale(medal, 0, 1, 1);	
						AnimateScale(aero, 0, 768, 1);	
						if(aero){
							aero.transform.RotateAroundLocal(new Vector3(0,0,1) , Time.deltaTime);
						}
					break;
					case "iphone":
						if(delayTime >= 0) AnimatePosition(words, words.transform.localPosition, new Vector3(0, -372,148), 1);
						AnimateScale(medal, 0, 1, 1);	
						AnimateScale(aero, 0, 768, 1);	
						if(aero){
							aero.transform.RotateAroundLocal(new Vector3(0,0,1) , Time.deltaTime);
						}
					break;
					default:
						if(delayTime >= 0) AnimatePosition(words, words.transform.localPosition, new Vector3(0, -372,148), 1);
						AnimateScale(medal, 0, 1, 1);	
						AnimateScale(aero, 0, 768, 1);	
						if(aero){
							aero.transform.RotateAroundLocal(new Vector3(0,0,1) , Time.deltaTime);
						}
					break;
				}

				// Shrinks whichever of finish, unFinish or breakRec SetFinishWord chose, from 4 to
				// 1 over 0.2 seconds.
				AnimateScale(finish, 4, 1, 0.2f);
				
				// After finishDeltaTime2 seconds, 4 by default, the results list takes over and
				// the scene UI is cleared.
				finishDeltaTime2 -= Time.deltaTime;
				if(finishDeltaTime2 <= 0)
				{
					this.state = RANKUI_STATE.RANKUI_STATE_SHOWRANK;
					SceneUIManager.Instance.RemoveAllSceneUI();
				}

				break;
			case RANKUI_STATE.RANKUI_STATE_SHOWRANK:
				// Children are gathered into a list first, then destroyed. This runs every frame
				// of SHOWRANK, so any child added later is removed on the next frame.
				ArrayList removeList = new ArrayList();
				for (int i=0; i<this.transform.GetChildCount(); i++)
				{
					removeList.Add(this.transform.GetChild(i));
				}
				for (int i=0; i<removeList.Count; i++)
				{
					Destroy(((Transform)removeList[i]).gameObject);
				}
				CheckTouch();
				break;
			default:
				break;
		}			
    }
    	
    	/// <summary>
    	/// Celebration objects are shown only when the hero finished first and the current scene
    	/// has fewer than 3 medals. The medal and achievement are saved at that point. A track
    	/// level outside 0 to 2 hides them again. Runs once per instance and returns whether it
    	/// ran.
    	/// </summary>
    	private bool SetWord()
    	{
    		if(words && !wordSet)
    		{
			int track = LocalUserInfo.Instance.TrackLevel;
			if(SelfIfFinished()&&RaceSceneData.Rank(CarManager.Instance.GetHeroCar().ID)==1&&LocalUserConfig.Instance.MedalsCurrentMode(SceneManager.Instance.CurGameSceneId)<3)
			{
				LocalUserConfig.Instance.SaveMedal(SceneManager.Instance.CurGameSceneId, LocalUserInfo.Instance.TrackLevel);
				AchievementManager.Instance.AddAnyGold();
				AchievementManager.Instance.SaveAchievement();
				background.active = true;
				congra.active = true;		
				medal.active = true;
				aero.active = true;
				switch(track)
				{
					case 0:
						easyWord.active = true;
						break;
					case 1:
						normalWord.active = true;
						break;
					case 2:
						masterWord.active = true;
						break;
					default:
						background.active = false;	
						congra.active = false;
						medal.active = false;		
						aero.active = false;
						break;
				}
			}
			else 
			{
				background.active = false;	
				congra.active = false;
				medal.active = false;
				aero.active = false;
			}
			wordSet = true;
			
			return true;
    		}
    		return false;
    	}
    
    	/// <summary>
    	/// Holds the time of the first AnimatePosition call for each object, which is the start of
    	/// its animation.
    	/// </summary>
    	private Dictionary<GameObject, float> posAniTimeDic = new Dictionary<GameObject, float>();
    	/// <summary>
    	/// The fraction is elapsed time over deltaTime, and Lerp clamps it to 1. Update passes the
    	/// object's current position as startPos, so each frame moves it that fraction of the
    	/// remaining distance. For example, halfway through, it covers half of whatever gap is
    	/// left.
    	/// </summary>
    	private void AnimatePosition(GameObject theObj, Vector3 startPos, Vector3 finalPos, float deltaTime)
    	{
    	    if( theObj == null ){
    	        return;
    	    }
    	    
    	    if(!posAniTimeDic.ContainsKey(theObj)){
    	        posAniTimeDic.Add(theObj, Time.time);
    	    }
    	    theObj.transform.localPosition = Vector3.Lerp (startPos, finalPos, (Time.time-posAniTimeDic[theObj]) / deltaTime);
    	}
    	
    	private Dictionary<GameObject, float> scaleAniTimeDic = new Dictionary<GameObject, float>();
    	/// <summary>
    	/// Sets a uniform scale from fromScale to toScale over deltaTime seconds, measured from the
    	/// first call for that object. After that it holds toScale, because Lerp clamps the
    	/// fraction.
    	/// </summary>
    	private void AnimateScale(GameObject theObj,float fromScale,float toScale, float deltaTime)
    	{
    	    if( theObj == null ){
    	        return;
    	    }
    	    
    	    if(!scaleAniTimeDic.ContainsKey(theObj)){
    	        scaleAniTimeDic.Add(theObj, Time.time);
    	    }
    	    
    	    float scale=Mathf.Lerp(fromScale,toScale,(Time.time-scaleAniTimeDic[theObj])/deltaTime);
        	theObj.transform.localScale=new Vector3(scale,scale,scale);
    	}

	/// <summary>
	/// Only SHOWRANK draws through IMGUI; the COMPLETE_SCALE phase relies on the animated scene
	/// objects. Setting ShowUI to false hides the results list.
	/// </summary>
	void OnGUI()
	{
		if (this.ShowUI)
		{
			switch (this.state)
			{
				case RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE:					
					break;
				case RANKUI_STATE.RANKUI_STATE_SHOWRANK:
					DrawRankDetail();
					break;
				default:
					break;
			}
		}
	}
}
