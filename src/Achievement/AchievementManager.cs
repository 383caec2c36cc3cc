/*
 * Keeps achievement unlock flags and play counters in memory for one object that persists across
 * scenes, mirroring them to an encrypted XML file under the persistent data path. Awake publishes
 * the instance, seeds both dictionaries with the comment achievement and builds the full file
 * path. LoadAchievement fills the fields from that file, creating it first if needed.
 * SaveAchievement rewrites only elements already in the file, so the file must exist with every
 * element before it runs. Each Add method bumps one counter and re-runs the unlock checks;
 * counters reach disk only through SaveAchievement.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace Achievement
{
	public class AchievementData
	{
	}
	
}

public class AchievementManager : MonoBehaviour {

    /// <summary>
    /// Null until Awake runs on the manager's object.
    /// </summary>
    private static AchievementManager instance = null;

    public static AchievementManager Instance
    {
        get
        {
            return instance;
        }
    }

    const string configPath = "Config/xmlConfig/ArchievementConfig.xml";

    int masterGolds = 0;
    int anyGolds = 0;
    int onlinePlayed = 0;
    int version = 0;

    /// <summary>
    /// Holds only a file name until Init prefixes it with the persistent data path. Calling Init a
    /// second time would prefix the path again.
    /// </summary>
    string userAchievementPath = "Achievements.xml";

    /// <summary>
    /// The keys decide which achievement elements CreateUserFile writes and SaveAchievement
    /// updates.
    /// </summary>
    Dictionary<Achievement.ACHIEVEMENT, bool> achievementsDict =
        new Dictionary<Achievement.ACHIEVEMENT, bool>();
    /// <summary>
    /// True means the prompt for that achievement may still be shown. Init seeds it true.
    /// </summary>
    Dictionary<Achievement.ACHIEVEMENT, bool> showAchievement =
        new Dictionary<Achievement.ACHIEVEMENT, bool>();

    DateTime totalTime = DateTime.Now;
    /// <summary>
    /// Start of the 20-minute window that CheckComment measures. It is set when the object is
    /// created and reset by ClearCommentData. It is never read from or written to the file.
    /// </summary>
    DateTime beginTime = DateTime.Now;

    void Awake()
    {
        instance = GetComponent<AchievementManager>();

        // Init uses Dictionary.Add, so it must run once per object; a second call would throw on
        // the duplicate key.
        Init();

		DontDestroyOnLoad(this);
    }

    void Init()
    {
        achievementsDict.Add(Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT, false);
        showAchievement.Add(Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT, true);

        userAchievementPath = Application.persistentDataPath + "/" + userAchievementPath;
    }

    public void AddPlayOnlineGame()
    {
        onlinePlayed++;
        CheckAllAchievements();
    }

    public void AddMasterGold()
    {
        masterGolds++;
        CheckAllAchievements();
    }

    public void AddAnyGold()
    {
        anyGolds++;
        CheckAllAchievements();
    }

    public void LoadAchievement()
    {
        if (!File.Exists(userAchievementPath))
        {
            CreateUserFile();
        }
        else
        {
            XmlDocument doc = EncryptXMLDocument.Load(userAchievementPath);
            XmlNode root = doc.SelectSingleNode("root");
            XmlNode versionNode = root.SelectSingleNode("version");
            int version = Convert.ToInt32(versionNode.InnerText);
            // A file written under a different version number is deleted and recreated with zeroed
            // counters, so all saved progress resets when the version changes.
            if (version != SystemConfig.Instance.VersionNumber)
            {
                File.Delete(userAchievementPath);
                CreateUserFile();
            }
        }

        // The file is read again in every branch, so a freshly created file goes through the same
        // parsing as an existing one.
        XmlDocument doc2 = EncryptXMLDocument.Load(userAchievementPath);
        XmlNode root2 = doc2.SelectSingleNode("root") as XmlNode;
        XmlNode masterGoldsNode = root2.SelectSingleNode("masterGolds");
        masterGolds = Convert.ToInt32(masterGoldsNode.InnerText);
        XmlNode goldsNode = root2.SelectSingleNode("golds");
        anyGolds = Convert.ToInt32(goldsNode.InnerText);
        XmlNode datetimeNode = root2.SelectSingleNode("totalTime");
        // Parsed with the current culture, the same culture DateTime.ToString uses when the value
        // is written.
        totalTime = Convert.ToDateTime(datetimeNode.InnerText);
        XmlNode onlineNode = root2.SelectSingleNode("onlinePlayed");
        onlinePlayed = Convert.ToInt32(onlineNode.InnerText);
        XmlNode archievementsNode = root2.SelectSingleNode("achievements");
        foreach (XmlElement ele in archievementsNode.ChildNodes)
        {
            // Each element name must be the name of an ACHIEVEMENT value, or Enum.Parse throws.
            // Parsed values missing from the dictionaries are added by the indexers below.
            Achievement.ACHIEVEMENT ac =
                (Achievement.ACHIEVEMENT)System.Enum.Parse(typeof(Achievement.ACHIEVEMENT), ele.Name);
            // Only the exact text "1" counts as unlocked; "0", "true" or empty text all load as
            // locked.
            achievementsDict[(Achievement.ACHIEVEMENT)ac] = (ele.InnerText == "1" ? true : false);

            string attr = ele.GetAttribute("show");
            // GetAttribute returns an empty string when "show" is missing, so a missing attribute
            // loads as false.
            if (attr == "1")
                showAchievement[(Achievement.ACHIEVEMENT)ac] = true;
            else
                showAchievement[(Achievement.ACHIEVEMENT)ac] = false;
        }
    }

    public void SaveAchievement()
    {
        XmlDocument doc2 = EncryptXMLDocument.Load(userAchievementPath);
        XmlNode root2 = doc2.SelectSingleNode("root") as XmlNode;
        XmlElement masterGoldsNode = root2.SelectSingleNode("masterGolds") as XmlElement;
        masterGoldsNode.InnerText = masterGolds.ToString();
        XmlElement goldsNode = root2.SelectSingleNode("golds") as XmlElement;
        goldsNode.InnerText = anyGolds.ToString();
        XmlElement datetimeNode = root2.SelectSingleNode("totalTime") as XmlElement;
        datetimeNode.InnerText = totalTime.ToString();
        XmlElement onlineNode = root2.SelectSingleNode("onlinePlayed") as XmlElement;
        onlineNode.InnerText = onlinePlayed.ToString();
        XmlNode archievementsNode = root2.SelectSingleNode("achievements") as XmlNode;

        // Unlocked achievements are written as "1" with their show flag. A locked one is written
        // as "0" and keeps the show flag that is in the file.
        foreach (Achievement.ACHIEVEMENT ac in achievementsDict.Keys)
        {
            if (achievementsDict[ac])
            {
                // Each dictionary key must have a matching element under "achievements", or this
                // lookup returns null.
                XmlElement achiNode = archievementsNode.SelectSingleNode(ac.ToString()) as XmlElement;
                achiNode.InnerText = "1";
                string attr = showAchievement[ac] ? "1" : "0";
                achiNode.SetAttribute("show", attr);
            }
            else
            {
                XmlElement achiNode = archievementsNode.SelectSingleNode(ac.ToString()) as XmlElement;
                achiNode.InnerText = "0";
            }
        }

        EncryptXMLDocument.SaveToEncryptXML(doc2, userAchievementPath);
    }

    public bool CheckAchievement(Achievement.ACHIEVEMENT achievement)
    {
        // Throws KeyNotFoundException for an achievement that Init did not seed and the file did
        // not supply.
        return achievementsDict[achievement];
    }

    /// <summary>
    /// Writes a default file with both gold counters and onlinePlayed at 0, totalTime set to now,
    /// the current version number, and one element per known achievement holding "0" with show="1".
    /// It does not touch the in-memory fields; LoadAchievement reads them back from the file
    /// afterwards.
    /// </summary>
    void CreateUserFile()
    {
        XmlDocument doc2 = new XmlDocument();
        XmlElement root2 = doc2.CreateElement("root");
        doc2.AppendChild(root2);
        XmlNode node = doc2.SelectSingleNode("root");
        XmlElement element;
        element = doc2.CreateElement("totalTime");
        element.InnerText = DateTime.Now.ToString();
        node.AppendChild(element);
        element = doc2.CreateElement("masterGolds");
        element.InnerText = "0";
        node.AppendChild(element);
        element = doc2.CreateElement("golds");
        element.InnerText = "0";
        node.AppendChild(element);
        element = doc2.CreateElement("onlinePlayed");
        element.InnerText = "0";
        node.AppendChild(element);
        element = doc2.CreateElement("version");
        element.InnerText = SystemConfig.Instance.VersionNumber.ToString();
        node.AppendChild(element);
        XmlElement achievement = doc2.CreateElement("achievements");
        node.AppendChild(achievement);
        XmlNode archievementsNode = node.SelectSingleNode("achievements");
        foreach (Achievement.ACHIEVEMENT ac in achievementsDict.Keys)
        {
            XmlElement ele = doc2.CreateElement(ac.ToString());
            ele.InnerText = "0";
            ele.SetAttribute("show", "1");
            archievementsNode.AppendChild(ele);
        }
        EncryptXMLDocument.SaveToEncryptXML(doc2, userAchievementPath);
    }

    public void ShowCommentAlert()
    {
        if (CheckAchievement(Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT) &&
            showAchievement[Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT])
        {
        }
    }

    void CheckAllAchievements()
    {
        // This only ever sets the flag to true; ClearCommentData is the only place that locks it
        // again.
        if (CheckComment())
            achievementsDict[Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT] = true;
    }

    // Comment
    bool CheckComment()
    {
        // Any one threshold is enough: 3 online games, 2 master golds, 4 golds of any kind, or 20
        // minutes since beginTime.
        if (onlinePlayed >= 3)
            return true;

        if (masterGolds >= 2)
            return true;

        if (anyGolds >= 4)
            return true;

        DateTime beginTime = this.beginTime;

        // With beginTime at 10:00, the sum is 10:20, so the check passes from 10:20 onward.
        if (beginTime.AddMinutes(20).CompareTo(DateTime.Now) <= 0)
            return true;

        return false;
    }

    void NeverShowComment()
    {
        Debug.Log("Never show comment");
        // The achievement stays unlocked and only the prompt is suppressed. The file records this
        // only on save, and only while the achievement is unlocked.
        showAchievement[Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT] = false;
    }

    void ClearCommentData()
    {
        Debug.Log("Show comment later");
        masterGolds = 0;
        anyGolds = 0;
        // The 20-minute window restarts here; totalTime is left unchanged.
        beginTime = DateTime.Now;
        onlinePlayed = 0;
        achievementsDict[Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT] = false;
        showAchievement[Achievement.ACHIEVEMENT.ACHIEVEMENT_COMMENT] = true;
    }

    void ShowCommentLater()
    {
        ClearCommentData();
    }

}
