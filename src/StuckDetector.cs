using UnityEngine;

/// <summary>
/// Tells when a car has stayed in about the same place for a while. The position is sampled once
/// per CheckInterval; a sample closer than MoveThreshold to the previous one adds to the stuck
/// time, a farther one clears it.
/// </summary>
public class StuckDetector
{
    public const float CheckInterval = 1.0f;
    public const float MoveThreshold = 1.0f;
    public const float StuckTimeLength = 3.0f;

    private Vector2 m_LastPos;
    private bool m_HasLastPos = false;
    private float m_CheckTime = 0.0f;
    private float m_StuckTime = 0.0f;

    public void Reset()
    {
        m_HasLastPos = false;
        m_CheckTime = 0.0f;
        m_StuckTime = 0.0f;
    }

    /// <summary>
    /// True once, after StuckTimeLength seconds of samples without real movement; the count then
    /// starts over.
    /// </summary>
    public bool DectectStuck(Vector2 pos, float deltaTime)
    {
        if (!m_HasLastPos)
        {
            m_LastPos = pos;
            m_HasLastPos = true;
            return false;
        }

        m_CheckTime += deltaTime;
        if (m_CheckTime < CheckInterval)
        {
            return false;
        }

        if ((pos - m_LastPos).sqrMagnitude < MoveThreshold * MoveThreshold)
        {
            m_StuckTime += m_CheckTime;
        }
        else
        {
            m_StuckTime = 0.0f;
        }
        m_CheckTime = 0.0f;
        m_LastPos = pos;

        if (m_StuckTime >= StuckTimeLength)
        {
            m_StuckTime = 0.0f;
            return true;
        }
        return false;
    }
}
