/*
 * Singleton that runs the intro camera sequence and then hands over to the main follow camera.
 * Init finds the cameras under CyclicCamAni/CameraManager, records each one's iTweenEvent time and
 * deactivates them. It then sets up SmoothCameraWithBumper on MainCamera. Update adds frame time,
 * switches to the camera whose time slot contains the elapsed total and updates the smooth camera.
 * ChangeNormal, or the fade callback, later disables the sequence cameras. m_CamState is read by
 * CameraData.GetState.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraManager
{
	public struct CamData
	{
		public GameObject cam;

		public float lasttime;
	}

	public enum MainCameraState
	{
		StaticState,
		AniState,
		Normal
	}

	public Dictionary<string, CamData> m_Cameras;

	public GameObject m_CurrentCamera;

	private Camera[] m_AllCameras;

	private float m_Time;

	private GameObject m_CameraManager;

	public MainCameraState m_CamState;

	public SmoothCameraWithBumper m_SmoothCam;

	public CullingCamera_Manual m_CullCam;

	private static CameraManager m_Instance = null;

	public static CameraManager instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new CameraManager();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		// Starting in StaticState makes AutoCamera pin the camera position until the state
		// changes.
		m_CamState = MainCameraState.StaticState;
		m_Time = 0f;
		m_Cameras = new Dictionary<string, CamData>();
		m_CameraManager = GameObject.Find("CyclicCamAni/CameraManager");
		if (null == m_CameraManager)
		{
			// If the container is missing, Init stops before any camera or smooth-camera setup.
			DebugEx.Log("相机管理器(CameraManager)不存在!");
			return;
		}
		m_AllCameras = m_CameraManager.GetComponentsInChildren<Camera>();
		foreach (Camera camera in m_AllCameras)
		{
			// Camera names are the keys; a repeated name is made unique before the Add below.
			if (m_Cameras.ContainsKey(camera.name))
			{
				Debug.LogWarning("SecurityCamera: Warning! All cameras used with SecurityCamera should have unique names. Conflict has been automatically renamed.");
				camera.name = camera.name + "_" + camera.GetInstanceID();
			}
			CamData value = default(CamData);
			iTweenEvent component = camera.GetComponent<iTweenEvent>();
			// Each camera needs an iTweenEvent holding a float "time" value; that value becomes
			// its time slot.
			float time = (float)component.Values["time"];
			value.cam = camera.gameObject;
			value.lasttime = time;
			m_Cameras.Add(camera.name, value);
			// Camera1 becomes the current camera but stays inactive until Update sees a validated
			// height map.
			if (value.cam.name == "Camera1")
			{
				m_CurrentCamera = value.cam;
				m_CurrentCamera.active = false;
				m_CurrentCamera.camera.depth = -1f;
			}
			else
			{
				camera.gameObject.active = false;
			}
		}
		m_SmoothCam = GameObject.Find("MainCamera").GetComponent<SmoothCameraWithBumper>();
		m_SmoothCam.ResetCamera();
		m_SmoothCam.ChangePosition();
		m_CullCam = m_SmoothCam.GetComponent<CullingCamera_Manual>();
		if (m_CullCam)
		{
			m_CullCam.disableCullingForTest = true;
		}
	}

	/// <summary>
	/// The sum of all slots is the length of the whole sequence.
	/// </summary>
	public float GetAllTime()
	{
		float total = 0f;
		foreach (KeyValuePair<string, CamData> camera in m_Cameras)
		{
			total += camera.Value.lasttime;
		}
		return total;
	}

	public void Update()
	{
		if (HeightMapManager.Instance.bValidate && m_CurrentCamera != null)
		{
			m_CurrentCamera.active = true;
		}
		if (m_CurrentCamera != null && m_Cameras != null)
		{
			m_Time += Time.deltaTime;
			// Subtracts each slot in turn. Example: with slots of 2 s and 3 s and 3.5 s elapsed,
			// the first fails (2-3.5), remaining drops to 1.5, and the second wins (3-1.5>0). Once
			// the total has passed, no switch happens.
			float remaining = m_Time;
			foreach (KeyValuePair<string, CamData> camera in m_Cameras)
			{
				if (camera.Value.lasttime - remaining > 0f)
				{
					ChangeCamera(camera.Key);
					break;
				}
				remaining -= camera.Value.lasttime;
			}
		}
		m_SmoothCam.UpdateEx();
	}

	public void ChangeCamera(string newCamera)
	{
		// newCamera must be a key of m_Cameras. Nothing changes when it is already current.
		if (m_CurrentCamera.gameObject != m_Cameras[newCamera].cam.gameObject)
		{
			m_CurrentCamera.active = false;
			m_Cameras[newCamera].cam.active = true;
			m_CurrentCamera = m_Cameras[newCamera].cam;
			m_CurrentCamera.camera.depth = -1f;
		}
	}

	public void FadeInAndOut()
	{
		FadeOutAndInCallBack component = m_CameraManager.GetComponent<FadeOutAndInCallBack>();
		component.FadeInAndOut();
	}

	public void ChangeNormal()
	{
		// Culling, disabled during the intro in Init, is turned back on below.
		ChangeMainCamera();
		SetMainState(MainCameraState.Normal);
		ChangeCameraMode(CameraMode.Follow);
		if (m_CullCam)
		{
			m_CullCam.disableCullingForTest = false;
		}
	}

	public void ChangeMainCamera()
	{
		// Only the Camera components of the sequence are disabled; the smooth camera's object is
		// then activated.
		Camera[] allCameras = m_AllCameras;
		foreach (Camera camera in allCameras)
		{
			camera.enabled = false;
		}
		m_SmoothCam.gameObject.active = true;
	}

	public void SetMainState(MainCameraState state)
	{
		m_CamState = state;
	}

	public void EnterCamera()
	{
		if (m_SmoothCam != null)
		{
			m_SmoothCam.EnterCamera();
		}
	}

	public void ForceCameraNormal()
	{
		if (m_SmoothCam != null)
		{
			m_SmoothCam.ForceCameraNormal();
		}
	}

	public void ChangeCameraMode(CameraMode mode)
	{
		m_SmoothCam.SetCameraMode(mode);
	}

	public void DeathReset()
	{
		m_SmoothCam.DeathReset();
	}

	public void UnInit()
	{
		// With m_Cameras null afterwards, Update skips the sequence switching but still updates
		// the smooth camera.
		if (m_Cameras != null)
		{
			m_Cameras.Clear();
		}
		m_Cameras = null;
		if (m_CameraManager != null)
		{
			iTweenEvent[] componentsInChildren = m_CameraManager.GetComponentsInChildren<iTweenEvent>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].Clear();
			}
		}
	}
}
