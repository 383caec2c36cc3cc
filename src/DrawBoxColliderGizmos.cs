/*
 * Adds a component whose gizmo hook is empty, so it draws nothing.
 */
using UnityEngine;

class DrawBoxColliderGizmos : MonoBehaviour
{
    void OnDrawGizmos()
    {
    }
}
