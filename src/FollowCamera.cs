/*
 * Places a chase camera behind the hero car by writing into a shared CameraData. EnterCamera maps
 * the car's state bits to a camera state and preset offsets. UpdateCamera handles only the bound
 * and bounce states, and FixUpdateCamera handles death and every other state; each returns true
 * when it placed the camera. Both compute a flattened wanted position behind the target, scaled by
 * a boost zoom kept in m_fZScale, and pull it in when a ray from the look-at point hits a guard
 * bar. FixUpdateCamera then reaches that position by lerp, by a damped spring or by snapping,
 * depending on state.
 */
using System;
using UnityEngine;

public class FollowCamera
{
	public Car m_HeroCar;

	/// <summary>
	/// Look-at offset from the target, copied from camdata's m_Tarx, m_Tary and m_Tarz on each
	/// update before it is used.
	/// </summary>
	private Vector3 m_OffsetTarget = Vector3.zero;

	public float m_OffsetY = 2f;

	/// <summary>
	/// While m_bStay is set, FixUpdateCamera leaves position and target untouched and counts
	/// m_fStaytime down; EnterCamera sets 0.1 s when returning to normal from a bound or death
	/// state.
	/// </summary>
	public bool m_bStay;

	public float m_fStaytime;

	/// <summary>
	/// Lerp rate per second toward the wanted position in the CamHitWall state.
	/// </summary>
	public float m_HitWallDamping = 3f;

	/// <summary>
	/// Damping and spring constants for the normal follow: acceleration = -m_fSpringK *
	/// displacement - m_fDampingK * velocity.
	/// </summary>
	public float m_fDampingK = 1f;

	public float m_fSpringK = 150f;

	/// <summary>
	/// Multiplier on m_Sourcez while boosting, held between 1 and 1 + 0.5 times the shift scale and
	/// shared by both update methods.
	/// </summary>
	public float m_fZScale = 1f;

	/// <summary>
	/// Holds the m_TargetLogic position in CamBound, so the look-at point follows that transform
	/// rather than m_Target.
	/// </summary>
	public Vector3 m_Assist = Vector3.zero;

	private bool bEnableShiftScaleAdjust;

	private float fShiftScale = 1f;

	private bool m_PreBoost;

	private static FollowCamera instance;

	/// <summary>
	/// Sideways offset added to m_Sourcex, read only by FixUpdateCamera.
	/// </summary>
	private float m_fCameraShift;

	public bool m_bCameraShiftLook;

	public FollowCamera()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// The constructor registers the first instance, so when none exists this getter creates one
	/// that becomes the instance.
	/// </summary>
	public static FollowCamera Instance => (instance != null) ? instance : new FollowCamera();

	/// <summary>
	/// When enabled, fFactor scales both the zoom rate and the zoom limit: with 2, m_fZScale grows
	/// by 2 per second up to 2.
	/// </summary>
	public void ShiftScaleAdjust(bool enable, float fFactor)
	{
		bEnableShiftScaleAdjust = enable;
		fShiftScale = fFactor;
	}

