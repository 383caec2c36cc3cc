/*
 * Hides this object's mesh whenever its world height leaves a vertical band centred on its
 * great-grandparent, and shows it again inside that band.
 */
using UnityEngine;

//遮挡效果下用到
public class Hide_Self : MonoBehaviour 
{
    public float m_AreaHeight = 650f;
    public float m_GameObjectHeight = 20f;
    public bool m_Show = true;

    private MeshRenderer m_Mesh;
	// Use this for initialization
	void Start () 
    {
        m_Mesh = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(m_Show == false)
            return;

        if (transform.parent != null && transform.parent.parent != null && transform.parent.parent.parent != null)
        {
            // The band's half-height is (m_AreaHeight - m_GameObjectHeight) / 2; with the defaults
            // (650 - 20) / 2 = 315, so the mesh shows only within 315 units above or below.
            if (transform.position.y > transform.parent.parent.parent.transform.position.y + (m_AreaHeight - m_GameObjectHeight) / 2f)
            {
                m_Mesh.enabled = false;
            }
            else if (transform.position.y < transform.parent.parent.parent.transform.position.y - (m_AreaHeight - m_GameObjectHeight) / 2f)
            {
                m_Mesh.enabled = false;
            }
            else
            {
                m_Mesh.enabled = true;
            }
        }
	}
}
