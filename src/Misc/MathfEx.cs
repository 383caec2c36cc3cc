using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Small float helpers beside UnityEngine.Mathf.
    /// </summary>
    public static class MathfEx
    {
        public static float Square(this float x)
        {
            return x * x;
        }

        /// <summary>
        /// Cheap distance for "near" tests: the larger of |dx| and |dy|, never more than the true
        /// distance.
        /// </summary>
        public static float WeakDistance(Vector2 a, Vector2 b)
        {
            return Mathf.Max(Mathf.Abs(a.x - b.x), Mathf.Abs(a.y - b.y));
        }

        /// <summary>
        /// True with the given probability, e.g. 0.2 is true about one time in five.
        /// </summary>
        public static bool RandomTrue(float probability)
        {
            return Random.value < probability;
        }

        /// <summary>
        /// A random value in [-1, 1] that lies near 0 more often than near the ends.
        /// </summary>
        public static float RandomBinomial()
        {
            return Random.value - Random.value;
        }

        /// <summary>
        /// A random point with x between left and right, and y between bottom and top.
        /// </summary>
        public static Vector2 RandomRect(float top, float bottom, float left, float right)
        {
            return new Vector2(Random.Range(left, right), Random.Range(bottom, top));
        }

        /// <summary>
        /// Snaps each coordinate down to a multiple of gridSize, e.g. (7, -3) with 5 gives (5, -5).
        /// </summary>
        public static Vector2 Floor(Vector2 v, float gridSize)
        {
            return new Vector2(Mathf.FloorToInt(v.x / gridSize) * gridSize, Mathf.FloorToInt(v.y / gridSize) * gridSize);
        }

        /// <summary>
        /// |value| &lt;= range.
        /// </summary>
        public static bool InRange(float value, float range)
        {
            return Mathf.Abs(value) <= range;
        }

        /// <summary>
        /// A correcting rate in [-1, 1] against value: -value / scale, clamped. For example,
        /// value 1 with scale 2 gives -0.5, and value -30 with scale 10 gives 1.
        /// </summary>
        public static float SimpleReverse(float value, float scale)
        {
            return Mathf.Clamp(-value / scale, -1f, 1f);
        }
    }
}
