// Stand-in for the FX package's EmitController component: draws nothing; doReset restarts its emission, kept as the time of the reset.
using UnityEngine;

public class EmitController : MonoBehaviour
{
    private float m_ResetTime;

    public float resetTime
    {
        get { return m_ResetTime; }
    }

    public void doReset()
    {
        m_ResetTime = Time.time;
    }
}
