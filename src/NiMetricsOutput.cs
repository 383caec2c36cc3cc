/*
 * Provides named timers and an output interface for collecting metrics. NiSystemClockTimer
 * measures the Time.time difference between Start and Stop. NiTMetricsTimer pairs a name with such
 * a timer and copies its elapsed value on Stop. NiMetricsOutputModule declares empty virtual hooks
 * that a concrete output overrides to receive values, timer events and per-frame updates.
 */
using UnityEngine;

public class NiMetricsTimer 
{
    protected char[] m_pcName;
    protected float m_fElapsed;
	//----------------------------------------------------------------------
	public NiMetricsTimer( char[] pcName )
	{
		m_pcName = pcName;
		m_fElapsed = 0.0f;
	}
	//----------------------------------------------------------------------
	public char[] GetName()
	{
		return m_pcName;
	}
	//----------------------------------------------------------------------
	public float GetElapsed()
	{
		return m_fElapsed;
	}
}

public class NiSystemClockTimer
{
	protected float m_fStart;
	protected float m_fElapsed;
	
	public NiSystemClockTimer() {}
	
	//----------------------------------------------------------------------
	public float GetElapsed()
	{
		return m_fElapsed;
	}
	//----------------------------------------------------------------------
    public void Start()
    {
		// Time.time is the time at the start of the current frame, so a Start and Stop in the same
		// frame give zero elapsed.
		m_fStart = Time.time;
    }
	//----------------------------------------------------------------------
	public void Stop()	
	{
        m_fElapsed = Time.time - m_fStart;
	}
}

public class NiTMetricsTimer<T> : NiMetricsTimer where T : NiSystemClockTimer 
{
	protected T m_kTimer = null;

	public NiTMetricsTimer( char[] pcName ) : base(pcName)
	{
        
	}
	//----------------------------------------------------------------------
	public void Start()
	{
		m_kTimer.Start();
	}
	//----------------------------------------------------------------------
	public void Stop()
	{
		m_kTimer.Stop();
		// Copied into the base field so that GetElapsed on NiMetricsTimer returns the latest
		// measured span.
		m_fElapsed = m_kTimer.GetElapsed();
	}
}

public abstract class NiMetricsOutputModule
{
	/// <summary>
	/// Each hook does nothing here, so a subclass overrides only the events it needs.
	/// </summary>
	protected NiMetricsOutputModule() {}
	//----------------------------------------------------------------------
    public virtual void AddValue(char[] pcName, float fValue) { }
    //----------------------------------------------------------------------
    public virtual void StartTimer(NiMetricsTimer kTimer) { }
    //----------------------------------------------------------------------
    public virtual void EndTimer(NiMetricsTimer kTimer) { }
    //----------------------------------------------------------------------
    public virtual void AddImmediateEvent(char[] pcName, float fValue) { }
    //----------------------------------------------------------------------
    public virtual void Update() { }
}
