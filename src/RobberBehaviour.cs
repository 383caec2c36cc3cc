/*
 * Runs a robber monster whose behaviour is a SuperFSM built by MakeFSM during InitEntity and
 * stepped each frame in UpdateEntity. It wanders within PatrolRadius of its home and locks onto
 * any live car within GuardRadius of itself. It turns toward that car, charges it, hits it when in
 * reach, then rests and patrols again. If it is drawn too far from home it returns, and a
 * knock-out moves every state but Init into Fall. The fields home and pursueTargetCar are shared
 * by the condition methods E1–E8 and the nested state classes. On servers and standalone games
 * each transition also plays its animation and effects locally through OnStateInfo.
 */
using UnityEngine;
using Misc;
using RaceTrack;
using GameNetwork;

/**
 * 搶匪
 * 偵測附近的車子
 * 當車子靠進時
 *    先鎖定目標並轉向
 *    然後衝向目標車子撞車
 *    撞車以後, 回到 Rest 狀態
 */
public class RobberBehaviour : ColliderMonsterBehaviour
{
    /// <summary>
    /// The values are sent as ints by ServerSendStateInfo and cast back in
    /// ClientOnReceiveStateInfo, so their order is the wire encoding; reordering members changes
    /// what peers decode.
    /// </summary>
    public enum StateID
    {
        None,
        Init,
        Patral, // 隨機移動(wander), 鎖定目標(lockon)
        Lock, // 鎖定目標, 轉向車子
        Pursue, // 衝向目標
        Attack, // 攻擊
        Rest, // 攻擊完休息一陣子 回 Patral
        Fall,
        Return, // 回自己的 home
    }

    /// <summary>
    /// In degrees; CalculateVelocityWander scales it by a random factor and converts it to radians
    /// each frame.
    /// </summary>
    public const float HeadingAngleDelta = 16.0f;
    /// <summary>
    /// PatrolRadius and ReachRadius are measured from home, GuardRadius from the robber's current
    /// position; pursuit is abandoned past ReachRadius (15) even if the car is still within
    /// GuardRadius (20).
    /// </summary>
    public const float PatrolRadius = 10f;
    public const float GuardRadius = 20f;     // 見車子的距離
    public const float ReachRadius = 15f;
    public const float AttackDistance = 2f;
    public const float HomeRadius = 1f;        // 回 home 的認定
    public const float PatrolSpeed = 6.0f;
    public const float PursueSpeed = 20.0f;
    public const float ReturnSpeed = 11.0f;

    // State Time Length

    public const float LockOnTimeLength = 0.5f;

    // effect delay time length in lock on state
    public const float LockOnEffectTimeLength = 1.5f;

    // effect delay time length in attack state
    public const float AttackEffectTimeLength = 1.5f;

    // effect delay time length in fall state
    public const float KnockedOutEffectTimeLength = 0.5f;

    public const float CarTimerLimit = 2.0f;

    public const float RestTimeLength = 5f;

    /// <summary>
    /// Below this distance pursuit velocity becomes zero instead of normalizing a near-zero vector.
    /// </summary>
    protected const float StopDistance = 0.5f;            // 距離小於此值 算已到達

    // person state
    private Vector2 home;

    /// <summary>
    /// Set only by E1 and cleared on leaving Attack; Lock is reached only through E1 and Pursue
    /// only from Lock, so it is non-null whenever those states dereference it.
    /// </summary>
    private IAutoCar pursueTargetCar;

    private SuperFSM<StateID, RobberBehaviour> fsm;

    public RobberBehaviour()
        : base(2f)
    {
    }

    public override bool ShouldBeAvoided
    {
        get { return false; }
    }

    /// <summary>
    /// The grab point
    /// </summary>
    public override Transform GrabTransform
    {
        get { return transform.parent; }
    }

    /// <summary>
    /// Gets the grab game object.
    /// </summary>
    public override GameObject GrabGameObject
    {
        // Requires the robber to sit under a parent transform; with no parent this throws.
        get { return transform.parent.gameObject; }
    }

    // for external access
    public Vector2 Home
    { get { return home; } }

    public IAutoCar PursueTargetCar
    { get { return pursueTargetCar; } }

    #region "Effect Implements"

    /// <summary>
    /// Play the lockon effect
    /// </summary>
    public void PlayLockOnEffect()
    {
        PlayEffect(eEffectType.GeGeLa_Effect, 0.626f, 0.839f, -1.25f, RobberBehaviour.LockOnEffectTimeLength);
    }

    public void PlayAttackEffect()
    {
        PlayEffect(eEffectType.GeGeLa_Attack, 0f, 0.000f, 0.5f, RobberBehaviour.AttackEffectTimeLength);
    }

