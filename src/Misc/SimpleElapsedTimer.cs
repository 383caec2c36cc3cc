using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Tells whether limit seconds of game time have passed since the last Reset. Update must be
    /// called each frame; TimeOut uses strict &gt; and stays true until the next Reset.
    /// </summary>
    public class SimpleElapsedTimer
    {
        protected float limit;
        protected float endTime;

        public SimpleElapsedTimer(float limit)
        {
            this.limit = limit;
            endTime = limit;
            TimeOut = false;
        }

        public float Limit
        {
            get { return limit; }
        }

        public bool TimeOut { get; protected set; }

        public void Reset()
        {
            endTime = Time.time + limit;
            TimeOut = false;
        }

        public void Update()
        {
            if (Time.time > endTime)
            {
                TimeOut = true;
            }
        }
    }
}
