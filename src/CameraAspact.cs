/*
 * Looks up the Camera on the same GameObject at Start and keeps it in m_camera.
 */
using UnityEngine;

public class CameraAspact : MonoBehaviour
{
	private Camera m_camera;

	private void Start()
	{
		m_camera = gameObject.GetComponent<Camera>();
		if (m_camera)
		{
		}
	}
}
