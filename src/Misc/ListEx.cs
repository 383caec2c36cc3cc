using System.Collections.Generic;

namespace Misc
{
    public static class ListEx
    {
        /// <summary>
        /// Puts the items in a random order in place (Fisher-Yates), drawing from UnityEngine.Random.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; --i)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }
    }
}
