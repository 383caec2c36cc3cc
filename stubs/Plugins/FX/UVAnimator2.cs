// Stand-in for the FX package's UVAnimator2 component (texture-coordinate animation): draws nothing; only its enabled state is used.
using UnityEngine;

public class UVAnimator2 : MonoBehaviour
{
}
