/*
 * Holds the queue of racing-line node indices that PathLookAhead walks, capped at Capacity, and
 * grows it one node at a time by picking a random successor of the last node. The racing line is
 * read from RaceWorld when the object is constructed, so RaceWorld must exist first.
 */
using Misc;
using UnityEngine;

namespace RaceTrack
{
    public class PathLookAheadBase
    {
        protected const int Capacity = 5;

        // Cached for performance optimization.
        private RacingLine racingLine = RaceWorld.Instance.RacingLine;

        public PathLookAheadBase()
        {
            NodeIndexQueue = new CircularBuffer<int>(Capacity);
        }

        public bool Available
        {
            get
            {
                // Needs at least two nodes, which means at least one edge.
                return NodeIndexQueue.Size > 1;
            }
        }

        public CircularBuffer<int> NodeIndexQueue
        {
            get;
            set;
        }

        protected RacingLine RacingLine
        {
            get
            {
                return racingLine;
            }
        }

        public void Reset(int index)
        {
            Reset();
            NodeIndexQueue.Add(index);
        }

        public void Reset()
        {
            NodeIndexQueue.Clear();
        }

        // Advance to the next edge and put it into the queue
        protected void Advance()
        {
            int lastNodeIndex = NodeIndexQueue.Last;
            int nextNodeCount = RacingLine.NextNodeCount(lastNodeIndex);

            // The integer overload of Random.Range excludes its upper bound, so each of the
            // nextNodeCount branches is equally likely; with a single successor, index 0 is always
            // taken.
            int randIndexOfNextNode = Random.Range(0, nextNodeCount);
            int nextNodeIndex = RacingLine.NextNodeIndexOfNode(lastNodeIndex, randIndexOfNextNode);

            NodeIndexQueue.Add(nextNodeIndex);
        }

        protected void Advance(int count)
        {
            // Runs count times; a count of zero or less adds nothing.
            while (count-- > 0)
            {
                Advance();
            }
        }
    }
}