	/// <summary>
	/// Returns false for death and every state except CarLeftRightBound and CamCarBounce, leaving
	/// those states to FixUpdateCamera.
	/// </summary>
	public bool UpdateCamera(CameraData camdata)
	{
		if (camdata.m_CameraStateSelf == CameraState.CarDeath)
		{
			return false;
		}
		if (camdata.m_CameraStateSelf == CameraState.CarLeftRightBound)
		{
			float zoomScale = 1f;
			if (bEnableShiftScaleAdjust)
			{
				zoomScale = fShiftScale;
			}
			// Boost grows m_fZScale by zoomScale per second and release shrinks it by 0.75 zoomScale
			// per second, clamped to [1, 1 + 0.5 zoomScale]. With zoomScale = 1 it reaches 1.5 after
			// 0.5 s and returns to 1 in about 0.67 s.
			if (m_HeroCar.vehicle.GetBoostMode())
			{
				m_PreBoost = true;
				m_fZScale += Time.deltaTime * zoomScale;
			}
			else
			{
				if (camdata.m_CameraStateSelf != CameraState.CamBecomeMissile)
				{
					m_PreBoost = false;
				}
				m_fZScale -= Time.deltaTime * 0.75f * zoomScale;
			}
			if (m_fZScale > 1f + 0.5f * zoomScale)
			{
				m_fZScale = 1f + 0.5f * zoomScale;
			}
			else if (m_fZScale < 1f)
			{
				m_fZScale = 1f;
			}
			// Flatten the target-to-point vector and rescale it, so the horizontal distance stays
			// |m_Sourcez * m_fZScale| whatever the target's pitch; with the preset -4.64 and zoom
			// 1 the camera sits 4.64 units behind horizontally and m_Sourcey above.
			Vector3 wantedPos = camdata.m_Target.TransformPoint(camdata.m_Sourcex, 0f, camdata.m_Sourcez * m_fZScale);
			wantedPos -= camdata.m_Target.position;
			wantedPos.y = 0f;
			wantedPos.Normalize();
			wantedPos *= Mathf.Abs(camdata.m_Sourcez * m_fZScale);
			wantedPos += camdata.m_Target.position;
			wantedPos.y += camdata.m_Sourcey;
			m_OffsetTarget.x = camdata.m_Tarx;
			m_OffsetTarget.y = camdata.m_Tary;
			m_OffsetTarget.z = camdata.m_Tarz;
			Vector3 lookAt = camdata.m_Target.position + m_OffsetTarget;
			Vector3 direction = wantedPos - lookAt;
			float maxDistance = direction.magnitude;
			direction.Normalize();
			Vector3 position = wantedPos;
			// A guard-bar hit between the look-at point and the wanted position moves the camera
			// to the hit point, kept at the wanted height.
			if (CollisionLayer.Instance.RayCastHitToGuardbar(lookAt, direction, maxDistance, out Vector3 point, out Vector3 _))
			{
				position = point;
				position.y = wantedPos.y;
				camdata.m_near = 0.08f;
			}
			else
			{
				camdata.m_near = 0.08f;
			}
			camdata.m_position = position;
			camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
			return true;
		}
		if (camdata.m_CameraStateSelf == CameraState.CamCarBounce)
		{
			// Bounce uses the full local offset, height included, so the camera turns and tilts
			// with the target.
			Vector3 position2 = camdata.m_Target.TransformPoint(camdata.m_Sourcex, camdata.m_Sourcey, camdata.m_Sourcez);
			m_OffsetTarget.x = camdata.m_Tarx;
			m_OffsetTarget.y = camdata.m_Tary;
			m_OffsetTarget.z = camdata.m_Tarz;
			camdata.m_position = position2;
			camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
			return true;
		}
		return false;
	}

	public void SetCameraShift(float shift)
	{
		m_fCameraShift = shift;
	}

	public void LockCameraShift(bool bEnable)
	{
		m_bCameraShiftLook = bEnable;
	}

