/*
 * Holds one shared set of ranking-screen textures and forwards scene UI requests to a
 * SceneUIController. Init loads the textures from Resources by language and platform folder. It
 * fills fixed-size arrays, plus a dictionary built from an XML config. UnInit drops every
 * reference and asks Unity to unload assets that nothing still uses. The controller is a public
 * field set from outside, and each forwarding method checks it for null first. Calls made before
 * it is assigned, or after UnInit clears it, do nothing, and the query members return false or
 * null.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class SceneUIManager
{
    /// <summary>
    /// Backing field for Instance. It is created on first access and UnInit never resets it, so the
    /// same object is reused across Init/UnInit cycles.
    /// </summary>
    private static SceneUIManager instance;

    //运行时动态加载的UI
	private static string xml_path = "Config/xmlConfig/RankUIConfig";
    /// <summary>
    /// Assigned by other code. Every forwarding method below tests it for null, so UI calls made
    /// while it is unset are silently dropped.
    /// </summary>
    public SceneUIController m_SceneUIController = null;
    //加载界面
    public GameObject m_Loading = null;
    /// <summary>
    /// Slot 0 holds the "back" texture and slot 1 the "back_1" texture, both loaded by SetBarTex.
    /// </summary>
    public Texture2D[] rankBarTex = new Texture2D[2];                           //排名名次标签
    /// <summary>
    /// Slot k holds the texture for place k+1, so slot 2 comes from the "3th" asset. The six slots
    /// match the 1..6 loop in SetRankNumTex.
    /// </summary>
    public Texture2D[] rankNumTex = new Texture2D[6];                           //排名数字设置的图片
    /// <summary>
    /// Slot d holds the image for digit d, from 0 to 9, loaded by SetTimeNumTex.
    /// </summary>
    public Texture2D[] rankTimeNumTex = new Texture2D[10];                      //排名时间设置的数字
    public Texture2D finishTex = null;                                          //赛车已完成的纹理
    public Texture2D againNoremal = null;
    public Texture2D againSelected = null;
    public Texture2D backButtonNormal = null;
    public Texture2D backButtonSelected = null;
    public Texture2D rankImgTex = null;                                          //排名板背景纹理
    /// <summary>
    /// Keyed by the ID text of each Role entry in the rank config. A value can be null when the
    /// named asset is not found, because Resources.Load then returns null and the as-cast keeps it.
    /// </summary>
    public Dictionary<string, Texture2D> rankIconTex = new Dictionary<string, Texture2D>();     //排名赛车列表图片
    public Texture2D timePointTex = null;                                           //时间节点
    public Texture2D timePoint2Tex = null;                                          //时间节点2
    public Texture2D unFinishedTimeTex = null;                                      //没有完成的时间纹理
    public Texture2D unfinishedTex = null;                                      //没有完成的图片
    public Texture2D breakRecordTex = null;                                     //打破纪录

    public string[] m_CurStrings = null;
    public bool isShowingTutorialUI = false;
    public static SceneUIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneUIManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Loads all ranking textures and returns at once while finishTex is non-null. The arrays and
    /// dictionary are recreated here because UnInit sets them to null, and filling them after
    /// UnInit would otherwise fail. Language textures come from UI/Rank/&lt;language&gt;/, digit
    /// textures from UI/Rank/, and rank, bar and icon textures from UI/Rank/&lt;plat&gt;/.
    /// </summary>
    public void Init(string language, string plat)
    {
        if(null != finishTex)
        {
            return;
        }

        rankBarTex = new Texture2D[2];
        rankNumTex = new Texture2D[6];
        rankTimeNumTex = new Texture2D[10];
        rankIconTex = new Dictionary<string, Texture2D>();

        againNoremal = Resources.Load("UI/Rank/" + language + "/playAgain") as Texture2D;
        againSelected = Resources.Load("UI/Rank/" + language + "/playAgain_2") as Texture2D;
        backButtonNormal = Resources.Load("UI/Rank/" + language + "/changeTrack") as Texture2D;
        backButtonSelected = Resources.Load("UI/Rank/" + language + "/changeTrack_2") as Texture2D;
        rankImgTex = Resources.Load("UI/Rank/" + language + "/Rank") as Texture2D;
        timePointTex = Resources.Load("UI/time_point") as Texture2D;
        timePoint2Tex = Resources.Load("UI/time_point2") as Texture2D;
        unFinishedTimeTex = Resources.Load("UI/Rank/" + language + "/unfinished_bar") as Texture2D;

        // An empty platform name falls back to the "ipad" folder. The three loaders and the config
        // parser all build paths from plat, so this must happen before them.
        if(plat == string.Empty)
        {
            plat = "ipad";
        }

        SetRankNumTex(plat);
        SetTimeNumTex(plat);
        SetBarTex(plat);

        // The boolean result is ignored, so a missing or malformed config just leaves rankIconTex
        // empty or partly filled.
        ParseRankUIConfig(plat);
    }

    /// <summary>
    /// Clears every texture reference and the controller, then calls Resources.UnloadUnusedAssets
    /// so textures no longer referenced can be freed. With finishTex null again, the next Init
    /// reloads everything.
    /// </summary>
    public void UnInit()
    {
        finishTex = null;
        againNoremal = null;
        againSelected = null;
        backButtonNormal = null;
        backButtonSelected = null;
        rankImgTex = null;
        timePointTex = null;
        timePoint2Tex = null;
        unFinishedTimeTex = null;
        unfinishedTex = null;
        breakRecordTex = null;

        rankBarTex = null;
        rankNumTex = null;
        rankTimeNumTex = null;

        rankIconTex.Clear();
        rankIconTex = null;

        m_SceneUIController = null;

        Resources.UnloadUnusedAssets();
    }

    //设置rank名次
    void SetRankNumTex(string plat)
    {
        // The loop runs from 1 to 6 to match the "<n>th" asset names while writing zero-based
        // slots. For plat "ipad" and i = 1, it loads UI/Rank/ipad/1th into rankNumTex[0].
        for(int i = 1;i <= 6;i++)
        {
            rankNumTex[i - 1] = Resources.Load("UI/Rank/" + plat + "/" + i + "th") as Texture2D;
        }
    }

    //设置时间数字
    void SetTimeNumTex(string plat)
    {
        // Digit textures are shared across platforms and plat is not part of the path. For
        // example, i = 7 loads UI/Rank/time_num7.
        for(int i = 0;i < 10;i++)
        {
            rankTimeNumTex[i] = Resources.Load("UI/Rank/time_num" + i) as Texture2D;
        }
    }

    //设置label
    void SetBarTex(string plat)
    {
       rankBarTex[0] = Resources.Load("UI/Rank/" + plat + "/back") as Texture2D;
       rankBarTex[1] = Resources.Load("UI/Rank/" + plat + "/back_1") as Texture2D;
    }

    //解析RankUIConfig.xml
    bool ParseRankUIConfig(string plat)
    {
        // Expects a Root element holding Role elements, each with Path and ID children. Each ID
        // text is mapped to the texture at UI/Rank/<plat>/<Path>. Returns false when the asset is
        // missing, when Root or the Role list is absent, or when a Role lacks Path or ID. In that
        // last case, entries added before the bad Role stay in the dictionary.
        XmlDocument xmlDoc = new XmlDocument();

        UnityEngine.Object configObj = Resources.Load(xml_path);
        if (null != configObj)
        {
            TextAsset xml = (TextAsset)configObj;
            xmlDoc.LoadXml(xml.text);
        }
        else 
        {
            return false;
        }
        
        if (null == xmlDoc)
        {
            return false;
        }

        XmlNode root = xmlDoc.SelectSingleNode("Root");
		if(root != null)
		{
			XmlNodeList nodeList = root.SelectNodes("Role");
			if(nodeList != null)
			{
				foreach(XmlNode node in nodeList)
				{
					if(node != null)
					{
						XmlNode pathNode = node.SelectSingleNode("Path");
						XmlNode idNode = node.SelectSingleNode("ID");
						if(pathNode == null || idNode == null)
						{
							Debug.LogError("RankUIConfig is error, please correct");

							return false;
						}
                        // For duplicate IDs the first Role's texture is kept and later ones are
                        // skipped, which also keeps Add from throwing on a repeated key.
                        if(!rankIconTex.ContainsKey(idNode.InnerText))
                        {
                                        
					        rankIconTex.Add(idNode.InnerText, Resources.Load("UI/Rank/" + plat + "/" + pathNode.InnerText) as Texture2D);
                        }

					}
				}
			}
			else
			{
				Debug.LogWarning("Have no Role node in RankUIConfig.xml file");

				return false;
			}
		}
		else
		{
			Debug.LogWarning("Root node is null in RankUIConfig.xml file");

			return false;
		}

		return true;
    }

    public void RotateCar(Car car)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.RotateCar(car);
        }
    }

    public void InitSceneUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.InitSceneUI();
        }
    }

    public void InitOnlineGameSceneUI()
    {
        if (null != m_SceneUIController)
        {
            m_SceneUIController.InitOnlineGameSceneUI();
        }
    }

    public void ShowTime(float fTime)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowTime(fTime);
        }
    }

    public void ShowLap(int lap)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowLap(lap);
        }
    }

    public void ShowSmallMap()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowSmallMap();
        }
    }

    public void DisableLoadingUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.DisableLoadingUI();
        }
    }

    public void DisableCountDown()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.DisableCountDown();
        }
    }

    public void CountDown(int index)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.CountDown(index);
        }
    }

    public void ShowProp(ePropType type)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowProp(type);
        }
    }

    public void RollPropUI(ePropType type)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.RollPropUI(type);
        }
    }

    public void HideProp()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideProp();
        }
    }

    public void ShowProp()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowProp();
        }
    }

    public void HideSmallMap()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideSmallMap();
        }
    }

    public void HideLap()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideLap();
        }
    }

    public void HideTime()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideTime();
        }
    }

    public void FadeIn(float fTime)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.FadeIn(fTime);
        }
    }

    public void AutoFadeInAndOut(float fTime)
    {
        if (null != m_SceneUIController)
        {
            m_SceneUIController.AutoFadeInAndOut(fTime);
        }
    }

    public void HideReverseUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideReverseUI();
        }
    }

    public void ShowReverseUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowReverseUI();
        }
    }

    public void SetRaceStarted(bool started)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.SetRaceIsStarted(started);
        }
    }

    /// <summary>
    /// Reports false when no controller is assigned, so callers cannot tell that case apart from a
    /// race that has not started.
    /// </summary>
    public bool RaceIsStarted()
    {
        if (null != m_SceneUIController)
        {
            return m_SceneUIController.RaceIsStarted();
        }
        return false;
    }

    public void ShowPauseUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowPauseUI();
        }
    }

    public void HidePauseUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HidePauseUI();
        }
    }

    public void ShowRealtimeRank()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowRealtimeRank();
        }
    }

    public void HideRealtimeRank()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideRealtimeRank();
        }
    }

    public void HideIntroUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideIntroUI();
        }
    }

    public void ShowIntroUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowIntroUI();
        }
    }

    /// <summary>
    /// isShowingTutorialUI is updated only when a controller exists; otherwise the flag keeps its
    /// previous value.
    /// </summary>
    public void ShowTutorialUI(bool show)
    {
        if (null != m_SceneUIController)
        {
            isShowingTutorialUI = show;
            m_SceneUIController.ShowTutorial(show);
        }
    }

    public void DestroyTutorialUI()
    {
        if (null != m_SceneUIController)
        {
            m_SceneUIController.DestroyTutorialUI();
        }
    }

    public void SetCanShowSlider(bool canShow)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.SetCanShowSlider(canShow);
        }
    }

    public void SetCanShowDrift(bool canShow)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.SetCanShowDrift(canShow);
        }
    }

    public void ShowSlider(bool show)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowSlider(show);
        }
    }

    public void ShowRankUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowRankUI();
        }
    }

    public void ShowRankUI(bool isNetwork, bool isHost)
    {
        if (null != m_SceneUIController)
        {
            m_SceneUIController.ShowRankUI(isNetwork, isHost);
        }
    }

    public void HideRankUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.HideRankUI();
        }
    }

    public void ShowHandbreak(bool show)
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.ShowHandbreak(show);
        }
    }

    /// <summary>
    /// Like RealtimeUI below, this yields null when no controller is assigned, so callers must
    /// check the result before using it.
    /// </summary>
    public PauseUI PauseUIController
    {
        get
        {
            if(null != m_SceneUIController)
            {
                return m_SceneUIController.PauseUIController;
            }
            return null;
        }
    }

    public RealtimeRankUIController RealtimeUI
    {
        get
        {
            if(null != m_SceneUIController)
            {
                return m_SceneUIController.RealtimeUI;
            }
            return null;
        }
    }

    //除倒计时外移除所有UI
    public void RemoveAllSceneUIExceptCount()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.RemoveAllSceneUIExceptCount();
        }
    }

    //移除所有UI
    public void RemoveAllSceneUI()
    {
        if(null != m_SceneUIController)
        {
            m_SceneUIController.RemoveAllSceneUI();
        }
    }
}
