using ClientEngineInterface;
using CommonDefine;
using Games.Race.Car;
using UnityEngine;

public enum CameraMode
{
	None,
	Follow,
	Auto,
	/// <summary>
	/// Keep this last: its value, 3, counts the modes including None.
	/// </summary>
	MAX
}
