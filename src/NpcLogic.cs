/*
 * Reparents this object when Parent is set to a non-null transform, moving it to the parent's
 * origin and copying the parent's rotation.
 */
using UnityEngine;

public class NpcLogic : MonoBehaviour 
{

	public Transform Parent
	{
	set
		{
		m_Parent = value;
		if(null!=m_Parent)
			{
			transform.parent = m_Parent;
			transform.localPosition = Vector3.zero;
			transform.rotation = m_Parent.rotation;
			}
		}
	}
	private Transform 		m_Parent;

	
	public void Start () 
	{

	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
