/*
 * A one-shot delay timer that lives as a component on its own GameObject. Create makes the object,
 * and InitTimer stores the delay and callback while leaving the timer stopped. StartTimer or Reset
 * records Time.time. Update then fires the callback once the elapsed time reaches the limit and
 * stops, without destroying the GameObject.
 */
using UnityEngine;

public class DelayDelegateTimer : MonoBehaviour
{
    public delegate void OnCallback();

    OnCallback fun;
    float fTimeLimit;
    bool bStart ;
    float fStartTime;

    public static DelayDelegateTimer Create()
    {
        GameObject timeObj;
        DelayDelegateTimer timer;
        timeObj = new GameObject("DelayDelegateTimer");
        timer = timeObj.AddComponent<DelayDelegateTimer>();
        return timer;
    }

    public void InitTimer(float fTimeLimit, OnCallback fun)
    {
        this.fun = fun;
        this.fTimeLimit = fTimeLimit;
        bStart = false;
    }

    public void StartTimer()
    {
        bStart = true;
        fStartTime = Time.time;
    }

    public void StopTimer()
    {
        bStart = false;
    }

    /// <summary>
    /// Restarts timing from the current time, whether or not the timer was already running.
    /// </summary>
    public void Reset()
    {
        bStart = true;
        fStartTime = Time.time;
    }

    void Update()
    {
        if (bStart == false)
            return;

        float fInterval = Time.time - fStartTime;
        // With a limit of 2 started at 10.0, the first frame at or after 12.0 fires; a limit of 0
        // fires on the next Update.
        if (fTimeLimit <= fInterval)
        {
            Debug.Log("Call Fun from DelayDelegateTimer!");
            // InitTimer must have supplied a non-null callback before StartTimer, or this call
            // throws.
            fun.Invoke();
            StopTimer();
        }
    }
}
