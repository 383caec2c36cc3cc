/*
 * Orbits this object around target at a fixed distance, driven by mouse movement in LateUpdate. It
 * starts from its current Euler angles, and the pitch is clamped to yMinLimit..yMaxLimit.
 */
using UnityEngine;

public class CameraMouseOrbit : MonoBehaviour
{
	public Transform target;

	public float distance = 10f;

	public float xSpeed;

	public float ySpeed;

	public float yMinLimit = 45f;

	/// <summary>
	/// With both limits at their defaults of 45, the pitch stays fixed at 45 degrees.
	/// </summary>
	public float yMaxLimit = 45f;

	private float x;

	private float y;

	private void Start()
	{
		Vector3 eulerAngles = transform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		// Freezing rotation keeps physics from turning the object against the orbit.
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}

	private void LateUpdate()
	{
		if (target)
		{
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0f);
			Vector3 position = rotation * new Vector3(0f, 0f, -distance) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	private static float ClampAngle(float angle, float min, float max)
	{
		// The angle is wrapped at most once before clamping; for example, 370 becomes 10.
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
