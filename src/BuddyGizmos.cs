/*
 * Draws a red gizmo ray from this object along m_vLastForce of the SphereBuddy passed to
 * SetSphereBuddy, and draws nothing until one is set.
 */
using UnityEngine;

class BuddyGizmos : MonoBehaviour
{
    public void SetSphereBuddy(SphereBuddy sphere)
    {
        m_sphere = sphere;
    }

    void OnDrawGizmos()
    {
        if (m_sphere != null)
        {
            Vector3 boxPos = this.transform.position;
            Vector3 rotation = m_sphere.m_vLastForce;
            Gizmos.color = Color.red;
            Gizmos.DrawRay(boxPos, rotation);
        }
    }

    private SphereBuddy m_sphere;
}
