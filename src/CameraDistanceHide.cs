/*
 * Shows or hides all child renderers by distance to the object named MainCamera, checking once
 * every 16 frames. The thresholds are squared distances, 100 and 120 units. Between them
 * visibility stays as it was, so objects near one edge do not flicker.
 */
using UnityEngine;

public class CameraDistanceHide : MonoBehaviour
{
	public bool _enable = true;

	public float _distanceMinSqr = 10000f;

	public float _distanceMaxSqr = 14400f;

	private Renderer[] m_Render;

	private Camera m_refMainCamera;

	private bool m_curShow = true;

	private int m_bitUpdateFlag;

	private void Start()
	{
		if (_enable)
		{
			m_Render = transform.GetComponentsInChildren<Renderer>();
			GameObject mainCamera = GameObject.Find("MainCamera");
			if (mainCamera != null)
			{
				m_refMainCamera = mainCamera.GetComponent<Camera>();
			}
			// m_curShow starts true, so this first call really disables the renderers.
			SetVisible(isActive: false);
			// The random starting phase from 0 to 14 spreads the checks of many objects across
			// different frames.
			m_bitUpdateFlag = Random.Range(0, 15);
		}
	}

	private void Update()
	{
		if (!_enable)
		{
			return;
		}
		m_bitUpdateFlag++;
		if (m_bitUpdateFlag >= 16)
		{
			if (m_refMainCamera != null)
			{
				Vector3 position = transform.position;
				position -= m_refMainCamera.transform.position;
				if (position.sqrMagnitude > _distanceMaxSqr)
				{
					SetVisible(isActive: false);
				}
				else if (position.sqrMagnitude < _distanceMinSqr)
				{
					SetVisible(isActive: true);
				}
			}
			m_bitUpdateFlag = 0;
		}
	}

	public void SetVisible(bool isActive)
	{
		// Repeating the current state returns early and leaves the renderers untouched.
		if (m_curShow != isActive)
		{
			m_curShow = isActive;
		}
		else
		{
			return;
		}
		if (m_Render != null)
		{
			for (int i = 0; i < m_Render.Length; i++)
			{
				m_Render[i].enabled = isActive;
			}
		}
	}
}
