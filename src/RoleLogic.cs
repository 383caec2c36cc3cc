/*
 * Placed on a player role's model; it attaches the model to a parent transform at zero local
 * offset, with the parent's rotation turned 90 degrees about X.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour
{
	private Transform m_Parent = null;
	
	private Transform m_Slef = null;
	
	public RoleLogic()
	{ 
	}
	
	public Transform Parent
	{
		set 
		{ 
			m_Parent = value;
			if(null != m_Parent)
			{
				transform.parent = m_Parent;
				
				transform.localPosition = Vector3.zero;	
				
				transform.rotation = m_Parent.rotation * Quaternion.Euler(90, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Reapplies the same placement on the first frame if Parent was set earlier, and hides every
	/// MeshRenderer under the child named "Bip root".
	/// </summary>
	public void Start()
	{
		if (null != m_Parent)
		{
			transform.localPosition = Vector3.zero;	
			
			transform.rotation = m_Parent.rotation * Quaternion.Euler(90, 0, 0);
		}
		
		m_Slef = transform.FindChild("Bip root");
		
		if (m_Slef != null)
		{
			MeshRenderer[] renderers = m_Slef.GetComponentsInChildren<MeshRenderer>();
			
			if (renderers != null)
			{
				for(int i = 0; i < renderers.Length; i++)
				{
					renderers[i].enabled = false;
				}
			}
		}
	}
	
	public void Update()
	{
	}
}