	public bool FixUpdateCamera(CameraData camdata)
	{
		// Death only raises the camera by 3 units per second and keeps its look-at point.
		if (camdata.m_CameraStateSelf == CameraState.CarDeath)
		{
			camdata.m_position.y += 3f * Time.fixedDeltaTime;
			return true;
		}
		// UpdateCamera owns these states; the CarDeath test here cannot match because that state
		// returned above.
		if (camdata.m_CameraStateSelf == CameraState.CarLeftRightBound || camdata.m_CameraStateSelf == CameraState.CarDeath || camdata.m_CameraStateSelf == CameraState.CamCarBounce)
		{
			return false;
		}
		float zoomScale = 1f;
		if (bEnableShiftScaleAdjust)
		{
			zoomScale = fShiftScale;
		}
		if (m_HeroCar.vehicle.GetBoostMode())
		{
			m_PreBoost = true;
			m_fZScale += Time.deltaTime * zoomScale;
		}
		else
		{
			if (camdata.m_CameraStateSelf != CameraState.CamBecomeMissile)
			{
				m_PreBoost = false;
			}
			m_fZScale -= Time.deltaTime * 0.75f * zoomScale;
		}
		if (m_fZScale > 1f + 0.5f * zoomScale)
		{
			m_fZScale = 1f + 0.5f * zoomScale;
		}
		else if (m_fZScale < 1f)
		{
			m_fZScale = 1f;
		}
		// The spring's velocity term comes from the hero car; the updated value below lives in
		// this local copy and is not stored back.
		Vector3 vecGlobal = m_HeroCar.GetVecGlobal();
		Vector3 wantedPos = camdata.m_Target.TransformPoint(camdata.m_Sourcex + m_fCameraShift, 0f, camdata.m_Sourcez * m_fZScale);
		wantedPos -= camdata.m_Target.position;
		wantedPos.y = 0f;
		wantedPos.Normalize();
		wantedPos *= Mathf.Abs(camdata.m_Sourcez * m_fZScale);
		wantedPos += camdata.m_Target.position;
		wantedPos.y += camdata.m_Sourcey;
		m_OffsetTarget.x = camdata.m_Tarx;
		m_OffsetTarget.y = camdata.m_Tary;
		m_OffsetTarget.z = camdata.m_Tarz;
		Vector3 lookAt = camdata.m_Target.position + m_OffsetTarget;
		Vector3 direction = wantedPos - lookAt;
		float maxDistance = direction.magnitude;
		direction.Normalize();
		Vector3 position = wantedPos;
		if (CollisionLayer.Instance.RayCastHitToGuardbar(lookAt, direction, maxDistance, out Vector3 point, out Vector3 normal))
		{
			// Push the camera off the wall along the hit normal by (m_near + 0.5) times
			// Mathf.Tan(m_FieldView / 2), and lift it by m_Tary above the wanted height.
			Vector3 b = normal * (camdata.m_near + 0.5f) * Mathf.Tan(camdata.m_FieldView / 2f);
			position = point + b;
			position.y = wantedPos.y + camdata.m_Tary;
			camdata.m_FlagHitWall = true;
			camdata.m_near = 0.08f;
		}
		else
		{
			camdata.m_near = 0.08f;
			camdata.m_FlagHitWall = false;
		}
		// CamBound aims at m_TargetLogic, which EnterCamera sets to the car's "car" child, and
		// snaps the position without smoothing.
		if (camdata.m_CameraStateSelf == CameraState.CamBound)
		{
			camdata.m_position = position;
			m_Assist.x = camdata.m_TargetLogic.position.x;
			m_Assist.y = camdata.m_TargetLogic.position.y;
			m_Assist.z = camdata.m_TargetLogic.position.z;
			camdata.m_TargetPosition = m_Assist + m_OffsetTarget;
			return true;
		}
		if (camdata.m_CameraStateSelf == CameraState.CamBecomeMissile)
		{
			// In side slip the missile camera snaps; otherwise it lerps at 5 per second, covering
			// 10% of the gap per step at a 0.02 s step.
			if (m_HeroCar.vehicle.RunningMode == RUNNING_MDOE.RM_SIDESLIP)
			{
				camdata.m_position = position;
				camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
				return true;
			}
			camdata.m_position = Vector3.Lerp(camdata.m_position, position, Time.deltaTime * 5f);
			camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
			// m_PreBoost is not cleared in this state, so once boost has been seen the camera
			// stays 3.5 above the look-at point.
			if (m_PreBoost)
			{
				camdata.m_position.y = camdata.m_TargetPosition.y + 3.5f;
			}
			return true;
		}
		// The target position is not refreshed during the stay either, so the view holds still
		// until m_fStaytime runs out.
		if (m_bStay)
		{
			m_fStaytime -= Time.deltaTime;
			if (m_fStaytime <= 0f)
			{
				m_bStay = false;
				m_fStaytime = 0f;
			}
		}
		else
		{
			CameraState state = camdata.GetState();
			if (state == CameraState.CamHitWall)
			{
				camdata.m_position = Vector3.Lerp(camdata.m_position, position, Time.deltaTime * m_HitWallDamping);
			}
			else if (!camdata.m_bFollowCharacter)
			{
				// Snapping first makes the displacement zero, so in side slip only the damping
				// term moves the camera.
				if (m_HeroCar.vehicle.RunningMode == RUNNING_MDOE.RM_SIDESLIP)
				{
					camdata.m_position = position;
				}
				// Semi-implicit Euler: with k 150, a displacement of 0.1, zero velocity and a 0.02
				// s step, velocity becomes -0.3 and the camera moves 0.006 toward the wanted
				// point.
				Vector3 displacement = camdata.m_position - position;
				Vector3 acceleration = -m_fSpringK * displacement - m_fDampingK * vecGlobal;
				vecGlobal += acceleration * Time.deltaTime;
				camdata.m_position += vecGlobal * Time.deltaTime;
			}
			else
			{
				camdata.m_position = position;
			}
			camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
		}
		return true;
	}

