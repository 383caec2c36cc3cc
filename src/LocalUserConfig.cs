/*
 * Keeps the player's local settings and race progress in one XML document at a fixed file under
 * the app's persistent data folder, read and written through EncryptXMLDocument. A lazily created
 * singleton loads the player name, control type and prop-use counter when it is constructed. If
 * the file is absent or has no Config root, it first writes a default document. Every other
 * accessor reloads the whole file and walks either Config/Tracks/PropMode or
 * SpeedMode/ID_<scene>/Easy, Normal or Diffcult, or the flat LockTracks and LockCharacters lists.
 * Missing sections are rebuilt with zeroed defaults. The mode branch comes from the race logic
 * module's current race type unless the caller passes one in.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using FrameWork;
using System;

/// <summary>
/// 记录本地存储的数据
/// </summary>
public class LocalUserConfig
{
    /// <summary>
    /// Built on first access. Because the constructor reads the file, the first touch of Instance
    /// is also when the config file is first loaded or created.
    /// </summary>
    public static LocalUserConfig Instance
    {
        get
        {
            if (instance == null)
            {
                // Later accesses return this same object, so the cached userName, ControlType and
                // propUsedTimes are shared by all callers that go through Instance.
                instance = new LocalUserConfig();
            }
            return instance;
        }
    }
    /// <summary>
    /// The constructor is public, so calling it directly gives an object separate from Instance
    /// that reads the same file. Either way, construction loads the cached fields at once.
    /// </summary>
    public LocalUserConfig()
    {
        LoadDataFromDisk();
    }
    /// <summary>
    /// This only checks that the path exists. A present file without a Config root still returns
    /// true, and LoadDataFromDisk handles that case separately.
    /// </summary>
    public bool HasLocalUserConfigFile()
    {
        return File.Exists(configFilePath);
    }

    /// <summary>
    /// Brings the file into a usable state first and then fills the cached fields. The three
    /// loaders must run after the existence and root checks, because each one reloads the file and
    /// reads under Config.
    /// </summary>
    public void LoadDataFromDisk()
    {
        if (!HasLocalUserConfigFile())
        {
            CreateLocalUserConfigFile();
        }
        else
        {
            //Check is damage
            XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
            // A file that loads but lacks the top-level Config element is treated as damaged and
            // rebuilt from defaults by CreateLocalUserConfigFile.
            XmlNode root = xml.SelectSingleNode("Config");
            if (root == null)
            {
                Debug.Log("Current LocalUserConfig is damaged!");
                CreateLocalUserConfigFile();
            }
        }
        // Each loader below opens the file again on its own; no loaded document is shared between
        // them.
        userName = LoadLocalPlayerName();
        // LoadControlType also assigns ControlType itself, so this line stores the value it
        // already set.
        ControlType = LoadControlType();
        LoadCanUseProp();
    }

    /// <summary>
    /// Writes only the name and control type. The prop counter, tip flag, version, records and
    /// unlocks are saved by their own methods.
    /// </summary>
    public void SaveDataToDisk()
    {
        // Makes sure the file exists before the two saves below reload it; otherwise the load
        // inside them would have nothing to read.
        if (!HasLocalUserConfigFile())
        {
            CreateLocalUserConfigFile();
        }

        // Each of these calls reloads the file and saves one value, so the order only matters if
        // both touch the same node, which they do not.
        SaveLocalPlayerName(userName);
        SaveControlType(ControlType);
    }

    /// <summary>
    /// Starts from an empty XmlDocument instead of the existing file, so once saved, these defaults
    /// supersede whatever the path held before.
    /// </summary>
    public void CreateLocalUserConfigFile()
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = new XmlDocument();
        }
        XmlElement tmpRoot = xmlDoc.CreateElement("Config");
        xmlDoc.AppendChild(tmpRoot);

        // Looked up again by name. It finds the element just appended, so root and tmpRoot are the
        // same node.
        XmlNode root = xmlDoc.SelectSingleNode("Config");
        XmlElement tmpNewElement = xmlDoc.CreateElement("ControlType");
        // "3" maps to CONTROLTYPE_MASTER in LoadControlType, so a new file starts on that control
        // type.
        tmpNewElement.InnerText = "3";
        root.AppendChild(tmpNewElement);

        tmpNewElement = xmlDoc.CreateElement("UserName");
        tmpNewElement.InnerText = "Mole";
        root.AppendChild(tmpNewElement);

        tmpNewElement = xmlDoc.CreateElement("PropUseTimes");
        // Starting at "0" keeps CanShowTutorial true until SaveCanUseProp has advanced the counter
        // to "2".
        tmpNewElement.InnerText = "0";
        root.AppendChild(tmpNewElement);

        tmpNewElement = xmlDoc.CreateElement("ShowFirstTip");
        // "1" is the only text LoadShowFirstTip reads as true, so the tip starts enabled.
        tmpNewElement.InnerText = "1";
        root.AppendChild(tmpNewElement);

        tmpNewElement = xmlDoc.CreateElement("LastRequiredUpdateVersion");
        tmpNewElement.InnerText = "1.0.0";
        root.AppendChild(tmpNewElement);

        // AddTracks only edits this in-memory document, while the two lock helpers each write the
        // file themselves. Their writes therefore already include Tracks, and the final save below
        // stores the complete tree.
        AddTracks(xmlDoc, root);  //Add tracks
        AddLockTrackRecord(xmlDoc, root); //Add track records
        AddLockCharacterRecord(xmlDoc, root); //Add character records
        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, configFilePath);
        Debug.Log("Config File Path:" + configFilePath);
    }
    /// <summary>
    /// Stores the enum's underlying integer as text. LoadControlType maps "0" to "3" back to BABY,
    /// CHILD, DAXIA and MASTER, so those members must keep the integer values 0 to 3 for a save and
    /// load to round-trip.
    /// </summary>
    private void SaveControlType(CONTROL_TYPE type)
    {
        // Reloads from disk so SaveConfig works on the current file content rather than on a copy
        // from an earlier call.
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        m_config.strFileName = configFilePath;
        // SaveConfig is only ever called here after strFileName has been set to the config path,
        // as in every other save method of this class.
        m_config.SaveConfig("ControlType", ((int)type).ToString());
    }

    /// <summary>
    /// Converts the stored text to the enum. Any text other than "0" to "3" falls back to
    /// CONTROLTYPE_BABY. As side effects it sets the raw string field controlType and the
    /// ControlType property.
    /// </summary>
    private CONTROL_TYPE LoadControlType()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        controlType = m_config.ReadConfig("ControlType");
        // The match is exact string comparison, so " 3" or "03" would not match case "3" and would
        // take the default branch.
        switch (controlType)
        {
            case "0":
                ControlType = CONTROL_TYPE.CONTROLTYPE_BABY;
                break;
            case "1":
                ControlType = CONTROL_TYPE.CONTROLTYPE_CHILD;
                break;
            case "2":
                ControlType = CONTROL_TYPE.CONTROLTYPE_DAXIA;
                break;
            case "3":
                ControlType = CONTROL_TYPE.CONTROLTYPE_MASTER;
                break;
            default:
                ControlType = CONTROL_TYPE.CONTROLTYPE_BABY;
                break;
        }
        return ControlType;
    }

    /// <summary>
    /// Assigns userName directly as well as returning it. Whatever ReadConfig yields for the node
    /// is passed through without trimming or defaulting.
    /// </summary>
    private string LoadLocalPlayerName()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        userName = m_config.ReadConfig("UserName");
        return userName;
    }

    /// <summary>
    /// Same reload-then-save pattern as SaveControlType. Only the UserName node is targeted.
    /// </summary>
    private void SaveLocalPlayerName(string name)
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        m_config.strFileName = configFilePath;
        m_config.SaveConfig("UserName", name);
        Debug.Log("SaveLocalPlayerName");
    }

    /// <summary>
    /// Reads the prop-use counter into propUsedTimes. When the node reads as empty, it is appended
    /// with "0" and the file is written encrypted.
    /// </summary>
    private void LoadCanUseProp()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        XmlNode root = xml.SelectSingleNode("Config");
        XmlNode tmpNode = xml.SelectSingleNode("PropUseTimes");    // 道具使用次数
        // An empty reading is the only case that repairs the node. Any other text, even
        // non-numeric text, is kept as the counter.
        string tmpString = m_config.ReadConfig("PropUseTimes");
		if( tmpString == string.Empty )
		{
			Debug.Break();
			XmlElement tmpNewElement;
			tmpNewElement = xml.CreateElement("PropUseTimes");
			tmpNewElement.InnerText = "0";
			// The replacement element goes under Config, found by the root lookup above, which is
			// where CreateLocalUserConfigFile also puts it.
			root.AppendChild(tmpNewElement);
			EncryptXMLDocument.SaveToEncryptXML(xml, configFilePath);
			propUsedTimes = "0";
		}
		else
		{
			// Reads the node a second time instead of reusing tmpString; both readings come from
			// the same loaded document.
			propUsedTimes = m_config.ReadConfig("PropUseTimes");
		}
    }

    /// <summary>
    /// Advances the counter one step and stops at 2. "0" becomes "1", "1" becomes "2", and anything
    /// else, including unexpected text, becomes "2". Both the cached field and the stored node are
    /// updated.
    /// </summary>
    public void SaveCanUseProp()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        m_config.strFileName = configFilePath;
        string tmpValue;
        if (propUsedTimes == "0")
            tmpValue = "1";
        else if (propUsedTimes == "1")
            tmpValue = "2";
        else
            tmpValue = "2";
        propUsedTimes = tmpValue;
        m_config.SaveConfig("PropUseTimes", tmpValue);
    }

    /// <summary>
    /// True while the counter is "0" or "1", false for "2" and for any other text. On a new file it
    /// is true, stays true after one SaveCanUseProp, and turns false after the second.
    /// </summary>
    public bool CanShowTutorial
    {
        get
        {
            if (propUsedTimes == "0" || propUsedTimes == "1")
            {
                return true;
            }
            else if (propUsedTimes == "2")
            {
                return false;
            }

            return false;
        }

    }

    /// <summary>
    /// Only the exact text "1" shows the tip. "0", empty text and anything else read as false.
    /// </summary>
    public bool LoadShowFirstTip()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        string value = m_config.ReadConfig("ShowFirstTip");
        return value == "1";
    }

    /// <summary>
    /// Writes "1" or "0", the only two values LoadShowFirstTip distinguishes between.
    /// </summary>
    public void SaveShowFirstTip(bool bShow)
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        m_config.strFileName = configFilePath;
        m_config.SaveConfig("ShowFirstTip", bShow ? "1" : "0");
    }

    /// <summary>
    /// Returns the stored text unchanged, with no parsing or comparison. The default written at
    /// creation is "1.0.0".
    /// </summary>
    public string LoadLastRequiredUpdateVersion()
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        return m_config.ReadConfig("LastRequiredUpdateVersion");
    }

    /// <summary>
    /// Stores the version text as given. Nothing here checks its format, so comparisons are up to
    /// the caller.
    /// </summary>
    public void SaveLastRequiredUpdateVersion(string version)
    {
        XmlDocument xml = EncryptXMLDocument.Load(configFilePath);
        m_config = new ConfigClass(xml);
        m_config.strFileName = configFilePath;
        m_config.SaveConfig("LastRequiredUpdateVersion", version);
    }

    /// <summary>
    /// Returns the stored best time for one scene and difficulty in the mode picked from the
    /// current race type. Values are kept in hundredths by SaveRecord, so 63.45 is stored and
    /// returned as 6345. The result is 0 when no record exists or any node along the path is
    /// missing.
    /// </summary>
    public float Record(int sceneID, int easy)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            // Difficulty mapping: GAME_DIFFIC_EASY gives Easy, GAME_DIFFIC_KUN gives Diffcult, and
            // every other value, including GAME_DIFFIC_NORMAL, gives Normal. The tag spelling
            // Diffcult must match AddTracks and AddSceneNode.
            string tmpEasyString = "Normal";
            if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_EASY)
            {
                tmpEasyString = "Easy";
            }
            else if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_KUN)
            {
                tmpEasyString = "Diffcult";
            }
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                // When Tracks is absent, the default tree is appended only to this loaded
                // document, which this method does not save, and 0 is returned.
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0f;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        // PropMode is used whenever the framework or the race logic module is
                        // unavailable. Only OnlineTimingMode and SpeedSingleMode select SpeedMode.
                        string tmpModeString = "PropMode";
                        IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                        if (iFrameWork2 != null)
                        {
                            IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                            if (raceLogicModule2 != null)
                            {
                                if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                    raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                                {
                                    tmpModeString = "SpeedMode";
                                }
                            }
                        }
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                        if (tmpModeNode != null)
                        {
                            // Scene nodes are named by concatenation, so scene 1103 is looked up
                            // as ID_1103.
                            XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                            if (tmpTrackID != null)
                            {
                                XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                    if (tmpRecordNode != null)
                                    {
                                        // Single.Parse throws on text that is not a number, so a
                                        // malformed Record value surfaces as an exception rather
                                        // than as 0.
                                        return Single.Parse(tmpRecordNode.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return 0f;
    }

    /// <summary>
    /// The same lookup as Record(sceneID, easy), but the caller supplies the race type. The result
    /// therefore does not depend on the framework or on the race currently running.
    /// </summary>
    public float Record(int sceneID, int easy, RacingType raceType)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            string tmpEasyString = "Normal";
            if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_EASY)
            {
                tmpEasyString = "Easy";
            }
            else if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_KUN)
            {
                tmpEasyString = "Diffcult";
            }
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0f;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        string tmpModeString = "PropMode";
                        // The same rule as the framework path: OnlineTimingMode and
                        // SpeedSingleMode read SpeedMode, and every other race type reads
                        // PropMode.
                        if (raceType == RacingType.OnlineTimingMode ||
                            raceType == RacingType.SpeedSingleMode)
                        {
                            tmpModeString = "SpeedMode";
                        }
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                        if (tmpModeNode != null)
                        {
                            XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                            if (tmpTrackID != null)
                            {
                                XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                    if (tmpRecordNode != null)
                                    {
                                        return Single.Parse(tmpRecordNode.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return 0f;
    }

    /// <summary>
    /// Returns the fastest positive time across the three difficulties of one scene in the current
    /// mode. Trace with Normal 0, Easy 6345 and Diffcult 5900: the running value goes 0, then 6345
    /// because it was still 0, then 5900 because that is positive and smaller. If every Record is
    /// 0, the result is 0.
    /// </summary>
    public float Record(int sceneID)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0f;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        string tmpModeString = "PropMode";
                        IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                        if (iFrameWork2 != null)
                        {
                            IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                            if (raceLogicModule2 != null)
                            {
                                if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                    raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                                {
                                    tmpModeString = "SpeedMode";
                                }
                            }
                        }

                        XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                        if (tmpModeNode != null)
                        {
                            //如果节点存在
                            XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                            //如果ID不是空
                            if (tmpTrackID != null)
                            {
                                //获得最快时间
                                float tmpFactTime = 0;
                                // Difficulties are visited in the fixed order Normal, Easy,
                                // Diffcult. Order only matters for which value seeds the running
                                // minimum.
                                XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode("Normal");
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                    if (tmpRecordNode != null)
                                    {
                                        float tmpTime = float.Parse(tmpRecordNode.InnerText);
                                        // The running value is replaced when it is still 0, or
                                        // when the new time is positive and smaller. A later 0
                                        // never overwrites an earlier time.
                                        tmpFactTime = (tmpFactTime == 0f) ? tmpTime : (((tmpTime > 0f) && (tmpFactTime > tmpTime)) ? tmpTime : tmpFactTime);
                                    }
                                }
                                tmpTrackNode = tmpTrackID.SelectSingleNode("Easy");
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                    if (tmpRecordNode != null)
                                    {
                                        float tmpTime = float.Parse(tmpRecordNode.InnerText);
                                        tmpFactTime = (tmpFactTime == 0f) ? tmpTime : (((tmpTime > 0f) && (tmpFactTime > tmpTime)) ? tmpTime : tmpFactTime);
                                    }
                                }
                                tmpTrackNode = tmpTrackID.SelectSingleNode("Diffcult");
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                    if (tmpRecordNode != null)
                                    {
                                        float tmpTime = float.Parse(tmpRecordNode.InnerText);
                                        tmpFactTime = (tmpFactTime == 0f) ? tmpTime : (((tmpTime > 0f) && (tmpFactTime > tmpTime)) ? tmpTime : tmpFactTime);
                                    }
                                }
                                // A scene node that exists but has none of the three difficulty
                                // records returns the initial 0.
                                return tmpFactTime;
                            }
                        }
                    }
                }
            }
        }
        return 0f;
    }

    /// <summary>
    /// Sums Medal values for one scene over both PropMode and SpeedMode and all three difficulties,
    /// whatever the current race type is. Since SaveMedal only ever writes 1, the sum runs from 0
    /// to 6.
    /// </summary>
    public int Medals(int sceneID)
    {
        int tmpMedals = 0;

        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        // Mode 0 is PropMode and mode 1 is SpeedMode, the same two children
                        // AddTracks creates.
                        for (int mode = 0; mode < 2; mode++)
                        {
                            string tmpModeString = "PropMode";
                            if (mode == 1)
                            {
                                tmpModeString = "SpeedMode";
                            }
                            XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                            if (tmpModeNode != null)
                            {
                                XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                                //如果ID不是空
                                if (tmpTrackID != null)
                                {
                                    // The loop indexes 0, 1 and 2 map to Normal, Easy and
                                    // Diffcult. They are not GAME_DIFFIC values.
                                    for (int easy = 0; easy < 3; easy++)
                                    {
                                        string tmpEasyString = "Normal";
                                        if (easy == 1)
                                        {
                                            tmpEasyString = "Easy";
                                        }
                                        else if (easy == 2)
                                        {
                                            tmpEasyString = "Diffcult";
                                        }
                                        XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                        if (tmpTrackNode != null)
                                        {
                                            XmlNode tmpMedalNode = tmpTrackNode.SelectSingleNode("Medal");
                                            if (tmpMedalNode != null)
                                            {
                                                // Int32.Parse throws on non-integer text, so every
                                                // Medal value must be a whole number.
                                                tmpMedals += Int32.Parse(tmpMedalNode.InnerText);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return tmpMedals;
    }

    /// <summary>
    /// Like Medals, but limited to the mode picked from the current race type. The sum covers three
    /// difficulties and is at most 3 while medals are only 0 or 1.
    /// </summary>
    public int MedalsCurrentMode(int sceneID)
    {
        int tmpMedals = 0;

        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        string tmpModeString = "PropMode";
                        IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                        if (iFrameWork2 != null)
                        {
                            IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                            if (raceLogicModule2 != null)
                            {
                                if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                    raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                                {
                                    tmpModeString = "SpeedMode";
                                }
                            }
                        }
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                        if (tmpModeNode != null)
                        {
                            XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                            //如果ID不是空
                            if (tmpTrackID != null)
                            {
                                for (int easy = 0; easy < 3; easy++)
                                {
                                    string tmpEasyString = "Normal";
                                    if (easy == 1)
                                    {
                                        tmpEasyString = "Easy";
                                    }
                                    else if (easy == 2)
                                    {
                                        tmpEasyString = "Diffcult";
                                    }
                                    XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                    if (tmpTrackNode != null)
                                    {
                                        XmlNode tmpMedalNode = tmpTrackNode.SelectSingleNode("Medal");
                                        if (tmpMedalNode != null)
                                        {
                                            tmpMedals += Int32.Parse(tmpMedalNode.InnerText);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return tmpMedals;
    }

    /// <summary>
    /// Returns one difficulty's medal in the current mode. The fallback differs from Record:
    /// GAME_DIFFIC_NORMAL gives Normal, GAME_DIFFIC_KUN gives Diffcult, and every other value gives
    /// Easy.
    /// </summary>
    public int Medal(int sceneID, int easy)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        string tmpModeString = "PropMode";
                        IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                        if (iFrameWork2 != null)
                        {
                            IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                            if (raceLogicModule2 != null)
                            {
                                if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                    raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                                {
                                    tmpModeString = "SpeedMode";
                                }
                            }
                        }
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                        if (tmpModeNode != null)
                        {
                            XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                            //如果ID不是空
                            if (tmpTrackID != null)
                            {
                                string tmpEasyString = "Easy";
                                if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_NORMAL)
                                {
                                    tmpEasyString = "Normal";
                                }
                                else if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_KUN)
                                {
                                    tmpEasyString = "Diffcult";
                                }
                                XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                if (tmpTrackNode != null)
                                {
                                    XmlNode tmpMedalNode = tmpTrackNode.SelectSingleNode("Medal");
                                    if (tmpMedalNode != null)
                                    {
                                        return Int32.Parse(tmpMedalNode.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Sums medals over both modes, the nine scene IDs 1101 to 1109 and three difficulties, which
    /// is up to 2 × 9 × 3 = 54 Medal nodes. Scene nodes that AddSceneNode added for other IDs are
    /// not counted.
    /// </summary>
    public int TotalMedals()
    {
        int tmpMedals = 0;

        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("Tracks");
                    if (tmpNode != null)
                    {
                        for (int mode = 0; mode < 2; mode++)
                        {
                            string tmpModeString = "PropMode";
                            if (mode == 1)
                            {
                                tmpModeString = "SpeedMode";
                            }
                            XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                            if (tmpModeNode != null)
                            {
                                for (int i = 1; i <= 9; i++)
                                {
                                    // 1100 + i gives 1101 to 1109, the same IDs that AddTracks
                                    // builds from the "ID_110" prefix.
                                    int tmpSceneIDType = 1100 + i;
                                    XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + tmpSceneIDType);
                                    //如果ID不是空
                                    if (tmpTrackID != null)
                                    {
                                        for (int easy = 0; easy < 3; easy++)
                                        {
                                            string tmpEasyString = "Normal";
                                            if (easy == 1)
                                            {
                                                tmpEasyString = "Easy";
                                            }
                                            else if (easy == 2)
                                            {
                                                tmpEasyString = "Diffcult";
                                            }
                                            XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                                            if (tmpTrackNode != null)
                                            {
                                                XmlNode tmpMedalNode = tmpTrackNode.SelectSingleNode("Medal");
                                                if (tmpMedalNode != null)
                                                {
                                                    tmpMedals += Int32.Parse(tmpMedalNode.InnerText);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return tmpMedals;
    }

    /// <summary>
    /// Reads a track's unlock flag from LockTracks. It returns 0 when the section or the ID node is
    /// missing, and otherwise the stored integer, which SaveReleaseTrack sets to 1.
    /// </summary>
    public int ReleaseTrack(int sceneID)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("LockTracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddLockTrackRecord(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("LockTracks");
                    if (tmpNode != null)
                    {
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode("ID_" + sceneID);
                        if (tmpModeNode != null)
                        {
                            // Int32.Parse throws on non-integer text; the defaults "0" and the
                            // saved "1" both parse.
                            return Int32.Parse(tmpModeNode.InnerText);
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads a character's unlock flag from LockCharacters. It returns 0 when the section or the ID
    /// node is missing. Only the six IDs created by AddLockCharacterRecord exist by default.
    /// </summary>
    public int ReleaseCharacter(int type)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("LockCharacters");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有角色记录
                    AddLockCharacterRecord(xmlDoc, root);
                    return 0;
                }
                else
                {
                    tmpNode = root.SelectSingleNode("LockCharacters");
                    if (tmpNode != null)
                    {
                        XmlNode tmpModeNode = tmpNode.SelectSingleNode("ID_" + type);
                        if (tmpModeNode != null)
                        {
                            return Int32.Parse(tmpModeNode.InnerText);
                        }
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Sets a medal for one scene and difficulty in the current mode. It returns without writing
    /// when TrackLockManager.Instance.ReleaseTrack gives a nonzero result for the scene, or when
    /// the app is in online mode. A medal only moves from 0 to 1, and the file is saved only when
    /// that happens.
    /// </summary>
    public void SaveMedal(int sceneID, int easy)
    {
        if (TrackLockManager.Instance.ReleaseTrack(sceneID) != 0)
        {
            return;
        }

        if (AppMain.Instance.IsOnlineMode == true)
        {
            return;
        }

        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            // Same difficulty mapping as SaveRecord and Record: EASY gives Easy, KUN gives
            // Diffcult, and anything else gives Normal.
            string tmpEasyString = "Normal";
            if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_EASY)
            {
                tmpEasyString = "Easy";
            }
            else if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_KUN)
            {
                tmpEasyString = "Diffcult";
            }
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                }
                tmpNode = root.SelectSingleNode("Tracks");
                if (tmpNode != null)
                {
                    string tmpModeString = "PropMode";
                    IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                    if (iFrameWork2 != null)
                    {
                        IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                        if (raceLogicModule2 != null)
                        {
                            if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                            {
                                tmpModeString = "SpeedMode";
                            }
                        }
                    }
                    XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                    if (tmpModeNode != null)
                    {
                        XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                        //如果ID不存在
                        if (tmpTrackID == null)
                        {
                            // A scene ID outside the default nine gets a full Easy, Normal and
                            // Diffcult subtree here, so results for any scene ID can be stored.
                            AddSceneNode(xmlDoc, tmpModeNode, sceneID);
                            tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                        }
                        if (tmpTrackID != null)
                        {
                            XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                            if (tmpTrackNode != null)
                            {
                                XmlNode tmpMedalNode = tmpTrackNode.SelectSingleNode("Medal");
                                if (tmpMedalNode != null)
                                {
                                    int tmpMedals = Int32.Parse(tmpMedalNode.InnerText);
                                    // An existing nonzero medal is left alone, so repeating the
                                    // call for a medalled scene writes nothing.
                                    if (tmpMedals == 0)
                                    {
                                        tmpMedalNode.InnerText = "1";
                                        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, configFilePath);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores a new best time in hundredths. It is skipped when
    /// TrackLockManager.Instance.ReleaseTrack gives a nonzero result for the scene. Unlike
    /// SaveMedal, there is no online-mode check.
    /// </summary>
    public void SaveRecord(int sceneID, int easy, float fTime)
    {
        if (TrackLockManager.Instance.ReleaseTrack(sceneID) != 0)
        {
            return;
        }

        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            string tmpEasyString = "Normal";
            if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_EASY)
            {
                tmpEasyString = "Easy";
            }
            else if (easy == (int)GAME_DIFFIC.GAME_DIFFIC_KUN)
            {
                tmpEasyString = "Diffcult";
            }
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("Tracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddTracks(xmlDoc, root);
                }
                tmpNode = root.SelectSingleNode("Tracks");
                if (tmpNode != null)
                {
                    string tmpModeString = "PropMode";
                    IFrameWork iFrameWork2 = CFrameWork.GetFrameWork();
                    if (iFrameWork2 != null)
                    {
                        IRaceLogicModule raceLogicModule2 = iFrameWork2.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                        if (raceLogicModule2 != null)
                        {
                            if (raceLogicModule2.GetCurrentRaceType() == RacingType.OnlineTimingMode ||
                                raceLogicModule2.GetCurrentRaceType() == RacingType.SpeedSingleMode)
                            {
                                tmpModeString = "SpeedMode";
                            }
                        }
                    }

                    XmlNode tmpModeNode = tmpNode.SelectSingleNode(tmpModeString);
                    if (tmpModeNode != null)
                    {
                        XmlNode tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                        //如果ID不存在
                        if (tmpTrackID == null)
                        {
                            // Creates the scene subtree on demand, the same way SaveMedal does,
                            // before looking up the difficulty node.
                            AddSceneNode(xmlDoc, tmpModeNode, sceneID);
                            tmpTrackID = tmpModeNode.SelectSingleNode("ID_" + sceneID);
                        }
                        if (tmpTrackID != null)
                        {
                            XmlNode tmpTrackNode = tmpTrackID.SelectSingleNode(tmpEasyString);
                            if (tmpTrackNode != null)
                            {
                                XmlNode tmpRecordNode = tmpTrackNode.SelectSingleNode("Record");
                                if (tmpRecordNode != null)
                                {
                                    // The cast truncates. For example, 63.456 × 100 = 6345.6
                                    // becomes 6345.
                                    int tmpCur = (int)(fTime * 100f);
                                    // Int32.Parse needs whole-number text. That holds for values
                                    // written here and for the "0" defaults, but a fractional
                                    // value would throw.
                                    int tmpRecord = Int32.Parse(tmpRecordNode.InnerText);
                                    // The record is replaced when the stored time is larger, or
                                    // when it is 0 or negative, meaning no record yet. For
                                    // example, stored 6500 and new 6345 saves 6345; stored 6000
                                    // and new 6345 keeps 6000.
                                    if (tmpRecord > tmpCur || tmpRecord <= 0)
                                    {
                                        tmpRecordNode.InnerText = tmpCur.ToString();
                                        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, configFilePath);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a track's unlock flag to 1 and saves. IDs without a node under LockTracks are ignored
    /// without any error.
    /// </summary>
    public void SaveReleaseTrack(int sceneID)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("LockTracks");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有赛道记录
                    AddLockTrackRecord(xmlDoc, root);
                }
                tmpNode = root.SelectSingleNode("LockTracks");
                if (tmpNode != null)
                {
                    XmlNode tmpModeNode = tmpNode.SelectSingleNode("ID_" + sceneID);
                    if (tmpModeNode != null)
                    {
                        tmpModeNode.InnerText = "1";
                        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, configFilePath);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a character's unlock flag to 1 and saves. Only IDs that already have a node under
    /// LockCharacters are affected.
    /// </summary>
    public void SaveReleaseCharacter(int type)
    {
        XmlDocument xmlDoc = null;
        if (xmlDoc == null)
        {
            xmlDoc = EncryptXMLDocument.Load(configFilePath);
        }
        if (xmlDoc != null)
        {
            XmlNode root = xmlDoc.SelectSingleNode("Config");
            //如果配置文件根节点存在
            if (root != null)
            {
                XmlNode tmpNode = root.SelectSingleNode("LockCharacters");
                //如果节点不存在
                if (tmpNode == null)
                {
                    //添加所有角色记录
                    AddLockCharacterRecord(xmlDoc, root);
                }
                tmpNode = root.SelectSingleNode("LockCharacters");
                if (tmpNode != null)
                {
                    XmlNode tmpModeNode = tmpNode.SelectSingleNode("ID_" + type);
                    if (tmpModeNode != null)
                    {
                        tmpModeNode.InnerText = "1";
                        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, configFilePath);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends a Tracks section under root with PropMode and SpeedMode children. Each holds ID_1101
    /// to ID_1109, and each of those has Easy, Normal and Diffcult nodes whose Record and Medal
    /// start at "0". It does not save. Callers call it only after finding Tracks missing, because
    /// SelectSingleNode would keep using the first Tracks if a second were added.
    /// </summary>
    public void AddTracks(XmlDocument xml, XmlNode root)
    {
        if (root == null || xml == null)
        {
            return;
        }
        XmlNode tmpModeNode = xml.CreateElement("Tracks");
        root.AppendChild(tmpModeNode);
        for (int mode = 0; mode < 2; mode++)
        {
            string tmpModeString = "PropMode";
            if (mode == 1)
            {
                tmpModeString = "SpeedMode";
            }
            XmlNode tmpTrackNode = xml.CreateElement(tmpModeString);
            tmpModeNode.AppendChild(tmpTrackNode);
            for (int i = 1; i <= 9; i++)
            {
                // This is string concatenation, not arithmetic: i = 1 gives ID_1101 and i = 9
                // gives ID_1109.
                XmlNode tmpTrackID = xml.CreateElement("ID_110" + i);
                tmpTrackNode.AppendChild(tmpTrackID);

                XmlNode tmpEasyNode = xml.CreateElement("Easy");
                tmpTrackID.AppendChild(tmpEasyNode);
                XmlElement tmpRecordNode = xml.CreateElement("Record");
                tmpRecordNode.InnerText = "0";
                tmpEasyNode.AppendChild(tmpRecordNode);
                XmlElement tmpMedalNode = xml.CreateElement("Medal");
                tmpMedalNode.InnerText = "0";
                tmpEasyNode.AppendChild(tmpMedalNode);

                XmlNode tmpNormalNode = xml.CreateElement("Normal");
                tmpTrackID.AppendChild(tmpNormalNode);
                tmpRecordNode = xml.CreateElement("Record");
                tmpRecordNode.InnerText = "0";
                tmpNormalNode.AppendChild(tmpRecordNode);
                tmpMedalNode = xml.CreateElement("Medal");
                tmpMedalNode.InnerText = "0";
                tmpNormalNode.AppendChild(tmpMedalNode);

                XmlNode tmpDiffcultNode = xml.CreateElement("Diffcult");
                tmpTrackID.AppendChild(tmpDiffcultNode);
                tmpRecordNode = xml.CreateElement("Record");
                tmpRecordNode.InnerText = "0";
                tmpDiffcultNode.AppendChild(tmpRecordNode);
                tmpMedalNode = xml.CreateElement("Medal");
                tmpMedalNode.InnerText = "0";
                tmpDiffcultNode.AppendChild(tmpMedalNode);
            }
        }
    }

    /// <summary>
    /// Builds the same three-difficulty subtree as one AddTracks scene entry, for any scene ID,
    /// under the given mode node. It does not save, so the caller's later save decides whether the
    /// node persists.
    /// </summary>
    private void AddSceneNode(XmlDocument xml, XmlNode mode, int sceneID)
    {
        XmlNode tmpTrackID = xml.CreateElement("ID_" + sceneID);
        mode.AppendChild(tmpTrackID);

        XmlNode tmpEasyNode = xml.CreateElement("Easy");
        tmpTrackID.AppendChild(tmpEasyNode);
        XmlElement tmpRecordNode = xml.CreateElement("Record");
        tmpRecordNode.InnerText = "0";
        tmpEasyNode.AppendChild(tmpRecordNode);
        XmlElement tmpMedalNode = xml.CreateElement("Medal");
        tmpMedalNode.InnerText = "0";
        tmpEasyNode.AppendChild(tmpMedalNode);

        XmlNode tmpNormalNode = xml.CreateElement("Normal");
        tmpTrackID.AppendChild(tmpNormalNode);
        tmpRecordNode = xml.CreateElement("Record");
        tmpRecordNode.InnerText = "0";
        tmpNormalNode.AppendChild(tmpRecordNode);
        tmpMedalNode = xml.CreateElement("Medal");
        tmpMedalNode.InnerText = "0";
        tmpNormalNode.AppendChild(tmpMedalNode);

        XmlNode tmpDiffcultNode = xml.CreateElement("Diffcult");
        tmpTrackID.AppendChild(tmpDiffcultNode);
        tmpRecordNode = xml.CreateElement("Record");
        tmpRecordNode.InnerText = "0";
        tmpDiffcultNode.AppendChild(tmpRecordNode);
        tmpMedalNode = xml.CreateElement("Medal");
        tmpMedalNode.InnerText = "0";
        tmpDiffcultNode.AppendChild(tmpMedalNode);
    }

    /// <summary>
    /// Adds LockTracks with ID_1101 to ID_1109 all set to "0", then writes the encrypted file.
    /// </summary>
    public void AddLockTrackRecord(XmlDocument xml, XmlNode root)
    {
        if (root == null || xml == null)
        {
            return;
        }
        // Unlike AddTracks, this section is flat: each ID element holds its flag text directly.
        XmlNode tmpModeNode = xml.CreateElement("LockTracks");
        root.AppendChild(tmpModeNode);
        for (int i = 1; i <= 9; i++)
        {
            XmlElement tmpTrackID = xml.CreateElement("ID_110" + i);
            tmpTrackID.InnerText = "0";
            tmpModeNode.AppendChild(tmpTrackID);
        }
        // Saving the whole passed-in document means any other unsaved edits in it are written too.
        EncryptXMLDocument.SaveToEncryptXML(xml, configFilePath);
    }

    /// <summary>
    /// Appends LockCharacters with six character IDs, each set to "0", then writes the whole
    /// document to the config path.
    /// </summary>
    public void AddLockCharacterRecord(XmlDocument xml, XmlNode root)
    {
        if (root == null || xml == null)
        {
            return;
        }

        XmlNode tmpModeNode = xml.CreateElement("LockCharacters");
        root.AppendChild(tmpModeNode);

        XmlElement tmpTrackID = xml.CreateElement("ID_" + 2101);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);
        tmpTrackID = xml.CreateElement("ID_" + 2004);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);
        tmpTrackID = xml.CreateElement("ID_" + 2003);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);
        tmpTrackID = xml.CreateElement("ID_" + 2001);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);
        tmpTrackID = xml.CreateElement("ID_" + 2201);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);
        tmpTrackID = xml.CreateElement("ID_" + 2002);
        tmpTrackID.InnerText = "0";
        tmpModeNode.AppendChild(tmpTrackID);

        // Same whole-document save as AddLockTrackRecord, so a caller's other pending edits in xml
        // are persisted here as well.
        EncryptXMLDocument.SaveToEncryptXML(xml, configFilePath);
    }

    /// <summary>
    /// Replaced on every load or save call with a ConfigClass around the freshly loaded document.
    /// Each use assigns it first, so no method depends on the value an earlier call left.
    /// </summary>
    ConfigClass m_config;
    //Singleton Class
    private static LocalUserConfig instance;

    //Local Data
    static string configFilePath = Application.persistentDataPath + "/LocalUserConfig.xml";


    /// <summary>
    /// Raw ControlType text from the last LoadControlType. Saving goes through the enum property,
    /// not this string.
    /// </summary>
    string controlType;
    /// <summary>
    /// Prop-use counter text, which SaveCanUseProp keeps within "0", "1" and "2". It holds "0"
    /// until LoadCanUseProp runs, and it drives CanShowTutorial.
    /// </summary>
    string propUsedTimes = "0";
    static Dictionary<string, int> mo = null;
    static Dictionary<string, int> mp = null;

    /// <summary>
    /// 玩家名
    /// </summary>
    public string userName { get; set; }

    /// <summary>
    /// 操控方式
    /// </summary>
    public CONTROL_TYPE ControlType { get; set; }
}
