/*
 * Caches role prefabs per RoleType in two static maps, one for players and one for NPCs, and
 * builds Role instances from them. Init preloads every configured entry, but only after
 * RoleConfigData has loaded. CreateRole and CreateNpcRole also load a missing prefab on demand, so
 * they still work for entries Init skipped. UnInit empties both caches but leaves the config map
 * alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleFactory
{
	public RoleFactory()
	{
	}
	
	private static RoleFactory instance = null;
	
	protected static Dictionary<RoleType, GameObject> m_PlayerMode = new Dictionary<RoleType, GameObject>();
	
	protected static Dictionary<RoleType, GameObject> m_NpcMode = new Dictionary<RoleType, GameObject>();
	
	public static RoleFactory Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new RoleFactory();
			}
			
			return instance;
		}
	}
	
	public bool Init()
	{
		Debug.Log("$RoleFactory:Init()");
		
		if (!TSingleton<RoleConfigData>.Instance.bInited)
			return false;
		
		foreach (RoleInf info in RoleConfigData.m_RoleMap.Values)
		{
			GameObject low_go = Resources.Load(info.low_mode) as GameObject;
			
			if (null != low_go && !m_PlayerMode.ContainsKey((RoleType)info.ID))
			{
				m_PlayerMode.Add((RoleType)info.ID, low_go);
			}
			
			GameObject npc_go = Resources.Load(info.npc_mode) as GameObject;
			
			if (null != npc_go && !m_NpcMode.ContainsKey((RoleType)info.ID))
			{
				m_NpcMode.Add((RoleType)info.ID, npc_go);
			}
		}
		return true;
	}
	
	public void UnInit()
	{
		Debug.Log("RoleFactory:UnInit()!");
		m_PlayerMode.Clear();
		
		m_NpcMode.Clear();
	}
	
	/// <summary>
	/// A config entry with type 0 is built from two prefabs: the low_mode model of config ID 3000,
	/// cached under RoleType.EMole, serves as the skeleton, and this type's own low_mode is the
	/// skin. Any other type uses its own low_mode prefab alone. Returns null when the config has no
	/// entry or a needed prefab fails to load.
	/// </summary>
	public Role CreateRole(string name, Vector3 pos, Quaternion rotation, RoleType roletype)
	{
		if (!m_PlayerMode.ContainsKey(roletype) && RoleConfigData.m_RoleMap.ContainsKey((int)roletype))
		{
			GameObject lowgo = Resources.Load(RoleConfigData.m_RoleMap[(int)roletype].low_mode) as GameObject;
			
			if (null != lowgo)
			{
				m_PlayerMode.Add(roletype, lowgo);
			}
		}
		
		if (RoleConfigData.m_RoleMap.ContainsKey((int)roletype))
		{
			if (RoleConfigData.m_RoleMap[(int)roletype].type == 0)
			{
				if (!m_PlayerMode.ContainsKey(RoleType.EMole))
				{
					if (RoleConfigData.m_RoleMap.ContainsKey(3000))
					{
						GameObject lowgo = Resources.Load(RoleConfigData.m_RoleMap[3000].low_mode) as GameObject;
						
						if (null != lowgo)
						{
							m_PlayerMode.Add(RoleType.EMole, lowgo);
						}
					}
				}
				
				if (m_PlayerMode.ContainsKey(roletype) && m_PlayerMode.ContainsKey(RoleType.EMole))
				{
					return new Role(name, pos, rotation, m_PlayerMode[RoleType.EMole], m_PlayerMode[roletype], roletype, false);
				}
			}
			else
			{
				if (m_PlayerMode.ContainsKey(roletype))
				{
					return new Role(name, pos, rotation, m_PlayerMode[roletype], roletype, false);
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Loads the npc_mode prefab on demand and builds a single-prefab Role with isNpc set, so
	/// NpcLogic is attached.
	/// </summary>
	public Role CreateNpcRole(string name, Vector3 pos, Quaternion rotation, RoleType roletype)
	{
		if (!m_NpcMode.ContainsKey(roletype) && RoleConfigData.m_RoleMap.ContainsKey((int)roletype))
		{
			GameObject lowgo = Resources.Load(RoleConfigData.m_RoleMap[(int)roletype].npc_mode) as GameObject;
			
			if (null != lowgo)
			{
				m_NpcMode.Add(roletype, lowgo);
			}
		}
		
		if (RoleConfigData.m_RoleMap.ContainsKey((int)roletype) && m_NpcMode.ContainsKey(roletype))
		{
			return new Role(name, pos, rotation, m_NpcMode[roletype], roletype, true);
		}
		
		return null;
	}
	
}
