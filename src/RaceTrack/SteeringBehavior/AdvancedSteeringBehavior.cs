/*
 * Drives an AI race car by turning world queries into steering commands through a state machine.
 * Each frame UpdateState first calls CheckConditions, which refills the monster, vehicle, prop and
 * prop-box lists according to the car's AI profile traits. It then advances the machine, whose
 * transitions read those same lists, and CalculateSteering asks the current nested state for a
 * SteeringArgument. Setup order matters: AttachVehicle creates the look-ahead, AttachRacingLine
 * supplies the nodes, and MakeFSM must run before UpdateState because CheckConditions reads the
 * current state. A separate sticking timer can preempt every running state and force a reversing
 * escape.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Misc;

namespace RaceTrack.SteeringBehavior
{
    public class AdvancedSteeringBehavior
    {
        /// <summary>
        /// Used here only as the radius of the yellow circle drawn around the car in OnDrawGizmos.
        /// </summary>
        const float WayPointSeekDist = 7f;
        const float WallDetectionFeelerLength = 12f;
        const int FeelerCount = 3;
        const float TimeToCollisionThreshold = 2f;
        /// <summary>
        /// Start-out waits in seconds: a T2 start trait waits 0.5 and a T3 start trait waits 1
        /// before StartOut may hand over to PathFollowing.
        /// </summary>
        const float TimeToWaitAtStartOut1 = 0.5f;
        const float TimeToWaitAtStartOut2 = 1f;
        /// <summary>
        /// Radius passed to every WeakNear query in CheckConditions, so monsters, vehicles, props
        /// and prop boxes are only considered when the world returns them for this distance.
        /// </summary>
        const float CheckConditionsWeakDistanceThreshold = 5f;
        /// <summary>
        /// Length given to StickingMonitorTimer at construction; once that timer reports a timeout,
        /// IsInSticking turns true and every guarded state jumps to LeaveSticking.
        /// </summary>
        const float StickingTimeLength = 3f;
        /// <summary>
        /// Upper bound in seconds on the LeaveSticking reversal before the machine returns to
        /// PathFollowing.
        /// </summary>
        const float LeaveStickingTimeLength = 4f;

        public enum StateID
        {
            None,
            Init,
            StartOut,
            StartRun,
            PathFollowing,
            PathLookAhead,
            Braking,
            TurningAround,
            MonsterAvoidance,
            FrontVehicleAvoidance,
            BackVehicleAvoidance,
            FrontPropAvoidance,
            BackPropAvoidance,
            PropAcquiring,
            LeaveSticking,
        }
        /// <summary>
        /// Four-letter labels shown above the car by OnDrawGizmos when steering-state gizmos are
        /// on; the lookup uses the current state ID as the key.
        /// </summary>
        static Dictionary<StateID, string> stateToTextMapping = new Dictionary<StateID, string>()
        {
            { StateID.None,                     "None" },
            { StateID.Init,                     "Init" },
            { StateID.StartOut,                 "StOt" },
            { StateID.StartRun,                 "StRn" },
            { StateID.PathFollowing,            "PaFo" },
            { StateID.PathLookAhead,            "PaLA" },
            { StateID.MonsterAvoidance,         "MnAv" },
            { StateID.FrontVehicleAvoidance,    "FtVA" },
            { StateID.BackVehicleAvoidance,     "BkVA" },
            { StateID.PropAcquiring,            "PrAc" },
        };

        public IAutoCar Vehicle { get; set; }
        public RaceNode TargetNode { get; set; }
        /// <summary>
        /// These flags are the transition guards of the avoidance states, so they reflect whatever
        /// the last full CheckConditions scan put in the lists.
        /// </summary>
        public bool HasMonsterInMyWay { get { return MonstersToAvoid.Count > 0; } }
        public bool HasFrontVehicleToAvoid { get { return FrontVehiclesToAvoid.Count > 0; } }
        public bool HasBackVehicleToAvoid { get { return BackVehiclesToAvoid.Count > 0; } }
        public bool HasFrontPropToAvoid { get { return FrontPropsToAvoid.Count > 0; } }
        public bool HasBackPropToAvoid { get { return BackPropsToAvoid.Count > 0; } }
        /// <summary>
        /// True when SkillManager reports no held prop for this vehicle; it gates the prop-box
        /// search in CheckConditions.
        /// </summary>
        public bool NeedPropAcquiring { get { return !SkillManager.Instance.HasProp(Vehicle as Car); } }
        public bool HasTargetPropBox { get { return null != TargetPropBox; } }

        /// <summary>
        /// Requires both an enabled monitor and a timer that has timed out at least once;
        /// CheckConditions stops advancing the timer while in LeaveSticking, so this stays true for
        /// the whole escape until ResetStickingMonitor clears it.
        /// </summary>
        public bool IsInSticking { get { return StickingMonitorEnable && StickingMonitorTimer.TimeOutCount > 0; } }
        public bool StickingMonitorEnable { get; set; }
        /// <summary>
        /// Advanced by frame time in CheckConditions only while the monitor is enabled and the
        /// machine is outside LeaveSticking; the enable flag is set from outside through the public
        /// setter.
        /// </summary>
        public CrudeElapsedTimer StickingMonitorTimer { get; set; }

        IList<IMonster> MonstersToAvoid { get; set; }
        IList<IAutoCar> FrontVehiclesToAvoid { get; set; }
        IList<IAutoCar> BackVehiclesToAvoid { get; set; }
        /// <summary>
        /// Holds prop positions rather than prop objects, captured at scan time, so
        /// FrontPropAvoidanceState steers from where the prop was during the last scan.
        /// </summary>
        IList<Vector2> FrontPropsToAvoid { get; set; }
        IList<IProp> BackPropsToAvoid { get; set; }
        /// <summary>
        /// While non-null, this box carries one lock increment on behalf of this car;
        /// CheckConditions keeps that count balanced whenever the target changes.
        /// </summary>
        Prop TargetPropBox { get; set; }

        RacingLine racingLine;
        IObstacle firstTarget;
        /// <summary>
        /// Created in AttachVehicle, so gizmo drawing and the look-ahead steering paths need
        /// AttachVehicle to have run first.
        /// </summary>
        StatedPathLookAhead LookAhead { get; set; }

        /// <summary>
        /// Null means no wait is pending: CheckStartOutDone treats null as done, and InitStartOut
        /// only creates the timer for T2 and T3 start traits.
        /// </summary>
        SimpleElapsedTimer startOutTimer;

        SuperFSM<StateID, AdvancedSteeringBehavior> fsm;

        /// <summary>
        /// Creates every list empty so the Has* guards and gizmo loops can read them before the
        /// first scan; the sticking monitor starts disabled because the bool defaults to false.
        /// </summary>
        public AdvancedSteeringBehavior()
        {
            TargetNode = null;

            MonstersToAvoid = new List<IMonster>();
            FrontVehiclesToAvoid = new List<IAutoCar>();
            BackVehiclesToAvoid = new List<IAutoCar>();
            FrontPropsToAvoid = new List<Vector2>();
            BackPropsToAvoid = new List<IProp>();

            TargetPropBox = null;

            StickingMonitorTimer = new CrudeElapsedTimer(StickingTimeLength);
        }

        /// <summary>
        /// Also replaces the look-ahead with a fresh one, discarding any progress tracked for a
        /// previous vehicle.
        /// </summary>
        public void AttachVehicle(IAutoCar vehicle)
        {
            Vehicle = vehicle;
            LookAhead = new StatedPathLookAhead();
        }
        public void AttachRacingLine(RacingLine racingLine)
        {
            this.racingLine = racingLine;
        }

        public void AttachWalls(IList<Wall> walls)
        {
        }
        public void AttachObstacles(IList<IObstacle> obstacles)
        {
        }

        /// <summary>
        /// Builds the state graph; the single sticking transition object is shared and added to
        /// every created state except Init and LeaveSticking, so a detected stick can interrupt any
        /// of them.
        /// </summary>
        public void MakeFSM()
        {
            fsm = new SuperFSM<StateID, AdvancedSteeringBehavior>(this);
            // Its guard reads IsInSticking on this instance, which is why one object can serve all
            // states.
            var fromWherever2LeaveSticking = new SuperFSM<StateID, AdvancedSteeringBehavior>.DelegateTransition(
                    StateID.LeaveSticking,
                    this,
                    b => b.IsInSticking
                );

            // Init picks the opening by StartTrait: T0 goes to a boosted StartRun, T1 goes
            // straight to PathFollowing, and the always-true transition is added last after those
            // two checks.
            fsm.CreateState<InitState>(StateID.Init)
                .CreateTransition(StateID.StartRun, b => b.Vehicle.AIProfile.StartTrait == PlayerAIProfile.Trait.T0)
                .CreateTransition(StateID.PathFollowing, b => b.Vehicle.AIProfile.StartTrait == PlayerAIProfile.Trait.T1)
                .CreateTransition(StateID.StartOut, b => true)
                ;
            // After 0.3 seconds in this timed state, the machine moves to PathFollowing.
            fsm.CreateTimedState<StartRunState>(StateID.StartRun)
                .CreateTimedTransition(0.3f, StateID.PathFollowing)
                .AddTransition(fromWherever2LeaveSticking)
                ;
            // Leaves once CheckStartOutDone reports that the trait-dependent wait timer has run
            // out.
            fsm.CreateState<StartOutState>(StateID.StartOut)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.PathFollowing, b => b.CheckStartOutDone())
                ;
            fsm.CreateState<PathLookAheadState>(StateID.PathLookAhead)
                .AddTransition(fromWherever2LeaveSticking)
                ;
            // Hub state: each avoidance or acquiring state is entered from here when its list or
            // target is non-empty, and each returns here once its guard clears.
            fsm.CreateState<PathFollowingState>(StateID.PathFollowing)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.MonsterAvoidance, b => b.HasMonsterInMyWay)
                .CreateTransition(StateID.FrontVehicleAvoidance, b => b.HasFrontVehicleToAvoid)
                .CreateTransition(StateID.FrontPropAvoidance, b => b.HasFrontPropToAvoid)
                .CreateTransition(StateID.PropAcquiring, b => b.HasTargetPropBox)
                ;
            fsm.CreateState<MonsterAvoidanceState>(StateID.MonsterAvoidance)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.PathFollowing, b => !b.HasMonsterInMyWay)
                ;
            fsm.CreateState<FrontVehicleAvoidanceState>(StateID.FrontVehicleAvoidance)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.PathFollowing, b => !b.HasFrontVehicleToAvoid)
                ;
            fsm.CreateState<FrontPropAvoidanceState>(StateID.FrontPropAvoidance)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.PathFollowing, b => !b.HasFrontPropToAvoid)
                ;
            // Returns to PathFollowing when CheckConditions drops the target box, for example
            // after it is picked or leaves the forward cone.
            fsm.CreateState<PropAcquiringState>(StateID.PropAcquiring)
                .AddTransition(fromWherever2LeaveSticking)
                .CreateTransition(StateID.PathFollowing, b => !b.HasTargetPropBox)
                ;
            // The escape ends after LeaveStickingTimeLength seconds, or earlier if something
            // outside disables the monitor.
            fsm.CreateTimedState<LeaveStickingState>(StateID.LeaveSticking)
                .CreateTimedTransition(LeaveStickingTimeLength, StateID.PathFollowing)
                .CreateTransition(StateID.PathFollowing, b => !b.StickingMonitorEnable)
                ;
        }

        /// <summary>
        /// Debug drawing controlled by SystemConfig flags; it draws from the lists filled by the
        /// last scan and reads Vehicle, fsm and LookAhead, so setup must be complete first.
        /// </summary>
        public void OnDrawGizmos()
        {
            // Every branch changes Gizmos.color, so the caller's color is saved here and restored
            // at the end.
            Color saveColor = Gizmos.color;

            if (SystemConfig.Instance.GizmosVehicleSteeringState)
            {
                GizmosEx.DrawText(Vehicle.Position, 1, 
                    Vehicle.AIProfile.PathTrait.ToString() + " " + 
                    Vehicle.AIProfile.CollisionTrait.ToString() + " " + 
                    stateToTextMapping[fsm.CurrentStateID]);
            }

            if (SystemConfig.Instance.GizmosPathFollowing)
            {
                Vector3 pos = Vehicle.Position;
                if (TargetNode != null)
                {
                    Gizmos.color = Color.magenta;
                    // Race nodes are 2D; their x and y map to world x and z, and the line end is
                    // lifted to height 15 so it is visible above the track.
                    Vector3 targetPos = new Vector3(TargetNode.Pos.x, 15, TargetNode.Pos.y);
                    Gizmos.DrawLine(pos, targetPos);
                }

                Gizmos.color = Color.yellow;
                GizmosEx.DrawCircle(pos, WayPointSeekDist);
            }

            if (SystemConfig.Instance.GizmosWallAvoidance)
            {
            }

            if (SystemConfig.Instance.GizmosCollisionAvoidance)
            {
                if (firstTarget != null)
                {
                    Gizmos.color = Color.magenta;
                    GizmosEx.DrawLine(Vehicle.Position, firstTarget.Pos);
                }
            }

            if (SystemConfig.Instance.GizmosMonsterAvoidance)
            {
                foreach (var obstacle in MonstersToAvoid)
                {
                    Gizmos.color = Color.blue;
                    GizmosEx.DrawLine(Vehicle.Position, obstacle.Pos);
                }
            }

            if (SystemConfig.Instance.GizmosFrontVehicleAvoidance)
            {
                foreach (var obstacle in FrontVehiclesToAvoid)
                {
                    Gizmos.color = Color.yellow;
                    GizmosEx.DrawLine(Vehicle.Position, obstacle.Pos);
                }
            }

            if (SystemConfig.Instance.GizmosBackVehicleAvoidance)
            {
                foreach (var obstacle in BackVehiclesToAvoid)
                {
                    Gizmos.color = Color.black;
                    GizmosEx.DrawLine(Vehicle.Position, obstacle.Pos);
                }
            }

            Gizmos.color = Color.yellow;
            GizmosEx.DrawRect(Vehicle.Pos, 5);

            if (SystemConfig.Instance.GizmosPropAcquiring && null != TargetPropBox)
            {
                Gizmos.color = Color.cyan;
                Gizmos.DrawLine(Vehicle.Position, TargetPropBox.Position);
            }

            // The look-ahead always draws itself; its first edge, at index 0, is then highlighted
            // in cyan when one is available.
            LookAhead.DrawGizmos();
            PathLookAhead.Edge edge;
            var gotEdge = LookAhead.GetEdgeByLookAheadIndex(0, out edge);
            if (gotEdge)
            {
                Gizmos.color = Color.cyan;
                GizmosEx.DrawLine(edge.From.Pos, edge.To.Pos);
            }

            Gizmos.color = saveColor;
        }
        public void OnDrawGizmosSelected()
        {
            Color saveColor = Gizmos.color;

            LookAhead.DrawGizmos();

            Gizmos.color = saveColor;
        }

        /// <summary>
        /// Before MakeFSM there is no machine and the neutral default is returned; otherwise every
        /// registered state derives from State or TimedState, so the cast yields the state's own
        /// override.
        /// </summary>
        public virtual SteeringArgument CalculateSteering()
        {
            if (null != fsm)
            {
                var steeringState = fsm.CurrentState as ISteeringState;
                return steeringState.CalculateSteering();
            }

            return SteeringArgument.Default;
        }

        /// <summary>
        /// Scanning comes before the machine update so that this frame's transitions see this
        /// frame's lists; doit is passed through and only controls whether the full scan runs.
        /// </summary>
        public void UpdateState(bool doit)
        {
            CheckConditions(doit);

            if (null != fsm)
            {
                fsm.Update(true);
            }
        }

        /// <summary>
        /// Converts a desired 2D direction into a steering rate in -1..1 plus forward or back. The
        /// signed angle between heading and direction is divided by the speed-dependent maximum
        /// steering angle. Example: a direction 30 degrees to the right side gives innerProduct
        /// 0.5, angle PI/2 - acos(0.5) = 0.524 rad, and with a maximum of 0.4 the rate is 1.31,
        /// clamped to 1.
        /// </summary>
        public SteeringArgument Force2Steering(Vector2 direction)
        {
            float carSpeed = Vehicle.Vel.magnitude;
            float maxSteeringAngle = Vehicle.GetMaxSteeringAngle(carSpeed);
            // When the car allows no steering at its current speed, dividing by the maximum would
            // blow up, so the neutral default is returned instead.
            if (maxSteeringAngle < float.Epsilon)
                return SteeringArgument.Default;

            Vector2 heading = Vehicle.Heading;
            Vector2 right = Vector2Ex.RotateRight(heading);
            // A direction with no forward component, including a zero vector, counts as behind the
            // car and yields Back.
            bool stillUsingForce = Vector2.Dot(direction, heading) > 0f;

            SteeringArgument.SteeringDirection steeringDirection = 
                stillUsingForce ? SteeringArgument.SteeringDirection.Forth : SteeringArgument.SteeringDirection.Back;
            
            // Component of the unit direction along the car's right vector; its sign picks the
            // side and its size is the sine of the offset angle.
            float innerProduct = Vector2.Dot(right, direction.normalized);
            // Small side components are cubed to damp steering near straight ahead, e.g. 0.4
            // becomes 0.064; values of 0.5 or more are left unchanged.
            if (Mathf.Abs(innerProduct) < 0.5f)
                innerProduct = innerProduct * innerProduct * innerProduct;
            innerProduct = Mathf.Clamp(innerProduct, -1f, 1f);
            if (innerProduct > 1 || innerProduct < -1)
            {
                Debug.LogError("AdvancedSteeringBehavior.Force2Steering: innerProduct out of range: " + innerProduct.ToString());
            }
            // PI/2 minus acos equals asin, so this is the signed angle in radians, which is zero
            // when the direction lies along the heading.
            float angle = Mathf.PI / 2f - Mathf.Acos(innerProduct);
            if (float.IsNaN(angle))
            {
                Debug.LogError("AdvancedSteeringBehavior.Force2Steering: innerProduct: " + innerProduct.ToString() +
                    ", direction: " + direction.ToString() + ", right: " + right.ToString() + ", angle is NaN");
            }

            // Angles at or beyond the maximum steering angle give full lock at -1 or 1.
            float rate = Mathf.Clamp(angle / maxSteeringAngle, -1f, 1f);
            if (float.IsNaN(rate))
            {
                Debug.LogError("AdvancedSteeringBehavior.Force2Steering: maxSteeringAngle: " + maxSteeringAngle.ToString() + ", rate is NaN");
            }
            return new SteeringArgument(rate, steeringDirection);
        }

        /// <summary>
        /// A unit vector toward the current target node, or zero when no node has been chosen yet.
        /// </summary>
        public Vector2 PathFollowingForce()
        {
            if (null == TargetNode)
                return Vector2.zero;
            return SeekForce(TargetNode.Pos);
        }

        /// <summary>
        /// The rule depends on MathfEx.InRange of the signed heading-to-edge angle with bound 10.
        /// When it holds, the rate comes from the signed lateral distance to the look-ahead edge
        /// with scale 2; otherwise it comes from the angle itself with scale 10. The result always
        /// drives forward.
        /// </summary>
        public SteeringArgument CalculateSteeringPathFollowing()
        {
            if (!LookAhead.Available)
                return SteeringArgument.Default;
            float rate = 0f;

            float degree = LookAhead.GetSignedDegreeToEdge(Vehicle.Heading);
            if (MathfEx.InRange(degree, 10f))
            {
                float deviation = LookAhead.GetSignedDistanceFromPointToEdge(Vehicle.Pos);
                rate = MathfEx.SimpleReverse(deviation, 2f);
            }
            else
            {
                rate = MathfEx.SimpleReverse(degree, 10f);
            }

            return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
        }

        /// <summary>
        /// Same computation as CalculateSteeringPathFollowing; this is the version
        /// PathLookAheadState returns.
        /// </summary>
        public SteeringArgument CalculateSteeringPathLookAhead()
        {
            if (!LookAhead.Available)
                return SteeringArgument.Default;

            float rate = 0f;
            float degree = LookAhead.GetSignedDegreeToEdge(Vehicle.Heading);
            if (MathfEx.InRange(degree, 10f))
            {
                float deviation = LookAhead.GetSignedDistanceFromPointToEdge(Vehicle.Pos);
                rate = MathfEx.SimpleReverse(deviation, 2f);
            }
            else
            {
                rate = MathfEx.SimpleReverse(degree, 10f);
            }
            return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
        }
        
        /// <summary>
        /// Keeps TargetNode on a successor of the racing-line node closest to the car, and leaves
        /// it alone while the closest node and the target still form a from-to pair.
        /// </summary>
        public void UpdatePathFollowing()
        {
            if (null == racingLine)
                return;

            RaceNode preferNode = racingLine.QueryClosestNode(Vehicle.Pos);
            // Short-circuits on a null target, so TargetNode.Index is only read when a target
            // exists.
            if (TargetNode == null ||
                !racingLine.IsFromToNodePair(preferNode.Index, TargetNode.Index))
            {
                // At forks the successor is chosen at random, with Random.Range over ints
                // excluding the upper bound so indices 0..count-1 are possible, and the look-ahead
                // restarts from the new node.
                int count = racingLine.NextNodeCount(preferNode.Index);
                int which = UnityEngine.Random.Range(0, count);
                TargetNode = racingLine.NextNodeOfNode(preferNode.Index, which);
                LookAhead.Reset(TargetNode.Index);
            }
        }
        public void UpdatePathLookAhead()
        {
            if (null == racingLine)
                return;

            LookAhead.Update(Vehicle.Pos);
        }

        /// <summary>
        /// Null counts as done, so traits that never create the wait timer pass straight through.
        /// </summary>
        public bool CheckStartOutDone()
        {
            return null == startOutTimer || startOutTimer.TimeOut;
        }

        /// <summary>
        /// Runs on entry to StartOut: T2 and T3 create a fresh timer with their wait lengths, while
        /// T0 and T1 leave the field as it was.
        /// </summary>
        public void InitStartOut()
        {
            switch (Vehicle.AIProfile.StartTrait)
            {
                case PlayerAIProfile.Trait.T0:
                    break;
                case PlayerAIProfile.Trait.T1:
                    break;
                case PlayerAIProfile.Trait.T2:
                    startOutTimer = new SimpleElapsedTimer(TimeToWaitAtStartOut1);
                    startOutTimer.Reset();
                    break;
                case PlayerAIProfile.Trait.T3:
                    startOutTimer = new SimpleElapsedTimer(TimeToWaitAtStartOut2);
                    startOutTimer.Reset();
                    break;
                default:
                    Debug.LogError("Unknown Start Trait: " + Vehicle.AIProfile.StartTrait.ToString());
                    break;
            }
        }
        /// <summary>
        /// Runs each update while in StartOut and dereferences the timer, so it depends on
        /// InitStartOut having created it for the current trait.
        /// </summary>
        public void UpdateStartOut()
        {
            startOutTimer.Update();
        }
        public void UninitStartOut()
        {
            startOutTimer = null;
        }

        /// <summary>
        /// Called when LeaveSticking exits; it resets the timer and disables the monitor, so
        /// IsInSticking is false again and the shared transition does not fire straight back.
        /// Monitoring restarts only when something sets StickingMonitorEnable again.
        /// </summary>
        public void ResetStickingMonitor()
        {
            StickingMonitorTimer.Reset();
            StickingMonitorEnable = false;
        }

        /// <summary>
        /// Refreshes every avoidance list and the prop-box target from nearby world objects. Which
        /// checks run depends on the profile's path and collision traits, and vehicles in power
        /// status skip vehicle and prop avoidance.
        /// </summary>
        void CheckConditions(bool doit)
        {
            // The timer is frozen during LeaveSticking so the timeout, and with it IsInSticking,
            // persists until ResetStickingMonitor clears it on exit.
            if (fsm.CurrentStateID != StateID.LeaveSticking && StickingMonitorEnable)
            {
                StickingMonitorTimer.Advance(Time.deltaTime);
                if (StickingMonitorTimer.TimeOutCount > 0)
                {
                    // monitor timer is time out, forbid monitoring
                    return;
                }
            }

            // Without doit only the sticking timer moves, and all lists keep the contents of the
            // last full scan.
            if (!doit)
                return;

            var myPos = Vehicle.Pos;

            MonstersToAvoid.Clear();
            // Only path traits T0 and T1 look for monsters; T2, T3 and others leave the list
            // empty, so MonsterAvoidance is never entered.
            switch (Vehicle.AIProfile.PathTrait)
            {
                case PlayerAIProfile.Trait.T0:
                case PlayerAIProfile.Trait.T1:
                    var monsters = RaceWorld.Instance.MonstersWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                    foreach (var monster in monsters)
                    {
                        if (monster.ShouldBeAvoided && MonsterIsInMyWay(monster))
                        {
                            MonstersToAvoid.Add(monster);
                        }
                    }
                    break;
                case PlayerAIProfile.Trait.T2:
                case PlayerAIProfile.Trait.T3:
                    break;
                default:
                    break;
            }

            FrontVehiclesToAvoid.Clear();
            BackVehiclesToAvoid.Clear();
            // Vehicle scanning by collision trait: T0 applies the prop-aware rules of the
            // ShouldBeAvoided checks, T1 considers only vehicles at least as heavy as this car, T2
            // considers every vehicle in the way, and T3 or any other trait avoids none.
            switch (Vehicle.AIProfile.CollisionTrait)
            {
                case PlayerAIProfile.Trait.T0:
                    // In power status a T0 car avoids no vehicles; the lists were already cleared
                    // above.
                    if (Vehicle.IsInPowerStatus)
                        break;
                    {
                        var vehicles = RaceWorld.Instance.VehiclesWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                        foreach (var vehicle in vehicles)
                        {
                            if (FrontVehicleShouldBeAvoided(vehicle))
                            {
                                FrontVehiclesToAvoid.Add(vehicle);
                            }
                            if (BackVehicleShouldBeAvoided(vehicle))
                            {
                                BackVehiclesToAvoid.Add(vehicle);
                            }
                        }
                    }
                    break;
                // The same candidate can land in both lists if each car lies in the other's path.
                case PlayerAIProfile.Trait.T1:
                    {
                        var vehicles = RaceWorld.Instance.VehiclesWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                        foreach (var vehicle in vehicles)
                        {
                            if (Vehicle.Mass <= vehicle.Mass)
                            {
                                if (InTheWayOf(vehicle, Vehicle))
                                {
                                    FrontVehiclesToAvoid.Add(vehicle);
                                }
                                if (InTheWayOf(Vehicle, vehicle))
                                {
                                    BackVehiclesToAvoid.Add(vehicle);
                                }
                            }
                        }
                    }
                    break;
                // Mass is ignored here, so any car that passes the cone and time-to-collision test
                // is recorded.
                case PlayerAIProfile.Trait.T2:
                    {
                        var vehicles = RaceWorld.Instance.VehiclesWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                        foreach (var vehicle in vehicles)
                        {
                            if (InTheWayOf(vehicle, Vehicle))
                            {
                                FrontVehiclesToAvoid.Add(vehicle);
                            }
                            if (InTheWayOf(Vehicle, vehicle))
                            {
                                BackVehiclesToAvoid.Add(vehicle);
                            }
                        }
                    }
                    break;
                case PlayerAIProfile.Trait.T3:
                    break;
                default:
                    break;
            }

            FrontPropsToAvoid.Clear();
            BackPropsToAvoid.Clear();
            // Only positions are stored, and only in the front list; the back prop list is cleared
            // here and not refilled.
            if (!Vehicle.IsInPowerStatus)
            {
                switch (Vehicle.AIProfile.CollisionTrait)
                {
                    case PlayerAIProfile.Trait.T0:
                    case PlayerAIProfile.Trait.T1:
                        var props = RaceWorld.Instance.PropsWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                        foreach (IProp prop in props)
                        {
                            if (prop != null)
                            {
                                if (PropIsInMyWay(prop))
                                {
                                    // Only T0 and T1 collision traits collect props, and only when
                                    // not in power status.
                                    FrontPropsToAvoid.Add(prop.Pos);
                                }
                            }
                        }
                        break;

                    case PlayerAIProfile.Trait.T2:
                    case PlayerAIProfile.Trait.T3:
                        break;
                    default:
                        break;
                }
            }

            Prop newTargetPropBox = null;
            // When a prop is already held, newTargetPropBox stays null, which makes the code below
            // release any current target.
            if (NeedPropAcquiring)
            {
                // The current box is kept while it is unpicked and still passes PropBoxIsInMyWay;
                // otherwise the first qualifying nearby box replaces it.
                if (null == TargetPropBox || TargetPropBox.IsPicked || !PropBoxIsInMyWay(TargetPropBox))
                {
                    var propBoxes = TSingleton<PropManager>.Instance.PropBoxesWeakNear(myPos, CheckConditionsWeakDistanceThreshold);
                    foreach (var propBox in propBoxes)
                    {
                        if (!propBox.IsPicked && PropBoxIsInMyWay(propBox))
                        {
                            // An unclaimed box is always taken; a box already locked by other cars
                            // is taken with 40% chance per candidate, so several cars spread over
                            // several boxes. For example, with two locked boxes ahead each is
                            // tried with probability 0.4 in turn.
                            if (propBox.VehicleLockCount == 0 || Random.Range(0f, 1f) < 0.4f)
                            {
                                newTargetPropBox = propBox;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    newTargetPropBox = TargetPropBox;
                }
            }
            // Moves this car's lock from the old box to the new one so VehicleLockCount counts the
            // cars currently targeting each box; an unchanged target skips both calls.
            if (TargetPropBox != newTargetPropBox)
            {
                if (null != TargetPropBox)
                {
                    TargetPropBox.DecVehicleLockCount();
                }
                if (null != newTargetPropBox)
                {
                    newTargetPropBox.IncVehicleLockCount();
                }
                TargetPropBox = newTargetPropBox;
            }
        }

        /// <summary>
        /// Finds a monster worth dodging: it must lie within about 45 degrees of the heading and be
        /// reachable within 2 seconds at the closing speed. Example: 6 units ahead with a relative
        /// speed of 4 gives 1.5 seconds, so the monster is in the way. With zero relative speed the
        /// float division gives infinity and the test fails.
        /// </summary>
        bool MonsterIsInMyWay(IMonster monster)
        {
            Vector2 myHeading = Vehicle.Heading;
            Vector2 offset = monster.Pos - Vehicle.Pos;
            float distance = offset.magnitude;
            offset.Normalize();
            if (Vector2Ex.IsNaN(offset))
                return false;
            float cosine = Vector2.Dot(offset, myHeading);
            // cos(45) = 0.707
            if (cosine < 0.7071f)
                return false;
            // The relative velocity is used as a speed only, so a monster moving away still counts
            // when the speed difference is large.
            Vector2 relVel = Vehicle.Vel - monster.Vel;
            float relSpeed = relVel.magnitude;
            float timeToCollision = distance / relSpeed;

            return timeToCollision < 2f;
        }

        /// <summary>
        /// Prop-box variant of the forward test: a cosine of at least 0.7, height above the terrain
        /// of no more than 2, and arrival in under 1.5 seconds at the car's own speed. Example: 9
        /// units ahead at speed 8 takes 1.125 seconds, so the box qualifies.
        /// </summary>
        bool PropBoxIsInMyWay(Prop propBox)
        {
            Vector2 myHeading = Vehicle.Heading;
            Vector2 offset = propBox.Pos - Vehicle.Pos;
            float distance = offset.magnitude;
            offset.Normalize();
            if (Vector2Ex.IsNaN(offset))
                return false;
            float cosine = Vector2.Dot(offset, myHeading);
            if (cosine < 0.7f)
                return false;
            var propBoxPos = propBox.Position;
            // Boxes hovering more than 2 units above the height map at their x and z are skipped.
            var altitude = HeightMapManager.Instance.Height(propBoxPos.x, propBoxPos.z);
            var relAltitude = propBoxPos.y - altitude;
            const float maxRelAltitude = 2;
            if (relAltitude > maxRelAltitude)
                return false;
            float speed = Vehicle.Vel.magnitude;
            // A standing car gives infinite time here and never targets a box.
            float timeToCollision = distance / speed;

            return timeToCollision < 1.5f;
        }

        /// <summary>
        /// Same cone and 1.5-second test as PropBoxIsInMyWay but without the height check, applied
        /// to props that should be avoided.
        /// </summary>
        bool PropIsInMyWay(IProp prop)
        {
            Vector2 myHeading = Vehicle.Heading;
            Vector2 offset = prop.Pos - Vehicle.Pos;
            float distance = offset.magnitude;
            offset.Normalize();
            if (Vector2Ex.IsNaN(offset))
                return false;
            float cosine = Vector2.Dot(offset, myHeading);
            if (cosine < 0.7f)
                return false;
            float speed = Vehicle.Vel.magnitude;
            float timeToCollision = distance / speed;

            return timeToCollision < 1.5f;
        }

        /// <summary>
        /// True when front lies within about 37 degrees of back's heading (cosine 0.8) and the gap
        /// closes in under 1 second at their relative speed. Example: 3 units apart at a relative
        /// speed of 4 gives 0.75 seconds, so front is in the way. The argument order matters and is
        /// swapped to test cars ahead and cars behind.
        /// </summary>
        static bool InTheWayOf(
            IAutoCar front,
            IAutoCar back)
        {
            Vector2 backHeading = back.Heading;
            Vector2 offset = front.Pos - back.Pos;
            float distance = offset.magnitude;
            offset.Normalize();
            if (Vector2Ex.IsNaN(offset))
                return false;
            float cosine = Vector2.Dot(offset, backHeading);
            if (cosine < 0.8f)
                return false;
            // Only the magnitude of the velocity difference is used, not whether the cars are
            // closing.
            Vector2 relVel = back.Vel - front.Vel;
            float relSpeed = relVel.magnitude;
            float timeToCollision = distance / relSpeed;

            return timeToCollision < 1f;
        }

        /// <summary>
        /// A car ahead is avoided if it has any prop equipped. Otherwise it is ignored when this
        /// car holds a thunder cloud, and else it is avoided only when this car is no heavier than
        /// it.
        /// </summary>
        bool FrontVehicleShouldBeAvoided(IAutoCar vehicle)
        {
            if (!InTheWayOf(vehicle, Vehicle))
                return false;
            // Equipped is looked up by vehicle name, so both cars' names must be registered with
            // PropManager.
            if (TSingleton<PropManager>.Instance.Equiped(vehicle.Name) != ePropType.NONE)
                return true;
            if (TSingleton<PropManager>.Instance.Equiped(Vehicle.Name) == ePropType.THUNDER_CLOUD)
                return false;
            return Vehicle.Mass <= vehicle.Mass;
        }

        /// <summary>
        /// Mirror of FrontVehicleShouldBeAvoided for a car approaching from behind, with this car
        /// as the front one in InTheWayOf.
        /// </summary>
        bool BackVehicleShouldBeAvoided(IAutoCar vehicle)
        {
            if (!InTheWayOf(Vehicle, vehicle))
                return false;
            if (TSingleton<PropManager>.Instance.Equiped(vehicle.Name) != ePropType.NONE)
                return true;
            if (TSingleton<PropManager>.Instance.Equiped(Vehicle.Name) == ePropType.THUNDER_CLOUD)
                return false;
            return Vehicle.Mass <= vehicle.Mass;
        }

        /// <summary>
        /// Unit direction toward the target; Unity's normalized returns zero when the car sits on
        /// the target.
        /// </summary>
        Vector2 SeekForce(Vector2 target)
        {
            return (target - Vehicle.Pos).normalized;
        }

        /// <summary>
        /// Lets CalculateSteering query any current state without knowing its concrete type.
        /// </summary>
        public interface ISteeringState
        {
            SteeringArgument CalculateSteering();
        }

        /// <summary>
        /// Base for the plain states; the default keeps neutral steering, which InitState and
        /// StartOutState inherit.
        /// </summary>
        public class State : SuperFSM<StateID, AdvancedSteeringBehavior>.State, ISteeringState
        {
            protected State(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
            public virtual SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Default;
            }
        }

        /// <summary>
        /// Same contract as State, used for the states registered through CreateTimedState with
        /// timed transitions.
        /// </summary>
        public class TimedState : SuperFSM<StateID, AdvancedSteeringBehavior>.State, ISteeringState
        {
            protected TimedState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
            public virtual SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Default;
            }
        }

        /// <summary>
        /// Adds no behaviour; it exists only as the source of the start-trait transitions.
        /// </summary>
        public class InitState : State
        {
            public InitState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
        }

        /// <summary>
        /// Creates the start-out wait timer on entry and ticks it every update until
        /// CheckStartOutDone lets the machine move on.
        /// </summary>
        public class StartOutState : State
        {
            public StartOutState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
            public override void EntryAction()
            {
                Behaviour.InitStartOut();
            }
            public override void Action()
            {
                Behaviour.UpdateStartOut();
            }
        }

        /// <summary>
        /// On entry it casts the vehicle to Car to fire a 0.5 start boost, then drives straight
        /// forward for its 0.3-second stay.
        /// </summary>
        public class StartRunState : TimedState
        {
            public StartRunState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
            public override void EntryAction()
            {
                ((Car)Behaviour.Vehicle).StartBoost(0.5f);
            }
            public override SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Forth;
            }
        }

        public class PathFollowingState : State
        {
            public PathFollowingState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override void Action()
            {
                Behaviour.UpdatePathFollowing();
            }

            /// <summary>
            /// Seeks the target node through Force2Steering. When the target falls behind the car,
            /// it applies full lock toward the target's side and brakes above speed 2, or creeps
            /// forward at or below it. Example: at speed 5 the result is Brake with Braking set,
            /// while at speed 1.5 it is Forth.
            /// </summary>
            public override SteeringArgument CalculateSteering()
            {
                Vector2 pathFollowingForce = Behaviour.PathFollowingForce();
                var steering = Behaviour.Force2Steering(pathFollowingForce);
                // The rate sign stays from Force2Steering, so only its size is forced to full lock
                // here.
                if (steering.Direction == SteeringArgument.SteeringDirection.Back)
                {
                    steering.Rate = steering.Rate > 0 ? 1 : -1;
                    steering.Direction = Behaviour.Vehicle.Vel.magnitude > 2f ? 
                        SteeringArgument.SteeringDirection.Brake : SteeringArgument.SteeringDirection.Forth;
                    steering.Braking = steering.Direction == SteeringArgument.SteeringDirection.Brake;
                }

                if (float.IsNaN(steering.Rate))
                {
                    Debug.LogError("PathFollowingState.CalculateSteering: steering rate is NaN");
                }
                return steering;
            }
        }

        /// <summary>
        /// Advances the look-ahead from the car's position each update and steers by the look-ahead
        /// edge.
        /// </summary>
        public class PathLookAheadState : State
        {
            public PathLookAheadState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }
            public override void Action()
            {
                Behaviour.UpdatePathLookAhead();
            }
            public override SteeringArgument CalculateSteering()
            {
                return Behaviour.CalculateSteeringPathLookAhead();
            }
        }

        /// <summary>
        /// Always requests braking; it is not registered in MakeFSM.
        /// </summary>
        public class BrakingState : State
        {
            public BrakingState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Brake;
            }
        }

        public class TurningAroundState : State
        {
            public TurningAroundState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Default;
            }
        }

        /// <summary>
        /// Indexes the first entry, so it relies on the list being non-empty; entry is guarded by
        /// HasMonsterInMyWay and the state is left as soon as that flag clears.
        /// </summary>
        public class MonsterAvoidanceState : State
        {
            public MonsterAvoidanceState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                var firstObstacle = Behaviour.MonstersToAvoid[0];
                Vector2 offset = firstObstacle.Pos - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                // Full lock with the sign opposite to the side the monster is on: a monster on the
                // right gives -1 and one on the left gives 1.
                float rate = Vector2.Dot(offset, myRight) > 0f ? -1f : 1f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }

        /// <summary>
        /// Gentler dodge than monsters: 0.2 of full lock, with the sign opposite to the side of the
        /// first car ahead.
        /// </summary>
        public class FrontVehicleAvoidanceState : State
        {
            public FrontVehicleAvoidanceState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                var firstObstacle = Behaviour.FrontVehiclesToAvoid[0];
                Vector2 offset = firstObstacle.Pos - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                float rate = Vector2.Dot(offset, myRight) > 0f ? -0.2f : 0.2f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }

        public class BackVehicleAvoidanceState : State
        {
            public BackVehicleAvoidanceState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                var firstObstacle = Behaviour.BackVehiclesToAvoid[0];
                Vector2 offset = firstObstacle.Pos - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                float rate = Vector2.Dot(offset, myRight) > 0f ? -0.2f : 0.2f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }
        
        public class FrontPropAvoidanceState : State
        {
            public FrontPropAvoidanceState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                Vector2 firstObstacle = Behaviour.FrontPropsToAvoid[0];
                Vector2 offset = firstObstacle - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                float rate = Vector2.Dot(offset, myRight) > 0f ? -0.2f : 0.2f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }

        /// <summary>
        /// Same side rule at half lock for props behind; it is not registered in MakeFSM.
        /// </summary>
        public class BackPropAvoidanceState : State
        {
            public BackPropAvoidanceState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                var firstObstacle = Behaviour.BackPropsToAvoid[0];
                Vector2 offset = firstObstacle.Pos - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                float rate = Vector2.Dot(offset, myRight) > 0f ? -0.5f : 0.5f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }

        /// <summary>
        /// Reads TargetPropBox, which the HasTargetPropBox guard keeps non-null while this state is
        /// current.
        /// </summary>
        public class PropAcquiringState : State
        {
            public PropAcquiringState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            public override SteeringArgument CalculateSteering()
            {
                Prop targetPropBox = Behaviour.TargetPropBox;
                Vector2 offset = targetPropBox.Pos - Behaviour.Vehicle.Pos;
                Vector2 myRight = Behaviour.Vehicle.Right;
                // Uses the same sign as the box's side at 0.8 lock, the opposite convention to the
                // avoidance states, so it turns the other way from them.
                float rate = Vector2.Dot(offset, myRight) > 0f ? 0.8f : -0.8f;
                return new SteeringArgument(rate, SteeringArgument.SteeringDirection.Forth);
            }
        }

        /// <summary>
        /// Reverses while stuck; this timed state ends after LeaveStickingTimeLength or when the
        /// monitor is disabled.
        /// </summary>
        public class LeaveStickingState : TimedState
        {
            public LeaveStickingState(StateID stateID, AdvancedSteeringBehavior sb) : base(stateID, sb) { }

            /// <summary>
            /// The reset must happen on exit, otherwise IsInSticking would still be true and the
            /// shared transition would send the car straight back here.
            /// </summary>
            public override void ExitAction()
            {
                Behaviour.ResetStickingMonitor();
            }

            public override SteeringArgument CalculateSteering()
            {
                return SteeringArgument.Back;
            }
        }

    }
}
