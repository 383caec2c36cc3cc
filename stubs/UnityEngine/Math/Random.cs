// Stand-in for UnityEngine.Random: a seedable generator for Range and value.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Generator = new System.Random();

        // Setting the seed restarts the sequence, so the same seed gives the same numbers.
        public static int seed
        {
            set { s_Generator = new System.Random(value); }
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(s_Generator.Next() / (double)(int.MaxValue - 1)); }
        }

        // In [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // In [min, max): max is excluded; equal bounds give min, and reversed bounds give (max, min].
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return min + s_Generator.Next(max - min);
            }
            if (min > max)
            {
                return min - s_Generator.Next(min - max);
            }
            return min;
        }
    }
}
