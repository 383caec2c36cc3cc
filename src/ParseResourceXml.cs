using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the resource list that tells ResourceManagerEx where a resource is downloaded from:
/// <Resources><Object><name>resource name</name><path>path under the download folder</path></Object>…</Resources>.
/// </summary>
public class ParseResourceXml
{
    private XmlDocument m_Xml = null;

    public ParseResourceXml(XmlDocument xml)
    {
        m_Xml = xml;
    }

    /// <summary>
    /// Adds every object's name with its path to map. An object without a name or a path is
    /// skipped, and a name already in map keeps its first path.
    /// </summary>
    public void GetAllObjectsName(Dictionary<string, string> map)
    {
        if (null == m_Xml || null == map)
        {
            return;
        }
        XmlNode root = m_Xml.SelectSingleNode("Resources");
        if (null == root)
        {
            Debug.LogWarning("Resources node is null in resource xml");
            return;
        }
        foreach (XmlNode obj in root.SelectNodes("Object"))
        {
            XmlNode name = obj.SelectSingleNode("name");
            XmlNode path = obj.SelectSingleNode("path");
            if (null == name || null == path)
            {
                continue;
            }
            if (!map.ContainsKey(name.InnerText))
            {
                map.Add(name.InnerText, path.InnerText);
            }
        }
    }
}
