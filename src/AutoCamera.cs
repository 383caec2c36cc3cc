/*
 * Singleton driver for scripted camera states. FixUpdateCamera reads the state from CameraData. It
 * either pins the position to a fixed point or moves it along an iTweenPath spline over two
 * seconds. In every state it then sets the look point to m_Target plus the target offsets.
 * SetItween must supply the path before the animated state runs.
 */
using UnityEngine;

public class AutoCamera
{
	private static AutoCamera instance;

	private float m_TimeAdd;

	private float m_pretime;

	private iTweenPath m_ObjPath;

	private Vector3 m_OffsetTarget = Vector3.zero;

	public static AutoCamera Instance
	{
		get
		{
			if (instance == null)
			{
				// The constructor stores itself in instance, so the unassigned new expression is
				// enough.
				new AutoCamera();
			}
			return instance;
		}
	}

	public AutoCamera()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public bool UpdateCamera(CameraData camdata)
	{
		return false;
	}

	public bool FixUpdateCamera(CameraData camdata)
	{
		switch (camdata.GetState())
		{
		case CameraState.CamStatic:
			m_TimeAdd = 0f;
			m_pretime = 0f;
			camdata.m_position = new Vector3(53f, 15.5026f, -2.4f);
			break;
		case CameraState.CamAni:
			m_TimeAdd += Time.deltaTime;
			// m_pretime runs from 0 to 1 as m_TimeAdd goes from 0 to 2 seconds.
			m_pretime = m_TimeAdd / 2f;
			SmoothAni(m_pretime, camdata);
			break;
		default:
			break;
		}
		m_OffsetTarget.x = camdata.m_Tarx;
		m_OffsetTarget.y = camdata.m_Tary;
		m_OffsetTarget.z = camdata.m_Tarz;
		camdata.m_TargetPosition = camdata.m_Target.position + m_OffsetTarget;
		return true;
	}

	public void SmoothAni(float t, CameraData camdata)
	{
		// After two seconds it hands control back to normal follow mode and leaves the position
		// unchanged for that frame.
		if (m_TimeAdd > 2f)
		{
			CameraManager.instance.SetMainState(CameraManager.MainCameraState.Normal);
			CameraManager.instance.ChangeCameraMode(CameraMode.Follow);
			return;
		}
		// With n nodes there are n-3 segments. Example: 7 nodes and t=0.6 give segmentCount 4,
		// segment 2 and localT 0.4, using nodes 2 to 5. Min keeps t=1 on the last segment with
		// localT 1.
		int segmentCount = m_ObjPath.nodeCount - 3;
		int segment = Mathf.Min(Mathf.FloorToInt(t * (float)segmentCount), segmentCount - 1);
		float localT = t * (float)segmentCount - (float)segment;
		Vector3 p0 = m_ObjPath.nodes[segment];
		Vector3 p1 = m_ObjPath.nodes[segment + 1];
		Vector3 p2 = m_ObjPath.nodes[segment + 2];
		Vector3 p3 = m_ObjPath.nodes[segment + 3];
		// Catmull-Rom formula: at localT 0 it yields p1 and at localT 1 it yields p2.
		camdata.m_position = 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (localT * localT * localT) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (localT * localT) + (-p0 + p2) * localT + 2f * p1);
	}

	public void SetItween(iTweenPath path)
	{
		m_ObjPath = path;
	}
}
