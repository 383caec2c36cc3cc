/*
 * Loads an XML table from Resources that maps numeric effect IDs to prefab paths and keeps the
 * loaded prefabs in a static map keyed by eEffectType. It then creates scene instances of those
 * prefabs with an Effect component attached. Init must run before any CreateEffect: it builds the
 * map and parses the config, and a failed parse logs an error and pauses the editor through
 * Debug.Break. Each CreateEffect overload clones the prefab, sets one-shot mode and can pause the
 * clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
#region refactory

/// <summary>
/// 特效管理器
/// </summary>
public class EffectManager
{
    private static EffectManager instance = null;

    /// <summary>
    /// Static, so the prefab table is shared and survives a second EffectManager being constructed.
    /// </summary>
    private static Dictionary<eEffectType, GameObject> m_EftMap = null;

    public static EffectManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The constructor stores itself in instance, which is why the result of new is not
                // assigned here.
                new EffectManager();
            }
            return instance;
        }
    }

    private static string xml_path = "Config/xmlConfig/EffectConfig";


    public EffectManager()
    {
        // Only the first constructed object becomes the singleton; later ones are not registered.
        if (instance == null)
        {
            instance = this;
        }
    }

    public static FXMgrShadow fxMgrShadow = null;
    public static Camera sceneCamera;

    private bool Parse()
    {

      // Parsing happens only while the map is empty, so calling Init again does not re-add IDs,
      // which Dictionary.Add would reject as duplicates.
      if (m_EftMap == null || m_EftMap.Count <= 0)
        {
            XmlDocument xmlDic = new XmlDocument();
            xmlDic.XmlResolver = null;
            UnityEngine.Object obj = Resources.Load(xml_path);
            if (null != obj)
            {
                TextAsset textAsset = (TextAsset)obj;
                xmlDic.LoadXml(textAsset.text);
                return this.ParseXml(xmlDic);
            }

            // A missing config asset makes Parse fail without touching the map.
            return false;
        }

        return true;
    }

    private bool ParseXml(XmlDocument xml)
    {
        if (null == xml)
            return false;

        // The expected shape is a Root element with Eft children, each holding an ID and a Path;
        // for example, ID 3 with a Path under Resources maps enum value 3 to that prefab.
        XmlNode root = xml.SelectSingleNode("Root");
        if (null != root)
        {
            XmlNodeList eftVec = root.SelectNodes("Eft");

            if (null != eftVec)
            {
                foreach (XmlNode it in eftVec)
                {
                    if (null != it)
                    {
                        XmlNode pathNode = it.SelectSingleNode("Path");
                        XmlNode idNode = it.SelectSingleNode("ID");
                        // A missing ID or Path stops parsing at once. Entries added before this
                        // node stay in the map, and since the map is then not empty, a later Init
                        // will not retry.
                        if (null == idNode || null == pathNode)
                        {
                            Debug.LogError("EffectConfig is error, please correct");
                            return false;
                        }
                       
                        // A path that loads nothing is logged and skipped, and later entries are
                        // still read. int.Parse throws on a non-numeric ID and Add throws on a
                        // repeated one.
                        UnityEngine.Object obj = Resources.Load(pathNode.InnerText);
                        if (null != obj)
                        {
                            m_EftMap.Add((eEffectType)int.Parse(idNode.InnerText),
                                       (GameObject)obj);
                        }
                        else
                        {
                            Debug.LogError(pathNode.InnerText + " not exist");
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("Have no Eft node in EffectConfig.xml file");
                return false;
            }
        }
        else
        {
            Debug.LogError("Root node is null in EffectConfig.xml file");
            return false;
        }

        return true;
    }

    public void Init()
    {
        if (m_EftMap == null)
        {
            m_EftMap = new Dictionary<eEffectType, GameObject>();
        }

        if (!Parse())
        {
            Debug.LogError("EffectManager.Init is error, please check");
            Debug.Break();
        }
    }

    GameObject InstantiateEffect(eEffectType type)
    {
        // The indexer throws KeyNotFoundException for a type the config did not load.
        GameObject obj = (GameObject)GameObject.Instantiate(m_EftMap[type]);
        obj.name = type.ToString();

        //动态添加Effect类
        obj.AddComponent<Effect>();
        // Adding Effect to the active clone runs its Awake at once, so its component caches are
        // ready before CreateEffect calls SetOneShot and Pause.
        return obj;
    }

    /// <summary>
    /// 实例化一个特效到场景中
    /// </summary>
    /// <param name="type">特效类型</param>
    /// <param name="isPause">初始是否暂停</param>
    /// <param name="isOneShot">是否只播一次</param>
    /// <returns></returns>
    public GameObject CreateEffect(eEffectType type, bool isPause, bool isOneShot)
    {
        GameObject obj = InstantiateEffect(type);
        Effect eft = obj.GetComponent<Effect>();
        eft.SetOneShot(isOneShot);

        if (isPause)
        {
            eft.Pause();
        }

        return obj;
    }

    public GameObject CreateEffect(eEffectType type)
    {
        return CreateEffect(type, false, false);
    }

    public GameObject CreateEffect(eEffectType type, bool isPause)
    {
        return CreateEffect(type, isPause, false);
    }

    public GameObject CreateEffect(eEffectType type, ref Effect eft)
    {
        return CreateEffect(type, false, false, ref eft);
    }

    public GameObject CreateEffect(eEffectType type, bool isPause, bool isOneShot, ref Effect eft)
    {
        // Works like the three-flag overload but also hands the Effect back through eft, so the
        // caller needs no further GetComponent.
        GameObject obj = InstantiateEffect(type);
        Effect effet = obj.GetComponent<Effect>();
        effet.SetOneShot(isOneShot);
        eft = effet;
        if (isPause)
        {
            effet.Pause();
        }

        return obj;
    }

    /// <summary>
    /// 移出特效，注意：实例化后的对象，不能直接使用Destroy来销毁，而必须使用本方法
    /// </summary>
    /// <param name="effect"></param>
    public void RemoveEffect(GameObject effect)
    {
        // Destroy removes the object at the end of the current frame, not immediately.
        GameObject.Destroy(effect);
    }
}
#endregion
