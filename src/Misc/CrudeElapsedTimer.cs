using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Periodic timer driven by the deltas it is given (Advance), not by reading the clock.
    /// TimeOutCount counts the whole periods of Limit seconds passed since the count was last
    /// cleared; ElapsedTime is the total since Reset. A limit of 0 or less times out once on every
    /// Advance.
    /// </summary>
    public class CrudeElapsedTimer
    {
        private float limit;
        /// <summary>
        /// Time into the current period, in [0, limit).
        /// </summary>
        private float periodTime;

        public CrudeElapsedTimer(float limit)
        {
            this.limit = limit;
            Reset();
        }

        public float Limit
        {
            get { return limit; }
        }

        public int TimeOutCount { get; private set; }

        public float ElapsedTime { get; private set; }

        /// <summary>
        /// ElapsedTime clamped to Limit, e.g. limit 3 and elapsed 4.2 gives 3.
        /// </summary>
        public float SaturatedElapsedTime
        {
            get { return Mathf.Min(ElapsedTime, limit); }
        }

        /// <summary>
        /// SaturatedElapsedTime as a fraction of Limit: it climbs from 0 to 1 and stays there.
        /// </summary>
        public float SaturatedElapsedRate
        {
            get { return (limit > 0f) ? Mathf.Clamp01(ElapsedTime / limit) : 1f; }
        }

        public void Advance(float deltaTime)
        {
            ElapsedTime += deltaTime;
            if (limit <= 0f)
            {
                ++TimeOutCount;
                return;
            }

            periodTime += deltaTime;
            while (periodTime >= limit)
            {
                periodTime -= limit;
                ++TimeOutCount;
            }
        }

        public void ResetTimeOutCount()
        {
            TimeOutCount = 0;
        }

        public void Reset()
        {
            periodTime = 0f;
            ElapsedTime = 0f;
            TimeOutCount = 0;
        }

        public void ResetWithLimit(float limit)
        {
            this.limit = limit;
            Reset();
        }

        /// <summary>
        /// Polled each frame: advances by this frame's delta and returns how many periods have
        /// passed. When that is more than 0, the timer starts over with interval as its new limit,
        /// so the next return above 0 comes interval seconds later.
        /// </summary>
        public int DoAllAfter(float interval)
        {
            Advance(Time.deltaTime);
            int count = TimeOutCount;
            if (count > 0)
            {
                ResetWithLimit(interval);
            }
            return count;
        }
    }
}
