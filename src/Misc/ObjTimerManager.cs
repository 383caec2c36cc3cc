/*
 * Attaches a timer to each object and drops objects whose timer has fired. Add replaces any
 * existing timer for the same object. Update advances every timer by the given delta, then removes
 * those whose timeout count is above zero.
 */
using System.Collections.Generic;

namespace Misc
{
    /// <summary>
    /// Manage the timers for different objects.
    /// </summary>
    public class ObjTimerManager<T> where T : class
    {
        private IDictionary<T, CrudeElapsedTimer>
            mapping = new Dictionary<T, CrudeElapsedTimer>();

        private IList<T> tempKeysToRemove = new List<T>();

        public IDictionary<T, CrudeElapsedTimer> Mapping
        {
            get { return mapping; }
        }

        public IEnumerable<T> Objects
        {
            get { return mapping.Keys; }
        }

        public void Add(T obj, float limit)
        {
            var elapsedTimer = new CrudeElapsedTimer(limit);
            mapping[obj] = elapsedTimer;
        }

        public bool HasObject(T obj)
        {
            return mapping.ContainsKey(obj);
        }

        public void Remove(T obj)
        {
            if (mapping.ContainsKey(obj))
            {
                mapping.Remove(obj);
            }
        }

        /// <summary>
        /// Expired keys are gathered and removed only after the loop, because a Dictionary cannot
        /// be changed while it is being enumerated. Clearing the reused list afterwards keeps one
        /// call's keys out of the next.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (var kvp in Mapping)
            {
                kvp.Value.Advance(deltaTime);
                if (kvp.Value.TimeOutCount > 0)
                {
                    tempKeysToRemove.Add(kvp.Key);
                }
            }
            foreach (var key in tempKeysToRemove)
            {
                Mapping.Remove(key);
            }
            tempKeysToRemove.Clear();
        }
    }
}
