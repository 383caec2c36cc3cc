/*
 * Drives a settings screen with four tabs (control, mode, props, support) and four control-type
 * radio buttons. Start finds the UI objects by path, loads the saved control type and checks its
 * radio button, then opens the control tab. Each tab handler hides the other tabs' content.
 * SetControlModeTex shows one of four preview objects only while the control tab is open, and it
 * saves the control type every time it runs. OnDestroy removes the "Props" and "UI" objects and
 * unloads assets left unused.
 */
using UnityEngine;

public  class SettingsController : MonoBehaviour
{
	/// <summary>
	/// Only a default; Start replaces it with the type InputManager loads.
	/// </summary>
	private CONTROL_TYPE controlType = CONTROL_TYPE.CONTROLTYPE_MASTER;
	/// <summary>
	/// True only while the control tab is open; it decides whether any preview object is shown.
	/// </summary>
	private bool settingControlType = true;
	
	private string language;
	private string platform;
	
	private Rect controlRect;
	private Rect modeRect;
	
	private GameObject support;
	
	private GameObject goMode;
	
	/// <summary>
	/// Captured in Start; the props scroll list is placed 3 units lower on z than this point when
	/// shown.
	/// </summary>
	private Vector3 backgroundPos;
	
	private GameObject AutoDriftA;
	private GameObject AutoDriftB;
	
	private GameObject ManualDriftA;
	private GameObject ManualDriftB;
	
	// Use this for initialization
	void Start () 
	{
		platform = AppMain.Instance.GetCurrentPlatform();
		// An empty platform string falls back to "ipad/". Any other value gets a trailing slash,
		// so the check below compares against "iphone/".
		if(platform != string.Empty) platform = platform + "/";
		else platform = "ipad/";
		
		if(platform == "iphone/")
		{
			controlRect = new Rect(270, 182, 670, 455);
			modeRect = new Rect(282, 88, 635, 545);
		}
		else	
		{
			controlRect = new Rect(301, 193, 700, 540);
			modeRect = new Rect(301, 143, 675, 575);
		}
		
		AutoDriftA = GameObject.Find("UI/GameObject/controls/A-a");
		AutoDriftB = GameObject.Find("UI/GameObject/controls/M-a");
		
		ManualDriftA = GameObject.Find("UI/GameObject/controls/A-b");
		ManualDriftB = GameObject.Find("UI/GameObject/controls/M-b");
		
		goMode = GameObject.Find("UI/GameObject/Mode");
		goMode.active = false;
		
		// This local shadows the field, which is assigned on the next line.
		CONTROL_TYPE controlType = InputManager.Instance.LoadControlType();
		this.controlType = controlType;
		
		// The four preview objects must already be found above, since this touches all four. It
		// also saves, so Start writes the loaded type straight back.
		SetControlModeTex();
		
		switch(controlType)
		{
		case CONTROL_TYPE.CONTROLTYPE_BABY:
			// Each radio button is found by name; a missing object makes Find return null and this
			// line throw.
			GameObject.Find("baby").GetComponent<UIRadioBtn>().Value = true;
			break;
		case CONTROL_TYPE.CONTROLTYPE_CHILD:
			GameObject.Find("child").GetComponent<UIRadioBtn>().Value = true;
			break;
		case CONTROL_TYPE.CONTROLTYPE_DAXIA:
			GameObject.Find("daxia").GetComponent<UIRadioBtn>().Value = true;
			break;
		case CONTROL_TYPE.CONTROLTYPE_MASTER:
			GameObject.Find("master").GetComponent<UIRadioBtn>().Value = true;
			break;
		}
		
		GameObject.Find("controlBtn").GetComponent<UIRadioBtn>().Value = true;
		
		support = GameObject.Find("Support");
		
		GameObject bg = GameObject.Find("UI/GameObject/gray_background");
		backgroundPos = bg.transform.position;
		
		// Hiding only parks the list, so this does not depend on backgroundPos.
		ShowProps(false);
		
		ControlBtnSelected();
	}
	
	void OnDestroy()
	{
		Debug.Log("Settings Destroy()!!");
		
		GameObject go = GameObject.Find("Props");
		if(go != null) 
		{
			GameObject.DestroyImmediate(go);
		}
		go = GameObject.Find("UI");
		if(go != null) 
		{
			GameObject.DestroyImmediate(go);	
		}
		
		// unload unused assets
		Resources.UnloadUnusedAssets();
	}

	
	private void BackToMainMenu()
	{
		UtilBinding.ShowWaitingView(true);
		
		SceneManager.Instance.LoadLevel(1001);	
	}
	
