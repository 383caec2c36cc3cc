/*
 * A trigger zone that calls SpeedUp on a Car found on the entering collider's parent object.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour
{
	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		// Colliders without a parent are ignored.
		if (!(null == other) && null != other.transform.parent)
		{
			Car component = other.transform.parent.gameObject.GetComponent<Car>();
			if (null != component)
			{
				component.SpeedUp();
			}
		}
	}
}
