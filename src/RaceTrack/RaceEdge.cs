/*
 * A plain value pair of two ints, From and To, set together by its constructor.
 */
using UnityEngine;

namespace RaceTrack
{
    public struct RaceEdge
    {
        public int From;
        public int To;

        public RaceEdge(int from, int to)
        {
            From = from;
            To = to;
        }
    }
}
