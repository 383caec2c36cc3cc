/*
 * Creates the active race mode and loads per-scene track settings from an XML resource into a
 * static map keyed by scene ID. CreateCurrentGameMode stores the new mode for CurrentRaceMode.
 * Init must fill the map before RaceModeBase reads laps and time from it, and RaceModeBase uses
 * defaults for an absent ID.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// One Level entry; Total_Laps and Total_Time feed TotalLap and TotalTime in RaceModeBase.
/// </summary>
public class ScenePointConfig
{
	public string 	SceneBox;
	public string 	PropWay;
	public string 	RaceTrackPath;
	public int		Total_Laps;		//圈数
	public float	Total_Time;		//时间
}
public class RaceModeFactory
{
	public static IRaceMode CurrentRaceMode
	{
		get{ return m_curRaceMode; }
	}

	/// <summary>
	/// An unlisted mode returns null and leaves the previous CurrentRaceMode in place.
	/// </summary>
	public static IRaceMode CreateCurrentGameMode(RacingType eMode)
	{     
		switch(eMode)
		{
		case RacingType.PropSingleMode:
			m_curRaceMode = new PropRaceMode();
			return m_curRaceMode;
		case RacingType.SpeedSingleMode:
			m_curRaceMode = new TimingRaceMode();
			return m_curRaceMode;
		case RacingType.OnlinePropMode:
			m_curRaceMode = new OnlinePropMode();
			return m_curRaceMode;
		case RacingType.OnlineTimingMode:
			m_curRaceMode = new OnlineTimingMode();
			return m_curRaceMode;
		}

		return null;
	}

	public static void Init()
	{
		if(!InitSceneConfig())
		{
			Debug.LogError("RaceModeFactory.Init is error, please check");
			// Debug.Break pauses the editor player so a bad config is noticed.
			Debug.Break();
		}
	}


	static bool InitSceneConfig()
	{
		// Once any level is loaded, later calls return early, so the resource is parsed only once.
		if(m_ScenePointMap != null 
		   && m_ScenePointMap.Count > 0)
		{
			return true;
		}

		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external DTDs and entities are not fetched.
		xmlDoc.XmlResolver = null;
		Object xmlProjectiles = Resources.Load (Xml_Path);
		
		if ( null != xmlProjectiles )
		{
			TextAsset kAsset = (TextAsset)xmlProjectiles;
			xmlDoc.LoadXml(kAsset.text);
			return ParseXml (xmlDoc);
		}
		return false;
	}

	/// <summary>
	/// Expects Levels as the document root with Level children, each holding all seven elements. A
	/// missing element stops parsing with false, but levels added before it stay in the map.
	/// </summary>
	static bool ParseXml(XmlDocument xml)
	{
		if(xml == null)
		{
			return false;
		}

		XmlNode levels = xml.SelectSingleNode("Levels");
		if(levels != null)
		{
			XmlNodeList levelNodeList = levels.SelectNodes("Level");
			if(levelNodeList != null)
			{
				foreach(XmlNode levelNode in levelNodeList)
				{
					if(levelNode != null)
					{
						XmlNode 	nameNode 			= levelNode.SelectSingleNode("name");
						XmlNode 	IDNode 				= levelNode.SelectSingleNode("ID");
						XmlNode 	boxNode 			= levelNode.SelectSingleNode("SceneBox");
						XmlNode 	propWayNode 		= levelNode.SelectSingleNode("PropWay");
						XmlNode		racingNode 			= levelNode.SelectSingleNode("RaceTrackPath");
						XmlNode		totalLapsNode		= levelNode.SelectSingleNode("TotalLaps");
						XmlNode		totalTimeNode		= levelNode.SelectSingleNode("TotalTime");
						
						if(nameNode == null
						   || IDNode == null
						   || boxNode == null
						   || propWayNode == null
						   || racingNode == null
						   || totalLapsNode == null
						   || totalTimeNode == null)
						{
							Debug.LogError("ScenePointConfig is error, please correct");
							return false;
						}

						ScenePointConfig item = new ScenePointConfig();
						item.PropWay = propWayNode.InnerText;
						item.SceneBox= boxNode.InnerText;
						item.RaceTrackPath = racingNode.InnerText;
						// int.Parse follows the current culture, float.Parse the invariant one;
						// both throw on malformed text.
						item.Total_Laps = int.Parse(totalLapsNode.InnerText);
						item.Total_Time = float.Parse(totalTimeNode.InnerText, CultureInfo.InvariantCulture);

						// On a duplicate ID the first level is kept and later ones are dropped.
						if(!m_ScenePointMap.ContainsKey(int.Parse(IDNode.InnerText)))
						{
							m_ScenePointMap.Add(int.Parse(IDNode.InnerText), item);
						}
					}
				}
			}
			else
			{
				Debug.LogWarning("Have no Level node in ScenePointConfig.xml file");
				return false;
			}
		}
		else
		{
			Debug.LogWarning("Levels node is null in ScenePointConfig.xml file");
			return false;
		}

		return true;
	}

	public static Dictionary<int, ScenePointConfig> ScenePointMap
	{
		get
		{
			return m_ScenePointMap;
		}
	}
	static IRaceMode m_curRaceMode;

	static Dictionary<int, ScenePointConfig> m_ScenePointMap = new Dictionary<int, ScenePointConfig>();
	static string Xml_Path = "Config/xmlConfig/ScenePointConfig";
}
