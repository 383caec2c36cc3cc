// Stand-in for EZ GUI's EZScreenPlacement: keeps the control's screen position (screenPos) as set in the scene; moves nothing.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
    public Vector3 screenPos;
}
