/*
 * Shared camera parameters: the follow target, computed position and look point, source and target
 * offsets, near plane and flags. GetState derives the current state, and a wall hit overrides the
 * CameraManager main state. Reset, DeathReset and UnInit each restore a different subset of
 * fields.
 */
using UnityEngine;

public class CameraData
{
	public Transform m_Target;

	public Transform m_TargetLogic;

	public Vector3 m_position;

	public Vector3 m_TargetPosition;

	public float m_Sourcex;

	/// <summary>
	/// The source y and z and the target y start at the same defaults that Reset and DeathReset
	/// restore.
	/// </summary>
	public float m_Sourcey = 3.8f;

	public float m_Sourcez = -4.64f;

	public float m_LerpSourcey = 3.8f;

	public float m_LerpSourcez = -4.64f;

	public float m_Tarx;

	public float m_Tary = 2.4f;

	public float m_Tarz;

	public float m_near;

	public float m_FieldView;

	public CameraState m_CameraStateSelf;

	public bool m_bFollowCharacter;

	public bool m_FlagHitWall;

	public Vector3 m_Right;

	/// <summary>
	/// Reset sets m_near to 0.5 but leaves m_LerpSourcey, m_LerpSourcez, m_FieldView and m_Right
	/// unchanged.
	/// </summary>
	public void Reset()
	{
		m_Target = null;
		m_TargetLogic = null;
		m_TargetPosition = Vector3.zero;
		m_position = Vector3.zero;
		m_Sourcex = 0f;
		m_Sourcey = 3.8f;
		m_Sourcez = -4.64f;
		m_Tarx = 0f;
		m_Tary = 2.4f;
		m_Tarz = 0f;
		m_CameraStateSelf = CameraState.CamNormal;
		m_bFollowCharacter = false;
		m_FlagHitWall = false;
		m_near = 0.5f;
	}

	public CameraState GetState()
	{
		// A wall hit takes priority over whatever state the CameraManager reports.
		if (m_FlagHitWall)
		{
			return CameraState.CamHitWall;
		}
		switch (CameraManager.instance.m_CamState)
		{
		case CameraManager.MainCameraState.StaticState:
			return CameraState.CamStatic;
		case CameraManager.MainCameraState.AniState:
			return CameraState.CamAni;
		default:
			return CameraState.CamNormal;
		}
	}

	/// <summary>
	/// Only the source offsets and their lerp copies return to defaults; the targets and flags are
	/// kept.
	/// </summary>
	public void DeathReset()
	{
		m_Sourcey = 3.8f;
		m_Sourcez = -4.64f;
		m_LerpSourcey = 3.8f;
		m_LerpSourcez = -4.64f;
	}

	public void UnInit()
	{
		m_Target = null;
		m_TargetLogic = null;
	}
}
