/*
 * Drives the track-selection screen: each SelectItem handler runs Select, which asks
 * TrackLockManager through CheckRelease whether the track is unlocked and shows either the Go
 * button, a purchase panel or a medal-progress panel. Start looks up the scene objects first, then
 * selects the first list item, stamps each track's best time onto its texture and removes the
 * covers of unlocked tracks. StartGame picks a random unlocked track when the reserved ID 1100 is
 * selected, keeps the loading UI alive across the load and starts the level. Update drives the
 * start cooldown, the Go button's pulse and the purchase-finished check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;


public class SelectTrack : MonoBehaviour
{
	private GameObject m_PicPlanePre;
	private GameObject m_PicPlaneBack;
	private GameObject m_GoBtn;
	/// <summary>
	/// Seconds since the Go button last changed scale; StartBtnBlink flips the scale once this
	/// reaches 0.25.
	/// </summary>
	private float blinkTime;
	
	/// <summary>
	/// Preview pictures by list index; index 0 belongs to the random slot and is also the picture
	/// shown at start.
	/// </summary>
	public Texture[] m_PicTexs;
	/// <summary>
	/// Digit images indexed by the digit value 0–9, copied into the record-time textures.
	/// </summary>
	public Texture2D[] m_PicTimes;
	private Texture m_CurTex;
	

	/// <summary>
	/// Selected track ID; 1100 is the reserved random choice that StartGame turns into a real
	/// track.
	/// </summary>
	public int m_TrackID = 0;
	public int m_Complecity = 0;
	
	/// <summary>
	/// Parallel to m_TimePic and to the tracks: entry i shows the record of track 1101 + i.
	/// </summary>
	public GameObject[] m_TimePlanes;
	public Texture2D[] m_TimePic;
	
	public GameObject m_Loading;
	private GameObject m_Return;
	
	private GameObject m_MedalTitle;
	private GameObject m_MedalPre1;
	private GameObject m_MedalPre2;
	private GameObject m_MedalPre3;
	private GameObject m_MedalBg1;
	private GameObject m_MedalBg2;
	private GameObject m_MedalBg3;
	
	// 提示框
	private GameObject m_ReleaseBg;
	private GameObject m_ReleaseText;
	
	private GameObject m_Purchase;
	
	private GameObject m_Proceeding;
	private GameObject m_ProceedingText;
	private GameObject m_ReleaseTitle;
	
	/// <summary>
	/// Covers over locked list items; CheckEnable destroys the one whose parent item belongs to an
	/// unlocked track.
	/// </summary>
	public GameObject[] m_Shelters;
	
	/// <summary>
	/// Set once the game starts or the player returns; after that every selection and further
	/// StartGame call is ignored.
	/// </summary>
	private bool m_Started = false;
	
	/// <summary>
	/// Cleared by CheckRelease and decreased every frame; Update calls PurchaseOver only while it
	/// lies between 0 and 2 with a pending purchase.
	/// </summary>
	float m_TempTime = 0.0f;
	
	/// <summary>
	/// Track waiting to be bought; set only when CheckRelease gets lock state 1, and -1 otherwise.
	/// </summary>
	private int m_BuyID = -1;
	private string m_PurchasePrice = string.Empty;
	
	/// <summary>
	/// Counts down from one second after the scene opens; StartGame does nothing until it reaches
	/// zero.
	/// </summary>
	private float fStartCoolTime = 1.0f;
	
	/// <summary>
	/// Alert texts keyed by "ID_&lt;track&gt;_&lt;language&gt;", filled from the text asset by
	/// LoadAlertBoxText.
	/// </summary>
	private Dictionary<string, string> m_AlertBoxMap = new Dictionary<string, string>();
	
	private string m_TextFilePath = "Config/AlertBox/ReleaseTrackText";
	
	/// <summary>
	/// Counts up from 1 while positive; once past 10 it is set to -1 and stops changing.
	/// </summary>
	private float m_DeleteTime = 1.0f;
	
	/// <summary>
	/// Nine empty cue strings handed to SceneUIManager in Start.
	/// </summary>
	public string[] m_CueString =
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty		
	};
	
	/// <summary>
	/// Reads the alert text asset line by line, each line being "key*value"; blank lines are
	/// skipped, fields after the second are ignored, and for a duplicate key the first line wins. A
	/// missing asset only logs and leaves the map empty, so the lock panels then show empty text.
	/// </summary>
	private void LoadAlertBoxText()
	{
		TextAsset textAsset = Resources.Load(m_TextFilePath) as TextAsset;
		if (null == textAsset)
		{
			Debug.Log("-------is null -----------");
			return;
		}
		System.IO.Stream memoryStream = new System.IO.MemoryStream(textAsset.bytes);
		System.IO.StreamReader sr = new System.IO.StreamReader(memoryStream);
		if (sr != null)
		{
			string strLine					= string.Empty	;
			while ((strLine = sr.ReadLine()) != null)
			{
				if (string.IsNullOrEmpty(strLine))
				{
					continue;	
				}				
				char[] chrSep				= {'*'} 		;			
				// "ID_1105_en*text" splits into the key "ID_1105_en" and the text; a line without
				// '*' gives one field and is dropped.
				string[] strArrSegmentation	= strLine.Split(chrSep);
				Debug.Log(strLine);
				if ((strArrSegmentation != null)  &&  (strArrSegmentation.Length >= 2))
				{
					if (m_AlertBoxMap != null)
					{
						if (!m_AlertBoxMap.ContainsKey(strArrSegmentation[0]))
						{
							m_AlertBoxMap.Add(strArrSegmentation[0], strArrSegmentation[1]);	
						}			
					}				
				}	
			}	
		}
	}

	/// <summary>
	/// The order matters: scene objects must be found before SetDefaultSelect hides medals and
	/// before the Go button and lock panels are used by CheckEnable and Update.
	/// </summary>
	void Start ()
	{	
			
		if (!SoundManager.Instance.IsPlaying(60002))
		{
		        SoundManager.Instance.PlaySoundEx(60002);
		}
		
		LoadAlertBoxText();
		
		// 一打开的时候，先把选关场景 默认的SelecedTrackID 设置为 1100
		m_TrackID = 1100;
		

		FindSaveObject();
		SetDefaultSelect();
		
		HideLoadingUI();
		
		blinkTime = 0.0f;
		
		// With no preview array the current picture stays null, so the first Select always swaps
		// in a picture.
		if (m_PicTexs != null)
			m_CurTex = m_PicTexs[0];
		
		SetTrackRecordTime();
		
		CheckEnable();
		
		// Init only inserts or overwrites prices, so opening this scene again adds no duplicates.
		ShopDataManager.Instance.Init();
					
		Resources.UnloadUnusedAssets();
		
		SceneUIManager.Instance.m_CurStrings = m_CueString;
	}
	
	void Awake()
	{
        Resources.UnloadUnusedAssets();
	}
	
	void OnDestroy()
	{
		
		Debug.Log("Select Track : OnDestroy!");
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Destroys the loading object that an earlier visit kept alive, then hides this scene's
	/// "LoadingUI", keeps it across the coming level load and stores it in SceneUIManager so the
	/// next visit to this screen can destroy it.
	/// </summary>
	void HideLoadingUI()
	{
		if (SceneUIManager.Instance.m_Loading != null)
		{
			Destroy(SceneUIManager.Instance.m_Loading);
			UtilBinding.ShowLoadingIndicator(false);
		}
		
		if (null == m_Loading)
		{
			m_Loading = GameObject.Find("LoadingUI");
		}
			
		if (m_Loading != null)
		{
			m_Loading.SetActiveRecursively(false);
			DontDestroyOnLoad(m_Loading);
			SceneUIManager.Instance.m_Loading = m_Loading;
		}
	}
	
	/// <summary>
	/// Asks the scroll list to select Item1 (the random slot) by its scene path, trying a second
	/// path if the first is absent, then hides all medals since the random slot shows none.
	/// </summary>
	void SetDefaultSelect()
	{
		// 首次进入选关界面，自动选中"item1"
		GameObject goItem1 = GameObject.Find("ScrollItems/Item1");
		if (null == goItem1)
		{
			goItem1 = GameObject.Find("UI/ScrollList/Mover/Item1");	
		}
		if (goItem1 != null)
		{
			GameObject source = GameObject.Find("UI/ScrollList");
			if (source != null)
			{
				UIScrollList scrollList = source.GetComponent<UIScrollList>();
				if (scrollList != null)
				{
					scrollList.DidSelect(goItem1.GetComponent<UIListItem>());
				}
			}
		}
		HideAllMedal();
	}
	
	/// <summary>
	/// Caches the scene objects by fixed hierarchy paths; m_PicPlanePre is used without a check, so
	/// it must exist, while the other objects are only hidden when found.
	/// </summary>
	void FindSaveObject()
	{
		m_PicPlanePre = GameObject.Find("UI/Show_Panel/Pic_1");
		m_PicPlanePre.active = false;
		m_PicPlaneBack = GameObject.Find("UI/Show_Panel/Pic_2");

		m_GoBtn = GameObject.Find("UI/StartGame");
		m_Return = GameObject.Find("UI/Return");
		
		m_MedalTitle = GameObject.Find("UI/Show_Panel/Medal_title");
		m_MedalPre1 = GameObject.Find("UI/Show_Panel/Medal_pre1");
		m_MedalPre2 = GameObject.Find("UI/Show_Panel/Medal_pre2");
		m_MedalPre3 = GameObject.Find("UI/Show_Panel/Medal_pre3");
		m_MedalBg1 = GameObject.Find("UI/Show_Panel/Medal_bg1");
		m_MedalBg2 = GameObject.Find("UI/Show_Panel/Medal_bg2");
		m_MedalBg3 = GameObject.Find("UI/Show_Panel/Medal_bg3");
		
		m_ReleaseBg = GameObject.Find("UI/Release/Release_Bg");
		
		if (m_ReleaseBg != null)
			m_ReleaseBg.active = false;
		
		m_ReleaseText = GameObject.Find("UI/Release/Release_Bg/ReleaseText");
		if (m_ReleaseText != null)
			m_ReleaseText.active = false;

		m_Purchase = GameObject.Find("UI/Release/Purchase");
		if (m_Purchase != null)
			m_Purchase.active = false;
		
		m_Proceeding = GameObject.Find("UI/Release/Proceeding");
		if (m_Proceeding != null)
			m_Proceeding.active = false;
		
		m_ProceedingText = GameObject.Find("UI/Release/Proceeding/ProceedingText");
		if (m_ProceedingText != null)
			m_ProceedingText.active = false;
		
		m_ReleaseTitle = GameObject.Find("UI/Release/Release_Title");
		if (m_ReleaseTitle != null)
			m_ReleaseTitle.active = false;
	}
	
	// 选中关卡，有一定概率奖牌全无，当选关卡为特定关卡时需要奖牌可用
	void HideAllMedal()
	{
		if (m_MedalTitle != null)
			m_MedalTitle.active = false;
		if (m_MedalPre1 != null)
			m_MedalPre1.active = false;
		if (m_MedalPre2 != null)
			m_MedalPre2.active = false;
		if (m_MedalPre3 != null)
			m_MedalPre3.active = false;
		if (m_MedalBg1 != null)
			m_MedalBg1.active = false;
		if (m_MedalBg2 != null)
			m_MedalBg2.active = false;
		if (m_MedalBg3 != null)
			m_MedalBg3.active = false;
	}
	
	// 显示与存档相关的奖牌
	void ShowMedals(int num)
	{
		if (m_MedalTitle != null)
			m_MedalTitle.active = true;
		if (m_MedalBg1 != null)
			m_MedalBg1.active = true;
		if (m_MedalBg2 != null)
			m_MedalBg2.active = true;
		if (m_MedalBg3 != null)
			m_MedalBg3.active = true;
		
		if (m_MedalPre1 != null)
		{
			if (num > 0)
				m_MedalPre1.active = true;
			else
				m_MedalPre1.active = false;
		}
		if (m_MedalPre2 != null)
		{
			if (num > 1)
				m_MedalPre2.active = true;
			else
				m_MedalPre2.active = false;
		}
		if (m_MedalPre3 != null)
		{
			if (num > 2)
				m_MedalPre3.active = true;
			else
				m_MedalPre3.active = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{	
		fStartCoolTime -= Time.deltaTime;
		
		if (m_DeleteTime > 0.0f)
		{
			m_DeleteTime += Time.deltaTime;
		}
		if (m_DeleteTime > 10.0f)
		{
			m_DeleteTime = -1.0f;
		}
		m_TempTime -= Time.deltaTime;
		
		StartBtnBlink();
		
		if ((m_BuyID > 0)  &&  (m_TempTime > 0.0f)  &&  (m_TempTime < 2.0f))
		{
			PurchaseOver();
			m_TempTime = 0.0f;
		}
	}
	

	// 设置关卡中的记录时间
	void SetTrackRecordTime()
	{
		if (m_TimePlanes != null)
		{
			for (int i = 0; i < m_TimePlanes.Length; ++i)
			{
		        if (null == m_TimePlanes[i])
		               continue;

                m_TimePlanes[i].GetComponent<MeshRenderer>().enabled = true;
		        float recordTime = LocalUserConfig.Instance.Record(1100 + i + 1);
		        if (recordTime > 0.0f)
		        {
		            int intTime = (int)recordTime;
		            int min = intTime / 6000;
		            int minShi = min/10;
		            int minGe = min%10;
		            int second = intTime/100;
		            int secondShi = second%60/10;
		            int secondGe = second%60%10;
		            int intiseGe = intTime%10;
		            int intiseShi = intTime/10%10;
		            // SetPixels and Apply need m_TimePic textures that are readable, and
		            // m_PicTimes needs ten digit images.
		            m_TimePic[i].SetPixels(5,4, m_PicTimes[minGe].width, m_PicTimes[minGe].height, m_PicTimes[minGe].GetPixels(0,0,m_PicTimes[minGe].width, m_PicTimes[minGe].height));
		            m_TimePic[i].SetPixels(43,4, m_PicTimes[secondShi].width, m_PicTimes[secondShi].height, m_PicTimes[secondShi].GetPixels(0,0,m_PicTimes[secondShi].width, m_PicTimes[secondShi].height));
		            m_TimePic[i].SetPixels(67,4, m_PicTimes[secondGe].width, m_PicTimes[secondGe].height, m_PicTimes[secondGe].GetPixels(0,0,m_PicTimes[secondGe].width, m_PicTimes[secondGe].height));
		            m_TimePic[i].SetPixels(115,4, m_PicTimes[intiseShi].width, m_PicTimes[intiseShi].height, m_PicTimes[intiseShi].GetPixels(0,0,m_PicTimes[intiseShi].width, m_PicTimes[intiseShi].height));
		            m_TimePic[i].SetPixels(139,4, m_PicTimes[intiseGe].width, m_PicTimes[intiseGe].height, m_PicTimes[intiseGe].GetPixels(0,0,m_PicTimes[intiseGe].width, m_PicTimes[intiseGe].height));
		            m_TimePic[i].Apply();
		            m_TimePlanes[i].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", m_TimePic[i]);	
		        }
		        else
		        {
                   m_TimePlanes[i].GetComponent<MeshRenderer>().enabled = false;
		        }
		        
			}
		}
	}
	
	// btn 呼吸效果
	void StartBtnBlink()
	{
		if (blinkTime >= 0.25f)
		{
			if (m_GoBtn.transform.localScale.x == 1.0f)
				m_GoBtn.transform.localScale = new Vector3(1.05f,1.05f,1.05f);
			else
				m_GoBtn.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			blinkTime = 0;
		}
		else
			blinkTime += Time.deltaTime;
	}

	/// <summary>
	/// Random slot: selects a random unlocked track and shows no medals.
	/// </summary>
	public void SelectItem0()
	{
		if (m_Started)
		{
			return;	
		}
		
		Select(RandomTrack(), 0);
	}

	/// <summary>
	/// SelectItem1–9 select tracks 1101–1109 and show that track's medals only when it is unlocked.
	/// </summary>
	public void SelectItem1()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1101, 1))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1101));
	}
		
	public void SelectItem2()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1102, 2))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1102));
	}
			
	public void SelectItem3()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1103, 3))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1103));
	}
	
	public void SelectItem4()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1104, 4))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1104));
	}
	
	public void SelectItem5()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1105, 5))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1105));
	}
	
	public void SelectItem6()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1106, 6))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1106));
	}
	
	public void SelectItem7()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1107, 7))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1107));
	}
	
	public void SelectItem8()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1108, 8))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1108));
	}
	
	public void SelectItem9()
	{
		if (m_Started)
		{
			return;	
		}
		
		if (Select(1109, 9))
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(1109));
	}

	// 选关 参考场景选关
	bool Select(int scene, int index)
	{
		HideAllMedal();
		
		bool b = true;
		if (!CheckRelease(scene))
		{
			b = false;
		}
		
		if (b)
		{
			m_TrackID = scene;
		}
		
		m_PicPlanePre.active = true;
		if (m_PicPlanePre != null && m_PicPlaneBack != null && m_PicTexs != null && index < m_PicTexs.Length
			&& m_CurTex != m_PicTexs[index])
		{
			m_TrackID = scene;
			m_PicPlaneBack.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", m_CurTex);
			m_PicPlanePre.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", m_PicTexs[index]);
			m_CurTex = m_PicTexs[index];
			Animation animation = m_PicPlanePre.GetComponent<Animation>();
			if (animation != null)
			{
				animation.Play();
			}
		}
		
		return b;
	}
	
	/// <summary>
	/// Draws a number in 0–449 and, from track 9 down, returns the first unlocked track whose
	/// bucket start (i-1)*50 is not above it, or 1102 if none are unlocked. Example: 230 first
	/// matches track 5 (200); if 1105 is locked it falls to 1104 (150), and so on. The seed is the
	/// whole seconds of Time.time, so calls within the same second draw the same number.
	/// </summary>
	int RandomTrack()
	{
		System.Random rand = new System.Random((int)Time.time);
		int randNum = rand.Next() % 450;
		for(int i = 9; i > 0; i--)
		{
			if(randNum >= ((i-1) * 50) && TrackLockManager.Instance.ReleaseTrack(1100 + i) == 0)
			{
				return 1100 + i;
			}
		}
		return 1102;
	}
	
	// 开始游戏 参考场景UIManager
	public void StartGame()
	{
		
		if (fStartCoolTime > 0.0f)
		{
			return;	
		}
		
		if (m_Started)
		{
			return;
		}
		
		if (!CheckRelease(m_TrackID))
		{
			return;	
		}
		
		m_Started = true;
		
		// 注意隐藏
		GameObject manager = GameObject.Find("UIManager");
		if (manager != null)
			manager.active = false;
		
        // The random choice is resolved before the difficulty lookup so that the level and its
        // difficulty match the same track.
        if(m_TrackID == 1100)
        {
            m_TrackID = RandomTrack();
        }
		LocalUserInfo.Instance.TrackLevel = TrackLockManager.Instance.CheckDiffculty(m_TrackID);
		
 		// The loading UI kept by HideLoadingUI is shown again for the level load, and the Return
 		// button is hidden.
 		if (m_Loading != null)
		{
			m_Loading.SetActiveRecursively(true);
			m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
			if (m_Return != null)
				m_Return.SetActiveRecursively(false);
		}
		
		SceneManager.Instance.LoadLevel(m_TrackID);
		
		SoundManager.Instance.StopSound(60002);
	}
		
	/// <summary>
	/// Sets m_Started so that no selection or start runs while returning to the previous level.
	/// </summary>
	public void Return()
	{
		m_Started = true;
		UtilBinding.ShowWaitingView(true);
		SceneManager.Instance.RebackToLastLevel();
	}
	
	// 依据选择的关卡是否解锁 改变 显示界面
	bool CheckRelease(int sceneID)
	{
		m_TempTime = 0.0f;
		
		HidePurchasePanel();
		HideRecordReleasePanel();
		
		m_BuyID = -1;
		
		int i = TrackLockManager.Instance.ReleaseTrack(sceneID);
		if (i == 0)
		{
			m_GoBtn.active = true;
			
			return true;
		}
		if (i == 1)
		{
			m_GoBtn.active = false;
			
			m_BuyID = sceneID;
			ShowPurchasePanel();
		}
		else if (i == 2)
		{
			string strProceeding = string.Empty;					
			// For example, 12 medals earned with 20 needed shows "12/20".
			strProceeding = string.Empty + TrackLockManager.Instance.TotalMedals() + "/" + TrackLockManager.Instance.NeedTotalMedals(sceneID);
			
			string strKey = "ID_" + sceneID +  "_" +  AndroidLocalizationBinder.GetLanguageIdentifier();
			string strAlertText = string.Empty;
			if (m_AlertBoxMap != null)
			{
				if (m_AlertBoxMap.ContainsKey(strKey))
				{
					strAlertText = m_AlertBoxMap[strKey];
				}			
			}
			ShowRecordReleasePanel(strAlertText, strProceeding);
			m_GoBtn.active = false;
		}
		else if (i == 3)
		{
			string strProceeding = string.Empty;	
			strProceeding = string.Empty + TrackLockManager.Instance.GetSpecificMedals(sceneID) + "/" + TrackLockManager.Instance.NeedSpecificMedals(sceneID) ;
			string strKey = "ID_" + sceneID +  "_" +  AndroidLocalizationBinder.GetLanguageIdentifier();
			string strAlertText = string.Empty;
			if (m_AlertBoxMap != null)
			{
				if (m_AlertBoxMap.ContainsKey(strKey))
				{
					strAlertText = m_AlertBoxMap[strKey];
				}			
			}
			ShowRecordReleasePanel(strAlertText, strProceeding);
			m_GoBtn.active = false;
		}
			
		return false;
	}
	
	void ShowPurchasePanel()
	{
		if (m_ReleaseBg != null)
			m_ReleaseBg.active = true;
		if (m_ReleaseText != null)
			m_ReleaseText.active = true;
		if (m_Purchase != null)
			m_Purchase.active = true;
		if (m_ReleaseTitle != null)
			m_ReleaseTitle.active = true;
	}
	
	void HidePurchasePanel()
	{
		if (m_ReleaseBg != null)
			m_ReleaseBg.active = false;
		if (m_ReleaseText != null)
			m_ReleaseText.active = false;
		if (m_Purchase != null)
			m_Purchase.active = false;
		if (m_ReleaseTitle != null)
			m_ReleaseTitle.active = false;
	}
	
	/// <summary>
	/// Shows the progress panel and sets its two texts; m_ReleaseText and m_ProceedingText must
	/// have been found, since their SpriteText is fetched without a check.
	/// </summary>
	void ShowRecordReleasePanel(string text, string proceeding)
	{
		if (m_ReleaseBg != null)
			m_ReleaseBg.active = true;
		if (m_ReleaseText != null)
			m_ReleaseText.active = true;
		if (m_Proceeding != null)
			m_Proceeding.active = true;
		if (m_ProceedingText != null)
			m_ProceedingText.active = true;
		if (m_ReleaseTitle != null)
			m_ReleaseTitle.active = true;
		
		SpriteText releaseText = m_ReleaseText.GetComponent<SpriteText>();
		releaseText.Text = text;
		SpriteText proceedingText = m_ProceedingText.GetComponent<SpriteText>();
		proceedingText.Text = proceeding;
	}
	
	void HideRecordReleasePanel()
	{
		if (m_ReleaseBg != null)
			m_ReleaseBg.active = false;
		if (m_ReleaseText != null)
			m_ReleaseText.active = false;
		if (m_Proceeding != null)
			m_Proceeding.active = false;
		if (m_ProceedingText != null)
			m_ProceedingText.active = false;
		if (m_ReleaseTitle != null)
			m_ReleaseTitle.active = false;
	}
	
	public void Buy()
	{
	}
	
	// 进入selectTrack 时 检查关卡是否解锁状态，逐个检查 确定隐藏"购入"tab的时机
	void CheckEnable()
	{
		for (int i = 1; i <= 9; i++)
		{
			CheckEnable(1100 + i);
		}
	}
	
	/// <summary>
	/// Turns off the UIButton of the "Pic" and "Title" siblings of each time plane, so every entry
	/// needs a parent with both children.
	/// </summary>
	void DeletePanelTab()
	{
		if (m_TimePlanes != null)
		{
			for (int i = 0; i < m_TimePlanes.Length; ++i)
			{
				((UIButton)m_TimePlanes[i].transform.parent.Find("Pic").GetComponent<UIButton>()).enabled = 
					false;
				((UIButton)m_TimePlanes[i].transform.parent.Find("Title").GetComponent<UIButton>()).enabled = 
					false;
			}
			
		}
	}
	
	/// <summary>
	/// List items are offset by one because Item1 is the random slot: track 1103 matches the parent
	/// named "Item4". The cover is destroyed only when the track reports lock state 0.
	/// </summary>
	void CheckEnable(int sceneID)
	{
		if (m_Shelters != null)
		{
			for (int i = 0; i < m_Shelters.Length; ++i)
			{
				if (m_Shelters[i] != null 
				&& m_Shelters[i].transform.parent.name.Equals("Item" + (sceneID - 1100 + 1))
				&& TrackLockManager.Instance.ReleaseTrack(sceneID) == 0)
				{
					Destroy(m_Shelters[i]);
				}
			}
			
		}
	}
	
	
	
	// 由于购买item走 js运行时的逻辑，C#代码设置层次较高 不易关闭购买面板
	void DisablePanel()
	{
	}
	
	void EnablePanel()
	{
	}


	// 因为后面解锁界面是由js完成的，所以在选关returnTrack中增加了C#程序 若警报未关闭 则强制关闭 解锁界面必然关闭
	void ReleaseTrack()
	{
		EnablePanel();
		if (m_BuyID > 0)
		{
			switch(m_BuyID)
			{
			   
				case 1104:
				   FlurryBinding.ReportBuyTrack("com.garvobex.molekart.sky");
				   break;
				case 1106:
				   FlurryBinding.ReportBuyTrack("com.garvobex.molekart.ice");
				   break;
				case 1107:
				   FlurryBinding.ReportBuyTrack("com.garvobex.molekart.garden");
				   break;
				default:
				   break;
				
			}
			
			TrackLockManager.Instance.SaveReleaseTrack(m_BuyID);
			m_TrackID = m_BuyID;
			HidePurchasePanel();
			m_GoBtn.active = true;
			CheckEnable(m_BuyID);
			ShowMedals(LocalUserConfig.Instance.MedalsCurrentMode(m_BuyID));
			m_BuyID = -1;
		}
	}
	
	void PurchaseOver()
	{
		EnablePanel();
		if (m_BuyID > 0)
		{

		}
	}
}
