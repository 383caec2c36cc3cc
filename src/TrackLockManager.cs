/*
 * Decides whether a track can be unlocked. It compares requirements in an XML text asset under
 * Resources with the player's medals and saved unlock flags in LocalUserConfig. Whichever method
 * runs first parses the config, and m_XmlDoc keeps it. ReleaseTrack tests the saved flag, a Charge
 * value, a TotalMedal threshold and then per-ID medal counts, and saves the unlock on success. The
 * Need and Get methods report requirement and owned sums from the same nodes, and the rest forward
 * to LocalUserConfig.
 */
using System;
using System.Xml;
using UnityEngine;

public class TrackLockManager
{
    private TrackLockManager()
    {        
        
    }

    /// <summary>
    /// Loaded at most once. A missing asset leaves an empty document that every later call reuses.
    /// </summary>
    private XmlDocument m_XmlDoc;

    private static TrackLockManager instance = null;

    private string xml_path = "Config/xmlConfig/ReleaseTrackConfig";


    /// <summary>
    /// Lazily built single instance; the constructor is private.
    /// </summary>
    public static TrackLockManager Instance
    {
        get
        {
            if (instance == null)
                instance = new TrackLockManager();
            return instance;
        }
    }

    /// <summary>
    /// Result codes: 0 already or newly unlocked, 1 Charge equals 1, 2 a positive TotalMedal above
    /// the medal total, 3 a per-ID requirement above the owned count. Only the 0 paths save the
    /// unlock.
    /// </summary>
    public int ReleaseTrack(int sceneID)
    {
        int result;
        if (LocalUserConfig.Instance.ReleaseTrack(sceneID) == 1)
        {
            result = 0;
        }
        else
        {
            if (m_XmlDoc == null)
            {
                m_XmlDoc = new XmlDocument();

                // If the asset is missing, no node is found below and the track is saved as
                // unlocked.
                UnityEngine.Object xmlObject = Resources.Load(xml_path);
                if (null != xmlObject)
                {
                    TextAsset textAsset = (TextAsset)xmlObject;
                    m_XmlDoc.LoadXml(textAsset.text);
                }
            }
            if (m_XmlDoc != null)
            {
                XmlNode n1 = m_XmlDoc.SelectSingleNode("Tracks");
                if (n1 != null)
                {
                    XmlNode n2 = n1.SelectSingleNode("ID_" + sceneID);
                    if (n2 != null)
                    {
                        XmlNode xcl = n2.SelectSingleNode("Charge");
                        if (xcl != null)
                        {
                            // Non-integer text in Charge, TotalMedal or an ID_110 node makes
                            // int.Parse throw out of this method.
                            int locked = int.Parse(xcl.InnerText);
                            if (locked == 1)
                            {
                                return 1;
                            }
                        }
                        XmlNode n3 = n2.SelectSingleNode("TotalMedal");
                        if (n3 != null)
                        {
                            int totalneeded = int.Parse(n3.InnerText);
                            // With a positive threshold, the outcome is final: needing 20 with 20
                            // owned saves and returns 0, and with 19 owned returns 2. Neither
                            // branch reaches the per-ID loop or the report.
                            if (totalneeded > 0)
                            {
                                if (LocalUserConfig.Instance.TotalMedals() >= totalneeded)
                                {
                                    LocalUserConfig.Instance.SaveReleaseTrack(sceneID);
                                    result = 0;
                                }
                                else
                                {
                                    result = 2;
                                }
                                return result;
                            }
                        }
                        // String concatenation makes i = 1..9 read ID_1101..ID_1109 and compare
                        // them with Medals(1101)..Medals(1109). The first shortfall, such as 4
                        // needed and 2 owned, returns 3.
                        for (int i = 1; i <= 9; i++)
                        {
                            XmlNode xml = n2.SelectSingleNode("ID_110"+i);
                            if (xml != null)
                            {
                                int medalsneeded = int.Parse(xml.InnerText);
                                if (medalsneeded > 0)
                                {
                                    int owned = LocalUserConfig.Instance.Medals(1100 + i);
                                    if (medalsneeded > owned)
                                    {
                                        return 3;
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
            // Every check passed or was absent. After saving, only scene IDs 1101 and 1105 send a
            // report.
            LocalUserConfig.Instance.SaveReleaseTrack(sceneID);
            string flurryStr = null;
            switch (sceneID)
            {
                case 1101:
                    flurryStr = "com.garvobex.molekart.port";
                    break;
                case 1105:
                    flurryStr = "com.garvobex.molekart.volcano";
                    break;
            }
            if (flurryStr != null)
            {
                FlurryBinding.ReportBuyCharacter(flurryStr);
            }
            result = 0;
        }
        return result;
    }
    
    /// <summary>
    /// Parsed TotalMedal of the ID_ node, or 0 if any level of the lookup is missing.
    /// </summary>
    public int NeedTotalMedals(int sceneID)
    {
        if (m_XmlDoc == null)
        {
            m_XmlDoc = new XmlDocument();

            UnityEngine.Object xmlObject = Resources.Load(xml_path);
            if (null != xmlObject)
            {
                TextAsset textAsset = (TextAsset)xmlObject;
                m_XmlDoc.LoadXml(textAsset.text);
            }
        }
        if (m_XmlDoc != null)
        {
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Tracks");
            if (n1 != null)
            {
                XmlNode n2 = n1.SelectSingleNode("ID_" + sceneID);
                if (n2 != null)
                {
                    XmlNode n3 = n2.SelectSingleNode("TotalMedal");
                    if (n3 != null)
                    {
                        int totalneeded = int.Parse(n3.InnerText);
                        return totalneeded;
                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Owned medal sum limited to IDs whose requirement is positive; for ID_1102 = 2 and ID_1104 =
    /// 0, only Medals(1102) is added.
    /// </summary>
    public int GetSpecificMedals(int sceneID)
    {
        if (m_XmlDoc == null)
        {
            m_XmlDoc = new XmlDocument();

            UnityEngine.Object xmlObject = Resources.Load(xml_path);
            if (null != xmlObject)
            {
                TextAsset textAsset = (TextAsset)xmlObject;
                m_XmlDoc.LoadXml(textAsset.text);
            }
        }
        if (m_XmlDoc != null)
        {
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Tracks");
            if (n1 != null)
            {
                XmlNode n2 = n1.SelectSingleNode("ID_" + sceneID);
                if (n2 != null)
                {
                    int special = 0;
                    for (int i = 1; i <= 9; i++)
                    {
                        XmlNode xml = n2.SelectSingleNode("ID_110" + i);
                        if (xml != null)
                        {
                            int medalsneeded = int.Parse(xml.InnerText);
                            if (medalsneeded > 0)
                            {
                                int owned = LocalUserConfig.Instance.Medals(1100 + i);
                                special += owned;
                            }

                        }
                    }
                    return special;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Requirement sum over every ID_1101 to ID_1109 node present, including the zero or negative
    /// values that GetSpecificMedals leaves out.
    /// </summary>
    public int NeedSpecificMedals(int sceneID)
    {
        if (m_XmlDoc == null)
        {
            m_XmlDoc = new XmlDocument();

            UnityEngine.Object xmlObject = Resources.Load(xml_path);
            if (null != xmlObject)
            {
                TextAsset textAsset = (TextAsset)xmlObject;
                m_XmlDoc.LoadXml(textAsset.text);
            }
        }
        if (m_XmlDoc != null)
        {
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Tracks");
            if (n1 != null)
            {
                XmlNode n2 = n1.SelectSingleNode("ID_" + sceneID);
                if (n2 != null)
                {
                    int special = 0;
                    for (int i = 1; i <= 9; i++)
                    {
                        XmlNode xml = n2.SelectSingleNode("ID_110" + i);
                        if (xml != null)
                        {
                            int medalsneeded = int.Parse(xml.InnerText);
                            special += medalsneeded;
                        }
                    }
                    return special;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// This and the next three members pass straight through to LocalUserConfig and do not touch
    /// the XML.
    /// </summary>
    public int Medal(int sceneID, int easy)
    {
        return LocalUserConfig.Instance.Medal(sceneID, easy);
    }
    public int Medals(int sceneID)
    {
        return LocalUserConfig.Instance.Medals(sceneID);
    }
    public int TotalMedals()
    {
        return LocalUserConfig.Instance.TotalMedals();
    }
    public void SaveReleaseTrack(int sceneID)
    {
        LocalUserConfig.Instance.SaveReleaseTrack(sceneID);
    }
    
    /// <summary>
    /// A medal under second argument 1 yields 2 even if one under 0 exists; 0 is returned only when
    /// neither is positive.
    /// </summary>
    public int CheckDiffculty(int trackID)
    {
        if (Medal(trackID, 1) > 0)
        {
            return 2;//困难

        }
        else if (Medal(trackID, 0) > 0)
        {
            return 1;//常规

        }
        return 0;
    }
}
