using RaceTrack;
using UnityEngine;

namespace Misc
{
    /// <summary>
    /// A racing-line edge with its end nodes, so the lane widths are at hand. Its block is the same
    /// as PathLookAhead's: the edge extended by EdgeExtentLength at both ends, between the nodes'
    /// left and right borders.
    /// </summary>
    public class RichEdge
    {
        public RichEdge(RaceNode from, RaceNode to)
        {
            From = from;
            To = to;
        }

        public RaceNode From { get; private set; }
        public RaceNode To { get; private set; }

        public Vector2 Vector
        {
            get { return To.Pos - From.Pos; }
        }

        public bool PositionInEdgeBlock(Vector2 position)
        {
            BareEdge extended = PathLookAhead.ExtendedEdge(From.Pos, To.Pos);
            return position.PointInEdgeBlock(
                extended.From, From.LeftWidth, From.RightWidth,
                extended.To, To.LeftWidth, To.RightWidth);
        }
    }
}
