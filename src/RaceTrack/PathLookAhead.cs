/*
 * Keeps a short window of racing-line node indices ahead of a moving point and exposes the edges
 * between them. Reset seeds the window at a start node and fills it to Capacity with randomly
 * chosen successors. Update finds which window edge holds the point and moves on past the edges
 * already left behind; if the point has left them all, it reseeds from the point. Membership is
 * tested against each edge lengthened by EdgeExtentLength and widened by its nodes' left and right
 * widths. The distance and angle helpers measure against a window edge, edge 0 by default.
 */
using Misc;
using RaceTrack;
using UnityEngine;

namespace RaceTrack
{
    public class PathLookAhead : PathLookAheadBase
    {
        // for extended length
        public const float EdgeExtentLength = 4f;
        
        // How many nodes to look ahead
        public int NodeCount
        {
            get
            {
                return NodeIndexQueue.Size;
            }
        }

        // How many edges to look ahead
        public int EdgeCount
        {
            get
            {
                // Edges join consecutive nodes, so 5 nodes give 4 edges; an empty window gives 0
                // rather than -1.
                int edgeCount = NodeIndexQueue.Size - 1;
                
                return (edgeCount < 0) ? 0 : edgeCount;
            }
        }

        public RaceNode TargetNode
        {
            get
            {
                // Index 1 is the end of the first edge. With fewer than 2 nodes the error is
                // logged and the lookup still runs.
                if (NodeCount < 2)
                {
                    Debug.LogError("PathLookAhead: There is no target node!");
                }
                return GetNodeByLookAheadIndex(1);
            }
        }

        public void Reset(int index)
        {
            // The base Reset clears the window and seeds it with index; the loop then appends
            // random successors until Capacity nodes are held.
            base.Reset(index);

            while (NodeIndexQueue.Size < Capacity)
            {
                Advance();
            }
        }

        public static BareEdge ExtendedEdge(Vector2 from, Vector2 to)
        {
            return BareEdge.Extend(EdgeExtentLength, from, to);
        }

        public void Reset(Vector2 position)
        {
            Debug.LogWarning("PathLookAhead.Reset");
            // Takes the first racing-line edge whose widened block contains the position. If none
            // does, the window is left empty, so Available is false and the next Update tries
            // again.
            foreach (var edge in RacingLine.Edges)
            {
                if (PositionInEdgeBlock(position, edge.From, edge.To))
                {
                    Reset(edge.From);
                    return;
                }
            }

            Reset();
        }

        public void Update(Vector2 position)
        {
            // An empty or single-node window has no edge to test against.
            if (!Available)
            {
                Reset(position);
                return;
            }

            // An index of k means the point has passed the first k window edges.
            int lookAheadEdgeIndex = GetLookAheadEdgeIndexOfPoint(position);

            // Has lost the trace, try again
            if (lookAheadEdgeIndex < 0)
            {
                Reset(position);
                return;
            }

            if (lookAheadEdgeIndex > 0)
            {
                // Appends k new nodes ahead, so the window moves on by the edges already passed; k
                // of 0 needs no change.
                Advance(lookAheadEdgeIndex);
            }
        }

        public void DrawGizmos()
        {
            var color = Gizmos.color;
            // Saves the Gizmos colour and restores it afterwards, so other drawing is unaffected.
            Gizmos.color = Color.cyan;
            foreach (var node in Nodes())
            {
                // Each circle has radius EdgeExtentLength, showing how far edges are lengthened
                // around each node.
                GizmosEx.DrawCircle(node.Pos, EdgeExtentLength);
            }
            Gizmos.color = color;
        }

        public System.Collections.Generic.IEnumerable<RaceNode> Nodes()
        {
            foreach (var index in NodeIndexQueue)
            {
                yield return RacingLine.Node(index);
            }
        }

        public struct Edge
        {
            public RaceNode From;
            public RaceNode To;

            public Edge(RaceNode from, RaceNode to)
            {
                From = from;
                To = to;
            }

            public float Magnitude
            {
                get
                {
                    return Vector2Ex.Distance(From.Pos, To.Pos);
                }
            }

            public Vector2 Forward
            {
                get
                {
                    // Unit direction from From to To; Right is that direction turned by
                    // RotateRight.
                    return (To.Pos - From.Pos).normalized;
                }
            }

            public Vector2 Right
            {
                get
                {
                    return Vector2Ex.RotateRight(To.Pos - From.Pos).normalized;
                }
            }
        }

        public System.Collections.Generic.IEnumerable<Edge> Edges()
        {
            // With fewer than 2 nodes, nothing is yielded.
            int count = NodeIndexQueue.Size - 1;
            if (count < 1)
            {
                yield break;
            }

            for (int i = 0; i < count; ++i)
            {
                yield return GetEdgeByLookAheadIndex(i);
            }
        }

        public System.Collections.Generic.IEnumerable<Edge> EdgesInReverseOrder()
        {
            int count = NodeIndexQueue.Size - 1;
            if (count < 1)
            {
                yield break;
            }

            // The same edges, from the farthest one back to edge 0.
            for (int i = (count - 1); i >= 0; --i)
            {
                yield return GetEdgeByLookAheadIndex(i);
            }
        }

        public int GetLookAheadEdgeIndexOfPoint(Vector2 p)
        {
            int i = 1;
            // Searches from the farthest edge, so where lengthened blocks overlap, the later edge
            // wins. i counts up from 1 through the reversed order, so EdgeCount - i is the forward
            // index. With 4 edges, a match on the first edge tested gives 4 - 1 = 3, and a match
            // on the last gives 0. Returns -1 when no edge holds the point.
            foreach (var e in EdgesInReverseOrder())
            {
                if (PositionInEdgeBlock(p, e.From.Index, e.To.Index))
                {
                    return EdgeCount - i;
                }

                ++i;
            }

            return -1;
        }
        
