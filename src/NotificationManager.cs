using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class NotificationManager : MonoBehaviour
{
	public enum MESSAGE_TYPE{
		MESSAGE_TYPE_UPDATE = 0,
		MESSAGE_TYPE_FREE = 2,
		MESSAGE_TYPE_Discount = 3
	}
	
	private const int SPECIAL_TRACKS_NUMBER = 4;
	private const int SPECIAL_CARS_NUMBER = 4;
	private static NotificationManager instance;
	private Dictionary<int, MESSAGE_TYPE> trackSpecialDic = new Dictionary<int, MESSAGE_TYPE>();
	private Dictionary<CarModeType, MESSAGE_TYPE> characterSpecialDic = new Dictionary<CarModeType, MESSAGE_TYPE>();
	
	public Dictionary<int, MESSAGE_TYPE> TrackSpecialDic {
		get { return this.trackSpecialDic;}
		
	}
	
	public Dictionary<CarModeType, MESSAGE_TYPE> CharacterSpecialDic{
		get { return this.characterSpecialDic;}
	
	}
	
	public static NotificationManager Instance {
		get { return NotificationManager.instance; }
	}
	
	private void Awake()
	{ 
		instance = this.GetComponent<NotificationManager>();
		Init();
		DontDestroyOnLoad(this);
	}
	
	private void Init() {
		#if UNITY_IPHONE && !UNITY_EDITOR
		LocalNotificationManager.ClearLocalNotifiation();
		LocalNotificationManager.SetApplicationIconBadgeNumber(0);
		#endif
	}
	
	private void SetUUID(string uuid){
		Debug.Log("UUID from ios:" + uuid);
		SystemConfig.Instance.UUID = uuid;
		Debug.Log("UUID from ios after:" + SystemConfig.Instance.UUID);
	}
	
	public void SetCanShowNotification(bool canShow){
		#if UNITY_IPHONE
		LocalNotificationManager.SetCanShowNotification(canShow);
		#endif
	}
	
	private void ReceiveCharacterId(string msg){
		Debug.Log("ReceiveCharacterId" + msg);
		string[] str = msg.Split("|".ToCharArray(), 2);
		if(characterSpecialDic.ContainsKey((CarModeType) Convert.ToInt32(str[0])))
			characterSpecialDic.Remove((CarModeType) Convert.ToInt32(str[0]));
		characterSpecialDic.Add((CarModeType) Convert.ToInt32(str[0]), (MESSAGE_TYPE) Convert.ToInt32(str[1]));
	}
	
	private void ReceiveTrackMessage(string msg){
		Debug.Log("ReceiveTrackMessage:" + msg);
		string[] str = msg.Split("|".ToCharArray(), 2);
		if(trackSpecialDic.ContainsKey(Convert.ToInt32(str[0])))
			trackSpecialDic.Remove(Convert.ToInt32(str[0]));
		trackSpecialDic.Add(Convert.ToInt32(str[0]), (MESSAGE_TYPE)Convert.ToInt32(str[1]));
	}
}
