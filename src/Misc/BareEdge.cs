/*
 * A plain value holding two 2D endpoints and their difference vector, with a helper that lengthens
 * a segment equally at both ends.
 */
using UnityEngine;

namespace Misc
{
    public struct BareEdge
    {
        public Vector2 From;
        public Vector2 To;

        public BareEdge(Vector2 from, Vector2 to)
        {
            From = from;
            To = to;
        }

        public Vector2 Vector { get { return To - From; } }

        public static BareEdge Extend(float length, Vector2 from, Vector2 to)
        {
            // Example: from (0,0), to (4,0) and length 1 give an edge from (-1,0) to (5,0).
            Vector2 offset = length * (to - from).normalized;
            return new BareEdge(from - offset, to + offset);
        }
    }
}
