/*
 * Singleton holding global game settings. Load makes sure the local user config file exists and
 * reads it, parses Config.xml from Resources into typed properties, passes the debug level to the
 * logger and loads achievements. Boolean options are listed by name and set through reflection on
 * the matching properties. CreateConfigFile writes a default Config.xml with every listed option
 * set to "0", and Save writes only the local user config.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// @brief system config
/// read config from Config.xml
/// new config item should be added first that default config file can be generated
/// config item in Config.xml is read in defined order
/// </summary>
public class SystemConfig
{
    /// <summary>
    /// These defaults hold until Load runs; Load then overwrites all three from the file.
    /// </summary>
    private SystemConfig()
    {
        DebugLevel = 0;
        EnterLevelID = 1101;
        GizmosRockMonster = true;
    }

    /// <summary>
    /// @brief 
    /// "version" attributes of Config.xml <Config version="*" />
    /// </summary>
    private const string EVERSIONNAME = "version";

    private ConfigClass m_config;

    private string uuid;

    /// <summary>
    /// Static and built from Application.dataPath; CreateConfigFile writes here, while Load reads
    /// the packaged asset through Resources.Load instead.
    /// </summary>
    public static string configFilePath = Application.dataPath + "/Resources/Config/xmlConfig/Config.xml";

    /// <summary>
    /// @brief 
    /// get version number from Config.xml
    /// </summary>
    public int VersionNumber
    {
        get { return versionNumber; }
    }

    /// <summary>
    /// @brief
    /// read from the device unique identifier unless set
    /// </summary>
    public string UUID
    {
        get
        {
            // Taken from the device identifier on the first read, unless a value was set before
            // that.
            if (uuid == null)
            {
                uuid = SystemInfo.deviceUniqueIdentifier;
            }
            return uuid;
        }
        set
        {
            uuid = value;
        }
    }

    public int DebugLevel {get;set; }
	
	public bool Standalone { get; set; }
	
	public uint EnterLevelID { get; set; }

	public bool AutoUseProps { get; set; }

	public bool StuckCheat { get; set; }

    public bool FallenCheat { get; set; }

    public bool SendPropPackage { get; set; }

	public bool GizmosMinimalCurveRadius { get; set; }

	public bool GizmosPathFollowing { get; set; }

	public bool GizmosWallAvoidance { get; set; }

	public bool GizmosCollisionAvoidance { get; set; }

    public bool GizmosMonsterAvoidance { get; set; }

	public bool GizmosFrontVehicleAvoidance { get; set; }

	public bool GizmosBackVehicleAvoidance { get; set; }

	public bool GizmosPropAcquiring { get; set; }

	public bool GizmosVehicleName { get; set; }

	public bool GizmosVehicleSteeringState { get; set; }

    public bool GizmosMonsterName { get; set; }

	public bool GizmosSeparation { get; set; }

	public bool GizmosTotalForce { get; set; }

    public bool SetNpcInvisible { get; set; }
    
    public bool HasSimpleNetUI { get; set; }

    public bool EnableCarMovePkg { get; set; }

    public bool DisableMonsterMovementMessageSending { get; set; }

    public bool DisableMonsterMovementMessageReceiving { get; set; }

    public bool GizmosWorldPartition { get; set; }

    public bool GizmosRockMonster { get; set; }
    
    public LocalUserConfig localUserConfig = LocalUserConfig.Instance;

    /// <summary>
    /// ReadBooleanOption applies an entry only if it matches the name of a public bool instance
    /// property exactly, including case. The same list also sets the element order in the generated
    /// file.
    /// </summary>
    readonly string[] booleanOptionNames =
    {
		"standalone",
		"AutoUseProps",
		"StuckCheat",
        "FallenCheat",
		"GizmosMinimalCurveRadius",
		"GizmosPathFollowing",
		"GizmosWallAvoidance",
		"GizmosCollisionAvoidance",
		"GizmosMonsterAvoidance",
		"GizmosFrontVehicleAvoidance",
		"GizmosBackVehicleAvoidance",
		"GizmosPropAcquiring",
		"GizmosVehicleName",
		"GizmosVehicleSteeringState",
		"GizmosMonsterName",
		"GizmosSeparation",
		"GizmosTotalForce",
        "SetNpcInvisible",
        "GizmosWorldPartition",
        "GizmosRockMonster",
        "HasSimpleNetUI",
        "SendPropPackage",
        "EnableCarMovePkg",
        "DisableMonsterMovementMessageSending",
        "DisableMonsterMovementMessageReceiving"
	};

    private void LoadControlSetting()
    {
		// On first run the local user file is created, so the load below always has a file to
		// read.
		if(!localUserConfig.HasLocalUserConfigFile())
		{
			localUserConfig.CreateLocalUserConfigFile();
		}
		localUserConfig.LoadDataFromDisk();
    }

    private int versionNumber;

    /// <summary>
    /// @brief
    /// load config from Config.xml
    /// load and store other game status config as well
    /// </summary>
    public void Load()
    {
        LoadControlSetting();

        XmlDocument xml = new XmlDocument();
        // Loaded through Resources, so the text is the asset packaged with the build, not the file
        // at configFilePath.
        TextAsset tx = Resources.Load("Config/xmlConfig/Config") as TextAsset;
        xml.LoadXml(tx.text);
        m_config = new ConfigClass(xml);

        string readValue = null;
        readValue = m_config.ReadConfig("standalone");
        // Any value that parses above zero counts as true, e.g. "1" or "0.5"; "0" gives false.
        Standalone = Utility.StringToFloat(readValue) > 0.0f ? true : false;
        readValue = m_config.ReadConfig("EnterLevel");
        EnterLevelID = (uint)Utility.StringToFloat(readValue);
        readValue = m_config.ReadConfig("debug");
        DebugLevel = (int)Utility.StringToFloat(readValue);
        // The logger's level is set here, before the remaining options are read.
        NiLog.iDebug = DebugLevel;

        // read version
        versionNumber = System.Convert.ToInt32(m_config.ReadConfig(EVERSIONNAME));

        // read boolean options via reflection
        foreach (string optionName in booleanOptionNames) {
            ReadBooleanOption(optionName);
        }

        AchievementManager.Instance.LoadAchievement();
    }

    public void Save()
    {
        localUserConfig.SaveDataToDisk();
    }

    public void CreateConfigFile()
    {
        XmlDocument xml = new XmlDocument();

        System.Xml.XmlElement root = xml.CreateElement("Config");
        xml.AppendChild(root);

        XmlNode nd_Config = xml.SelectSingleNode("Config");

        System.Xml.XmlElement ele = xml.CreateElement("standalone");
        ele.InnerText = "0";
        nd_Config.AppendChild(ele);
			
        ele = xml.CreateElement("EnterLevel");
        ele.InnerText = "1000";
        nd_Config.AppendChild(ele);

        ele = xml.CreateElement("debug");
        ele.InnerText = "0";
        nd_Config.AppendChild(ele);

        ele = xml.CreateElement("ControlType");
        ele.InnerText = "0";
        nd_Config.AppendChild(ele);

        foreach (string optionName in booleanOptionNames)
        {
            ele = xml.CreateElement(optionName);
            ele.InnerText = "0";
            nd_Config.AppendChild(ele);
        }

        xml.Save(SystemConfig.configFilePath);
    }
	
	/// <summary>
	/// Nested's static constructor delays creating the instance until Instance is first read.
	/// </summary>
	public static SystemConfig Instance { get { return Nested.Instance; } }
	private class Nested
    {
        /// <summary>
        /// @brief
        /// do default initialization in constructor
        /// </summary>
	    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "ForSingleton")]
        static Nested() { }
        internal static readonly SystemConfig Instance = new SystemConfig();
		
	}
	
	/// <summary>
	/// Reads the value with ReadBool and assigns it to the property with the same name. A name with
	/// no public instance property, or whose property is not bool, is skipped, so "standalone"
	/// leaves Standalone as it was set from the float parse in Load.
	/// </summary>
	private void ReadBooleanOption(string name)
	{
		bool value = m_config.ReadBool(name);
		System.Type type = GetType();
		System.Reflection.PropertyInfo property = type.GetProperty(
			name,
			System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Instance
			);
		if (property == null) {
			return;
		}
		if (property.PropertyType != typeof(bool)){
			return;
		}
		property.SetValue(this, value, null);
	}
}
