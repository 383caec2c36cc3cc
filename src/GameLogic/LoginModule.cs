/*
 * Runs the start screen: Init picks a large or small layout from the platform name, builds a
 * language-specific title object name, finds the logo and title objects in the scene and restores
 * the saved user from PlayerPrefs into the LocalUserInfo singleton. Update counts elapsed frame
 * time; after four seconds it hides the logo once, plays a sound and shows the title once, then on
 * any touch or left click advances to the next level through LoadGamingLook. Standalone mode skips
 * this screen and loads the configured level directly. Uninit writes the user back to PlayerPrefs,
 * and the Login methods return false.
 */
using System;
using System.Text;
using System.Linq;
using FrameWork;
using UnityEngine;

namespace GameLogic
{
	public class LoginModule:  CModule, ILoginModule
	{
		public LoginModule():base(enmModuleID.MI_LOGIN)
		{
		}
		
		bool m_bFirstPlay = true;
		/// <summary>
		/// Filled in Init; only "ipad" and "iphone" change the layout, so any other platform keeps
		/// the large layout from the default of m_bDeviceToggle.
		/// </summary>
		public string m_strPlatformName = string.Empty;
		bool m_bDeviceToggle = true;
		/// <summary>
		/// Gates Update; it is cleared once the level change starts or when standalone mode takes
		/// over.
		/// </summary>
		bool m_bActive = true;
		public override void Init(IFrameWork iFrameHost)
		{
			base.Init(iFrameHost);
			m_strPlatformName = AppMain.Instance.GetCurrentPlatform();
			
			if(m_strPlatformName == "ipad")
				m_bDeviceToggle = true;
			else if(m_strPlatformName == "iphone")
				m_bDeviceToggle = false;
			
			string strLanguage = AppMain.Instance.GetCurrentSystemLanguage();
			string strLogoNameID = string.Empty;
			// The name is layout plus language suffix; for example "iphone" with "zh-Hant" gives
			// "GameLookSmall-zh-Hant", and an unknown language on an iPad gives
			// "GameLook-zh-Hans".
			if(m_bDeviceToggle)
				strLogoNameID = "GameLook";
			else
				strLogoNameID = "GameLookSmall";
			
			if(strLanguage == "en")
			{
				strLogoNameID = strLogoNameID+"-en";
			}
			else if(strLanguage == "zh-Hans")
			{
				strLogoNameID = strLogoNameID+"-zh-Hans";
			}
			else if(strLanguage == "zh-Hant")
			{
				strLogoNameID = strLogoNameID+"-zh-Hant";
			}
			else
			{
				//If add other language then if can not find the game will crash
				strLogoNameID = strLogoNameID+"-zh-Hans";
			}
			m_GameLook = GameObject.Find(strLogoNameID);
			
			// This object is hidden whatever the chosen language, so every title starts hidden;
			// when it is also m_GameLook, Update shows it again after four seconds.
			GameObject noShowLogo = GameObject.Find("GameLook-zh-Hans");
			noShowLogo.SetActiveRecursively(false);
			{
				{
					//Start Logo
					m_Logo = GameObject.Find("Logo");
					if(m_bDeviceToggle)
					{
						m_LogoBackground = GameObject.Find("LogoBig");
						// On the large layout the press prompt is found here and hidden until
						// Update shows it with the title; on the small layout PressButton stays
						// null.
						PressButton = GameObject.Find("Press-zh-Hans");
						PressButton.active = false;
					}
					else
					{
						m_LogoBackground = GameObject.Find("LogoSmall");
						GameObject noshowInSmall = GameObject.Find("LogoBig");
						if(noshowInSmall != null)
						{
							noshowInSmall.active = false;
						}
					}
					m_LogoMask = GameObject.Find("LogoMask");
					
					if(!m_bDeviceToggle)
					{
						// On the small layout the main camera is set to a 3:2 aspect with an
						// orthographic half-height of 320 units.
						GameObject cameraUsed = GameObject.Find("Main Camera");
						
						if(cameraUsed != null)
						{
							Camera cameraComp = cameraUsed.GetComponent<Camera>();
							cameraComp.aspect = 3.0f/2.0f;
							cameraComp.orthographicSize = 320.0f;
							cameraComp.rect = new Rect(0,0,480,320);
							cameraComp.pixelRect = new Rect(0,0,960,640);//this parameter indicate the final size on the phone
							
							
							cameraComp.backgroundColor = new Color(0,1,0,1);
						}
					}
				}
			}
			
			// Must run before Uninit, which saves whatever LocalUserInfo holds; on a first play
			// the defaults set in LoadLocalUserInfo are what get saved.
			LocalUserInfo.Instance.UserInfo = LoadLocalUserInfo();
					
			// Returns after loading the level so Update stays idle and the title screen never
			// appears.
			if (SystemConfig.Instance.Standalone)
			{
				m_bActive = false;
				SceneManager.Instance.Init();
				SceneManager.Instance.LoadLevel((int)SystemConfig.Instance.EnterLevelID);
				Debug.LogWarning("Application run in standalone mode");
				return;
			}
			
		}

