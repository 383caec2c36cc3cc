/*
 * Shows an elapsed time as six digit slots (minute tens and ones, second tens and ones, tenths and
 * hundredths), each slot holding ten child objects of which only the current digit's object is
 * active. InitUI must run first: it caches the digit, interval and title objects and activates
 * digit 0 in every slot. ShowTime splits the time into digits and, per slot, turns off only the
 * previously shown digit and turns on the new one, remembered in the m_Pre fields. HideTime turns
 * off the whole Times subtree and sets a flag so the next ShowTime brings the container, slots and
 * remembered digits back before updating.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 时间UI
/// </summary>
public class TimeUI : ISceneUI{
	/// <summary>
	/// 上一次显示时，分、秒、毫秒所对应的六个个位数值
	/// </summary>
	private int m_PreMinute1 = 0;
	private int m_PreMinute2 = 0;
	private int m_PreSecond1 = 0;
	private int m_PreSecond2 = 0;
	private int m_PreMilsecond1 = 0;
	private int m_PreMilsecond2 = 0;
	
	/// <summary>
	/// Set by HideTime and cleared by the next ShowTime, so the restore work in ShowTime runs once
	/// per hide.
	/// </summary>
	private bool m_HideTime = false;
	/// <summary>
	/// Each map is keyed 0 to 9 to the child named after that digit under its slot; the ContainsKey
	/// checks in ShowTime skip any digit outside that range.
	/// </summary>
	private Dictionary<int, GameObject> m_MinuteMap1 = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_MinuteMap2 = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_SecondMap1 = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_SecondMap2 = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_MilsecondMap1 = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_MilsecondMap2 = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// 间隔1、间隔2、标题
	/// </summary>
	private GameObject m_Time_interval_1;
	private GameObject m_Time_interval_2;
	private GameObject m_Time_tittle;
	
	/// <summary>
	/// Kept so ShowTime and HideTime can find Times again; it stays null until InitUI runs with a
	/// non-null transform.
	/// </summary>
	private Transform m_Transform;
	
	/// <summary>
	/// 初始化时间UI
	/// </summary>
	/// <param name="transform"></param>
	public void InitUI(Transform transform)
	{
		if(transform == null)
			return;
		m_Transform = transform;
		// All sixty digit children must exist, since .gameObject is read straight off each lookup;
		// calling InitUI twice would throw on the duplicate keys.
		for (int i = 0; i < 10; i++)
		{
			GameObject goMinute1 = transform.FindChild("Times/Minute_1/" + i).gameObject;
			m_MinuteMap1.Add(i, goMinute1);
			GameObject goMinute2 = transform.FindChild("Times/Minute_2/" + i).gameObject;
			m_MinuteMap2.Add(i, goMinute2);
			GameObject goSecond1 = transform.FindChild("Times/Second_1/" + i).gameObject;
			m_SecondMap1.Add(i, goSecond1);
			GameObject goSecond2 = transform.FindChild("Times/Second_2/" + i).gameObject;
			m_SecondMap2.Add(i, goSecond2);
			GameObject goMilsecond1 = transform.FindChild("Times/Milsecond_1/"+i).gameObject;
			m_MilsecondMap1.Add(i, goMilsecond1);
			GameObject goMilsecond2 = transform.FindChild("Times/Milsecond_2/"+i).gameObject;
			m_MilsecondMap2.Add(i, goMilsecond2);
		}
	
		m_Time_interval_1 = transform.FindChild("Times/Interval_1").gameObject;
		if(m_Time_interval_1 != null)
		{
			m_Time_interval_1.SetActive(true);
		}
		m_Time_interval_2 = transform.FindChild("Times/Interval_2").gameObject;
		if(m_Time_interval_2 != null)
		{
			m_Time_interval_2.SetActive(true);
		}
		m_Time_tittle = transform.FindChild("Times/Title").gameObject;
		if(m_Time_tittle != null)
		{
			m_Time_tittle.SetActive(true);
		}
		// Digit 0 is lit in every slot to match the m_Pre fields starting at 0, so the first
		// change in ShowTime turns off the right object.
		m_MilsecondMap1[0].SetActive(true);
		m_MilsecondMap2[0].SetActive(true);
		m_SecondMap1[0].SetActive(true);
		m_SecondMap2[0].SetActive(true);
		m_MinuteMap1[0].SetActive(true);
		m_MinuteMap2[0].SetActive(true);
	}
	
	/// <summary>
	/// Empty: the display changes only through ShowTime and HideTime.
	/// </summary>
	public void UpdateUI()
	{
	
	}
	
	
	/// <summary>
	/// 显示时间块
	/// </summary>
	/// <param name="fTime"></param>
	public void ShowTime(float fTime)
	{
		if(m_HideTime)
		{
			// HideTime turned off the container and each digit slot too; the slots come back with it.
			Transform times = m_Transform.FindChild("Times");
			times.gameObject.SetActive(true);
			foreach (Transform slot in times)
			{
				slot.gameObject.SetActive(true);
			}
			if(null != m_Time_interval_1 && !m_Time_interval_1.activeSelf)
			{
				m_Time_interval_1.SetActive(true);	
			}
			if(null != m_Time_interval_2 && !m_Time_interval_2.activeSelf)
			{
				m_Time_interval_2.SetActive(true);
			}
			if(null != m_Time_tittle && !m_Time_tittle.activeSelf)
			{
				m_Time_tittle.SetActive(true);
			}
			if(m_MinuteMap1.ContainsKey(m_PreMinute1) && null != m_MinuteMap1[m_PreMinute1])
			{
				m_MinuteMap1[m_PreMinute1].SetActive(true);	
			}
			if(m_MinuteMap2.ContainsKey(m_PreMinute2) && null != m_MinuteMap2[m_PreMinute2])
			{
				m_MinuteMap2[m_PreMinute2].SetActive(true);	
			}
			if(m_SecondMap1.ContainsKey(m_PreSecond1) && null != m_SecondMap1[m_PreSecond1])
			{
				m_SecondMap1[m_PreSecond1].SetActive(true);	
			}
			if(m_SecondMap2.ContainsKey(m_PreSecond2) && null != m_SecondMap2[m_PreSecond2])
			{
				m_SecondMap2[m_PreSecond2].SetActive(true);	
			}
			if(m_MilsecondMap1.ContainsKey(m_PreMilsecond1) && null != m_MilsecondMap1[m_PreMilsecond1])
			{
				m_MilsecondMap1[m_PreMilsecond1].SetActive(true);
			}
			if(m_MilsecondMap2.ContainsKey(m_PreMilsecond2) && null != m_MilsecondMap2[m_PreMilsecond2])
			{
				m_MilsecondMap2[m_PreMilsecond2].SetActive(true);	
			}
			m_HideTime = false;
		}
		
		// Example: fTime 125.678 gives iTimes 12567, minutes 2 (digits 0 and 2), 125 seconds mod
		// 60 = 5 (digits 0 and 5), tenths 6 and hundredths 7, shown as 02:05.67.
		int iTimes = (int)(fTime * 100);
		
		int nMinute = iTimes / 6000;
		// Past 99 minutes the tens value is 10 or more, which no map holds, so the old tens digit
		// goes off and none is lit.
		int iMinuteTen = nMinute / 10;
		int nMinute1 = nMinute % 10;
		
		int nSeconds = iTimes / 100;
		int nSeconds2 = nSeconds % 60;
		int nSecond1 = nSeconds2 / 10;
		int nSecond2 = nSeconds2 % 10;
		
		int iMill = (int)(iTimes % 10);

		int iMill1 = (int)(iTimes / 10 % 10);
		
		// Each of the six slots repeats this pattern: nothing happens if its digit is unchanged,
		// otherwise the old digit goes off, the new one comes on and the new value is remembered.
		if(m_PreMilsecond2 != iMill)
		{
			if(m_MilsecondMap2.ContainsKey(m_PreMilsecond2) && null != m_MilsecondMap2[m_PreMilsecond2])
			{
				m_MilsecondMap2[m_PreMilsecond2].SetActive(false);
			}
			
			if(m_MilsecondMap2.ContainsKey(iMill) && null != m_MilsecondMap2[iMill])
			{	
				m_MilsecondMap2[iMill].SetActive(true);
			}
			m_PreMilsecond2 = iMill;
		}
		
		if(m_PreMilsecond1 != iMill1)
		{
			if(m_MilsecondMap1.ContainsKey(m_PreMilsecond1) && null != m_MilsecondMap1[m_PreMilsecond1])
			{
				m_MilsecondMap1[m_PreMilsecond1].SetActive(false);			
			}
			
			if(m_MilsecondMap1.ContainsKey(iMill1) && null != m_MilsecondMap1[iMill1])
			{	
				m_MilsecondMap1[iMill1].SetActive(true);	
			}
			m_PreMilsecond1 = iMill1;
		}
		
		if(m_PreSecond2 != nSecond2)
		{
			if(m_SecondMap2.ContainsKey(m_PreSecond2) && null != m_SecondMap2[m_PreSecond2])
			{
				m_SecondMap2[m_PreSecond2].SetActive(false);
			}
			
			if(m_SecondMap2.ContainsKey(nSecond2) && null != m_SecondMap2[nSecond2])
			{
				m_SecondMap2[nSecond2].SetActive(true);
			}
			m_PreSecond2 = nSecond2;
		}
		
		if(m_PreSecond1 != nSecond1)
		{
			if(m_SecondMap1.ContainsKey(m_PreSecond1) && null != m_SecondMap1[m_PreSecond1])
			{
				m_SecondMap1[m_PreSecond1].SetActive(false);
			}
			
			if(m_SecondMap1.ContainsKey(nSecond1) && null != m_SecondMap1[nSecond1])
			{
				m_SecondMap1[nSecond1].SetActive(true);
			}
			m_PreSecond1 = nSecond1;
		}
		
		if(m_PreMinute2 != nMinute1)
		{
			if(m_MinuteMap2.ContainsKey(m_PreMinute2) && null != m_MinuteMap2[m_PreMinute2])
			{
				m_MinuteMap2[m_PreMinute2].SetActive(false);
			}
			
			if(m_MinuteMap2.ContainsKey(nMinute1) && null != m_MinuteMap2[nMinute1])
			{
				m_MinuteMap2[nMinute1].SetActive(true);		
			}
			m_PreMinute2 = nMinute1;
		}
		
		if(m_PreMinute1 != iMinuteTen)
		{
			if(m_MinuteMap1.ContainsKey(m_PreMinute1) && null != m_MinuteMap1[m_PreMinute1])
			{
				m_MinuteMap1[m_PreMinute1].SetActive(false);
			}
			
			if(m_MinuteMap1.ContainsKey(iMinuteTen) && null != m_MinuteMap1[iMinuteTen])
			{
				m_MinuteMap1[iMinuteTen].SetActive(true);
			}
			m_PreMinute1 = iMinuteTen;
		}
	}
	
	/// <summary>
	/// 隐藏时间
	/// </summary>
	public void HideTime()
	{
		// A HideTime call before InitUI is ignored.
		if(m_Transform == null)
			return;
		GameObject goTimesTransform =  m_Transform.FindChild("Times").gameObject;
		if(null != goTimesTransform)
		{
			// This turns off Times and every descendant, digit objects included, which is why
			// ShowTime must re-enable the slots and the remembered digits.
			goTimesTransform.SetActiveRecursively(false);	
			m_HideTime = true;
		}
	}
}
