/*
 * Hides the loading screen once the height map and the current race mode both report they are
 * initialised, and clears the tip text and the native loading indicator. ShowLoadingIndicator
 * turns the indicator on and picks a tip string from SceneUIManager.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour 
{
	private float m_LoadingTime;
	private SpriteText m_RandomText;
	// Use this for initialization
	void Start () {
		m_LoadingTime = 0.0f;
		m_RandomText = GameObject.Find("LoadingUI/Camera/Loading/randomtext").GetComponent<SpriteText>();
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame; both branches hide the same way, and the iphone one also resets
		// m_LoadingTime.
		if (HeightMapManager.Instance.Inited && ((RaceModeBase)RaceModeFactory.CurrentRaceMode).Inited)
		{
			if (AppMain.Instance.GetCurrentPlatform().Equals("iphone"))
			{
				m_LoadingTime += Time.deltaTime;
				{
					gameObject.SetActiveRecursively(false);
					m_LoadingTime = 0.0f;
					UtilBinding.ShowLoadingIndicator(false);
					m_RandomText.Text = string.Empty;
				}
			}
			else
			{
				gameObject.SetActiveRecursively(false);
				UtilBinding.ShowLoadingIndicator(false);
				m_RandomText.Text = string.Empty;
			}
		}	
	}

	public void ShowLoadingIndicator()
	{
		// The seed is the whole seconds of Time.time, so calls in the same second get the same
		// tip; Next() is non-negative, so randIndex is 0 to 7.
		System.Random ran = new System.Random((int)Time.time);
		int randIndex = ran.Next()%8;
		if (AppMain.Instance.GetCurrentPlatform() == "iphone")
		{
			UtilBinding.ShowLoadingIndicator(true);
			if(SceneUIManager.Instance.m_CurStrings != null && SceneUIManager.Instance.m_CurStrings.Length > randIndex)
			{
				m_RandomText.Text = SceneUIManager.Instance.m_CurStrings[randIndex];	
			}
		}	
		else
		{
			UtilBinding.ShowLoadingIndicator(true);
			if(SceneUIManager.Instance.m_CurStrings != null && SceneUIManager.Instance.m_CurStrings.Length > randIndex)
			{
				m_RandomText.Text = SceneUIManager.Instance.m_CurStrings[randIndex];	
			}
		}
	}
}
