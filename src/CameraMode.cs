/*
 * Camera modes. MAX, value 3, comes after the last real mode.
 */
using UnityEngine;

public enum CameraMode
{
	None,
	Follow,
	Auto,
	MAX
}