    public void PlayKnockedOutEffect()
    {
        PlayEffect(eEffectType.HIT_BY_MISSILE, 0f, 0.4f, 0f, RobberBehaviour.KnockedOutEffectTimeLength);
    }

    #endregion

    /// <summary>
    /// OnDrawGizmos
    /// </summary>
    protected void OnDrawGizmos()
    {
        if (SystemConfig.Instance.GizmosMonsterName)
        {
            GizmosEx.DrawText(Position, transform.parent.name);
        }
    }

    /// <summary>
    /// DrawWireSphere only when selected
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        Color saveColor = Gizmos.color;

        // home holds world x and z in its x and y, drawn at the robber's current height.
        Vector3 center = new Vector3(home.x, Position.y, home.y);

        Gizmos.color = Color.cyan;
        GizmosEx.DrawCircle(center, PatrolRadius);

        Gizmos.color = Color.magenta;
        GizmosEx.DrawCircle(center, ReachRadius);

        Gizmos.color = Color.yellow;
        GizmosEx.DrawCircle(Position, GuardRadius);

        Gizmos.color = Color.white;
        Gizmos.DrawLine(Position, center);

        Gizmos.color = saveColor;
    }

    /// <summary>
    /// Start;
    /// </summary>
    protected void Start()
    {
        // Plays idle only if InitEntity has not already built the FSM, whose transitions then
        // drive the animations.
        if (fsm == null)
        {
            PlayAnimation("idle");
        }
    }

    /// <summary>
    /// Make FSM
    /// </summary>
    protected void MakeFSM()
    {
        this.fsm = new SuperFSM<StateID, RobberBehaviour>(this);

        // Init has no conditions, so the first updating step moves straight into Patral.
        fsm.CreateState(StateID.Init)
        .CreateTransition(StateID.Patral, b => true);

        fsm.CreateState<PatrolState>(StateID.Patral)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTransition(StateID.Lock, x => x.E1());

        fsm.CreateState<LockState>(StateID.Lock)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTimedTransition(LockOnTimeLength, StateID.Pursue);

        fsm.CreateState<PursueState>(StateID.Pursue)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTransition(StateID.Patral, x => x.E3() && x.E4())
        .CreateTransition(StateID.Return, x => (x.E3() && x.E5()) || x.E6());

        fsm.CreateState<AttackState>(StateID.Attack)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTimedTransition(AnimationLength("attack"), StateID.Rest);

        fsm.CreateState<RestState>(StateID.Rest)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTimedTransition(RestTimeLength, StateID.Patral);

        fsm.CreateState<FallState>(StateID.Fall)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTimer(AnimationLength("fall"))
        .CreateTimedTransition(StateID.Patral, (b, t) => t.TimeOutCount > 0 && b.E4())
        .CreateTimedTransition(StateID.Return, (b, t) => t.TimeOutCount > 0 && b.E5());

        fsm.CreateState<ReturnState>(StateID.Return)
        .CreateTransition(StateID.Fall, x => x.E8())
        .CreateTransition(StateID.Attack, x => x.E7())
        .CreateTransition(StateID.Patral, x => x.E4());

        // On clients the transition hook is left unset, so presentation there comes only from
        // ClientOnReceiveStateInfo calls.
        if (!NetworkManager.Instance.IsClient)
        {
            fsm.OnTransition = OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        // The server broadcasts the new state and then applies it locally like any peer;
        // standalone games only apply it locally.
        if (NetworkManager.Instance.IsServer)
        {
            ServerSendStateInfo((int)stateId);
        }

        ClientOnReceiveStateInfo((int)stateId);
    }

    /// <summary>
    /// C on receive state info
    /// </summary>
    /// <param name="stateId"> State identifier </param>
    public override void ClientOnReceiveStateInfo(int stateId)
    {
        // Ints outside the enum reach the default case and are ignored.
        StateID id = (StateID)stateId;

        switch (id)
        {
            case StateID.None:
            case StateID.Init:
                break;
            case StateID.Patral:
                PlayAnimation("walk");
                break;
            case StateID.Lock:
                PlayLockOnEffect();
                break;
            case StateID.Pursue:
                PlayAnimation("run");
                break;
            case StateID.Attack:
                PlayAnimation("attack");
                PlayAttackEffect();
                PlaySound(SoundTable.eZwei_Throw1, 1);
                PlaySound(SoundTable.eZwei_Attack, 1);
                break;
            case StateID.Rest:
                PlayAnimation("idle");
                break;
            case StateID.Fall:
                PlayAnimation("fall");
                PlayKnockedOutEffect();
                break;
            case StateID.Return:
                PlayAnimation("run");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 限定範圍內 搜尋車輛 且車輛 not dead
    /// </summary>
    public bool E1()
    {
        const float dist = GuardRadius;

        // The range is passed squared: 20 * 20 = 400.
        IAutoCar car = RaceWorld.Instance.GetVehicleNotDeadInRange(Pos, dist * dist);

        if (car == null)
        {
            return false;
        }

        this.pursueTargetCar = car;

        return true;
    }

    /// <summary>
    /// 車太遠或者是他死掉 就繼續搜尋車輛
    /// </summary>
    public bool E3()
    {
        // Compares squared distances, so a car 21 away gives 441 > 400 and counts as lost.
        return ((this.Pos - this.pursueTargetCar.Pos).sqrMagnitude > MathfEx.Square(GuardRadius) ||
                this.pursueTargetCar.IsDead);
    }

    /// <summary>
    /// 靠近家
    /// </summary>
    public bool E4()
    {
        // Uses <=, so a robber exactly 10 from home counts as near home and E5 is false.
        return (Pos - home).sqrMagnitude <= MathfEx.Square(PatrolRadius);
    }

    /// <summary>
    /// 不靠近家
    /// </summary>
    public bool E5()
    {
        return !E4();
    }

    /// <summary>
    /// 靠超過離家最遠的距離; 離家太遠的時候回家 用於見車追車離家太遠
    /// </summary>
    public bool E6()
    {
        return (Pos - home).sqrMagnitude > MathfEx.Square(ReachRadius);
    }

    /// <summary>
    /// 攻擊距離內有沒有車
    /// </summary>
    public bool E7()
    {
        return base.HasVehicleToHit();
    }

    /// <summary>
    /// 被打到
    /// </summary>
    public bool E8()
    {
        // True only until FallState's entry marks the knock-out processed; FallState's exit clears
        // both flags so the next knock-out fires again.
        return ( KnockedOut && !KnockedOutProcessed );
    }

    /// <summary>
    /// 回家抵達
    /// </summary>
    public bool E12()
    {
        return (Pos - home).sqrMagnitude < MathfEx.Square(HomeRadius);
    }

    /// <summary>
    /// Can hit the given vehicle?
    /// </summary>
    public override bool CanHitVehicle(Car vehicle)
    {
        float dist = Vector3Ex.SqrDistance(this.Position, vehicle.Position);
        // The squared 3D distance is compared with 4, so a car hits only when within 2 units,
        // height included.
        return dist < MathfEx.Square(AttackDistance);
    }

    /// <summary>
    /// Init
    /// </summary>
    protected override void InitEntity()
    {
        // home must be captured before the FSM first updates, since E4, E5 and E6 read it.
        home = Pos;
        MakeFSM();
        fsm.Update(false);
    }

    /// <summary>
    /// Update
    /// </summary>
    protected override void UpdateEntity()
    {
        UpdateCarTimerManager();    // update car timer manager (for server only)
        fsm.Update(true);
        base.UpdateEntity();
    }

    #region "AI Implements"

    /// <summary>
    /// 搶匪四處游走
    /// </summary>
    public void UpdatePatrolMovement()
    {
        // motion of walk around
        Vel = CalculateVelocityWander();

        // Advances by this frame's velocity, then faces the direction of travel.
        Move(Time.deltaTime);
        LookAt(Pos + Vel);
    }

    /// <summary>
    /// 鎖定車輛 轉動面向
    /// </summary>
    /// <param name="timer"> Timer </param>
    public void UpdateLockHeading(CrudeElapsedTimer timer)
    {
        // Turns from the rotation saved on entering Lock toward the car, driven by the timer's
        // elapsed rate.
        LookRotation(pursueTargetCar.Pos, timer.SaturatedElapsedRate);
    }

    /// <summary>
    /// 搶匪瞄準目標車輛
    /// </summary>
    public void UpdatePursueMovement()
    {
        Vel = CalculateVelocityPursue();

        Move(Time.deltaTime);
        LookAt(pursueTargetCar.Pos);
    }

    /// <summary>
    /// 重回原站
    /// </summary>
    public void UpdateReturnMovement()
    {
        Vector2 d = home - Pos;

        // When already at home, stop without normalizing a zero vector or looking at the robber's
        // own position.
        if (d.sqrMagnitude < float.Epsilon)
        {
            Vel = Vector2.zero;
        }
        else
        {
            d.Normalize();
            // Heads straight home at ReturnSpeed (11); the Return state hands over to Patral once
            // within PatrolRadius.
            d *= ReturnSpeed;
            Vel = d;

            Move(Time.deltaTime);
            LookAt(home);
        }
    }

    /// <summary>
    /// Calculates the velocity wander.
    /// </summary>
    /// <returns> The velocity wander. </returns>
    private Vector2 CalculateVelocityWander()
    {
        // E.g. a random factor of 0.5 gives 8 degrees, about 0.14 radians, of turn from the
        // current heading.
        float angle = HeadingAngleDelta * MathfEx.RandomBinomial() * MathUtil.DegreeToRadian;
        Vector2 velocity = Vector2Ex.Rotate(Heading, angle) * PatrolSpeed;

        // Predicts next frame's position; at speed 6 and deltaTime 0.02 that is 0.12 units ahead.
        Vector2 test = Pos + velocity * Time.deltaTime;

        if (Vector2Ex.SqrDistance(test, Home) > MathfEx.Square(PatrolRadius))
        {
            // If that step would leave the patrol circle, the robber instead walks straight back
            // toward home at PatrolSpeed.
            velocity = (Home - Pos).normalized * PatrolSpeed;
        }
        return velocity;
    }

    /// <summary>
    /// Calculate Velocity Persue
    /// </summary>
    private Vector2 CalculateVelocityPursue()
    {
        Vector2 d = PursueTargetCar.Pos - Pos;
        // Moves toward the car at ReturnSpeed, or stops once within StopDistance of it.
        return (d.sqrMagnitude < MathfEx.Square(StopDistance)) ? Vector2.zero : d.normalized * ReturnSpeed;
    }

    #endregion

    #region "State Implements"

    /// <summary>
    /// PatrolState
    /// </summary>
    public class PatrolState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public PatrolState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // action
        public override void Action()
        {
            // Movement is skipped only in a standalone game while the robber is not rendered.
            if (Behaviour.RenderEnabled || !NetworkManager.Instance.IsStandAlone)
            {
                Behaviour.UpdatePatrolMovement();
            }
        }
    }

    /// <summary>
    /// LockState
    /// </summary>
    public class LockState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public LockState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            // Stores the rotation that UpdateLockHeading turns from.
            Behaviour.SaveBeginningRotation();
        }

        // action
        public override void Action()
        {
            Behaviour.UpdateLockHeading(Timer);
        }
    }

    /// <summary>
    /// PursueState
    /// </summary>
    public class PursueState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public PursueState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // action
        public override void Action()
        {
            Behaviour.UpdatePursueMovement();
        }
    }

    /// <summary>
    /// AttackState
    /// </summary>
    public class AttackState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public AttackState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            // The callback runs for the car being hit and pushes it along the direction from that
            // car toward the robber.
            Car car = Behaviour.CheckAndHitCar(
                    delegate(Car v)
                    {
                        Vector2 hitDirection = (Behaviour.Pos - v.Pos).normalized;

                        // let the target car take off
                        v.HitByRobb(hitDirection);
                    }
                );

            // Faces the struck car if one was hit; velocity is cleared either way so the robber
            // stands during the attack.
            if (null != car)
            {
                Behaviour.LookAt(car.Pos);
            }

            Behaviour.Vel = Vector2.zero;
        }

        // exit action
        public override void ExitAction()
        {
            // Dropping the target means a fresh E1 search is needed before the next lock.
            Behaviour.pursueTargetCar = null;
        }
    }

    /// <summary>
    /// RestState
    /// </summary>
    public class RestState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public RestState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            Behaviour.Vel = Vector2.zero;
        }
    }

    /// <summary>
    /// FallState
    /// </summary>
    public class FallState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public FallState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            // Marking the knock-out processed makes E8 false, so Fall's own E8 transition does not
            // fire again during the fall.
            Behaviour.KnockedOutProcessed = true;             // mark knocked out as processed
            Behaviour.Vel = Vector2.zero;
            Behaviour.ColliderControlBeKnockedOut();      // turn off the collider
        }

        // exit action
        public override void ExitAction()
        {
            // Both flags are cleared and the collider restored so a later knock-out is detected
            // anew.
            Behaviour.KnockedOut = false;
            Behaviour.KnockedOutProcessed = false;
            Behaviour.ColliderControlStandUp();            // turn on the collider
        }
    }

    /// <summary>
    /// ReturnState
    /// </summary>
    public class ReturnState : SuperFSM<StateID, RobberBehaviour>.State
    {
        // constructor
        public ReturnState(StateID stateID, RobberBehaviour behaviour) : base(stateID, behaviour) { }

        // action
        public override void Action()
        {
            Behaviour.UpdateReturnMovement();
        }
    }

    #endregion
}