	private void ShowControlSettingButtons(bool show)
	{
		GameObject button = GameObject.Find("baby");
		// Hide takes the inverse flag, so show=true passes false.
		button.GetComponent<UIRadioBtn>().Hide(!show);
		button = GameObject.Find("baby/text");
		button.GetComponent<UIPictureLabel>().Hide(!show);
		
		button = GameObject.Find("child");
		button.GetComponent<UIRadioBtn>().Hide(!show);
		button = GameObject.Find("child/text");
		button.GetComponent<UIPictureLabel>().Hide(!show);
		
		button = GameObject.Find("daxia");
		button.GetComponent<UIRadioBtn>().Hide(!show);
		button = GameObject.Find("daxia/text");
		button.GetComponent<UIPictureLabel>().Hide(!show);
		
		button = GameObject.Find("master");
		button.GetComponent<UIRadioBtn>().Hide(!show);
		button = GameObject.Find("master/text");
		button.GetComponent<UIPictureLabel>().Hide(!show);
	}

	private void ControlBtnSelected()
	{
		ShowProps(false);
		
		settingControlType = true;
		SetControlModeTex();
		
		ShowControlSettingButtons(true);
		
		ShowMode(false);
		
		// The support object may be absent, so it is checked before use.
		if(support) support.SetActiveRecursively(false);
	}
	
	private void ModeBtnSelected()
	{
		ShowProps(false);
		
		// Clearing the flag before SetControlModeTex hides all four preview objects.
		settingControlType = false;
		SetControlModeTex();
		
		ShowControlSettingButtons(false);
		
		ShowMode(true);
		
		if(support) support.SetActiveRecursively(false);
	}
	
	private void PropBtnSelected()
	{
		ShowProps(true);
		
		settingControlType = false;
		SetControlModeTex();
		
		ShowControlSettingButtons(false);
		
		ShowMode(false);
		
		if(support) support.SetActiveRecursively(false);
	}
	
	private void SupportBtnSelected()
	{
		ShowProps(false);
		
		settingControlType = false;
		SetControlModeTex();
		
		ShowControlSettingButtons(false);
		
		ShowMode(false);
		
		if(support) support.SetActiveRecursively(true);
	}
	
	private void BabyModeSelected()
	{
		// Each mode handler saves at once through SetControlModeTex; there is no separate confirm
		// step.
		controlType = CONTROL_TYPE.CONTROLTYPE_BABY;
		SetControlModeTex();
	}
	
	private void ChildModeSelected()
	{
		controlType = CONTROL_TYPE.CONTROLTYPE_CHILD;
		SetControlModeTex();
	}
	
	private void DaxiaModeSelected()
	{
		controlType = CONTROL_TYPE.CONTROLTYPE_DAXIA;
		SetControlModeTex();
	}
	
	private void MasterModeSelected()
	{
		controlType = CONTROL_TYPE.CONTROLTYPE_MASTER;
		SetControlModeTex();
	}
	
	
	private void SetControlModeTex()
	{
		// All four are cleared first so that at most one preview is active afterwards.
		AutoDriftA.active = false;
		AutoDriftB.active = false;
		
		ManualDriftB.active = false;
		ManualDriftA.active = false;
		
		if(settingControlType)
		{
			switch(controlType)
			{
				case CONTROL_TYPE.CONTROLTYPE_BABY:
					AutoDriftA.active = true;
					break;
				case CONTROL_TYPE.CONTROLTYPE_CHILD:
					AutoDriftB.active = true;
					break;
				case CONTROL_TYPE.CONTROLTYPE_DAXIA:
					ManualDriftA.active = true;
					break;
				case CONTROL_TYPE.CONTROLTYPE_MASTER:
					ManualDriftB.active = true;
					break;
				default:
					break;
			}
		}
		
		SaveControlMode();
	}
	
	private void SaveControlMode()
	{
		InputManager.Instance.SaveControlType(this.controlType);
	}
	
	private void ShowMode(bool bShow)
	{
		if(goMode != null) goMode.active = bShow;
	}

	
	private void ShowProps(bool show)
	{
		UIScrollList sl = GameObject.Find("Prop_Scroll").GetComponent<UIScrollList>();
		
		if(show)
		{
			sl.transform.position = new Vector3(backgroundPos.x, backgroundPos.y, backgroundPos.z - 3);
		}
		else
		{
			// A fixed parked position, with touch scrolling turned off so the hidden list cannot
			// be dragged.
			sl.transform.position = new Vector3(2009.151f, -76.49939f, -146.375f);
		}
		
		sl.touchScroll = show;
	}	
}
