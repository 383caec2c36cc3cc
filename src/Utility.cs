using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using UnityEngine;

public class Utility
{
    //定义群体的
	public static float MAX_DISTANCE = 8 * 16.0f; // 2D视线范围长度
	/// <summary>
	/// Half-angle of the sight cone: a target counts as in sight when the dot product is at least
	/// cos 65°, about 0.423.
	/// </summary>
	public static float MIN_DOT = Mathf.Cos(65 * Mathf.Deg2Rad); // 2D视线范围夹角的Cos值
	
	/// <summary>
	/// 字符串转换为float
	/// </summary>
	/// <returns>The to float.</returns>
	/// <param name="floatString">Float string.</param>
	public static float StringToFloat(string floatString)
	{
		if(floatString != null && floatString.Length > 0)
		{
			float retVal;
			// Text that cannot be parsed returns 0, the same as null or empty input.
			bool success = float.TryParse(floatString,out retVal);
			if(success) return retVal;
			else return 0f;
		}
		return 0f;
	}
	

	/// <summary>
	/// Parses the xml.
	/// </summary>
	/// <param name='text'>
	/// Xml document string.
	/// </param>
	/// <param name='nodeName'>
	/// Node name.
	/// </param>
	/// <param name='rectTexture'>
	/// Rect texture.
	/// </param>
	public static void ParseXml(string text, string nodeName, Rect[] rectTexture)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(text);
		
