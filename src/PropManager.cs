/*
 * Keeps the prop prefabs and every live prop for a race. Init resets the prop IDs and fills the
 * static type-to-prefab map from the PropConfig XML resource. Every spawn method instantiates from
 * that map, so Init must come first, and after UnInit they throw on the null map. UseProp,
 * FireSphere, SetBox and the two Equip methods make props, attach the matching component, name the
 * object with a prefix and an ID, and record it in per-kind lists. Release, the Throw and Lose
 * methods take props back out, and Clear destroys what the lists hold.
 */
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using System.Globalization;

public class PropManager:TSingleton<PropManager>
{
	/// <summary>
	/// Static, so the prefabs outlive any one manager instance; Init replaces the map and UnInit
	/// sets it to null.
	/// </summary>
	private static Dictionary<ePropType, GameObject> m_PropMap;
	/// <summary>
	/// Props a car can run into: bananas, tortoises, bombs and cheat boxes, carried or dropped.
	/// DestroyProp and the Lose methods search this list.
	/// </summary>
	private ArrayList m_PropArray = new ArrayList();
	private ArrayList m_MissileArray = new ArrayList();
	private ArrayList m_BombEffectArray = new ArrayList();
	private ArrayList m_ThunderCloud = new ArrayList();
	/// <summary>
	/// Holds GameObjects, not Prop components, unlike the other lists: fired tortoises and
	/// missiles, plus tortoises thrown from around a car.
	/// </summary>
	private ArrayList m_FlyingProps = new ArrayList();
	private ArrayList m_FireSphere = new ArrayList();
	/// <summary>
	/// Keyed by Car.name; each list is in follow order, so the last entry trails farthest and is
	/// the one ThrowBanana releases first.
	/// </summary>
	private Dictionary<string, ArrayList> m_FollowBananas = new Dictionary<string, ArrayList>();
	/// <summary>
	/// Keyed by Car.name, like m_FollowBananas; ThrowTortoise releases the last entry of a car's
	/// list first.
	/// </summary>
	private Dictionary<string, ArrayList> m_RotateTortoise = new Dictionary<string, ArrayList>();
	private ArrayList m_PropBoxArray = new ArrayList();
	
	/// <summary>
	/// With m_Sin these give three points on a circle of radius 2 spaced 120 degrees apart: (2, 0),
	/// (-1, 1.732) and (-1, -1.732), each at sqrt(1 + 3) = 2 from the centre. EquipTortoise indexes
	/// them by tortoise number.
	/// </summary>
	private float[] m_Cos = new float[]{2, -1, -1};
	private float[] m_Sin = new float[]{0, 1.732f, -1.732f};
	
	private static string xml_path = "Config/xmlConfig/PropConfig";
	/// <summary>
	/// Loads only when the map is null or empty; Init always passes a new empty map, so each Init
	/// reparses. A missing config resource gives false without loading anything.
	/// </summary>
	private bool Parse()
	{
		if(m_PropMap == null || m_PropMap.Count <= 0)
		{
			XmlDocument xmlDoc = new XmlDocument();
			UnityEngine.Object obj = Resources.Load(xml_path);
			if(null != obj)
			{
				TextAsset text = (TextAsset)obj;
				xmlDoc.LoadXml(text.text);
				return ParseXml(xmlDoc);
			}
			return false;
		}
		return true;
	}
	
