/*
 * Maps strings to their positions in a list and back. SortFrom replaces the contents with the
 * given names in sorted order, so indices hold only until the next SortFrom, Reset or outside
 * change to Names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Misc
{
    public class NameIndexer
    {
        public NameIndexer()
        {
            Names = new List<string>();
        }

        public List<string> Names { get; set; }

        public void SortFrom(IEnumerable<string> names)
        {
            Names.Clear();
            foreach (var name in names)
            {
                Names.Add(name);
            }
            Names.Sort();
        }

        /// <summary>
        /// A linear scan that returns the first match, so duplicates resolve to the lowest index;
        /// it returns -1 when the name is absent.
        /// </summary>
        public int Name2Index(string name)
        {
            var index = 0;
            foreach (var n in Names)
            {
                if (n == name)
                {
                    return index;
                }
                ++index;
            }
            return -1;
        }

        public string Index2Name(int index)
        {
            // A negative index passes this check, throws inside the try, gets logged and returns
            // null. An index at or past Count returns null without logging.
            if (index < Names.Count)
            {
                try
                {
                    return Names[index];
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    Debug.LogError("NameIndexer.Index2name: error: index: " + index + ", count: " + Names.Count);
                }
            }
            return null;
        }

        public void Reset()
        {
            Names.Clear();
        }
    }
}
