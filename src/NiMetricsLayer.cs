/*
 * Sends metric values to a registered set of output modules. Values and timer start and end events
 * go to each module in list order, and Update forwards the per-frame tick the same way. The module
 * list is static, so every instance shares it, and _SDMInit must run first because the list is
 * null until then.
 */
using System.Collections.Generic;

// 嵌入式动态监控系统
// 将监控数据分发给所有已加入的输出模块

public class NiMetricsLayer
{
	public static List<NiMetricsOutputModule> ms_kOutputs;

	public NiMetricsLayer ()
	{
	}


	// 初始化嵌入式动态监控器
	public static void _SDMInit ()
	{
		// Calling this again replaces the list and drops every registered module.
		ms_kOutputs = new List<NiMetricsOutputModule> ();
	}

	// 关闭动态监控器
	public static void _SDMShutdown ()
	{
	}

	// 加入和去除动态监控输出模块
	public void AddOutputModule (NiMetricsOutputModule pkMod)
	{
		ms_kOutputs.Add (pkMod);
	}
	
	public void RemoveOutputModule (NiMetricsOutputModule pkMod)
	{
		ms_kOutputs.Remove (pkMod);
	}

	// 输入监控数据
	public void AddValue (char[] pcName, float fValue)
	{
		// 将输入的数据分发给所有处理模块
		for (int i = 0; i < ms_kOutputs.Count; i++) {
			ms_kOutputs [i].AddValue (pcName, fValue);
		}
	}

	// 开始所有动态监控定时器
	public void StartTimer (NiMetricsTimer kTimer)
	{
		for (int i = 0; i < ms_kOutputs.Count; i++) {
			ms_kOutputs [i].StartTimer (kTimer);
		}
	}

	// 停止所有动态监控定时器
	public void EndTimer (NiMetricsTimer kTimer)
	{
		for (int i = 0; i < ms_kOutputs.Count; i++) {
			ms_kOutputs [i].EndTimer (kTimer);
		}
	}

	// 嵌入式监控器更新函数，由软件主循环进行调用
	public void Update ()
	{
		for (int i = 0; i < ms_kOutputs.Count; i++) {
			ms_kOutputs [i].Update ();
		}
	}
}
