/*
 * Keeps the crossing count and the last side of one tracked point against a shared CrossOverEdge,
 * passing both by ref to the edge for each new position. The count starts at zero and can go
 * negative on backward crossings, and because the side starts at None the first position never
 * counts.
 */
namespace Misc
{
    public class LapCounter
    {
        private CrossOverEdge.AreaIndex currentAreaIndex;
        private int lapCount;

        private CrossOverEdge crossOverEdge;

        public LapCounter(CrossOverEdge crossOverEdge)
        {
            this.crossOverEdge = crossOverEdge;
            currentAreaIndex = CrossOverEdge.AreaIndex.None;
        }

        public int LapCount { get { return lapCount; } }
        public CrossOverEdge.AreaIndex CurrentAreaIndex { get { return currentAreaIndex; } }

        public void InputPosition(UnityEngine.Vector2 position)
        {
            crossOverEdge.UpdateLapCountAndAreaIndex(position, ref lapCount, ref currentAreaIndex);
        }
    }
}