		public override void Uninit()
		{
			// Saves before base.Uninit so the user data is written while the module is still set
			// up.
			SaveLocalUserInfo();
			DebugEx.Log("LoginModule:Uninit()");
			base.Uninit();
		}
		
		#region local user info
		private UserInfo LoadLocalUserInfo()
		{
			// These defaults are returned unchanged on a first play or when PlayerPrefs throws
			// before the reads.
			var userInfo =new UserInfo();
			userInfo.roleType = 0;
			userInfo.Level = 0;
			userInfo.UserName = "Mole";
			userInfo.UserId = 0;
						
			try
			{
				// Only the presence of this key matters; SaveLocalUserInfo writes it with the
				// value 0, so the first save makes every later run read the saved fields.
				m_bFirstPlay = !PlayerPrefs.HasKey("bFirstPlayTheGame");
								
				if(!m_bFirstPlay)
				{												
					// Values were stored as int and are cast back to their field types here,
					// mirroring the casts in SaveLocalUserInfo.
					userInfo.UserId = (uint)PlayerPrefs.GetInt("UserId");
					userInfo.UserName = PlayerPrefs.GetString("UserName");
					userInfo.roleType = (ushort)PlayerPrefs.GetInt("Species");
					userInfo.CarId = (ushort)PlayerPrefs.GetInt("CarId");
					
					LocalUserInfo.Instance.ReadGameTime();
					LocalUserInfo.Instance.ReadRank();
				}				
			}
			catch(PlayerPrefsException e)
			{
				Debug.LogError("PlayerPrefsException =" + e);
			}
			return userInfo;
		}

		private void SaveLocalUserInfo()
		{
			
			try
		{
			PlayerPrefs.SetInt("bFirstPlayTheGame", 0);
				
			UserInfo userInfo = LocalUserInfo.Instance.UserInfo;
										
			PlayerPrefs.SetInt("UserId", (int)userInfo.UserId);
			PlayerPrefs.SetString("UserName", userInfo.UserName);								
			PlayerPrefs.SetInt("Species", (int)userInfo.roleType);
			PlayerPrefs.SetInt("CarId", (int)userInfo.CarId);
			
			LocalUserInfo.Instance.SaveGameTime();
			LocalUserInfo.Instance.SaveRank();
			
			PlayerPrefs.Save();
			
		}
		catch(PlayerPrefsException e)
		{
			Debug.LogError("PlayerPrefsException =" + e);
		}
			
		}
		#endregion
				
		bool bStartLoad = false;
		bool bLogoHide = false;
		bool bBKShow = false;
		public override void Update(float fCurTime)
		{
			if (!m_bActive) 
				return;
			
			// Time accumulates from Time.deltaTime; the fCurTime argument is not used.
			m_fLoadingTime+=Time.deltaTime;
			
            // The three blocks share the four-second threshold; the flags make the first two run
            // once each, while the third checks input on every later frame, starting with the
            // frame the title appears.
            if (m_fLoadingTime > 4.0f && !bLogoHide)
            {
                m_LogoBackground.active = false;
                if (m_LogoMask != null)
                {
                    m_LogoMask.active = false;
                }
                m_Logo.active = false;
                bLogoHide = true;
            }

            if (m_fLoadingTime > 4.0f && !bBKShow)
            {
                SoundManager.Instance.PlaySoundEx(60002);
                m_GameLook.SetActiveRecursively(true);
                if (PressButton != null)
                    PressButton.active = true;
                bBKShow = true;
            }
            if (m_fLoadingTime > 4.0f && bBKShow)
            {
                // A touch point or a left mouse press counts as the tap that leaves the title
                // screen.
                if (InputManager.Instance.GetTouchPoints().Count() > 0 || Input.GetMouseButtonDown(0))
                {
                    SoundManager.Instance.PlaySound(60003);
                    LoadGamingLook();
                }
            }
		}
		
		
		public void LoadGamingLook()
		{
			// bStartLoad keeps repeated taps from requesting the next level more than once.
			if (!bStartLoad)
			{
				SceneManager.Instance.GoToNextLevel();
				bStartLoad = true;
			}
			// Clearing m_bActive makes Update return at once from then on.
			m_bActive = false;
		}
		private void LoadLevelCallback()
		{
			m_bActive = false;
		}
		
		public bool Login(UInt32 userid, string password)
		{
			
			return false;
		}
		
		public bool Login(string email, string password)
		{
			return false;
		}
		
		public bool LoginSession(byte[] session)
		{
			return false;
		}
				
		
		
		public void Exit()
		{
		
		}
		
		private float m_fLoadingTime = 0;
		private GameObject m_GameLook, m_LogoBackground, m_LogoMask, m_Logo,
							PressButton;
		private GUIText m_txtLoading;
	}
}
