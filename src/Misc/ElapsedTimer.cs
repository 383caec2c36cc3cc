/*
 * A timer driven by Time.time. Reset records a start time and a deadline, and each Update sets
 * TimeOut once the current time passes the deadline and refreshes ElapsedTime. Nothing changes
 * without Update calls, and until Reset runs startTime is 0.
 */
using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Return whether the timer limit is reached.
    /// </summary>
    public class ElapsedTimer : SimpleElapsedTimer
    {
        private float startTime;

        public ElapsedTimer(float limit)
            : base(limit)
        {
            ElapsedTime = 0;
        }

        public float ElapsedTime { get; set; }

        public float WrappedElapsedTime
        {
            // Caps the reading at Limit; for example, limit 3 with 4.5 s elapsed gives 3.
            get { return Mathf.Min(ElapsedTime, Limit); }
        }
        
        public void Reset()
        {
            startTime = Time.time;
            endTime = startTime + limit;
            TimeOut = false;
        }

        public void Reset(float limit)
        {
            this.limit = limit;
            Reset();
        }

        public void Update()
        {
            var currTime = Time.time;
            // Time's up!
            if (currTime > endTime)
            {
                TimeOut = true;
            }
            // ElapsedTime keeps growing past the limit, and TimeOut stays true until the next
            // Reset.
            ElapsedTime = currTime - startTime;
        }
    }
}
