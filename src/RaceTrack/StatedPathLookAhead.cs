/*
 * Tracks a moving position along a path look-ahead: Update stores the position, then either
 * rebuilds the look-ahead with Reset or moves it forward with Advance, depending on the edge
 * lookup.
 */
using Misc;
using UnityEngine;

namespace RaceTrack
{
    public class StatedPathLookAhead : PathLookAhead
    {
        public StatedPathLookAhead()
        {

        }

        public Vector2 Pos
        {
            get;
            set;
        }

        public void Update(Vector2 position)
        {
            Pos = position;
            
            if (!Available)
            {
                Reset(position);
                return;
            }

            int index = GetLookAheadEdgeIndexOfPoint(position);
            // A negative index resets, a positive one advances by that index, and zero leaves the
            // look-ahead as it is.
            if (index < 0)
            {
                Reset(position);
            }
            else if (index > 0)
            {
                Advance(index);
            }
        }
    }
}