	/// <summary>
	/// Restores the default offsets and targets without the stay delay that EnterCamera applies.
	/// </summary>
	public void ForceCameraNormal(CameraData camdata)
	{
		camdata.m_Sourcex = 0f;
		camdata.m_Sourcey = 3.8f;
		camdata.m_Sourcez = -4.64f;
		camdata.m_Tarx = 0f;
		camdata.m_Tary = 2.4f;
		camdata.m_Tarz = 0f;
		camdata.m_CameraStateSelf = CameraState.CamNormal;
		camdata.m_bFollowCharacter = false;
		Transform heroTransform = m_HeroCar.transform;
		camdata.m_Target = heroTransform;
		camdata.m_TargetLogic = heroTransform;
	}

	/// <summary>
	/// State bits are tested in priority order and the first match wins, so death beats bounds,
	/// bounds beat bounce, and so on.
	/// </summary>
	public void EnterCamera(CameraData camdata)
	{
		if ((m_HeroCar.CarState & (uint)CarLogicState.CarDeath) != 0)
		{
			camdata.m_LerpSourcey = 5.8f;
			camdata.m_LerpSourcez = -5.64f;
			camdata.m_CameraStateSelf = CameraState.CarDeath;
		}
		else if ((m_HeroCar.CarState & (uint)CarLogicState.CarBound) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CarLeftRightBound;
		}
		else if ((m_HeroCar.CarState & (uint)CarLogicState.CarBackFlip) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CarLeftRightBound;
		}
		else if ((m_HeroCar.CarState & (uint)(CarLogicState.CarLeftBound | CarLogicState.CarRightBound)) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CarLeftRightBound;
		}
		else if ((m_HeroCar.CarState & (uint)(CarLogicState.CarMushroomBounce | CarLogicState.CarBounceOver)) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CamCarBounce;
		}
		else if ((m_HeroCar.CarState & (uint)CarLogicState.CarBigBound) != 0)
		{
			camdata.m_Sourcex = 0f;
			camdata.m_Sourcey = 3.8f;
			camdata.m_Sourcez = -4.64f;
			camdata.m_Tarx = 0f;
			camdata.m_Tary = 2.4f;
			camdata.m_Tarz = 0f;
			camdata.m_CameraStateSelf = CameraState.CamBound;
			camdata.m_bFollowCharacter = true;
			camdata.m_TargetLogic = Utility.FindChildTranform(m_HeroCar.transform, "car");
		}
		else if ((m_HeroCar.CarState & (uint)CarLogicState.CarAccelerate) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CamAccelerate;
		}
		else if (m_HeroCar.CarState == (uint)CarLogicState.CarBecomeMissile)
		{
			// A zero m_Sourcez makes the scaled horizontal distance zero, so the wanted position
			// sits straight above the target by m_Sourcey.
			camdata.m_Sourcez = 0f;
			camdata.m_CameraStateSelf = CameraState.CamBecomeMissile;
		}
		else if ((m_HeroCar.CarState & (uint)CarLogicState.CarScaleBig) != 0)
		{
			camdata.m_Sourcez = -6f;
			camdata.m_Sourcey = 4f;
			camdata.m_CameraStateSelf = CameraState.CamScaleBig;
		}
		else if ((m_HeroCar.CarState & (uint)(CarLogicState.CarScaleSmall | CarLogicState.CarScaleFlat)) != 0)
		{
			camdata.m_CameraStateSelf = CameraState.CamThunderCloud;
			camdata.m_Target = m_HeroCar.transform;
		}
		else
		{
			camdata.m_Sourcex = 0f;
			camdata.m_Sourcey = 3.8f;
			camdata.m_Sourcez = -4.64f;
			camdata.m_Tarx = 0f;
			camdata.m_Tary = 2.4f;
			camdata.m_Tarz = 0f;
			// Coming back from these states starts a 0.1 s stay in FixUpdateCamera before
			// following resumes.
			if (camdata.m_CameraStateSelf == CameraState.CamBound || camdata.m_CameraStateSelf == CameraState.CarLeftRightBound || camdata.m_CameraStateSelf == CameraState.CarDeath)
			{
				m_bStay = true;
				m_fStaytime = 0.1f;
			}
			camdata.m_CameraStateSelf = CameraState.CamNormal;
			camdata.m_bFollowCharacter = false;
			camdata.m_Target = m_HeroCar.transform;
			camdata.m_TargetLogic = m_HeroCar.transform;
		}
	}
}