		ParseXml(doc, nodeName, rectTexture);
	}
	
	/// <summary>
	/// 从已经打开的XMLDocument中查找特定的节点，表并生成精灵文件
	/// 
	/// </summary>
	/// <param name='xmlDoc'>
	/// Xml document.
	/// </param>
	/// <param name='nodeName'>
	/// Node name.
	/// </param>
	/// <param name='rectTexture'>
	/// Rect texture.
	/// </param>
	public static void ParseXml(XmlDocument xmlDoc, string nodeName, Rect[] rectTexture)
	{
		XmlNode node = xmlDoc.SelectSingleNode(nodeName);
		if(node == null) return;
		
		int i = 0;
		// Fills rectTexture in child order and stops when the array is full. Children with no x or
		// y node throw. A missing width or height leaves the value already in the array.
		foreach ( XmlNode childNode in node.ChildNodes)
		{
			rectTexture[i].x = Utility.StringToFloat(childNode.SelectSingleNode("x").InnerText);
			rectTexture[i].y = Utility.StringToFloat(childNode.SelectSingleNode("y").InnerText);
			
			XmlNode widthNode = childNode.SelectSingleNode("width");
			if(widthNode != null) rectTexture[i].width = Utility.StringToFloat(widthNode.InnerText);
			
			XmlNode heightNode = childNode.SelectSingleNode("height");
            if(heightNode != null) rectTexture[i].height = Utility.StringToFloat(heightNode.InnerText);
			
			// The min and max are set again from x, y, width and height so that all four edges
			// agree with the parsed values.
			rectTexture[i].xMin = rectTexture[i].x;
			rectTexture[i].xMax = rectTexture[i].x + rectTexture[i].width;
			rectTexture[i].yMin = rectTexture[i].y;
			rectTexture[i].yMax = rectTexture[i].y + rectTexture[i].height;
			
			i++;
			
			if(rectTexture.GetLength(0) <= i) break;
		}
	}
	
	/// <summary>
	/// 得到发光动画的透明度
	/// alpha = Mathf.Sin(x); Glow值的取值范围为 [0.5 , 1]
	/// </summary>
	/// <returns>
	/// 透明度的Alpha值
	/// </returns>
	private static float _glowAlpha = 0f;
	public static float GetGlowAlpha()
	{
		float deltaTime = Time.deltaTime; 
		// 500 degrees per second, about 8.7 radians, so one pulse takes roughly 0.72 s.
		_glowAlpha += deltaTime * Mathf.Deg2Rad * 500f;
		if(_glowAlpha >= 1.0f * float.MaxValue) _glowAlpha = 0f;
		float alpha = Mathf.Sin(_glowAlpha);	// -1 ~ 1
		alpha = (alpha+1.0f) * 0.5f;	// 0 ~ 1
		alpha = Mathf.Lerp(0.5f, 1.0f, alpha);	// 0.5 ~ 1
		return alpha;
	}
	
	/// <summary>
	/// 得到动画的帧
	/// </summary>
	/// <returns>
	/// The animation frame.
	/// </returns>
	/// <param name='totalFrame'>
	/// 总帧数
	/// </param>
	/// <param name='fps'>
	/// 闪烁速率
	/// </param>
	private static float _time = 0f;
	public static int GetAnimationFrame(int totalFrame, int fps)
	{
		_time += Time.deltaTime; 
		if(_time >= 1.0f * float.MaxValue) _time = 0f;
		int frame = (int)(_time * fps);
		// totalFrame must be nonzero. All callers share a single _time value, so frames advance
		// together everywhere.
		frame = frame % totalFrame;
		return frame;
	}
	
	/// <summary>
	/// 重新排列数组
	/// </summary>
	/// <param name='intDatas'>
	/// Int datas.
	/// </param>
	public static void Reshuffle(ArrayList intDatas)
	{
		int n = intDatas.Count;
		for(int i = 0; i < n; ++i)
		{
			// Range(int, int) leaves out its upper bound, so n-i is passed to let any unshuffled
			// slot, the last one included, be picked. Every element must be a
			// boxed int.
			int ran = UnityEngine.Random.Range(0, n-i);
			if(ran < 0 || ran >= n)
				continue;
			
			int tmp = (int)intDatas[ran];
			intDatas[ran] = intDatas[n-i-1];
			intDatas[n-i-1] = tmp;
		}
	}
	
	/// <summary>
	/// 通过Transform查找所有的子子节点
	/// </summary>
	/// <param name='tf'>
	/// Transform节点
	/// </param>
	/// <param name='target_string'>
	/// 所找物体的名字.
	/// </param>
	public static Transform FindChildTranform(Transform tf, string target_string)
	{
		Transform tf_child = null;
		// The result of GetComponentsInChildren includes tf itself, so it is skipped. Names are
		// matched without regard to case, and the first match in depth-first order is returned.
		Transform[] ver_tf = tf.GetComponentsInChildren<Transform>();
		foreach(Transform tmp_tf in ver_tf)
		{
			if(tmp_tf != tf.transform)
			{
				string tmp = tmp_tf.gameObject.name.ToLower();
				if(tmp.CompareTo(target_string.ToLower()) == 0)
				{
					tf_child = tmp_tf;
					break;
				}
			}
		}
		return tf_child;
	}
	
	/// <summary>
	/// 查找一个子节点
	/// </summary>
	/// <param name='tf'>
	/// Tf.
	/// </param>
	public static Transform FindFirstChildTranform(Transform tf)
	{
		Transform tf_child = null;
		Transform[] ver_tf = tf.GetComponentsInChildren<Transform>();
		foreach(Transform tmp_tf in ver_tf)
		{
			if(tmp_tf != tf.transform)
			{
				tf_child = tmp_tf;
				break;
			}
		}
		return tf_child;
	}
	
	/// <summary>
	/// 获取游戏物体中的物体的Transforms
	/// </summary>
	/// <returns>
	/// The object transforms.
	/// </returns>
	public static Transform[] GetObjectTransforms(GameObject go)
	{
		Transform[] tfs0 = go.GetComponentsInChildren<Transform>();
		
        // Sized one smaller because go's own transform is included in the result and left out
        // here.
        Transform[] tfs = new Transform[tfs0.Length - 1];
		int idx = 0;
		foreach(Transform tmp_tf in tfs0)
		{
			if(tmp_tf != go.transform)
                tfs[idx++] = tmp_tf;
		}
		
		return tfs;
	}
	
	/// <summary>
	/// Sleep 指定的 second 停止
	/// </summary>
	/// <param name='seconds'>
	/// Seconds.
	/// </param>
	public static IEnumerator Sleep(int seconds)
	{
		yield return new WaitForSeconds(seconds);
	}
	
	/// <summary>
	/// 随机产生浮点数
	/// </summary>
	/// <param name='min'>
	/// Min.
	/// </param>
	/// <param name='max'>
	/// Max.
	/// </param>
	public static float Rand(float min, float max)
	{
		float val = min + (max - min) * UnityEngine.Random.value;
		if(val > max + 0.001f) {	
			val = max;
		} else if(val < min - 0.001f){
			val = min;
		}
		return 0.0f + val;
	}

   
	/// <summary>
	/// 目标物体是否在自己的视线范围之内
	/// </summary>
	/// <param name='myPos'>
	/// 自己的Position.
	/// </param>
	/// <param name='targetPos'>
	/// 目标物体的Position
	/// </param>
	/// <param name='dir'>
	/// 自己当前的Heading.
	/// </param>
	public static bool ObjectInSight(Vector3 myPos, Vector3 targetPos, Vector3 dir) {
		Vector3 vDir = targetPos-myPos;
		float fLen = vDir.magnitude;
		if (fLen > Utility.MAX_DISTANCE) {			
			return false;
		}
		else if(fLen < 14){
			return true;
		}			
		vDir.Normalize();
		dir.Normalize();
		float fRes = Vector3.Dot(vDir, dir);
		if (fRes < Utility.MIN_DOT) 
		{			
			return false;
		}
		return true;
	}
	
	private static float _CPU_fTime0 = 0.0f;
	
	public static void CPU_Profile_Begin()
	{
		// Millisecond is only the 0–999 part of the current second, so a span that crosses a
		// second boundary gives a wrong or negative number.
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond;
	}
	
	public static void CPU_Profile_End(string strTag)
	{
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond - _CPU_fTime0;
		NiLog.Log(strTag+_CPU_fTime0,NiDebug.Profiler);
		
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond;
	}
	
	public static void CPU_Profile_Begin_X()
	{
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond;
	}
	
	public static void CPU_Profile_End_X(string strTag)
	{
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond - _CPU_fTime0;
		NiLog.LogX(strTag+_CPU_fTime0,NiDebug.Profiler);
		
		_CPU_fTime0 = (float)System.DateTime.Now.Millisecond;
	}
}
