/*
 * Adjusts NPC car speeds relative to the hero car during a race, through one lazily built instance
 * whose tuning values come from the FunMakerConfig base class. StartState builds a TrickInfo
 * record for every NPC and for the hero, and it must run before UpdateState, which reads heroCar
 * and heroTrickInfo. Once Active is set and the refresh timer fires, UpdateState reloads distance,
 * rank and lap data from RaceSceneData and applies the current phase's rule. In phase A each NPC
 * follows a treatment picked by the hero's and the NPC's ranks until the hero reaches the
 * checkpoint. After that, expected speeds are held inside the band chosen by TrackDifficulty and
 * by whether the NPC is near the hero.
 */
namespace Misc
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using RaceTrack;
    using UnityEngine;

    /// <summary>
    /// FunMaker.
    /// </summary>
    public class FunMaker : FunMakerConfig
    {
        /// <summary>
        /// Stage of the race. UpdateState dispatches on it, and Reset and StartState set it back to
        /// A.
        /// </summary>
        private enum Phase
        {
            A,
            B,
            C,
        }

        /// <summary>
        /// Total laps of the current race mode, compared with the hero's lap count to detect the
        /// checkpoint.
        /// </summary>
        private int lapCount;
        private CrudeElapsedTimer timer;
        private Phase phase;
        private Car heroCar;
        /// <summary>
        /// Hero's ranking and distances, rewritten on each refresh. SpeedUpNpcCar and
        /// SlowDownNpcCar measure NPC offsets against its FinishedDistance.
        /// </summary>
        private TrickInfo heroTrickInfo;
        /// <summary>
        /// One record per NPC, keyed by the car. Dictionary.Add throws on a duplicate key, so Reset
        /// must clear it before StartState fills it again.
        /// </summary>
        private IDictionary<Car, TrickInfo> npcCarTrickInfos = new Dictionary<Car, TrickInfo>();

        /// <summary>
        /// Private so that the only instance is the one built by Nested.
        /// </summary>
        private FunMaker()
        {
            this.Active = false;
            this.TrackDifficulty = 1;
            // The reader fills the inherited config properties, so the timer below is built with
            // the loaded RefreshTimeLength rather than the default of zero.
            FunMakerConfigTextAssetReader reader = new FunMakerConfigTextAssetReader(this, "Config/FunMakerConfig");
            reader.Read();
            this.timer = new CrudeElapsedTimer(this.RefreshTimeLength);
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public static FunMaker Instance
        {
            get
            {
                return Nested.Instance;
            }
        }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets.
        /// </summary>
        public int TrackDifficulty { get; set; }

        /// <summary>
        /// Gets.
        /// </summary>
        public float MinSpeedVisiable
        {
            get
            {
                // TrackDifficulty indexes arrays that the config constructor sizes to 3, so it
                // must stay in 0..2. The same rule holds for the three getters below.
                return this.VisibleSpeedIntervals[this.TrackDifficulty].Min;
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public float MaxSpeedVisiable
        {
            get
            {
                return this.VisibleSpeedIntervals[this.TrackDifficulty].Max;
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public float MinSpeedInvisiable
        {
            get
            {
                return this.InvisibleSpeedIntervals[this.TrackDifficulty].Min;
            }
        }

        /// <summary>
        /// Gets.
        /// </summary>
        public float MaxSpeedInvisiable
        {
            get
            {
                return this.InvisibleSpeedIntervals[this.TrackDifficulty].Max;
            }
        }

        /// <summary>
        /// StartState.
        /// </summary>
        public void StartState()
        {
            UnityEngine.Debug.Log("FunMaker Start");

            // Reset also sets Active to false, so UpdateState does nothing after StartState until
            // a caller sets Active again.
            this.Reset();

            this.lapCount = RaceModeFactory.CurrentRaceMode.TotalLap();
            this.phase = Phase.A;
            this.TrackDifficulty = LocalUserInfo.Instance.TrackLevel;
            foreach (NPCCar npc in RaceWorld.Instance.NpcCars)
            {
                TrickInfo info = new TrickInfo();
                info.Car = npc;
                info.IsVisible = true;
                // NormalSpeed keeps the car's starting maximum, so UseNormalSpeed can return to it
                // after the expected speed has been changed.
                info.ExpectedSpeed = npc.MaxSpeed;
                info.NormalSpeed = npc.MaxSpeed;
                // Rank starts as the car ID and is replaced by the real ranking on the first
                // RefreshTrickInfo.
                info.Rank = npc.ID;

                this.npcCarTrickInfos.Add(npc, info);
            }

            this.heroCar = TSingleton<CarManager>.Instance.GetHeroCar();
            this.heroTrickInfo = new TrickInfo();
            this.heroTrickInfo.Car = this.heroCar;
            this.heroTrickInfo.Rank = this.heroCar.ID;
        }

        /// <summary>
        /// UpdateState.
        /// </summary>
        public void UpdateState()
        {
            if (!this.Active)
            {
                return;
            }

            // Work is done only on frames where the timer reports at least one timeout. Otherwise
            // the method returns here, so speeds change once per refresh period, not once per
            // frame.
            this.timer.Advance(UnityEngine.Time.deltaTime);
            if (this.timer.TimeOutCount <= 0)
            {
                return;
            }

            // Positions and visibility are refreshed before the phase rule runs, because every
            // rule reads IsVisible, Rank and the distances.
            this.RefreshTrickInfo();

            if (this.phase == Phase.A)
            {
                this.UpdatePhaseA();
            }
            else if (this.phase == Phase.B)
            {
                this.UpdatePhaseB();
            }
            else if (this.phase == Phase.C)
            {
                this.UpdatePhaseC();
            }

            // Clears the timeout count so the next refresh waits for a new timeout.
            this.timer.ResetTimeOutCount();
        }

        /// <summary>
        /// UninitState.
        /// </summary>
        public void UninitState()
        {
            UnityEngine.Debug.Log("FunMaker Uninit");
            this.Reset();
        }

        private void UpdatePhaseA()
        {
            // The checkpoint handler makes a one-off adjustment. Until then, each NPC is
            // re-evaluated on every refresh.
            if (this.HeroCarHasArrivedAtCheckPoint())
            {
                this.OnHeroCarArrivesCheckPoint();
                this.phase = Phase.B;
            }
            else
            {
                foreach (TrickInfo info in this.npcCarTrickInfos.Values)
                {
                    this.ControlSpeedNpcCarInPhaseA(info);
                }
            }
        }

        private void UpdatePhaseB()
        {
            foreach (TrickInfo info in this.npcCarTrickInfos.Values)
            {
                // Only cars flagged when the hero arrived first at the checkpoint take part in the
                // final rush. Each one switches once it is closer to the goal in its lap than
                // FinalRushDistance.
                if (info.ShouldCheckToFinalRush && info.DistanceInLapFromGoal < this.FinalRushDistance)
                {
                    float maxSpeed = this.MaxSpeed(info.IsVisible);
                    // The target is passed through the visibility clamp, so it can never exceed
                    // that band's Max. For example, with Max 30 and a delta of 5, the result is
                    // 30.
                    this.SetClampedExpectedSpeedOfNpcCar(info, maxSpeed + this.FinalRushSpeedDelta);
                }
                else
                {
                    // A car's band can change between refreshes when it crosses the visible
                    // interval, so an expected speed that was valid before is pulled back into the
                    // new band.
                    if (!this.SpeedIsPermitted(info.IsVisible, info.ExpectedSpeed))
                    {
                        this.SetClampedExpectedSpeedOfNpcCar(info, info.ExpectedSpeed);
                    }
                }
            }
        }

        /// <summary>
        /// Same clamping as phase B, without the final rush branch.
        /// </summary>
        private void UpdatePhaseC()
        {
            foreach (TrickInfo info in this.npcCarTrickInfos.Values)
            {
                if (!this.SpeedIsPermitted(info.IsVisible, info.ExpectedSpeed))
                {
                    this.SetClampedExpectedSpeedOfNpcCar(info, info.ExpectedSpeed);
                }
            }
        }

        /// <summary>
        /// Returns to the idle state: inactive, no NPC records, timer restarted, phase A. heroCar
        /// and heroTrickInfo keep their old values until the next StartState.
        /// </summary>
        private void Reset()
        {
            this.Active = false;
            this.npcCarTrickInfos.Clear();
            this.timer.Reset();
            this.phase = Phase.A;
        }

        /// <summary>
        /// Adds a signed delta to the current expected speed and clamps the sum to the band for the
        /// car's visibility. The sign of the delta comes from the config values.
        /// </summary>
        private void SetClampedExpectedSpeedDelta(TrickInfo info, float speedDelta)
        {
            if (info.IsVisible)
            {
                info.SetExpectedSpeed(this.ClampSpeedVisible(info.ExpectedSpeed, speedDelta));
            }
            else
            {
                info.SetExpectedSpeed(this.ClampSpeedInvisible(info.ExpectedSpeed, speedDelta));
            }
        }

        private float ClampSpeed(TrickInfo info, float speed)
        {
            return info.IsVisible ? this.ClampSpeedVisible(speed) : this.ClampSpeedInvisible(speed);
        }

        private float MinSpeed(bool isVisile)
        {
            return isVisile ? this.MinSpeedVisiable : this.MinSpeedInvisiable;
        }

        private float MaxSpeed(bool isVisile)
        {
            return isVisile ? this.MaxSpeedVisiable : this.MaxSpeedInvisiable;
        }

        /// <summary>
        /// Both bounds are inclusive, unlike Interval.HitTest.
        /// </summary>
        private bool SpeedIsPermitted(bool isVisile, float speed)
        {
            return speed >= this.MinSpeed(isVisile) && speed <= this.MaxSpeed(isVisile);
        }

        private float ClampSpeedVisible(float speed)
        {
            return Mathf.Clamp(speed, this.MinSpeedVisiable, this.MaxSpeedVisiable);
        }

        private float ClampSpeedVisible(float speed, float deltaSpeed)
        {
            return this.ClampSpeedVisible(speed + deltaSpeed);
        }

        private float ClampSpeedInvisible(float speed)
        {
            return Mathf.Clamp(speed, this.MinSpeedInvisiable, this.MaxSpeedInvisiable);
        }

        private float ClampSpeedInvisible(float speed, float deltaSpeed)
        {
            return this.ClampSpeedInvisible(speed + deltaSpeed);
        }

        private bool HeroCarHasArrivedAtCheckPoint()
        {
            // True when the hero's lap count equals the race's total laps and it is within
            // CheckPointRatio of a lap from the goal. For example, with a ratio of 0.3 and a
            // 1000-unit lap, it is true within 300 units.
            return this.lapCount == this.heroTrickInfo.Laps && this.heroTrickInfo.DistanceInLapFromGoal < this.CheckPointRatio * RaceWorld.Instance.RacingLine.LapLength;
        }

        private void OnHeroCarArrivesCheckPoint()
        {
            // Rank 1 means the hero leads. Every NPC gets a catch-up adjustment and is flagged for
            // the phase B final rush.
            if (this.heroTrickInfo.Rank == 1)
            {
                this.phase = Phase.B;
                foreach (TrickInfo info in this.npcCarTrickInfos.Values)
                {
                    this.SpeedUpNpcCar(info);
                    info.ShouldCheckToFinalRush = true;
                }
            }
            else
            {
                this.phase = Phase.C;
                // Each NPC ranked ahead of the hero gets the slow-down adjustment. A rank of 0 or
                // below changes no speeds here.
                if (this.heroTrickInfo.Rank > 1)
                {
                    foreach (TrickInfo info in this.npcCarTrickInfos.Values)
                    {
                        if (info.Rank < this.heroTrickInfo.Rank)
                        {
                            this.SlowDownNpcCar(info);
                        }
                    }
                }
            }
        }

        private float RandomSpeed()
        {
            return Random.Range(this.MinSpeedVisiable, this.MaxSpeedVisiable);
        }

        private void RefreshTrickInfo()
        {
            // One PlayerData value is reused by reference for the hero and every NPC. Each call
            // overwrites all four fields that are copied out.
            PlayerData playerData = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)this.heroCar.ID, ref playerData);
            TrickInfo heroInfo = this.heroTrickInfo;
            heroInfo.FinishedDistance = playerData.distanceFromBeginning;
            heroInfo.DistanceInLapFromGoal = playerData.distanceInLapFromGoal;
            heroInfo.Rank = playerData.Ranking;
            heroInfo.Laps = playerData.CurLaps;

            foreach (TrickInfo info in this.npcCarTrickInfos.Values)
            {
                RaceSceneData.GetPlayerData((ulong)info.Car.ID, ref playerData);
                info.FinishedDistance = playerData.distanceFromBeginning;
                info.DistanceInLapFromGoal = playerData.distanceInLapFromGoal;
                info.Rank = playerData.Ranking;
                info.Laps = playerData.CurLaps;

                // A positive distance means the NPC is ahead of the hero. HitTest excludes both
                // ends, so a car exactly on a bound counts as not visible.
                float dist = info.FinishedDistance - this.heroTrickInfo.FinishedDistance;
                info.IsVisible = this.VisibleInterval.HitTest(dist);
            }
        }

        private void SetClampedExpectedSpeedOfNpcCar(TrickInfo info, float speed)
        {
            if (info.IsVisible)
            {
                info.SetExpectedSpeed(this.ClampSpeedVisible(speed));
            }
            else
            {
                info.SetExpectedSpeed(this.ClampSpeedInvisible(speed));
            }
        }

        /// <summary>
        /// Applies the matrix treatment for this rank pair. None, or any value not listed, leaves
        /// the car's speed as it is.
        /// </summary>
        private void ControlSpeedNpcCarInPhaseA(TrickInfo info)
        {
            float dist = info.FinishedDistance - this.heroTrickInfo.FinishedDistance;

            // GetSpeedTreatment indexes the matrix with rank minus 1, so both ranks must be
            // 1-based and fit the loaded matrix, or the list indexer throws.
            SpeedTreatment treatment = GetSpeedTreatment(this.heroTrickInfo.Rank, info.Rank);

            switch (treatment)
            {
                case SpeedTreatment.Down:
                    this.SlowDownNpcCar(info, dist);
                    break;
                case SpeedTreatment.Up:
                    this.SpeedUpNpcCar(info, dist);
                    break;
                case SpeedTreatment.Normal:
                    this.UseNormalSpeed(info);
                    break;
                default:
                    break;
            }
        }

        private void SlowDownNpcCar(TrickInfo info)
        {
            float dist = info.FinishedDistance - this.heroTrickInfo.FinishedDistance;
            this.SlowDownNpcCar(info, dist);
        }

        /// <summary>
        /// Acts only when the NPC is ahead of the hero (positive offset). A car behind the hero or
        /// level with it is left alone.
        /// </summary>
        private void SlowDownNpcCar(TrickInfo info, float offset)
        {
            if (offset > 0)
            {
                // Picks the delta by distance. If the thresholds are 20 and 50, an offset of 10
                // uses delta 1, 30 uses delta 2, and 80 uses delta 3. The delta is added, not
                // subtracted.
                float speedDelta = offset < this.SlowDownThreshold1 ? this.SlowDownSpeedDelta1 : offset < this.SlowDownThreshold2 ? this.SlowDownSpeedDelta2 : this.SlowDownSpeedDelta3;
                this.SetClampedExpectedSpeedDelta(info, speedDelta);
            }
        }

        private void SpeedUpNpcCar(TrickInfo info)
        {
            float dist = info.FinishedDistance - this.heroTrickInfo.FinishedDistance;
            this.SpeedUpNpcCar(info, dist);
        }

        /// <summary>
        /// Acts only when the NPC is behind the hero (negative offset).
        /// </summary>
        private void SpeedUpNpcCar(TrickInfo info, float offset)
        {
            if (offset < 0)
            {
                // The comparisons use greater-than, so the thresholds are read as negative
                // offsets. With -20 and -50, an offset of -10 uses delta 1, -30 uses delta 2, and
                // -80 uses delta 3.
                float speedDelta = offset > this.SpeedUpThreshold1 ? this.SpeedUpSpeedDelta1 : offset > this.SpeedUpThreshold2 ? this.SpeedUpSpeedDelta2 : this.SpeedUpSpeedDelta3;
                this.SetClampedExpectedSpeedDelta(info, speedDelta);
            }
        }

        /// <summary>
        /// Clamps to the visible band whether or not the car is visible.
        /// </summary>
        private void UseNormalSpeed(TrickInfo info)
        {
            float clampedNormalSpeed = this.ClampSpeedVisible(info.NormalSpeed);
            info.SetExpectedSpeed(clampedNormalSpeed);
        }

        private class Nested
        {
            /// <summary>
            /// The explicit static constructor stops the runtime from marking Nested as
            /// beforefieldinit. Instance is then created on first access, and the runtime's type
            /// initialization makes that creation thread-safe.
            /// </summary>
            [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "ForSingleton")]
            static Nested()
            {
            }

            /// <summary>
            /// Only instance of FunMaker, returned by FunMaker.Instance.
            /// </summary>
            internal static readonly FunMaker Instance = new FunMaker();

            public Nested()
            {
            }
        }

        /// <summary>
        /// Per-car snapshot of race data plus the speed currently imposed on that car.
        /// SetExpectedSpeed writes the speed through to the car.
        /// </summary>
        public class TrickInfo
        {
            private bool shouldCheckToFinalRush;

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>Car.</value>
            public Car Car { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>ExpectedSpeed.</value>
            public float ExpectedSpeed { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>IsVisible.</value>
            public bool IsVisible { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>FinishedDistance.</value>
            public float FinishedDistance { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>DistanceInLapFromGoal.</value>
            public float DistanceInLapFromGoal { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>Laps.</value>
            public int Laps { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>Rank.</value>
            public int Rank { get; set; }

            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>NormalSpeed.</value>
            public float NormalSpeed { get; set; }
            
            /// <summary>
            /// Gets or sets.
            /// </summary>
            /// <value>ShouldCheckToFinalRush.</value>
            public bool ShouldCheckToFinalRush
            {
                get
                {
                    return this.shouldCheckToFinalRush;
                }

                set
                {
                    this.shouldCheckToFinalRush = value;
                }
            }

            /// <summary>
            /// Sets expected speed.
            /// </summary>
            /// <param name="speed"> The expected speed.</param>
            public void SetExpectedSpeed(float speed)
            {
                // Stores the speed, then sets the car's maximum and limit to it, so the car is
                // actually held to the value chosen by the phase rules.
                this.ExpectedSpeed = speed;
                this.Car.MaxSpeed = speed;
                this.Car.LimitSpeed(speed);

                // A target above the car's configured top speed also raises motor force to 1.5 and
                // turn scale to 3.5, so the car can reach and hold it. Otherwise both go back to
                // 1.
                if (this.ExpectedSpeed > this.Car.GetConfigMaxSpeed)
                {
                    this.Car.MotorForceScale = 1.5f;
                }
                else
                {
                    this.Car.MotorForceScale = 1.0f;
                }

                if (this.ExpectedSpeed > this.Car.GetConfigMaxSpeed)
                {
                    this.Car.MaxTurnScale = 3.5f;
                }
                else
                {
                    this.Car.MaxTurnScale = 1.0f;
                }
            }
        }
    }
}