        public Edge GetEdgeByLookAheadIndex(int lookAheadEdgeIndex)
        {
            // Out of range logs a warning and returns an edge with null nodes. The out overload
            // reports the same case as false, without logging.
            if (lookAheadEdgeIndex < 0 || lookAheadEdgeIndex >= EdgeCount)
            {
                Debug.LogWarning("Invalid look-ahead-edge-index: " + lookAheadEdgeIndex);
                return new Edge(null, null);
            }

            return new Edge(
                GetNodeByLookAheadIndex(lookAheadEdgeIndex),
                GetNodeByLookAheadIndex(lookAheadEdgeIndex + 1));
        }

        public bool GetEdgeByLookAheadIndex(int lookAheadEdgeIndex, out Edge edge)
        {
            if (lookAheadEdgeIndex < 0 || lookAheadEdgeIndex >= EdgeCount)
            {
                edge = new Edge(null, null);
                return false;
            }

            edge = new Edge(
                RacingLine.Node(NodeIndexQueue[lookAheadEdgeIndex]),
                RacingLine.Node(NodeIndexQueue[lookAheadEdgeIndex + 1]));
            return true;
        }

        public RaceNode GetNodeByLookAheadIndex(int lookAheadNodeIndex)
        {
            return RacingLine.Node(NodeIndexQueue[lookAheadNodeIndex]);
        }
        
        // Put it here, but for client/server separation, 
        // I am thinking it should be moved to Monster.
        public float GetSignedDistanceFromPointToEdge(
            Vector2 p,
            int lookAheadEdgeIndex)
        {
            Edge edge;
            bool r = GetEdgeByLookAheadIndex(lookAheadEdgeIndex, out edge);
            if (!r)
            {
                Debug.LogError("GetSignedDistanceFromPointToEdge: Invalid look-ahead-edge-index: " +
                    lookAheadEdgeIndex);
            }

            // Signed distance from p to the line through the edge's two nodes; the sign tells
            // which side p lies on.
            return p.SignedDistanceFromPointToLine(
                edge.From.Pos, edge.To.Pos);
        }

        public float GetSignedDistanceFromPointToEdge(
            Vector2 p)
        {
            // Edge 0 is the one holding the owner's position after Update.
            return GetSignedDistanceFromPointToEdge(p, 0);
        }

        public float GetCosineToEdge(Vector2 direction, int lookAheadEdgeIndex)
        {
            Edge edge;
            bool r = GetEdgeByLookAheadIndex(lookAheadEdgeIndex, out edge);
            if (!r)
            {
                Debug.LogError("GetCosineToEdge: Invalid look-ahead-edge-index: " +
                    lookAheadEdgeIndex);
            }

            // Dot product with the unit edge direction; it is a cosine only if direction is unit
            // length too.
            return Vector2.Dot(direction, edge.Forward);
        }
        
        public float GetSignedDegreeToEdge(Vector2 direction, int lookAheadEdgeIndex)
        {
            Edge edge;
            bool r = GetEdgeByLookAheadIndex(lookAheadEdgeIndex, out edge);
            if (!r)
            {
                Debug.LogError("GetCosineToEdge: Invalid look-ahead-edge-index: " +
                    lookAheadEdgeIndex);
            }

            // Angle in degrees between direction and the edge running From to To, signed by which
            // way it turns.
            return Vector2Ex.SignedDegreeOfDirections(direction, edge.From.Pos, edge.To.Pos);
        }

        public float GetSignedDegreeToEdge(Vector2 direction)
        {
            return GetSignedDegreeToEdge(direction, 0);
        }

        static int CheckSquareDistanceFromPositionToLineWithExtent(Vector2 position,
            Vector2 from, Vector2 to, ref float sqrDistance)
        {
            // The segment is lengthened by EdgeExtentLength before measuring, matching the blocks
            // used for membership; the int result is whatever Vector2Ex reports.
            BareEdge extentedSegment = BareEdge.Extend(
                EdgeExtentLength, from, to);

            return Vector2Ex.SquareDistanceFromPointToLine(position, extentedSegment.From,
                extentedSegment.To, ref sqrDistance);
        }

        bool PositionIsAtFirstLookAheadEdge(Vector2 position)
        {
            int i = GetLookAheadEdgeIndexOfPoint(position);
            // True only when the point lies on the current edge rather than a later one.
            return 0 == i;
        }

        int CheckSquareDistanceFromPositionToLineWithExtent(Vector2 position,
            int indexFrom, int indexTo, ref float sqrDistance)
        {
            Vector2 from = RacingLine.Node(indexFrom).Pos;
            Vector2 to = RacingLine.Node(indexTo).Pos;

            return CheckSquareDistanceFromPositionToLineWithExtent(
                position, from, to, ref sqrDistance);
        }

        bool PositionInEdgeBlock(Vector2 position, int indexFrom, int indexTo)
        {
            RaceNode fromNode = RacingLine.Node(indexFrom);
            RaceNode toNode = RacingLine.Node(indexTo);

            // The ends come from the lengthened segment, while the side widths come from the
            // original nodes.
            BareEdge extended = BareEdge.Extend(
                EdgeExtentLength,
                fromNode.Pos, toNode.Pos);

            return position.PointInEdgeBlock(
                extended.From, fromNode.LeftWidth, fromNode.RightWidth, 
                extended.To, toNode.LeftWidth, toNode.RightWidth);
        }
    }
}
