/*
 * Reads settings from the XML document passed to the constructor, where each key is a child
 * element of the document's first child node. SaveConfig works on the file at strFileName instead.
 * It loads and decrypts that file, replaces the matching element's content under the "Config"
 * root, and writes the file back encrypted. A save therefore does not change what ReadConfig
 * returns from the in-memory document.
 */
using System;
using System.Xml;


public class ConfigClass
{
    public string strFileName;
    private XmlDocument m_xmlDoc;

    public ConfigClass(XmlDocument xmlDoc)
    {
        this.m_xmlDoc = xmlDoc;
    }
   

    /// <summary>
    /// Returns an empty string when the document has no child node or no element matches; the first
    /// element whose name equals the key exactly (case-sensitive) wins.
    /// </summary>
    public string ReadConfig(string configKey)
    {
        string configValue = string.Empty;

        XmlNode singleNode = m_xmlDoc.ChildNodes.Item(0);
        if (singleNode == null)
        {
            return configValue;
        }

        foreach (XmlNode node in singleNode.ChildNodes)
        {
            if (node.Name.Equals(configKey))
            {
                configValue = node.InnerText;
                break;
            }
        }

        return configValue;
    }

    public bool ReadBool(string key)
    {
        string val = ReadConfig(key);
        // The parsed number is truncated to int before the comparison, so a value that parses to
        // 0.5 gives false and 1.9 gives true.
        return (int)Utility.StringToFloat(val) > 0;
    }

    public void SaveConfig(string configKey, string configValue)
    {
        // strFileName must be set before this call, since the constructor never assigns it.
        XmlDocument xmlDoc = EncryptXMLDocument.Load(strFileName);
        XmlNode configNode = xmlDoc.SelectSingleNode("Config");
        if (configNode != null)
        {
            foreach (XmlNode node in configNode.ChildNodes)
            {
                if (node.Name == configKey)
                {
                    // InnerXml parses the value as markup rather than plain text; when no element
                    // matches, the file is still rewritten unchanged.
                    node.InnerXml = configValue;
                    break;
                }
            }
        }
        EncryptXMLDocument.SaveToEncryptXML(xmlDoc, strFileName);

    }
    
}
