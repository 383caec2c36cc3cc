/*
 * Maps numeric scene ids to scene names read from an XML resource, loads those scenes and tracks
 * which id is current. Init fills a static table through ParseXml, which adds language and
 * platform suffixes to the names. LoadLevel then swaps level sounds, updates the current id and
 * loads the main scene plus an optional additive companion, synchronously or asynchronously
 * depending on loadType. The parent and child ids in each entry let RebackToLastLevel and
 * GoToNextLevel step through the table from the current id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SceneManager
{
    /// <summary>
    /// -1 means no tracked scene; LoadEmptyLevel resets to this value.
    /// </summary>
    private int m_CurSceneId = -1;

    /// <summary>
    /// One Level entry: parentID and childID are the ids used to step back and forward, loadType 0
    /// selects async loading, and AddtionID names a scene loaded additively with this one when that
    /// id is in the table.
    /// </summary>
    private struct SceneConfig
    {
        public int parentID;
        public int childID;
        public string name;
        public int loadType;
        public int AddtionID;
    };

    private SceneManager()
    {

    }

    //  handle multi language environment
    private static string currentLanguage = "_" + AppMain.Instance.GetCurrentSystemLanguage();
    /// <summary>
    /// Both suffixes come from AppMain when the class is first used, so AppMain must be ready by
    /// then; they stay fixed afterwards.
    /// </summary>
    private static string currentPlatform = "_" + AppMain.Instance.GetCurrentPlatform();

    private static string xml_path = "Config/xmlConfig/SceneConfig";
    /// <summary>
    /// Static, so the table is shared by all callers; Init parses only while it is empty.
    /// </summary>
    private static Dictionary<int, SceneConfig> m_SceneMap = new Dictionary<int, SceneConfig>();

    private static SceneManager instance = null;
    public static SceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneManager();
            }
            return instance;
        }
    }

    public bool Init()
    {
        // The current id is set before any load, so a LoadLevel with this id made right afterwards
        // is ignored as a repeat.
        m_CurSceneId = 1000;

        // Parsing runs only while the shared table is empty; later calls just return true.
        if (null == m_SceneMap || m_SceneMap.Count <= 0)
        {
            XmlDocument xmlDoc = new XmlDocument();
            Object obj = Resources.Load(xml_path);
            if (null != obj)
            {
                TextAsset textAsset = (TextAsset)obj;
                xmlDoc.LoadXml(textAsset.text);
                return ParseXml(xmlDoc);
            }
            else
                return false;
        }
        return true;
    }

    private bool ParseXml(XmlDocument xml)
    {
        if (null == xml)
            return false;
        XmlNode levelsNode = xml.SelectSingleNode("Levels");
        if (null != levelsNode)
        {
            XmlNodeList levels = levelsNode.SelectNodes("Level");

            if (null != levels)
            {
                foreach (XmlNode singleLevel in levels)
                {
                    if (null != singleLevel)
                    {
                        XmlNode name = singleLevel.SelectSingleNode("name");
                        XmlNode ID = singleLevel.SelectSingleNode("ID");
                        XmlNode parentID = singleLevel.SelectSingleNode("ParentID");
                        XmlNode childID = singleLevel.SelectSingleNode("ChildID");
                        XmlNode loadType = singleLevel.SelectSingleNode("LoadType");

                        //   avoid modify platform-depandent scene
                        XmlNode NotMultiPlatform = singleLevel.SelectSingleNode("NotMultiPlatform");
                        XmlNode AdditonID = singleLevel.SelectSingleNode("AdditonID");
                        //the scene is  additive scene
                        XmlNode IsAddition = singleLevel.SelectSingleNode("IsAddition");
                        //the scene is not multi language ,then add _zh-Hans
                        XmlNode IsMultiLanguage = singleLevel.SelectSingleNode("IsMultiLanguage");
                        // A missing required child stops parsing with false; entries added before
                        // it remain in the table.
                        if (null == name || null == ID || null == parentID || null == childID || null == loadType || null == AdditonID || null == IsAddition)
                        {
                            Debug.LogError("SceneConfig is error, please correct");
                            return false;
                        }
                        SceneConfig config = new SceneConfig();
                        config.name = name.InnerText;

                        // Name suffix rules: IsMultiLanguage 1 appends the system language;
                        // otherwise non-additive scenes get the default language suffix and
                        // additive scenes none. For example, Track with IsAddition 0 and no
                        // IsMultiLanguage becomes Track_zh-Hans.
                        if (null != IsMultiLanguage && int.Parse(IsMultiLanguage.InnerText) == 1)
                        {
                            config.name = config.name + currentLanguage;
                        }                        //  zh-Hans is default language file suffix        
                        else if (int.Parse(IsAddition.InnerText) != 1)
                        {
                            config.name = config.name + "_zh-Hans";
                        }

                        //in HD ,the scene behind "_hd" suffix
                        if (null != NotMultiPlatform && int.Parse(NotMultiPlatform.InnerText) == 1)
                        {
                            // A platform suffix is appended only when the platform string is
                            // neither empty (just "_") nor "_ipad".
                            if (!currentPlatform.Equals("_") && !currentPlatform.Equals("_ipad"))
                            {
                                config.name = config.name + currentPlatform;
                            }
                        }

                        config.parentID = int.Parse(parentID.InnerText);
                        config.childID = int.Parse(childID.InnerText);
                        config.loadType = int.Parse(loadType.InnerText);
                        config.AddtionID = int.Parse(AdditonID.InnerText);

                        // With duplicate ids, the first entry is kept and later ones are skipped
                        // without a message.
                        if (!m_SceneMap.ContainsKey(int.Parse(ID.InnerText)))
                        {
                            m_SceneMap.Add(int.Parse(ID.InnerText), config);
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("Have no Level node in SceneConfig.xml file");
                return false;
            }
        }
        else
        {
            Debug.LogWarning("Levels node is null in SceneConfig.xml file");
            return false;
        }
        return true;
    }

    public bool RebackToLastLevel()
    {
        // Returns false in every path; the load goes through LoadLevel, which also logs unknown
        // ids. GoToNextLevel works the same way using childID.
        if (null != m_SceneMap && m_SceneMap.ContainsKey(m_CurSceneId))
        {
            int lastLevel = m_SceneMap[m_CurSceneId].parentID;
            LoadLevel(lastLevel);
        }
        return false;
    }

    public bool GoToNextLevel()
    {
        if (null != m_SceneMap && m_SceneMap.ContainsKey(m_CurSceneId))
        {
            int nextLevel = m_SceneMap[m_CurSceneId].childID;
            LoadLevel(nextLevel);
        }
        return false;
    }

    public bool LoadLevel(int sceneID)
    {
        //ignore repeated requests.
        if (m_CurSceneId == sceneID)
        {
            return false;
        }
        if (null != m_SceneMap && m_SceneMap.ContainsKey(sceneID))
        {
            // Sounds are freed for the old id and loaded for the new one; after LoadEmptyLevel,
            // the old id passed here is -1.
            SoundManager.Instance.FreeLevelSounds(m_CurSceneId);
            SoundManager.Instance.LoadLevelSounds(sceneID);

            // The id is updated before loading starts, even if the stored name turns out to be
            // empty and nothing loads.
            m_CurSceneId = sceneID;
            //  LoadLevel addition scene information 
            string AdditionName = null;
            // The additive companion is looked up by its own id; an id missing from the table
            // means no companion is loaded.
            if (m_SceneMap.ContainsKey(m_SceneMap[sceneID].AddtionID))
            {

                AdditionName = m_SceneMap[m_SceneMap[sceneID].AddtionID].name;
            }

            // loadType 0 selects the async path; any other value loads synchronously.
            if (0 == m_SceneMap[sceneID].loadType)
            {
                return LoadLevelAsyn(m_SceneMap[sceneID].name, AdditionName);
            }
            else
                return LoadLevel(m_SceneMap[sceneID].name, AdditionName);
        }
        string info = "LoadLevel: sceneID = " + sceneID.ToString() + ", but failed!";
        Debug.LogError(info);
        return false;
    }



    //additive scene
    public bool LoadLevelAdditive(int sceneID)
    {
        // Loads another scene on top of the current one without changing the current id or level
        // sounds, and returns false whether or not a load started.
        if (null != m_SceneMap && m_SceneMap.ContainsKey(sceneID))
        {
            string name = null;
            name = m_SceneMap[sceneID].name;
            if (0 == m_SceneMap[sceneID].loadType)
            {
                Application.LoadLevelAdditiveAsync(name);
            }
            else
                Application.LoadLevelAdditive(name);
        }
        return false;
    }

    /// <summary>
    /// Uninits the race mode, frees the current sounds, loads the scene named emptylevel and resets
    /// the id to -1, so the next LoadLevel of any table id goes through.
    /// </summary>
    public void LoadEmptyLevel()
    {
        if (RaceModeFactory.CurrentRaceMode != null)
            RaceModeFactory.CurrentRaceMode.Uninit();

        SoundManager.Instance.FreeLevelSounds(m_CurSceneId);
        Application.LoadLevel("emptylevel");
        m_CurSceneId = -1;
    }


    private bool LoadLevel(string name, string addtionLevel)
    {
        if (string.IsNullOrEmpty(name))
            return false;

        // The running race mode is uninitialised before the scene changes.
        if (RaceModeFactory.CurrentRaceMode != null)
            RaceModeFactory.CurrentRaceMode.Uninit();

        // The main scene is loaded non-additively, and the companion is then added on top of it.
        Application.LoadLevel(name);

        if (!string.IsNullOrEmpty(addtionLevel))
        {
            Application.LoadLevelAdditive(addtionLevel);
        }
        return true;
    }

    private bool LoadLevelAsyn(string name, string addtionLevel)
    {
        if (string.IsNullOrEmpty(name))
            return false;

        if (RaceModeFactory.CurrentRaceMode != null)
            RaceModeFactory.CurrentRaceMode.Uninit();

        // Both async loads are started back to back and not awaited, so true only means they were
        // requested.
        Application.LoadLevelAsync(name);
        if (!string.IsNullOrEmpty(addtionLevel))
        {
            Application.LoadLevelAdditiveAsync(addtionLevel);
        }
        return true;
    }



    //get current level id .
    public int CurGameSceneId
    {
        get
        {
            return m_CurSceneId;
        }
    }
    //get current level name.
    public string CurSceneName
    {
        get
        {
            return GetSceneName(CurGameSceneId);
        }
    }
    //get level name by id.
    public string GetSceneName(int sceneID)
    {
        // Returns null for any id not in the table, including -1.
        string sceneName = null;
        if (m_SceneMap.ContainsKey(sceneID))
        {
            sceneName = m_SceneMap[sceneID].name;
        }
        return sceneName;
    }
}
