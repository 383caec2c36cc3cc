// Stand-in for the CullingCamera_Manual camera script (manual distance culling): culls nothing; keeps its test switch.
using UnityEngine;

public class CullingCamera_Manual : MonoBehaviour
{
    public bool disableCullingForTest;
}
