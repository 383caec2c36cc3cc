/*
 * Loads the role table from an XML text resource into a static map keyed by role ID, which
 * RoleFactory reads directly. Init parses only while the map is empty, so later calls return true
 * without reloading. Each Role element must carry ID, type, Low_Mode, High_Mode and Npc_Mode
 * children.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class RoleConfigData : TSingleton<RoleConfigData>
{
	private bool m_bInit = false;
	public bool bInited
	{
		get {
			return m_bInit;
		}
	}
	
	public static Dictionary<int,RoleInf> m_RoleMap = new Dictionary<int,RoleInf>();
	
	private string xml_path = "Config/xmlConfig/RoleConfig";
	public RoleConfigData()
	{
	}
	
	/// <summary>
	/// m_bInit is set before parsing, so bInited reads true even when ParseXml then returns false.
	/// If the map is already filled, this returns true and leaves m_bInit as it was.
	/// </summary>
	public bool Init()
	{
		if(null == m_RoleMap || m_RoleMap.Count <= 0)
		{
			XmlDocument xDoc = new XmlDocument();
			UnityEngine.Object configObj = Resources.Load(xml_path);
			
			if(configObj!=null)
			{
				TextAsset textAsset = (TextAsset)configObj;
				xDoc.LoadXml(textAsset.text);
				
				m_bInit = true;
				
				return ParseXml(xDoc);
			}
			
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// A Role element missing any of the five children stops parsing and returns false, but entries
	/// added before it stay in the map. An ID that is already present is skipped, so the first
	/// entry wins. Non-numeric ID or type text makes int.Parse throw.
	/// </summary>
	private bool ParseXml(XmlDocument xml)
	{
		if(null == xml)
			return false;
		XmlNode nodeRoot = xml.SelectSingleNode("Roles");
		if (null != nodeRoot)
		{
			XmlNodeList roleList = nodeRoot.SelectNodes("Role");
			
			if (null != roleList)
			{
				foreach (XmlNode xNode in  roleList)
				{
					if (null != xNode)
					{
						XmlNode xNode1 = xNode.SelectSingleNode("Low_Mode");
						XmlNode xNode2 = xNode.SelectSingleNode("High_Mode");
						XmlNode xNode3 = xNode.SelectSingleNode("ID");
						XmlNode xNode4 = xNode.SelectSingleNode("type");
						XmlNode xNode5 = xNode.SelectSingleNode("Npc_Mode");
						
						if (null == xNode1 || null == xNode3 || null == xNode4 || null == xNode2 || null == xNode5)
						{
							Debug.LogError("SceneConfig is error, please correct");	
							
							return false;
						}
						
						if(!m_RoleMap.ContainsKey(int.Parse(xNode3.InnerText)))
						{
							RoleInf info;
							info = new RoleInf();
							info.low_mode = xNode1.InnerText;
							info.type = int.Parse(xNode4.InnerText);
							info.high_mode = xNode2.InnerText;
							info.npc_mode = xNode5.InnerText;
							info.ID = int.Parse(xNode3.InnerText);
							m_RoleMap.Add(int.Parse(xNode3.InnerText), info);
						}
					}
				}
			}
			else
			{
				Debug.LogWarning("Have no Role node in RoleConfig.xml file");
				
				return false;
			}
		}
		else
		{
			Debug.LogWarning("Roles node is null in RoleConfig.xml file");
			
			return false;
		}
		
		return true;
	}
}
