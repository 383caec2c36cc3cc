/*
 * Serves as a one-shot container of markers. At Start it replaces the shared recover point list
 * with the XZ positions of its direct children, then destroys itself.
 */
using UnityEngine;

public class RecoverPoint : MonoBehaviour {
    public RecoverPoint()
	{
    }
	// Use this for initialization
	void Start () 
	{
		RecoverPointManager.Instance.m_RecoverPoints.Clear();
		for(int i=0; i<gameObject.transform.GetChildCount(); i++)
		{
			Vector3 pos = gameObject.transform.GetChild(i).transform.position;
			Vector2 recoverPoint = new Vector2(pos.x, pos.z);
			RecoverPointManager.Instance.m_RecoverPoints.Add(recoverPoint);
		}
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	   
	}

}
