/*
 * Drives a ghost monster through a finite-state machine. It wanders near its spawn point, locks on
 * to a live car within GuardRadius and turns toward it for LockOnTimeLength seconds. It then
 * chases the car, attacks when a car can be hit, rests, and heads home when it loses the car or
 * strays past ReachRadius from home. InitEntity builds the machine and UpdateEntity steps it, and
 * the E-named predicates it tests read and write the shared fields home and pursueTargetCar. On
 * non-client instances every transition goes to OnStateInfo, which sends the state when serving
 * and plays the matching animation, effect and sound locally.
 */
using System;
using UnityEngine;
using Misc;
using GameNetwork;

public class GhostBehaviour : ColliderMonsterBehaviour
{
    /// <summary>
    /// Degrees; scaled by Mathf.Deg2Rad to radians for the wander turn.
    /// </summary>
    public const float HeadingAngleDelta = 16f;
    /// <summary>
    /// Bounds wandering around home. E4 also uses it as the "near home" test, comparing squared
    /// distances, so the radius is squared to 100.
    /// </summary>
    public const float PatrolRadius = 10f;
    /// <summary>
    /// Measured from the ghost's current position, not from home. E1 uses it to pick a target and
    /// E3 uses it to drop one.
    /// </summary>
    public const float GuardRadius = 20f;
    /// <summary>
    /// A leash around home: once the ghost is farther than this from home, Pursue switches to
    /// Return even while it still holds a target.
    /// </summary>
    public const float ReachRadius = 15f;
    public const float AttackDistance = 2f;
    public const float HomeRadius = 1f;
    public const float PatrolSpeed = 6f;
    public const float PursueSpeed = 20f;
    public const float ReturnSpeed = 11f;
    /// <summary>
    /// The number of seconds spent in Lock before the timed transition to Pursue.
    /// </summary>
    public const float LockOnTimeLength = 0.5f;
    public const float LockOnEffectTimeLength = 1f;
    public const float AttackEffectTimeLength = 1.5f;
    public const float KnockedOutEffectTimeLength = 0.5f;
    public const float CarTimerLimit = 2f;
    public const float RestTimeLength = 5f;
    /// <summary>
    /// Inside this distance of the target, CalculateVelocityPursue returns zero velocity.
    /// </summary>
    protected const float StopDistance = 0.5f;

    // 家，在地板上的水平位置。
    private Vector2 home;

    // 当前锁定住的目标车。
    private RaceTrack.IAutoCar pursueTargetCar;

    // 有限状态机所有的状态。
    private SuperFSM<StateID, GhostBehaviour> fsm;

    public enum StateID
    {
        None,
        Init,
        Patral,
        Lock,
        Pursue,
        Attack,
        Rest,
        Fall,
        Return,
    }

