/*
 * Drives a camera object by handing a shared CameraData to the follow or auto controller chosen by
 * m_CameraMode. When the controller reports that it placed the camera, the result is copied into
 * the transform and the camera is aimed. Awake builds the CameraData and gives the auto controller
 * the child path and the follow controller the hero car. OnPreCull periodically switches the
 * hiding and particles of other cars by distance.
 */
using UnityEngine;

public class SmoothCameraWithBumper : MonoBehaviour
{
	private CameraMode m_CameraMode;

	public CameraData m_CurCameraData;

	public Transform m_ChangeTarget;

	private Car m_HeroCar;

	private iTweenPath m_ObjPath;

	private Camera m_Camera;

	public static SmoothCameraWithBumper Instacne = null;

	private Transform m_Transform;

	private float m_CullTime;

	private void Awake()
	{
		Instacne = this;
		m_CameraMode = CameraMode.Follow;
		m_CurCameraData = new CameraData();
		m_CurCameraData.Reset();
		m_ObjPath = gameObject.GetComponentInChildren<iTweenPath>();
		AutoCamera.Instance.SetItween(m_ObjPath);
		m_Camera = gameObject.GetComponent<Camera>();
		// The hero car may be null here; the update methods then skip or log instead of placing
		// the camera.
		m_HeroCar = TSingleton<CarManager>.Instance.GetHeroCar();
		FollowCamera.Instance.m_HeroCar = m_HeroCar;
		m_CurCameraData.m_position = transform.position;
		m_CurCameraData.m_FieldView = camera.fieldOfView;
		m_CurCameraData.m_Right = transform.right;
		if (m_HeroCar != null)
		{
			m_CurCameraData.m_Target = m_HeroCar.transform;
		}
		m_Transform = transform;
	}

	public void SetCameraMode(CameraMode mode)
	{
		m_CameraMode = mode;
	}

	public void DeathReset()
	{
		m_CurCameraData.DeathReset();
	}

	public void ResetCamera()
	{
	}

	private void OnPreCull()
	{
		if (!SystemConfig.Instance.SetNpcInvisible)
		{
			SetAllNPCVisible();
		}
	}

	public void UpdateEx()
	{
		if (m_HeroCar != null)
		{
			bool placed = false;
			switch (m_CameraMode)
			{
			case CameraMode.Follow:
				placed = FollowCamera.Instance.UpdateCamera(m_CurCameraData);
				break;
			case CameraMode.Auto:
				placed = AutoCamera.Instance.UpdateCamera(m_CurCameraData);
				break;
			}
			if (placed)
			{
				m_Transform.position = m_CurCameraData.m_position;
				m_Transform.LookAt(m_CurCameraData.m_TargetPosition);
			}
		}
	}

	public void FixedUpdateEx()
	{
		if (m_HeroCar == null)
		{
			Debug.LogError("Hero Car is null, exit");
			return;
		}
		bool placed = false;
		switch (m_CameraMode)
		{
		case CameraMode.Follow:
			placed = FollowCamera.Instance.FixUpdateCamera(m_CurCameraData);
			break;
		case CameraMode.Auto:
			placed = AutoCamera.Instance.FixUpdateCamera(m_CurCameraData);
			break;
		}
		if (placed)
		{
			m_Transform.position = m_CurCameraData.m_position;
			m_Transform.LookAt(m_CurCameraData.m_TargetPosition);
			// Refresh m_Right after LookAt so it matches the new orientation.
			m_CurCameraData.m_Right = transform.right;
		}
	}

	public void ForceCameraNormal()
	{
		FollowCamera.Instance.ForceCameraNormal(m_CurCameraData);
	}

	public void EnterCamera()
	{
		switch (m_CameraMode)
		{
		case CameraMode.Follow:
			FollowCamera.Instance.EnterCamera(m_CurCameraData);
			break;
		case CameraMode.Auto:
			break;
		}
	}

	public void ChangePosition()
	{
		gameObject.transform.position = new Vector3(53f, 15.5026f, -2.4f);
	}

	private void OnDestroy()
	{
		if (m_CurCameraData != null)
		{
			m_CurCameraData.UnInit();
			m_CurCameraData = null;
		}
	}

	private void SetAllNPCVisible()
	{
		// Accumulate frame time and act only once it exceeds 1 second, then start over from zero.
		m_CullTime += Time.deltaTime;
		if (m_CullTime > 1f)
		{
			m_CullTime = 0f;
			foreach (Car car in TSingleton<CarManager>.Instance.Cars)
			{
				// A car in missile state ends the pass for every car after it, not only for
				// itself.
				if ((car.CarState & (uint)CarLogicState.CarBecomeMissile) != 0)
				{
					break;
				}
				if (car.isHero)
				{
					continue;
				}
				// A squared distance of 10000 means 100 units: farther cars get
				// CameraDistanceHide(false) and lose their particles, nearer ones get true and
				// have their particles restored.
				if ((transform.position - car.transform.position).sqrMagnitude > 10000f)
				{
					car.CameraDistanceHide(false);
					car.DisableAllCarParticles();
				}
				else
				{
					car.CameraDistanceHide(true);
					car.RestAllParticle();
				}
			}
		}
	}
}
