namespace Misc
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// FunMakerConfig.
    /// </summary>
    public class FunMakerConfig
    {
        /// <summary>
        /// SpeedTreatment.
        /// </summary>
        public enum SpeedTreatment
        {
            /// <summary>
            /// None.
            /// </summary>
            None,
            
            /// <summary>
            /// Normal.
            /// </summary>
            Normal,
            
            /// <summary>
            /// Up.
            /// </summary>
            Up,
            
            /// <summary>
            /// Down.
            /// </summary>
            Down,
        }

        /// <summary>
        /// A closed interval.
        /// </summary>
        public struct Interval
        {
            /// <summary>
            /// Min.
            /// </summary>
            public float Min;

            /// <summary>
            /// Max.
            /// </summary>
            public float Max;

            /// <summary>
            /// Initializes a new instance of the <see cref="Interval" /> struct.
            /// </summary>
            /// <param name="min">Min.</param>
            /// <param name="max">Max.</param>
            public Interval(float min, float max)
            {
                this.Min = min;
                this.Max = max;
            }

            /// <summary>
            /// HitTest.
            /// </summary>
            /// <param name="x">x.</param>
            /// <returns>true or false.</returns>
            public bool HitTest(float x)
            {
                // Both ends are excluded: x equal to Min or Max returns false.
                return x < this.Max && x > this.Min;
            }

            /// <summary>
            /// Returns a string that represents the interval.
            /// </summary>
            /// <returns>interval.</returns>
            public override string ToString()
            {
                return "[" + this.Min + ", " + this.Max + "]";
            }
        }

        /// <summary>
        /// speedTreatmentMatrix.
        /// </summary>
        public IList<IList<SpeedTreatment>> speedTreatmentMatrix = new List<IList<SpeedTreatment>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FunMakerConfig"/> class.
        /// </summary>
        public FunMakerConfig()
        {
            // Three entries each, one per track difficulty; TrackDifficulty indexes them directly
            // from 0.
            this.VisibleSpeedIntervals = new Interval[3];
            this.InvisibleSpeedIntervals = new Interval[3];
        }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>RefreshTimeLength.</value>
        public float RefreshTimeLength { get; set; }
         
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>VisibleInterval.</value>
        public Interval VisibleInterval { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>CheckPointRatio.</value>
        public float CheckPointRatio { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>FinalRushDistance.</value>
        public float FinalRushDistance { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>FinalRushSpeedDelta.</value>
        public float FinalRushSpeedDelta { get; set; }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SlowDownThreshold1.</value>
        public float SlowDownThreshold1 { get; set; }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SlowDownThreshold2.</value>
        public float SlowDownThreshold2 { get; set; }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SlowDownSpeedDelta1.</value>
        public float SlowDownSpeedDelta1 { get; set; }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SlowDownSpeedDelta2.</value>
        public float SlowDownSpeedDelta2 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SlowDownSpeedDelta3.</value>
        public float SlowDownSpeedDelta3 { get; set; }
        
        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SpeedUpThreshold1.</value>
        public float SpeedUpThreshold1 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SpeedUpThreshold2.</value>
        public float SpeedUpThreshold2 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SpeedUpSpeedDelta1.</value>
        public float SpeedUpSpeedDelta1 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SpeedUpSpeedDelta2.</value>
        public float SpeedUpSpeedDelta2 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>SpeedUpSpeedDelta3.</value>
        public float SpeedUpSpeedDelta3 { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>VisibleSpeedIntervals.</value>
        public Interval[] VisibleSpeedIntervals { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        /// <value>InvisibleSpeedIntervals.</value>
        public Interval[] InvisibleSpeedIntervals { get; set; }

        /// <summary>
        /// GetSpeedTreatment.
        /// </summary>
        /// <param name="heroCarRank">heroCarRank.</param>
        /// <param name="npcCarRank">npcCarRank.</param>
        /// <returns>speed treatment.</returns>
        public SpeedTreatment GetSpeedTreatment(int heroCarRank, int npcCarRank)
        {
            // Ranks are 1-based, so rank 1 reads row or column 0. Rows are the hero's rank,
            // columns the NPC car's; a rank of 0 or beyond the matrix size throws from the list
            // indexer.
            return this.speedTreatmentMatrix[heroCarRank - 1][npcCarRank - 1];
        }

        /// <summary>
        /// LogMatrix.
        /// </summary>
        public void LogMatrix()
        {
            Debug.Log("LogMatrix ...");
            // Rows are numbered from 1 to match the hero rank they stand for.
            int i = 1;
            foreach (IList<SpeedTreatment> row in this.speedTreatmentMatrix)
            {
                string s = "  " + i + ": ";
                foreach (SpeedTreatment speedTreatment in row)
                {
                    // Each treatment prints as one letter so a row reads as a compact line: d
                    // down, u up, n normal, z none.
                    s += SpeedTreatment2String(speedTreatment) + " ";
                }

                Debug.Log(s);
                i++;
            }
        }

        /// <summary>
        /// LogVisibleSpeedIntervals.
        /// </summary>
        public void LogVisibleSpeedIntervals()
        {
            Debug.Log("VisibleSpeedIntervals");
            LogSpeedIntervals(this.VisibleSpeedIntervals);
        }

        /// <summary>
        /// LogInvisibleSpeedIntervals.
        /// </summary>
        public void LogInvisibleSpeedIntervals()
        {
            Debug.Log("InvisibleSpeedIntervals");
            LogSpeedIntervals(this.InvisibleSpeedIntervals);
        }

        /// <summary>
        /// Shared by both interval log methods; prints one line per difficulty level.
        /// </summary>
        private static void LogSpeedIntervals(Interval[] intervals)
        {
            // Counted from 0 to match TrackDifficulty.
            int i = 0;
            foreach (Interval interval in intervals)
            {
                Debug.Log("  " + i + " :" + interval);
                i++;
            }
        }

        private static string SpeedTreatment2String(SpeedTreatment treatment)
        {
            switch (treatment)
            {
                case SpeedTreatment.Down:
                    return "d";
                case SpeedTreatment.Up:
                    return "u";
                case SpeedTreatment.Normal:
                    return "n";
                case SpeedTreatment.None:
                    return "z";
                default:
                    // Values outside the enum print as a blank, keeping the one-character spacing.
                    return " ";
            }
        }
    }
}