	private bool ParseXml(XmlDocument xml)
	{
		if(null == xml)
		{
			return false;
		}

		XmlNode node_root = xml.SelectSingleNode("Root");
		if(null != node_root)
		{
			XmlNodeList node_prop_list  = node_root.SelectNodes("Prop");
			if(null != node_prop_list)
			{
				// Each Prop node needs ID and Path children. A node lacking either stops the parse
				// with false, keeping the entries already added. A Path that fails to load is
				// logged and skipped. ID must parse as an integer, and a repeated ID makes
				// Dictionary.Add throw.
				foreach (XmlNode node_prop in node_prop_list)
				{
					if(null != node_prop)
					{
						XmlNode node_path = node_prop.SelectSingleNode("Path");
						XmlNode node_id = node_prop.SelectSingleNode("ID");
						
						if(null == node_id || null == node_path)
						{
							UnityEngine.Debug.LogError("PropConfig is error, please correct");
							return false;
						}
						
						UnityEngine.Object obj = Resources.Load(node_path.InnerText);
						if(null != obj)
						{
							m_PropMap.Add((ePropType)int.Parse(node_id.InnerText), (GameObject)obj);
						}
						else
						{
							UnityEngine.Debug.LogError(node_path.InnerText + " not exist");
						}
					}
				}
			}
			else
			{
				UnityEngine.Debug.LogError("Have no Prop node in PropConfig.xml file");
				return false;
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Root node is null in PropConfig.xml file");
			return false;
		}

		// Frees loaded assets that nothing references any more; the prefabs held in m_PropMap stay
		// loaded.
		Resources.UnloadUnusedAssets();
		
		return true;
	}

	public void Init()
	{
		// Resets the ID source that later prop names are built from, before any prop of this
		// session is made.
		PropIDManager.Instance.ResetID();

		Debug.Log("PropManager:Init()");
		
		m_PropMap = new Dictionary<ePropType, GameObject>();
		// A failed parse is only logged; the map keeps whatever was added, and UseProp, SetBox and
		// FireSphere make nothing for types missing from it.
		if(!Parse())
		{
			UnityEngine.Debug.LogError("PropManager.Init is error, please check");
			return;
		}
	}
	
	public void UnInit()
	{
		Debug.Log("PropManager:UnInit()");
		
		// After this the map is null, so SetBox, UseProp, FireSphere and the Equip methods throw
		// until Init runs again.
		m_PropMap.Clear();
		m_PropMap = null;

		Resources.UnloadUnusedAssets();
	}

	public void DestrotyPropBox()
	{
		for (int i = 0; i < m_PropBoxArray.Count; i++) 
		{
			if(m_PropBoxArray[i] != null)
			{
				// The true argument lets DestroyImmediate destroy asset objects as well as scene
				// instances.
				GameObject.DestroyImmediate((m_PropBoxArray[i] as Prop).gameObject, true);
			}
		}
		
		m_PropBoxArray.Clear();
	}
	
	public void SetScenePropBoxes(string path, GameObject obj)
	{
		if(null == obj || string.IsNullOrEmpty(path))
		{
			return;
		}

		// The whole file is parsed before any box is placed. A missing resource gives null and no
		// boxes; a malformed line throws from GetPointsDatas, so no box from that file is placed.
		ArrayList list = GetPointsDatas(path);
		if(null != list && list.Count > 0)
		{
			for (int i = 0; i < list.Count; i++) 
			{ 
				SetBox(obj.transform, (Vector3)list[i]);
			}
		}
	}
	
	/// <summary>
	/// Each non-empty line must hold at least three tab-separated numbers, x, y and z, or indexing
	/// throws. Spaces inside a field are stripped before conversion, and extra fields are ignored.
	/// Convert.ToSingle reads the invariant culture, so the decimal separator is a point. Returns
	/// null when the resource is missing.
	/// </summary>
	private ArrayList GetPointsDatas(string name)
	{
		ArrayList PointsDatas = new ArrayList();

		TextAsset txt = Resources.Load(name) as TextAsset;
		if(null == txt)
		{
			return null;
		}
		System.IO.Stream s = new System.IO.MemoryStream(txt.bytes);
		System.IO.StreamReader sr = new System.IO.StreamReader(s);
		
		if (sr != null)
		{
			string str;
			while ((str = sr.ReadLine()) != null)
			{
				if (string.IsNullOrEmpty(str))
				{
					continue;
				}
				
				char[] delimiter = new char[]{'\t'};
				string[] strSplit = str.Split(delimiter);
				
				if(null != strSplit)
				{
					// For example, the line "1.5\t0\t-3" gives the point (1.5, 0, -3).
					Vector3 pos = new Vector3(Convert.ToSingle(strSplit[0].Replace(" ", string.Empty), CultureInfo.InvariantCulture), Convert.ToSingle(strSplit[1].Replace(" ", string.Empty), CultureInfo.InvariantCulture), Convert.ToSingle(strSplit[2].Replace(" ", string.Empty), CultureInfo.InvariantCulture));
					PointsDatas.Add(pos);
				}
			}
		}
		
		return PointsDatas;
	}

	public void SetBox(Transform parent, Vector3 pos)
	{
		if(m_PropMap.ContainsKey(ePropType.BOX) && null != m_PropMap[ePropType.BOX])
		{
			GameObject obj = GameObject.Instantiate(m_PropMap[ePropType.BOX]) as GameObject;
			if(null != obj)
			{
				// Every box is recorded in m_PropBoxArray, so DestrotyPropBox and Clear destroy it.
				Prop kprop = obj.GetComponent<Prop>();
				if(kprop == null)
				{
					kprop = obj.AddComponent<Prop>();
				}
				m_PropBoxArray.Add(kprop);
				// Parent is set before position, and position is in world space, so pos lands at
				// that world point whatever the parent's transform.
				obj.transform.parent = parent;
				obj.transform.position = pos;
			}
		}
	}
	
	public ArrayList PropBoxes
	{
		get{return m_PropBoxArray;}
	}

	/// <summary>
	/// Lazy: the distance test runs while the caller enumerates, so m_PropBoxArray must not change
	/// during the loop, and every element is cast to Prop.
	/// </summary>
	public IEnumerable< Prop > PropBoxesWeakNear(Vector2 position,float weakDistance){
		foreach(Prop  box in PropBoxes){
			if(Misc.MathfEx.WeakDistance(box.Pos,position)<=weakDistance)yield return box;
		}
	}

	public void FireSphere(out Prop kcomponent)
	{
		// kcomponent stays null when no SPHERE prefab is loaded. The sphere goes only into
		// m_FireSphere, from which Release with SPHERE removes it.
		kcomponent = null;
		if((m_PropMap.ContainsKey(ePropType.SPHERE) && null != m_PropMap[ePropType.SPHERE]) == false)
			return;
		
		GameObject obj = GameObject.Instantiate(m_PropMap[ePropType.SPHERE]) as GameObject;
		if(null != obj)
		{
			FSphere kProp = obj.GetComponent<FSphere>();
			if(null == kProp)
			{
				kProp = obj.AddComponent<FSphere>();
			}
			AddFireSphere(kProp);
			kProp.IncrementUuid();
			// GetID gets null here, where the car-owned props pass their car.
			obj.name = "Sphere" + PropIDManager.Instance.GetID(null).ToString();
			kcomponent = kProp;
		}		
	}
	
	//道具特效
	public GameObject UseProp(Car car, ePropType eType, out Prop kcomponent)
	{
		kcomponent = null;
		GameObject obj ;
		if(m_PropMap.ContainsKey(eType) && null != m_PropMap[eType])
		{
			obj =  GameObject.Instantiate(m_PropMap[eType]) as GameObject;
		}
		else
		{
			return null;
		}
		// Each case reuses the prefab's component of the expected type or adds one, bumps its
		// uuid, names the object with a prefix and the car's ID, and records it. Setting a
		// component's name renames its GameObject, which DestroyProp later matches. Types with no
		// case still return the instance, with kcomponent null and nothing recorded.
		switch(eType)
		{
		case ePropType.BANANA:
		{
			Banana kprop = obj.GetComponent<Banana>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<Banana>();
			}
			kprop.IncrementUuid();
			obj.name = "banana" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddBanana(kprop);
		}
			break;
			
		case ePropType.TORTOISE_RED:
		{
			// The variable has the base Tortoise type, so all three colours share AddTortoise;
			// fired tortoises also go into m_FlyingProps.
			Tortoise kprop = obj.GetComponent<TortoiseRed>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<TortoiseRed>();
			}
			kprop.IncrementUuid();
			kprop.name = "tortoise" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddTortoise(kprop);
			AddFlyingProp(obj);
		}
			break;
			
		case ePropType.TORTOISE_GREEN:
		{
			Tortoise kprop = obj.GetComponent<TortoiseGreen>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<TortoiseGreen>();
			}
			kprop.IncrementUuid();
			kprop.name = "tortoise" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddTortoise(kprop);
			AddFlyingProp(obj);
		}
			break;
		case ePropType.TORTOISE_BLUE:
		{
			Tortoise kprop = obj.GetComponent<TortoiseBlue>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<TortoiseBlue>();
			}
			kprop.IncrementUuid();
			kprop.name = "tortoise" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddTortoise(kprop);
			AddFlyingProp(obj);
		}
			break;

		case ePropType.MISSILE:
		{
			Missile kprop = obj.GetComponent<Missile>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<Missile>();
			}
			kprop.IncrementUuid();
			obj.name = "missile" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddMissile(kprop);
			AddFlyingProp(obj);
		}
			break;
		case ePropType.BOMB:
		{
			Bomb kprop = obj.GetComponent<Bomb>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<Bomb>();
			}
			kprop.IncrementUuid();
			kprop.name = "bomb" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddBomb(kprop);
		}
			break;
		case ePropType.BOMB_EFFECT:
		{
			BombEffect kprop = obj.GetComponent<BombEffect>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<BombEffect>();
			}
			kprop.IncrementUuid();
			kprop.name = "bombEffect" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddBombEffect(kprop);
		}
			break;
		// Recorded in the same list as BOMB_EFFECT, and named with the same prefix.
		case ePropType.BLUE_TORTOISE_BOMB_EFFECT:
		{
			BombEffect kprop = obj.GetComponent<BombEffect>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<BombEffect>();
			}
			kprop.IncrementUuid();
			kprop.name = "bombEffect" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddBombEffect(kprop);
		}
			break;
		case ePropType.CHEAT_BOX:
		{
			CheatBox kprop = obj.GetComponent<CheatBox>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<CheatBox>();
			}
			kprop.IncrementUuid();
			kprop.name = "CheatBox" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddCheatBox(kprop);
		}
			break;
		case ePropType.THUNDER_CLOUD:
		{
			ThunderCloud kprop = obj.GetComponent<ThunderCloud>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<ThunderCloud>();
			}
			kprop.IncrementUuid();
			kprop.name = "thunder" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
			AddThunderCloud(kcomponent as ThunderCloud);
		}
			break;
		case ePropType.MUSHROOM_ONE:
		{
			// Named but not recorded in any list, so Clear and DestroyProp do not reach it.
			Mushroom kprop = obj.GetComponent<Mushroom>();
			if(null == kprop)
			{
				kprop = obj.AddComponent<Mushroom>();
			}
			kprop.IncrementUuid();
			kprop.name = "mushroom" + PropIDManager.Instance.GetID(car).ToString();
			kcomponent = kprop;
		}
			break;
		default:
			break;
		}
		
		return obj;
	}
	
	public void AddFlyingProp(GameObject obj)
	{
		m_FlyingProps.Add(obj);
	}
	
	public void RemoveFlyingProp(GameObject obj)
	{
		m_FlyingProps.Remove(obj);
	}
	
	public void EquipBanana(Car followCar, int nums)
	{
		if(null != followCar)
		{
			// A car already carrying bananas or tortoises gets nothing new.
			if((int)Equiped(followCar.name) > 0)
			{
				return;
			}

			ArrayList ArrayList = new ArrayList();
			for(int i = 0; i < nums; i++)
			{
				// Indexes the map directly, so a missing BANANA prefab throws KeyNotFoundException
				// rather than skipping.
				GameObject obj = GameObject.Instantiate(m_PropMap[ePropType.BANANA]) as GameObject;
				if(null != obj)
				{
					Banana kprop = obj.GetComponent<Banana>();
					if(null == kprop)
					{
						kprop = obj.AddComponent<Banana>();
						// Unlike UseProp, the uuid is bumped only when the component had to be
						// added.
						kprop.IncrementUuid();
					}
					kprop.m_FollowCar = followCar;
					// Bananas trail 0.5 apart starting at 1.5; three bananas sit at 1.5, 2.0 and
					// 2.5.
					kprop.m_FollowDis = 1.5f + i * 0.5f;
					kprop.FollowOrder = i;
					AddBanana(kprop);
					ArrayList.Add(kprop);
					// Only the hero's bananas draw a fresh ID each; other cars share
					// m_OtherCarUsePropID, and the _i suffix tells their bananas apart.
					if(followCar.isHero)
					{
						obj.name = "banana" + PropIDManager.Instance.GetID(followCar).ToString() + "_" + i;
					}
					else
					{
						obj.name = "banana" + PropIDManager.Instance.m_OtherCarUsePropID.ToString() + "_" + i;
					}
				}
			}
			// An earlier, now empty list for this car is replaced by the new one.
			if(m_FollowBananas.ContainsKey(followCar.name))
			{
				m_FollowBananas[followCar.name] = ArrayList;
			}
			else
			{
				m_FollowBananas.Add(followCar.name, ArrayList);
			}
		}
	}
	
	public void EquipTortoise(Car surroundCar, int nums, ePropType flag)
	{
		if(null != surroundCar)
		{
			if((int)Equiped(surroundCar.name) > 0)
			{
				return;
			}

			ArrayList ArrayList = new ArrayList();
			for(int i = 0; i < nums; i++)
			{
				GameObject obj = GameObject.Instantiate(m_PropMap[flag]) as GameObject;
				if(null != obj)
				{
					// A prefab without a Tortoise component gets TortoiseRed for TORTOISE_RED and
					// TortoiseGreen for every other flag.
					Tortoise kprop = obj.GetComponent<Tortoise>();
					if(null == kprop)
					{
						if(flag == ePropType.TORTOISE_RED)
						{
							kprop = obj.AddComponent<TortoiseRed>();
						}
						else
						{
							kprop = obj.AddComponent<TortoiseGreen>();
						}
						kprop.IncrementUuid();
					}
					kprop.SurroundCar = surroundCar;
					// nums above 3 runs past the end of m_Cos and throws IndexOutOfRangeException.
					obj.transform.localPosition = new Vector3(m_Cos[i], 0.5f, m_Sin[i]);
					AddTortoise(kprop);
					ArrayList.Add(kprop);
					if(surroundCar.isHero)
					{
						obj.name = "tortoise" + PropIDManager.Instance.GetID(surroundCar).ToString() + "_" + i;
					}
					else
					{
						obj.name = "tortoise" + PropIDManager.Instance.m_OtherCarUsePropID.ToString() + "_" + i;
					}
				}
			}
			if(m_RotateTortoise.ContainsKey(surroundCar.name))
			{
				m_RotateTortoise[surroundCar.name] = ArrayList;
			}
			else
			{
				m_RotateTortoise.Add(surroundCar.name, ArrayList);
			}
			// Sound 51301 plays while tortoises circle; ThrowTortoise stops it once the last one
			// leaves, and LoseTortoise stops it outright.
			surroundCar.PlaySound(51301, 1);
		}
	}
	
	public Banana ThrowBanana(string name)
	{
		if(null != m_FollowBananas)
		{
			if(m_FollowBananas.ContainsKey(name))
			{
				int nums = m_FollowBananas[name].Count;
				if(nums <= 0)
				{
					return null;
				}
				// The banana is detached from its car but stays in m_PropArray, so other cars can
				// still hit it.
				Banana banana = (Banana)m_FollowBananas[name][nums - 1];
				if(null != banana)
				{
					banana.m_FollowCar = null;
				}
				m_FollowBananas[name].Remove(banana);
				return banana;
			}
		}
		return null;
	}
	
	public Tortoise ThrowTortoise(Car car, string name)
	{
		if(null != m_RotateTortoise)
		{
			if(m_RotateTortoise.ContainsKey(name))
			{
				int nums = m_RotateTortoise[name].Count;
				if(nums <= 0)
				{
					return null;
				}
				// Once detached, the tortoise is tracked as flying; it also stays in m_PropArray.
				Tortoise tortoise = (Tortoise)m_RotateTortoise[name][nums - 1];
				if(null != tortoise)
				{
					tortoise.SurroundCar = null;
					AddFlyingProp(tortoise.gameObject);
				}
				m_RotateTortoise[name].Remove(tortoise);
				// A null entry is still removed from the list, but the method returns null and
				// leaves the sound playing.
				if(null == tortoise)
				{
					return null;
				}
				if(m_RotateTortoise[name].Count <= 0)
				{
					car.StopSound(51301);
				}
				return tortoise;
			}
		}
		return null;
	}
	
	public ePropType Equiped(string name)
	{
		if(m_FollowBananas.ContainsKey(name) && m_FollowBananas[name].Count > 0)
		{
			return ePropType.BANANA;
		}
		if(m_RotateTortoise.ContainsKey(name) && m_RotateTortoise[name].Count > 0)
		{
			// The first tortoise's type stands for the group, since EquipTortoise makes all of a
			// car's tortoises from one flag.
			return (m_RotateTortoise[name][0] as Tortoise).m_Type;
		}
		return ePropType.NONE;
	}
	
	public ArrayList GetFlyingProps()
	{
		return m_FlyingProps;
	}
	
	public void Release(ePropType eType, Prop kcomponent)
	{
		// Only unregisters; destroying the object is left to the caller, and m_FlyingProps is
		// handled by RemoveFlyingProp. Types without a case, such as the coloured tortoise types
		// and BLUE_TORTOISE_BOMB_EFFECT, change nothing.
		switch(eType)
		{
		case ePropType.BANANA:
			RemoveEquipedBanana(kcomponent);
			break;
		case ePropType.TORTOISE: 
			RemoveEquipedTortoise(kcomponent);
			break;
		case ePropType.MISSILE: 
			RemoveMissile(kcomponent as Missile);
			break;
		case ePropType.BOMB:
			RemoveBomb(kcomponent);
			break;
		case ePropType.BOMB_EFFECT:
			RemoveBombEffect(kcomponent as BombEffect);
			break;
		case ePropType.CHEAT_BOX:
			RemoveCheatBox(kcomponent);
			break;
		case ePropType.THUNDER_CLOUD:
			RemoveThunderCloud(kcomponent as ThunderCloud);
			break;
		case ePropType.SPHERE:
			RemoveFireSphere(kcomponent as FSphere);
			break;
		default:
			break;
		}
	}
	
	private void AddBanana(Prop kBanana)
	{
		if(m_PropArray.Contains(kBanana))
		{
			return;
		}
		m_PropArray.Add(kBanana);
	}
	
	private void AddTortoise(Prop tortoise)
	{
		if(m_PropArray.Contains(tortoise))
		{
			return;
		}
		m_PropArray.Add(tortoise);
	}
	
	private void AddMissile(Missile missile)
	{
		if(m_MissileArray.Contains(missile))
		{
			return;
		}
		m_MissileArray.Add(missile);
	}
	
	private void AddBomb(Prop bomb)
	{
		if(m_PropArray.Contains(bomb))
		{
			return;
		}
		m_PropArray.Add(bomb);
	}
	
	private void AddBombEffect(BombEffect effect)
	{
		if(m_BombEffectArray.Contains(effect))
		{
			return;
		}
		m_BombEffectArray.Add(effect);
	}
	
	private void AddCheatBox(Prop box)
	{
		if(m_PropArray.Contains(box))
		{
			return;
		}
		m_PropArray.Add(box);
	}
	
	private void AddThunderCloud(ThunderCloud thunder)
	{
		if(m_ThunderCloud.Contains(thunder))
		{
			return;
		}
		m_ThunderCloud.Add(thunder);
	}
	
	private void AddFireSphere(FSphere sphere)
	{
		if(m_FireSphere.Contains(sphere))
		{
			return;
		}
		m_FireSphere.Add(sphere);
	}

	private void RemoveEquipedBanana(Prop kBanana)
	{
		m_PropArray.Remove(kBanana);
		
		// A banana already thrown has no follow car, so only m_PropArray loses it.
		if(null != kBanana && null != ((kBanana as Banana)).m_FollowCar && m_FollowBananas.ContainsKey(((kBanana as Banana)).m_FollowCar.name))
		{
			m_FollowBananas[((kBanana as Banana)).m_FollowCar.name].Remove(((kBanana as Banana)));
		}
	}
	
	private void RemoveEquipedTortoise(Prop tortoise)
	{
		m_PropArray.Remove(tortoise);
		// As with bananas, a thrown tortoise has no SurroundCar, so only m_PropArray loses it.
		if(null != (tortoise as Tortoise).SurroundCar && m_RotateTortoise.ContainsKey((tortoise as Tortoise).SurroundCar.name))
		{
			m_RotateTortoise[(tortoise as Tortoise).SurroundCar.name].Remove((tortoise as Tortoise));
		}
	}
	
	private void RemoveMissile(Missile missile)
	{
		m_MissileArray.Remove(missile);
	}
	
	private void RemoveBomb(Prop bomb)
	{
		m_PropArray.Remove(bomb);
	}
	
	private void RemoveBombEffect(BombEffect effect)
	{
		m_BombEffectArray.Remove(effect);
	}
	
	private void RemoveCheatBox(Prop box)
	{
		m_PropArray.Remove(box);
	}
	
	private void RemoveThunderCloud(ThunderCloud thunder)
	{
		m_ThunderCloud.Remove(thunder);
	}
	
	private void RemoveFireSphere(FSphere sphere)
	{
		m_FireSphere.Remove(sphere);
	}
	
	public void LoseBanana(Car car, string name)
	{
		if(null != m_FollowBananas)
		{
			if(m_FollowBananas.ContainsKey(name))
			{
				// i is never incremented: RemoveAt(i) shifts the next banana into slot 0, so the
				// loop ends when the list is empty. Each banana is also taken out of m_PropArray
				// and gets SetHitTarget(true).
				for(int i = 0; i < m_FollowBananas[name].Count;)
				{
					for(int j = 0; j < m_PropArray.Count; j++)
					{
						if(m_PropArray[j] == m_FollowBananas[name][i])
						{
							m_PropArray.RemoveAt(j);
							break;
						}
					}
					((Banana)m_FollowBananas[name][i]).SetHitTarget(true);
					m_FollowBananas[name].RemoveAt(i);
				}
			}
		}
	}
	
	public void LoseTortoise(Car car, string name)
	{
		if(null != m_RotateTortoise)
		{
			if(m_RotateTortoise.ContainsKey(name))
			{
				// Same draining loop as LoseBanana: slot 0 is handled and removed until the car's
				// list is empty.
				for(int i = 0; i < m_RotateTortoise[name].Count;)
				{
					for(int j = 0; j < m_PropArray.Count; j++)
					{
						if(m_PropArray[j] == m_RotateTortoise[name][i])
						{
							m_PropArray.RemoveAt(j);
							break;
						}
					}
					((Tortoise)m_RotateTortoise[name][i]).SetHitTarget(true);
					m_RotateTortoise[name].RemoveAt(i);
				}
				// Stops the circling sound even when the car had no tortoises left.
				car.StopSound(51301);
			}
		}
	}
	
	public ArrayList Porps
	{
		get{return m_PropArray;}
	}
	
	/// <summary>
	/// Returns the live per-car list, not a copy, or null for a name with no entry.
	/// </summary>
	public ArrayList Tortoises(string name)
	{
		if(m_RotateTortoise.ContainsKey(name))
		{
			return m_RotateTortoise[name];
		}
		return null;
	}
	
	public ArrayList Bananas(string name)
	{
		if(m_FollowBananas.ContainsKey(name))
		{
			return m_FollowBananas[name];
		}
		return null;
	}

	public void Clear()
	{
		for (int i = 0; i < m_PropBoxArray.Count; i++) 
		{
			if(m_PropBoxArray[i] != null)
			{
				GameObject.DestroyImmediate((m_PropBoxArray[i] as Prop).gameObject, true);
			}
		}
		
		m_PropBoxArray.Clear();
		
		// The outer loop repeats the whole pass once per key. The Unity null check on the Prop
		// cast is false for objects already destroyed, so repeated passes skip them.
		for (int i = 0; i < m_RotateTortoise.Count;i++)
		{
			foreach(KeyValuePair<string, ArrayList> tortoises in m_RotateTortoise)
			{
				if(null != tortoises.Value)
				{
					for (int j = 0; j < tortoises.Value.Count; j++)
					{
						if(tortoises.Value[j] != null && null != (tortoises.Value[j] as Prop))
						{
							GameObject.DestroyImmediate((tortoises.Value[j] as Prop).gameObject, true);
						}
					}
				}
			}
		}
		m_RotateTortoise.Clear();
		for (int i = 0; i < m_FollowBananas.Count;i++)
		{
			foreach(KeyValuePair<string, ArrayList> bananas in m_FollowBananas)
			{
				if(null != bananas.Value)
				{
					for (int j = 0; j < bananas.Value.Count; j++)
					{
						if(bananas.Value[j] != null && null != (bananas.Value[j] as Prop))
						{
							GameObject.DestroyImmediate((bananas.Value[j] as Prop).gameObject, true);
						}
					}
				}
			}
		}
		m_FollowBananas.Clear();
		
		for (int i = 0; i < m_FlyingProps.Count; i++) 
		{
			if(m_FlyingProps[i] != null && null != (m_FlyingProps[i] as Prop))
			{
				GameObject.DestroyImmediate((m_FlyingProps[i] as Prop).gameObject, true);
			}
		}
		
		m_FlyingProps.Clear();
		
		// Thrown bananas and tortoises remain in this list, so this loop is where they are
		// destroyed.
		for (int i = 0; i < m_PropArray.Count; i++)
		{
			if(m_PropArray[i] != null && null != (m_PropArray[i] as Prop))
			{
				GameObject.DestroyImmediate((m_PropArray[i] as Prop).gameObject, true);
			}
		}
		
		m_PropArray.Clear();
		for (int i = 0; i < m_MissileArray.Count; i++) 
		{
			if(m_MissileArray[i] != null && null != (m_MissileArray[i] as Prop))
			{
				GameObject.DestroyImmediate((m_MissileArray[i] as Prop).gameObject, true);
			}
		}
		
		m_MissileArray.Clear();
		for (int i = 0; i < m_BombEffectArray.Count; i++) 
		{
			if(m_BombEffectArray[i] != null && null != (m_BombEffectArray[i] as Prop))
			{
				GameObject.DestroyImmediate((m_BombEffectArray[i] as Prop).gameObject, true);
			}
		}
		m_BombEffectArray.Clear();
		for (int i = 0; i < m_ThunderCloud.Count; i++) 
		{
			if(m_ThunderCloud[i] != null && null != (m_ThunderCloud[i] as Prop))
			{
				GameObject.DestroyImmediate((m_ThunderCloud[i] as Prop).gameObject, true);
			}
		}
		m_ThunderCloud.Clear();
	}

	public void DestroyProp(ePropType type, string guid)
	{
		// Marks rather than destroys: each prop in m_PropArray whose GameObject name equals guid
		// gets SetHitTarget(true). Missiles, bomb effects and thunder clouds live in other lists
		// and are never matched.
		if(null != m_PropArray)
		{
			for (int i = 0; i < m_PropArray.Count; i++) 
			{
				Prop prop = m_PropArray[i] as Prop;
				if(null != prop && null != prop.gameObject && prop.gameObject.name.Equals(guid))
				{
					prop.SetHitTarget(true);
				}
			}
		}
	}
}
