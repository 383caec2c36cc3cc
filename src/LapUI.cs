/*
 * Shows a one-digit lap counter, current over total, by switching on prebuilt digit objects rather
 * than editing text. InitUI must run first: it caches the ten digits 0 to 9 for each side, then
 * turns on the background, the slash, current digit 0 and the total digit that matches the scene's
 * Total_Laps. ShowLap swaps which current digit is active. HideLap switches off the whole Laps
 * subtree and sets a flag, so the next ShowLap restores everything first.
 */
using UnityEngine;
using System.Collections.Generic;

public class LapUI : ISceneUI {
	private Transform m_Transform;

	/// <summary>
	/// Key of the current-lap digit that is now active; it starts at 0 to match the digit InitUI
	/// turns on.
	/// </summary>
	private int m_PreLap = 0;
	private bool m_HideLap = false;
	private Dictionary<int, GameObject> m_CurLapMap = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_TotalLapMap = new Dictionary<int, GameObject>();

	private GameObject m_Lap_Bg;
	private GameObject m_Lap_Slash;
	
	public void InitUI(Transform transform)
	{
		if (null == transform)
		{
			return;
		}
		
		m_Transform = transform;

		for (int i = 0; i < 10; i++)
		{
			GameObject tempObj = transform.FindChild(string.Format("Laps/CurLap/{0}", i)).gameObject;
			if (null != tempObj && i == 0)
			{
				tempObj.active = true;
			}
			m_CurLapMap.Add(i,tempObj);
			tempObj = transform.FindChild(string.Format("Laps/TotalLap/{0}", i)).gameObject;
			m_TotalLapMap.Add(i, tempObj);
		}

		m_Lap_Bg = transform.FindChild("Laps/Bg").gameObject;
		if (null != m_Lap_Bg)
		{
			m_Lap_Bg.active = true;
		}

		m_Lap_Slash = transform.FindChild("Laps/Slash").gameObject;
		if (null != m_Lap_Slash)
		{
			m_Lap_Slash.active = true;
		}

		// The total digit is shown only when Total_Laps is 0 to 9, the keys present in the map.
		if (m_TotalLapMap.ContainsKey(RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps) && null != m_TotalLapMap[RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps])
		{
			m_TotalLapMap[RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps].active = true;
		}
	}
	
	public void ShowLap(int lap)
	{	
		if (m_HideLap)
		{
			if (null != m_Lap_Bg && !m_Lap_Bg.active)
			{
				m_Lap_Bg.active = true;
			}

			if (null != m_Lap_Slash && !m_Lap_Slash.active)
			{
				m_Lap_Slash.active = true;
			}

			if (m_TotalLapMap.ContainsKey(RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps) && null != m_TotalLapMap[RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps] && !m_TotalLapMap[RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps].active)
			{
				m_TotalLapMap[RaceModeFactory.ScenePointMap[SceneManager.Instance.CurGameSceneId].Total_Laps].active = true;
			}		

			// HideLap also switched off the remembered digit, so it comes back before any change
			// below.
			m_CurLapMap[m_PreLap].active = true;

			m_HideLap = false;
		}
		
		// lap must be 0 to 9, because any other key makes the indexer throw; going from 1 to 2
		// turns off CurLap/1 and turns on CurLap/2.
		if (m_PreLap!=lap)
		{
			m_CurLapMap[m_PreLap].active = false;
			m_PreLap = lap;	
			m_CurLapMap[m_PreLap].active = true;
		}
	}

	public void HideLap()
	{
		GameObject keys = m_Transform.FindChild("Laps").gameObject;
		
		if (null != keys)
		{
			keys.SetActiveRecursively(false);
			m_HideLap = true;
		}
	}
	
	public void UpdateUI()
	{
		
	}
}
