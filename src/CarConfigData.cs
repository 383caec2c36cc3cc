/*
 * Loads car definitions from an XML text asset under Resources into a static dictionary keyed by
 * car ID. Init reads the asset only while the dictionary is empty, so later calls return true
 * without touching it. ParseXml walks each Car element and checks its required name and ID nodes.
 * ParsePhysicsData turns the Physics element into a VehicleData holding scalar tuning values plus
 * steering and motor curves. Because the map is static, every instance of the class shares the
 * same entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Globalization;

public class CarConfigData : TSingleton<CarConfigData>
{
    public CarConfigData()
    {
    }
    private bool m_bInit = false;
    /// <summary>
    /// Shared by all instances and filled once; for any given ID, the first entry seen is the one
    /// kept.
    /// </summary>
    public static Dictionary<int, CarInf> m_CarMap = new Dictionary<int, CarInf>();
    /// <summary>
    /// A path relative to a Resources folder and without a file extension, as Resources.Load
    /// expects.
    /// </summary>
    static string xml_path = "Config/xmlConfig/CarConfig";
    public bool bInited
    {
        get
        {
            // Set only when an Init call on this instance finds and loads the asset, and set
            // before parsing, so it stays true even if ParseXml then fails. When the static map is
            // already filled, Init returns true without setting it.
            return m_bInit;
        }
    }

    public bool Init()
    {
        // Loading is skipped when the static map already holds entries, so a repeat call costs
        // nothing and cannot add new cars.
        if ((m_CarMap == null) || m_CarMap.Count <= 0)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources the document references, such as DTDs or
            // external entities, are not fetched.
            xmlDoc.XmlResolver = null;
            UnityEngine.Object obj = Resources.Load(xml_path);

            // A missing asset makes Init return false and leaves m_bInit unset.
            if(null != obj)
            {
                TextAsset textAsset = obj as TextAsset;

                // LoadXml throws on malformed text. That happens before m_bInit is set, so bInited
                // stays false.
                xmlDoc.LoadXml(textAsset.text);

                m_bInit = true;

                return ParseXml(xmlDoc);
            }
            return false;            
        }
        return true;
        
    }

    //解析xml文档
    private bool ParseXml(XmlDocument xml)
    {
        if (null == xml)
        {
            return false;
        }

        // The expected shape is a Cars root holding Car elements, each with ID, type, Low_Mode,
        // High_Mode and a Physics element.
        XmlNode rolesNode = xml.SelectSingleNode("Cars");

        if (null != rolesNode)
        {
            XmlNodeList roleNodes = rolesNode.SelectNodes("Car");

            if (null != roleNodes)
            {
                foreach (XmlNode node in roleNodes)
                {
                    if(null != node)
                    {
                        XmlNode lowNode = node.SelectSingleNode("Low_Mode");
                        XmlNode highNode = node.SelectSingleNode("High_Mode");

                        XmlNode idNode = node.SelectSingleNode("ID");

                        XmlNode typeNode = node.SelectSingleNode("type");

                        XmlNode physNode = node.SelectSingleNode("Physics");
                        

                        // A car missing any one of these four aborts the whole parse with false.
                        // Cars added before it stay in the map, and later ones are never read.
                        if (null == lowNode || null == idNode || null == typeNode || null == highNode )
                        {
                            Debug.LogError("SceneConfig is error, please correct");
                            return false;
                        }


                        // Physics is parsed before the duplicate check, so it is needed for every
                        // Car element, even one whose ID is already stored. ParsePhysicsData calls
                        // SelectSingleNode on it directly.
                        VehicleData kPhysData = ParsePhysicsData(physNode);

                        // ID and type go through int.Parse, which throws on non-numeric text. A
                        // duplicate ID keeps the existing entry: if two Car elements both have ID
                        // 3, only the first is stored.
                        if (!m_CarMap.ContainsKey(int.Parse(idNode.InnerText)))
                        {
                            CarInf inf;

                            inf = new CarInf();

                            inf.low_mode = lowNode.InnerText;
						    inf.type = int.Parse(typeNode.InnerText);
                            inf.high_mode = highNode.InnerText;

                            inf.kPhysData = kPhysData;
                            inf.ID = int.Parse(idNode.InnerText);

                            m_CarMap.Add(int.Parse(idNode.InnerText), inf);
                        }
                    }
                }
            }
            else
            {
                // Logs a warning and returns false; by this point Init has already set m_bInit.
                Debug.LogWarning("Have no Car node in CarConfig.xml file");
                return false;
            }
        }
        else
        {
            Debug.LogWarning("Roles node is null in CarConfig.xml file");
            return false;
        }
        return true;
    }

    private VehicleData ParsePhysicsData(XmlNode node)
    {
        // Builds one VehicleData from a Physics element. Each child element name below maps onto
        // one field, including the elements named b and c.
        VehicleData kPhysData = new VehicleData();

        XmlNode VehicleTypeNode = node.SelectSingleNode("VehicleType");

        XmlNode WheelBaseNode = node.SelectSingleNode("WheelBase");

        XmlNode WheelBaseBNode = node.SelectSingleNode("b");

        XmlNode WheelBaseCNode = node.SelectSingleNode("c");

        XmlNode InitiaNode = node.SelectSingleNode("Initia");

        XmlNode VehicleHeightNode = node.SelectSingleNode("VehicleHeight");

        XmlNode ChassisHeightNode = node.SelectSingleNode("ChassisHeight");

        XmlNode MassNode = node.SelectSingleNode("Mass");

        XmlNode MaxSpeedNode = node.SelectSingleNode("MaxSpeed");
		
		XmlNode BigTorqueScaleNode = node.SelectSingleNode("BigTorqueScale");

        XmlNode SmallTorqueScaleNode = node.SelectSingleNode("SmallTorqueScale");

        XmlNode ShiftMinSteerNode = node.SelectSingleNode("ShiftMinSteer");

        XmlNode ShiftMaxSteerNode = node.SelectSingleNode("ShiftMaxSteer");

        XmlNode ShiftP1SpeedNode = node.SelectSingleNode("ShiftP1Speed");

        XmlNode ShiftP1DownAccNode = node.SelectSingleNode("ShiftP1DownAcc");

        XmlNode ShiftP1UpAccNode = node.SelectSingleNode("ShiftP1UpAcc");

        XmlNode ShiftAng0Node = node.SelectSingleNode("ShiftAng0");

        XmlNode ShiftAng1Node = node.SelectSingleNode("ShiftAng1");

        XmlNode ShiftAng2Node = node.SelectSingleNode("ShiftAng2");

        XmlNode ShiftAcc0Node = node.SelectSingleNode("ShiftAcc0");

        XmlNode ShiftAcc1Node = node.SelectSingleNode("ShiftAcc1");

        XmlNode ShiftAcc2Node = node.SelectSingleNode("ShiftAcc2");

        XmlNode ShiftBoostSpeed0Node = node.SelectSingleNode("ShiftBoostSpeed0");

        XmlNode ShiftBoostSpeed1Node = node.SelectSingleNode("ShiftBoostSpeed1");

        XmlNode ShiftBoostTime0Node = node.SelectSingleNode("ShiftBoostTime0");

        XmlNode ShiftBoostTime1Node = node.SelectSingleNode("ShiftBoostTime1");

        XmlNode ShiftBoostSmallTimeNode = node.SelectSingleNode("ShiftBoostSmallTime");

        XmlNode ShiftBoostBigTimeNode = node.SelectSingleNode("ShiftBoostBigTime");

        XmlNode ShiftStiffnessFactorNode = node.SelectSingleNode("ShiftStiffnessFactor");

        XmlNode ShiftMaxSpeedNode = node.SelectSingleNode("ShiftMaxSpeed");

        XmlNode ShiftAutoMotorScaleNode = node.SelectSingleNode("ShiftAutoMotorScale");

        XmlNode ShiftAutoMaxSpeedNode = node.SelectSingleNode("ShiftAutoMaxSpeed");

        XmlNode ShiftAutoMaxSteerNode = node.SelectSingleNode("ShiftAutoMaxSteer");

        // Every scalar field below is required: a missing node throws on InnerText. float.Parse
        // reads the invariant culture, so the decimal separator is a point on every device.
        kPhysData.m_iVehicleType = int.Parse(VehicleTypeNode.InnerText);
		kPhysData.fWheelBase = float.Parse(WheelBaseNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.b= float.Parse(WheelBaseBNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.c = float.Parse(WheelBaseCNode.InnerText, CultureInfo.InvariantCulture);
        kPhysData.inertia = float.Parse(InitiaNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fVehicleHeight = float.Parse(VehicleHeightNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fChassisHeight = float.Parse(ChassisHeightNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.m_fMass = float.Parse(MassNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fMaxSpeed = float.Parse(MaxSpeedNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fSmallTorqueScale = float.Parse(SmallTorqueScaleNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fBigTorqueScale = float.Parse(BigTorqueScaleNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftMinSteer = float.Parse(ShiftMinSteerNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftMaxSteer = float.Parse(ShiftMaxSteerNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftP1Speed = float.Parse(ShiftP1SpeedNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftP1DownAcc = float.Parse(ShiftP1DownAccNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftP1UpAcc = float.Parse(ShiftP1UpAccNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAng0 = float.Parse(ShiftAng0Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAng1 = float.Parse(ShiftAng1Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAng2 = float.Parse(ShiftAng2Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAcc0 = float.Parse(ShiftAcc0Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAcc1 = float.Parse(ShiftAcc1Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAcc2 = float.Parse(ShiftAcc2Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostSpeed0 = float.Parse(ShiftBoostSpeed0Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostSpeed1 = float.Parse(ShiftBoostSpeed1Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostTime0 = float.Parse(ShiftBoostTime0Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostTime1 = float.Parse(ShiftBoostTime1Node.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostSmallTime = float.Parse(ShiftBoostSmallTimeNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftBoostBigTime = float.Parse(ShiftBoostBigTimeNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftStiffnessFactor = float.Parse(ShiftStiffnessFactorNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftMaxSpeed = float.Parse(ShiftMaxSpeedNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAutoMotorScale = float.Parse(ShiftAutoMotorScaleNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAutoMaxSpeed = float.Parse(ShiftAutoMaxSpeedNode.InnerText, CultureInfo.InvariantCulture);
		kPhysData.fShiftAutoMaxSteer = float.Parse(ShiftAutoMaxSteerNode.InnerText, CultureInfo.InvariantCulture);

        // Steering is optional. Each of its children holds a pair such as "0.5,30", which becomes
        // a Streering point in document order. Children that do not split into exactly two parts
        // are skipped, while a part that is not a number throws. float.Parse allows surrounding
        // whitespace, so "0.5, 30" also parses.
        XmlNode SteeringsNode = node.SelectSingleNode("Steering");
        if (null != SteeringsNode)
        {
            foreach (XmlNode SteeringNode in SteeringsNode)
            {
                string[] arraySteering = SteeringNode.InnerText.Split(',');
                if (2 == arraySteering.Length)
                {
                    VehicleData.Streering kSteer = new VehicleData.Streering(float.Parse(arraySteering[0], CultureInfo.InvariantCulture), float.Parse(arraySteering[1], CultureInfo.InvariantCulture));
                    kPhysData.m_kSteeringCurve.Add(kSteer);
                }
            }
        }

        // Motor curves are read only when Motor has both a Forward and a Backward child. If either
        // is missing, neither list is filled here.
        XmlNode MotorsNode = node.SelectSingleNode("Motor");
        XmlNode ForwardNode = null != MotorsNode ? MotorsNode.SelectSingleNode("Forward") : null;
        XmlNode BackwardNode = null != MotorsNode ? MotorsNode.SelectSingleNode("Backward") : null;
        if (null != MotorsNode && null != ForwardNode && null != BackwardNode)
        {
            // Forward pairs go to m_lstMotorCurve0 and Backward pairs to m_lstMotorCurve1, with
            // the same two-part rule as the steering points: "1,2,3" is skipped.
            foreach (XmlNode MotorNode in ForwardNode)
            {
                string[] arrayMotor = MotorNode.InnerText.Split(',');
                if (2 == arrayMotor.Length)
                {
                    CurvePair kMotor = new CurvePair(float.Parse(arrayMotor[0], CultureInfo.InvariantCulture), float.Parse(arrayMotor[1], CultureInfo.InvariantCulture));
                    kPhysData.m_lstMotorCurve0.Add(kMotor);
                }
            }
            foreach (XmlNode MotorNode in BackwardNode)
            {
                string[] arrayMotor = MotorNode.InnerText.Split(',');
                if (2 == arrayMotor.Length)
                {
                    CurvePair kMotor = new CurvePair(float.Parse(arrayMotor[0], CultureInfo.InvariantCulture), float.Parse(arrayMotor[1], CultureInfo.InvariantCulture));
                    kPhysData.m_lstMotorCurve1.Add(kMotor);
                }
            }
        }
        // Lists not filled above keep whatever the VehicleData constructor put in them.
        return kPhysData;
    }
}
