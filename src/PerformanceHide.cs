/*
 * Hides an object tree on weak devices. At Start, if enabled, hardware older than the iPad 2
 * generation forces level 0, and level 0 deactivates the object and all its children.
 */
using UnityEngine;

// 功效
public class PerformanceHide : MonoBehaviour
{
	Renderer[] m_Render;

	//引擎效能过低时是否隐藏形象
	public bool _enable = true;
	public int _performanceLvl = 1;

	void Start ()
	{
		if (!_enable) {
			return;
		}
		
		m_Render = transform.GetComponentsInChildren<Renderer> ();
		//获得设备信息
		if (iPhoneSettings.generation < iPhoneGeneration.iPad2Gen) {
			_performanceLvl = 0;
		}
		//判断设备效能是否过低
		if (_performanceLvl == 0) {
			gameObject.SetActiveRecursively (false);
		}
	}
}