    public class PatrolState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public PatrolState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void Action()
        {
            // The ghost wanders only when it is rendered or the game is networked. A standalone
            // game with rendering off leaves it standing in Patral.
            if (Behaviour.RenderEnabled || !GameNetwork.NetworkManager.Instance.IsStandAlone)
            {
                Behaviour.UpdatePatrolMovement();
            }
        }
    }

    public class LockState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public LockState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            // Saves the rotation it had on entering Lock. Each later Action turns the ghost from
            // there toward the locked car, using the Lock timer's elapsed rate.
            Behaviour.SaveBeginningRotation();
        }

        public override void Action()
        {
            Behaviour.UpdateLockHeading(Timer);
        }
    }

    public class PursueState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public PursueState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void Action()
        {
            Behaviour.UpdatePursueMovement();
        }
    }

    public class AttackState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public AttackState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            // CheckAndHitCar applies HitByRobb to the car it hits, passing the unit vector that
            // points from that car toward the ghost. It returns that car, or null when no car is
            // hit.
            Car vehicle = Behaviour.CheckAndHitCar(
                (v) =>
                {
                    v.HitByRobb((Behaviour.Pos - v.Pos).normalized);
                }
            );

            // 如果攻击到了车，就让自己看向车。
            if (null != vehicle)
            {
                Behaviour.LookAt(vehicle.Pos);
            }
            // Velocity is zeroed whether or not a car was hit, so the ghost stands still for the
            // attack and the Rest that follows.
            Behaviour.Vel = Vector2.zero;
        }

        public override void ExitAction()
        {
            // Drops the locked car on leaving Attack. A later Lock or Pursue only happens after
            // Patral's E1 has picked a fresh target.
            Behaviour.pursueTargetCar = null;
        }
    }

    public class RestState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public RestState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            Behaviour.Vel = Vector2.zero;
        }
    }

    public class FallState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public FallState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            // Marking the knock-out as processed makes E8 false, so the Fall-to-Fall transition
            // does not fire again while this fall is playing out.
            Behaviour.KnockedOutProcessed = true;
            Behaviour.Vel = Vector2.zero;
            Behaviour.ColliderControlBeKnockedOut();
        }

        public override void ExitAction()
        {
            // Resetting both flags on exit lets a later knock-out satisfy E8 again.
            Behaviour.KnockedOut = false;
            Behaviour.KnockedOutProcessed = false;
            Behaviour.ColliderControlStandUp();
        }
    }

    public class ReturnState : SuperFSM<StateID, GhostBehaviour>.State
    {
        public ReturnState(StateID stateID, GhostBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void Action()
        {
            Behaviour.UpdateReturnMovement();
        }
    }


    /// <summary>
    /// 用脱胎自 MonsterBehaviour 的，更加实用的 ColliderBehaviour。
    /// </summary>
    public GhostBehaviour()
        : base(CarTimerLimit)
    {
    }

    public override UnityEngine.Transform GrabTransform
    {
        get
        {
            return this.transform;
        }
    }

    public override GameObject GrabGameObject
    {
        get
        {
            return this.gameObject;
        }
    }

    public Vector2 Home
    {
        get
        {
            return this.home;
        }
    }

    public RaceTrack.IAutoCar PursueTargetCar
    {
        get
        {
            return this.pursueTargetCar;
        }
    }

    public void PlayLockOnEffect()
    {
        this.PlayEffect(
            eEffectType.Ghost_Lock, 
            0.0f, 
            6.0f, 
            0.0f, 
            LockOnEffectTimeLength);
    }

    public void PlayAttackEffect()
    {
        this.PlayEffect(
            eEffectType.GeGeLa_Attack, 
            0f,
            0f,
            0.5f, 
            AttackEffectTimeLength);
    }

    public void PlayKnockedOutEffect()
    {
        this.PlayEffect(eEffectType.HIT_BY_MISSILE, 0f, 0.4f, 0f, KnockedOutEffectTimeLength);
    }

    public void UpdatePatrolMovement()
    {
        this.Vel = this.CalculateVelocityWander();
        this.Move(Time.deltaTime);
        // Faces along the new velocity by looking at a point one velocity vector ahead of its
        // position.
        this.LookAt(this.Pos + this.Vel);
    }

    public void UpdateLockHeading(CrudeElapsedTimer timer)
    {
        // SaturatedElapsedRate comes from the Lock state's timer and controls how far the turn
        // toward the target has progressed.
        this.LookRotation(this.pursueTargetCar.Pos, timer.SaturatedElapsedRate);
    }

    public void UpdatePursueMovement()
    {
        this.Vel = this.CalculateVelocityPursue();
        this.Move(Time.deltaTime);
        this.LookAt(this.pursueTargetCar.Pos);
    }

    public void UpdateReturnMovement()
    {
        // Heads straight home at ReturnSpeed. If the squared distance to home falls below
        // float.Epsilon, velocity is zeroed instead, which also avoids normalizing a zero vector.
        // Return normally ends earlier, once E4 sees the ghost within PatrolRadius.
        var d = this.home - this.Pos;
        if (d.sqrMagnitude < float.Epsilon)
        {
            this.Vel = Vector2.zero;
        }
        else
        {
            d.Normalize();
            d *= ReturnSpeed;
            this.Vel = d;
            this.Move(Time.deltaTime);
            this.LookAt(this.home);
        }
    }

    /// <summary>
    /// Maps each state entered to its presentation. OnStateInfo calls this locally after each
    /// transition. Lock only plays the lock-on effect, so the previous animation keeps playing.
    /// None and Init show nothing.
    /// </summary>
    public override void ClientOnReceiveStateInfo(int stateId)
    {
        var st = (StateID)stateId;
        switch (st)
        {
            case StateID.None:
            case StateID.Init:
                break;

            case StateID.Patral:
                {
                    this.PlayAnimation("walk");
                }
                break;

            case StateID.Lock:
                {
                    this.PlayLockOnEffect();
                }
                break;

            case StateID.Pursue:
                {
                    this.PlayAnimation("run");
                }
                break;

            case StateID.Attack:
                {
                    this.PlayAnimation("attack");
                    this.PlayAttackEffect();
                    this.PlaySound(20404, 1);
                }
                break;

            case StateID.Rest:
                {
                    this.PlayAnimation("idle");
                }
                break;

            case StateID.Fall:
                {
                    this.PlayAnimation("fall");
                    this.PlayKnockedOutEffect();
                }
                break;

            case StateID.Return:
                {
                    this.PlayAnimation("run");
                }
                break;
        }
    }


    // 检查是否能发现追踪目标。
    public bool E1()
    {
        // Passes the squared GuardRadius (400) to RaceWorld. Whatever live car comes back becomes
        // the target, and a null result leaves any earlier target untouched.
        var c = RaceTrack.RaceWorld.Instance.GetVehicleNotDeadInRange(this.Pos, MathfEx.Square(GuardRadius));
        if (null != c)
        {
            this.pursueTargetCar = c;
            return true;
        }
        else
        {
            return false;
        }
    }

    // 检查是否丢失追踪目标。
    public bool E3()
    {
        // Reads pursueTargetCar without a null check. In Pursue it is set, because Pursue is
        // reached only through Lock, and Lock is entered only after E1 succeeded.
        return 
            (this.Pos - this.pursueTargetCar.Pos).sqrMagnitude > MathfEx.Square(GuardRadius) 
            || this.pursueTargetCar.IsDead;
    }

    // 检查是否到达家附近。
    public bool E4()
    {
        return (this.Pos - this.home).sqrMagnitude <= MathfEx.Square(PatrolRadius);
    }

    // 检查是否离家太远。
    public bool E5()
    {
        // The exact complement of E4, so Fall's two timed exits together cover every position once
        // the timer has run out.
        return !this.E4();
    }

    // 检查是否超出了追击范围。
    public bool E6()
    {
        return (this.Pos - this.home).sqrMagnitude > MathfEx.Square(ReachRadius);
    }

    // 检查是否能够攻击。
    public bool E7()
    {
        return this.HasVehicleToHit();
    }

    // 检查是否被击倒。
    public bool E8()
    {
        // True only for a knock-out that FallState has not yet handled.
        return this.KnockedOut && !this.KnockedOutProcessed;
    }

    // 检查是否回到了家。
    public bool E12()
    {
        return (this.Pos - this.home).sqrMagnitude < MathfEx.Square(HomeRadius);
    }


    public override bool CanHitVehicle(Car vehicle)
    {
        // Compares the squared distance between the two Vector3 positions with AttackDistance
        // squared (4). For example, a car 1.9 units away gives 3.61 and can be hit, while one 2
        // units away gives 4 and cannot.
        float sqrDist = Vector3Ex.SqrDistance(this.Position, vehicle.Position);
        return (sqrDist < MathfEx.Square(AttackDistance));
    }

    protected override void InitEntity()
    {
        // home is fixed at the position the ghost has at initialization, and every home-based
        // predicate and gizmo measures from it.
        this.home = this.Pos;

        this.MakeFSM();
        // The first step passes false, unlike the per-frame true in UpdateEntity. Init's only
        // transition is unconditional and leads to Patral.
        this.fsm.Update(false);
    }

    protected override void UpdateEntity()
    {
        // Car timers are advanced before the machine steps, and the base entity update runs last.
        this.UpdateCarTimerManager();
        this.fsm.Update(true);
        base.UpdateEntity();
    }

    protected void OnDrawGizmos()
    {
        if (SystemConfig.Instance.GizmosMonsterName)
        {
            GizmosEx.DrawText(this.Position, this.transform.parent.name);
        }
    }

    protected void OnDrawGizmosSelected()
    {
        // home is a floor-plane Vector2 holding x and z. It is lifted to the ghost's current
        // height so the circles are drawn level with it.
        Vector3 c = new Vector3(this.home.x, this.Position.y, this.home.y);
        Color saved = Gizmos.color;
        Gizmos.color = Color.cyan;
		GizmosEx.DrawCircle(c, PatrolRadius);
        Gizmos.color = Color.magenta;
        GizmosEx.DrawCircle(c, ReachRadius);
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle(this.Position, GuardRadius);
        Gizmos.color = Color.white;
		Gizmos.DrawLine(this.Position, c);
		Gizmos.color = saved;
    }

    protected void MakeFSM()
    {
        this.fsm = new SuperFSM<StateID, GhostBehaviour>(this);
        // Every state other than Init lists the Fall transition (E8) first. Every state other than
        // Init and Fall then lists Attack (E7).
        this.fsm
            .CreateState(StateID.Init)
                .CreateTransition(StateID.Patral, (b) => { return true; })
            ;
        this.fsm
            .CreateState<PatrolState>(StateID.Patral)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTransition(StateID.Lock, (x) => { return x.E1(); })
            ;
        this.fsm
            .CreateTimedState<LockState>(StateID.Lock)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTimedTransition(LockOnTimeLength, StateID.Pursue)
            ;
        this.fsm
            .CreateState<PursueState>(StateID.Pursue)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTransition(StateID.Patral, (x) => { return x.E3() && x.E4(); } )
                .CreateTransition(StateID.Return, (x) => { return x.E3() && x.E5() || x.E6(); } )
            ;
        this.fsm
            .CreateTimedState<AttackState>(StateID.Attack)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTimedTransition(AnimationLength("attack"), StateID.Rest)
            ;
        this.fsm
            .CreateTimedState<RestState>(StateID.Rest)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTimedTransition(RestTimeLength, StateID.Patral)
            ;
        this.fsm
            .CreateTimedState<FallState>(StateID.Fall)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTimer(AnimationLength("fall"))
                .CreateTimedTransition(StateID.Patral, (b, t) => { return t.TimeOutCount > 0 && b.E4(); })
                .CreateTimedTransition(StateID.Return, (b, t) => { return t.TimeOutCount > 0 && b.E5(); })
            ;
        this.fsm
            .CreateState<ReturnState>(StateID.Return)
                .CreateTransition(StateID.Fall, (x) => { return x.E8(); })
                .CreateTransition(StateID.Attack, (x) => { return x.E7(); })
                .CreateTransition(StateID.Patral, (x) => { return x.E4(); })
            ;

        // Clients still build and step this machine, but only non-client instances connect
        // transitions to OnStateInfo.
        if (!NetworkManager.Instance.IsClient)
        {
            this.fsm.OnTransition = this.OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        // When serving, the state is sent first, and then it is applied locally in every case.
        if (NetworkManager.Instance.IsServer)
        {
            this.ServerSendStateInfo((int)stateId);
        }

        this.ClientOnReceiveStateInfo((int)stateId);
    }

    // 漫步的速度。
    private Vector2 CalculateVelocityWander()
    {
        // Turns the current heading by RandomBinomial times 16 degrees, converted to radians, and
        // scales the result to PatrolSpeed.
        float dangle = MathfEx.RandomBinomial() * HeadingAngleDelta * Mathf.Deg2Rad;
        var v = this.Heading.Rotate(dangle) * PatrolSpeed;

        var currPos = this.Pos;
        var nextPos = currPos + v * Time.deltaTime;
        // If one frame's step would leave PatrolRadius, the velocity points straight home instead.
        // For example, with home at the origin, the ghost at (9.95, 0) heading along +x and
        // deltaTime 0.02, the next x is 10.07 and 101.4 > 100, so v becomes (-6, 0).
        if (Vector2Ex.SqrDistance(nextPos, this.Home) > MathfEx.Square(PatrolRadius))
        {
            v = (this.Home - this.Pos).normalized * PatrolSpeed;
        }

        return v;
    }

    // 追逐的速度。
    private Vector2 CalculateVelocityPursue()
    {
        var v = this.PursueTargetCar.Pos - this.Pos;
        // 0.5 squared is 0.25. Inside that squared distance the ghost stops, and the zero vector
        // is never normalized.
        if (v.sqrMagnitude < MathfEx.Square(StopDistance))
        {
            return Vector2.zero;
        }
        else
        {
            // Chase uses PursueSpeed 20.
            return v.normalized * PursueSpeed;
        }
    }
}
