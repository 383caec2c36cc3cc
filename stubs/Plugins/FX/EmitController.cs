// Stand-in for the FX package's EmitController component: draws nothing; doReset restarts an emission that is not drawn.
using UnityEngine;

public class EmitController : MonoBehaviour
{
    public void doReset()
    {
    }
}
