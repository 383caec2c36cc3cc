/*
 * Decides whether a character type can be unlocked. It compares per-type requirements in an XML
 * text asset under Resources with the player's saved medals and unlock flags in LocalUserConfig.
 * Whichever method runs first loads the document, and m_XmlDoc keeps it for every later call.
 * ReleaseCharacter checks, in order, the saved flag, a Charge value, a TotalMedal threshold and up
 * to nine per-ID medal counts, and saves the unlock when these pass. The Need and Get methods read
 * the same nodes to report needed and owned counts, and the rest forward straight to
 * LocalUserConfig.
 */
using System;
using System.Xml;
using UnityEngine;

public class CharacterLockManager
{
    private CharacterLockManager()
    {

    }

    /// <summary>
    /// Parsed config shared by all lookups below. Once created it is never reloaded, so a missing
    /// resource leaves it empty for the life of the instance.
    /// </summary>
    private XmlDocument m_XmlDoc;

    private static CharacterLockManager instance = null;

    private string xml_path = "Config/xmlConfig/ReleaseCharacterConfig";

    /// <summary>
    /// Created on first access and reused afterwards; with the constructor private, this is the way
    /// to obtain an instance.
    /// </summary>
    public static CharacterLockManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CharacterLockManager();
            return instance;
        }
    }

    /// <summary>
    /// Returns 0 when the type already is, or now becomes, unlocked; 1 when its Charge node holds
    /// 1; 2 when a positive TotalMedal exceeds the player's medal total; 3 when one of the ID_1101
    /// to ID_1109 requirements is above the owned count. Codes 1 to 3 save nothing.
    /// </summary>
    public int ReleaseCharacter(int type)
    {
        int result;
        // An unlock that is already saved skips every config check and returns 0.
        if (LocalUserConfig.Instance.ReleaseCharacter(type) == 1)
        {
            result = 0;
        }
        else
        {
            if (m_XmlDoc == null)
            {
                m_XmlDoc = new XmlDocument();

                // When the asset is absent, the document stays empty, every SelectSingleNode below
                // finds nothing, and the type falls through to being saved as unlocked.
                UnityEngine.Object xmlObject = Resources.Load(xml_path);
                if (null != xmlObject)
                {
                    TextAsset textAsset = (TextAsset)xmlObject;
                    m_XmlDoc.LoadXml(textAsset.text);
                }
            }
            if (m_XmlDoc != null)
            {
                XmlNode n1 = m_XmlDoc.SelectSingleNode("Characters");
                if (n1 != null)
                {
                    XmlNode n2 = n1.SelectSingleNode("ID_" + type);
                    if (n2 != null)
                    {
                        XmlNode xcl = n2.SelectSingleNode("Charge");
                        if (xcl != null)
                        {
                            // Text that is not an integer, here or in the other numeric nodes,
                            // makes int.Parse throw out of this method.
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
                            // A positive TotalMedal decides the result on its own. For example, 30
                            // needed with 25 owned returns 2, while 30 owned saves the unlock and
                            // returns 0; both paths skip the per-ID checks and the report below.
                            if (totalneeded > 0)
                            {
                                if (LocalUserConfig.Instance.TotalMedals() >= totalneeded)
                                {
                                    LocalUserConfig.Instance.SaveReleaseCharacter(type);
                                    result = 0;
                                }
                                else
                                {
                                    result = 2;
                                }
                                return result;
                            }
                        }
                        // Reads ID_1101 through ID_1109 (i = 1 gives node ID_1101 and
                        // Medals(1101)) and skips missing or non-positive entries. The first entry
                        // needing more than is owned returns 3, e.g. ID_1103 = 5 with Medals(1103)
                        // = 4.
                        for (int i = 1; i <= 9; i++)
                        {
                            XmlNode xml = n2.SelectSingleNode("ID_110" + i);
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
            // Reached when no check failed or no requirement was found. The unlock is saved before
            // reporting, and only types 2001 and 2004 get a report string.
            LocalUserConfig.Instance.SaveReleaseCharacter(type);
            string flurryStr = null;
            switch (type)
            {
                case 2001:
                    flurryStr = "com.garvobex.molekart.MOMO";
                    break;
                case 2004:
                    flurryStr = "com.garvobex.molekart.Kula";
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
    /// Returns the TotalMedal value of node ID_ plus the given id, or 0 when the document, the node
    /// or its TotalMedal child is missing.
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
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Characters");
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
    /// Sums the player's owned counts, but only for ID_1101 to ID_1109 entries whose requirement is
    /// positive; with ID_1101 = 3 and ID_1102 = 0, just Medals(1101) is added.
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
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Characters");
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
    /// Adds every listed requirement value, zero or negative included, unlike GetSpecificMedals,
    /// which skips non-positive entries.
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
            XmlNode n1 = m_XmlDoc.SelectSingleNode("Characters");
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
    /// This and the next three members forward to LocalUserConfig without using the XML config.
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
    public void SaveReleaseCharacter(int type)
    {
        LocalUserConfig.Instance.SaveReleaseCharacter(type);
    }

    /// <summary>
    /// A medal under second argument 1 wins over one under 0; no positive medal under either gives
    /// 0.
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
