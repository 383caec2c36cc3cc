/*
 * Classifies 2D points against a directed segment and counts signed crossings of it. A point is
 * None when its projection falls outside the segment's span; otherwise it is Left or Right by its
 * side of the from-to direction. UpdateLapCountAndAreaIndex compares the new class with the
 * previous one held by the caller. Moving from Left directly to Right adds one and Right to Left
 * subtracts one, while a move into, out of or through None changes nothing.
 */
using UnityEngine;

namespace Misc
{
    public class CrossOverEdge
    {
        public enum AreaIndex
        {
            None,
            Left,
            Right
        }

        private Vector2 fromPos, toPos;
        /// <summary>
        /// SetEdge caches these so that each classification needs only two dot products.
        /// </summary>
        private Vector2 forward, left;
        private float length;

        public CrossOverEdge(Vector2 fromPos, Vector2 toPos)
        {
            SetEdge(fromPos, toPos);
        }

        public Vector2 FromPos { get { return fromPos; } }
        public Vector2 ToPos { get { return toPos; } }

        public void UpdateLapCountAndAreaIndex(Vector2 position,
            ref int lapCount, ref AreaIndex areaIndex)
        {
            var nextAreaIndex = CalculateAreaIndx(position);
            switch (areaIndex)
            {
                case AreaIndex.Left:
                    if (nextAreaIndex == AreaIndex.Right)
                    {
                        ++lapCount;
                    }
                    break;
                case AreaIndex.Right:
                    if (nextAreaIndex == AreaIndex.Left)
                    {
                        --lapCount;
                    }
                    break;
            }
            areaIndex = nextAreaIndex;
        }

        public void SetEdge(Vector2 fromPos, Vector2 toPos)
        {
            this.fromPos = fromPos;
            this.toPos = toPos;
            forward = (toPos - fromPos).normalized;
            left = forward.RotateLeft();
            length = (toPos - fromPos).magnitude;
        }
        
        public AreaIndex CalculateAreaIndx(Vector2 position)
        {
            AreaIndex areaIndex;
            var diff = position - fromPos;
            var distance = Vector2.Dot(diff, forward);
            // Example: an edge from (0,0) to (10,0) has length 10, so a point projecting to 5 is
            // inside, and one projecting to -1 or 11 is None. A side product of exactly zero
            // counts as Right.
            if (distance < 0 || distance > length)
            {
                areaIndex = AreaIndex.None;
            }
            else
            {
                var dist = Vector2.Dot(diff, left);
                areaIndex = (dist > 0) ? AreaIndex.Left : AreaIndex.Right;
            }
            return areaIndex;
        }
    }
}
