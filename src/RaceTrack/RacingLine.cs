using Misc;
using System;
using System.Linq;
using UnityEngine;

namespace RaceTrack
{
    /// <summary>
    /// A racing line is a race graph with a chosen end node, whose per-node DistanceFromGoal values
    /// measure lap progress.
    /// </summary>
    public class RacingLine : RaceGraph
    {
        Misc.CrossOverEdge crossOverEdge;
        /// <summary>
        /// Stays -1 until it is set, so EndNode and LapLength are only meaningful after EndIndex is
        /// assigned.
        /// </summary>
        int endIndex = -1;

        #region public

        public RacingLine()
        {

        }

        public int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }

        public RaceNode EndNode
        {
            get { return Node(EndIndex); }
        }

        public Misc.CrossOverEdge CrossOverEdge
        {
            get { return crossOverEdge; }
        }

        public float LapLength
        {
            // The lap length is the distance along the line from the end node back to itself, so
            // the end node must be filled in first.
            get { return EndNode.DistanceFromGoal; }
        }

        public void SetDistanceFromGoalOnNode(int nodeIndex)
        {
            SetDistanceFromGoalOnNode(nodeIndex, EndIndex);
        }

        /// <summary>
        /// Test if an object standing at position with a direction would go the reverse direction of the racing line.
        /// Assumption: the object must be within one edge's box at any time.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public bool IsGoingReversely(Vector2 position, Vector2 direction)
        {
            // This stays false when the position lies in no edge block, so a car off the line is
            // never reported as reversed.
            bool test = false;
            
            foreach (RichEdge edge in RichEdgesNearPos(position))
            {
                if (edge.PositionInEdgeBlock(position))
                {
                    test = true;
                    // One matching edge whose direction agrees with the car is enough to clear it.
                    // Only if every edge containing the position points against the car does the
                    // method return true.
                    if (Vector2.Dot(direction, edge.Vector) >= 0)
                    {
                        return false;
                    }
                }
            }

            return test;
        }

        /// <summary>
        /// Get the distance between the position to the line's end, along the line.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public float GetDistanceFromGoal(Vector2 position)
        {
            int startIndex = QueryClosestNode(position).Index;
            RaceNode startNode = Node(startIndex);
            return startNode.DistanceFromGoal;
        }

        /// <summary>
        /// Get the length between the position to the beginning of the lap.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="laps"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public float GetDistanceFromBeginning(Vector2 position, int laps, CrossOverEdge.AreaIndex index, out float distanceInLapFromGoal)
        {
            if (laps <= 0)
            {
                distanceInLapFromGoal = 0;
                return 0;
            }

            int startIndex = QueryClosestNode(position).Index;
            Vector2 closestPos = Node(startIndex).Pos;

            // Only the first outgoing edge is used, so on a branching node the projection follows
            // whichever edge is listed first.
            int toIndex = QueryEdgesByFromNode(startIndex)[0].To;
            RaceNode toNode = Node(toIndex);
            Vector2 toPos = toNode.Pos;
            Vector2 lineDir = (toPos - closestPos).normalized;
            
            // On the left side of the crossover, a car next to the end node has already passed the
            // goal, so its remaining distance restarts at 0 rather than the full lap.
            float distanceSinceToNodeFromGoal = (index == CrossOverEdge.AreaIndex.Left) && (toIndex == EndIndex || startIndex == EndIndex) ?
                0 : toNode.DistanceFromGoal;

            // This projects the position onto the segment leading to the next node. For example,
            // with toNode at 50 and the car 3 units short of it, the result is 53.
            distanceInLapFromGoal = distanceSinceToNodeFromGoal + Vector2.Dot(lineDir, toPos - position);
            // With laps counted down to the finish: a lap length of 100, 2 laps and 53 remaining
            // in this lap gives 200 - 53 = 147.
            float distanceFromStart = LapLength * laps - distanceInLapFromGoal;
            return Mathf.Max(0, distanceFromStart);
        }

        /// <summary>
        /// Randomly pick the index of a next node from a node. The returned node is also guaranteed to lead to the end node.
        /// </summary>
        /// <param name="index">Index of starting node</param>
        public int RandomGetNextNodeIndexOfNode(int index)
        {
            int count = NextNodeCount(index);
            // The call to Random is skipped when there is only one branch, so the random sequence
            // is not advanced on straight sections.
            int rand = count == 1 ? 0 : UnityEngine.Random.Range(0, count);
            return NextNodeIndexOfNode(index, rand);
        }

        /// <summary>
        /// Randomly pick a next node from a node. The returned node is also guaranteed to lead to the end node.
        /// </summary>
        /// <param name="index">Index of starting node</param>
        public RaceNode RandomGetNextNodeOfNode(int index)
        {
            int newIndex = RandomGetNextNodeIndexOfNode(index);
            return Node(newIndex);
        }

        public void CreateCrossOverEdge(Vector2 fromPos, Vector2 toPos)
        {
            crossOverEdge = new CrossOverEdge(fromPos, toPos);
        }

        #endregion

        #region Private

        float SetDistanceFromGoalOnNode(int nodeIndex, int goalIndex)
        {
            RaceNode node = Node(nodeIndex);
            // A finite value means the node is already solved. Nodes must therefore start at
            // PositiveInfinity for this memoisation and the recursion to work.
            if (node.DistanceFromGoal < float.PositiveInfinity)
            {
                return node.DistanceFromGoal;
            }

            Vector2 pos = node.Pos;

            float maxNextDist = 0;
            foreach (RaceNode nextNode in NextNodes(nodeIndex))
            {
                // The goal counts as distance 0 so the recursion stops there instead of going
                // around the loop again.
                float nextDist = nextNode.Index == goalIndex ? 0 : SetDistanceFromGoalOnNode(nextNode.Index, goalIndex);
                // Where branches split, the longest path to the goal is kept, so each node stores
                // the worst-case distance.
                maxNextDist = Mathf.Max(maxNextDist, nextDist + Vector2Ex.Distance(pos, nextNode.Pos));
            }

            node.DistanceFromGoal = maxNextDist;
            return maxNextDist;
        }

        #endregion
    }
}
