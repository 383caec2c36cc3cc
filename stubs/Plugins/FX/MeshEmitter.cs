// Stand-in for the FX package's MeshEmitter component: draws nothing; keeps whether it emits.
using UnityEngine;

public class MeshEmitter : MonoBehaviour
{
    public bool emit = true;
}
