/*
 * Keeps recover points as XZ positions in a lazily created shared instance and turns the nearest
 * one into a 3D spawn position.
 */
using UnityEngine;
using System.Collections;


public class RecoverPointManager
{	
	private static RecoverPointManager instance = null;

	
	public static RecoverPointManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new RecoverPointManager();
			}
			return instance;
		}
	}
	
	public ArrayList m_RecoverPoints = new ArrayList();
	
	public RecoverPointManager()
	{
	
	}
	
	/// <summary>
	/// Picks the point with the smallest XZ distance to pos and returns Vector3.zero when there are
	/// none. Height comes from the height map plus 0.3. If a car lies within 3 units of the point,
	/// the result shifts 1.5 on both x and z: down for an even car index, up for an odd one. Only
	/// the first such car counts, so with car 2 nearby, (10, h, 20) becomes (8.5, h, 18.5).
	/// </summary>
	public Vector3 GetRecoverPoint(Vector3 pos)
	{
		Vector2 retPos = new Vector2(pos.x, pos.z);
		int index = -1;
		float minDist = float.MaxValue;
		for(int i=0; m_RecoverPoints != null && i<m_RecoverPoints.Count; i++)
		{
			Vector2 recoverPos = (Vector2)m_RecoverPoints[i];
			if(((recoverPos-retPos).magnitude)<minDist)
			{
				minDist = (recoverPos-retPos).magnitude;
				index = i;
			}
		}
		if(index < 0)
		{
			return Vector3.zero;
		}
		else
		{
 			retPos = (Vector2)m_RecoverPoints[index];
			Vector3 retVec = new Vector3(retPos.x, HeightMapManager.Instance.Height(retPos.x, retPos.y)+0.3f, retPos.y);
			for(int i=0; i<TSingleton<CarManager>.Instance.GetCarCount(); i++)
			{
				Vector2 p = TSingleton<CarManager>.Instance.GetCarByIndex(i).Pos;
				if(((p-retPos).magnitude)<3.0f)
				{
					if(i%2 == 0)
					{
						retVec.x -= 1.5f;
						retVec.z -= 1.5f;
					}
					else
					{
						retVec.x += 1.5f;
						retVec.z += 1.5f;
					}
					break;
				}
			}			
			return retVec;
		}
	}
}
