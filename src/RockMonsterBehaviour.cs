using UnityEngine;
using Misc;
using RaceTrack;
using GameNetwork;

/// <summary>
/// Rock Monster State Machine
///   Init --> Idle
///   Idle --[5s]--> Walk,   Idle --[kod]--> KnockedOut
///   Walk --[arr]--> Idle,  Walk --[kod]--> KnockedOut
///   KnockedOut --[7s]--> Walk
/// </summary>
public class RockMonsterBehaviour : ColliderMonsterBehaviour
{
    public enum StateID
    {
        None,
        Init,
        Idle,
        Walk,
        KnockedOut,
    }

    public const float CarTimerLimit = 2.0f;

    private const int MoveInc = 1;

    private const int MoveDec = -1;

    private const float IdleTimeLength = 5f;

    private const float KnockedOutTimeLength = 7f;

    private const float WalkSpeed = 20f;

    private const float SqareArriveThreshold = 1f;    // arrive square threshold distance

    private const float BackFlipSpeedThreshold = 15f;    // speed of vehicle exceeding this value is supposed to knock out rock monster

    public GameObject[] points = new GameObject[3];

    // fsm
    private SuperFSM<StateID, RockMonsterBehaviour> fsm;

    /// <summary>
    /// The grab point
    /// </summary>
    public override Transform GrabTransform
    {
        get { return transform; }
    }

    /// <summary>
    /// Gets the grab game object.
    /// </summary>
    public override GameObject GrabGameObject
    {
        get { return gameObject; }
    }

    /// <summary>
    /// Move order
    /// </summary>
    public int MoveOrder { get; set; }

    /// <summary>
    /// Target Pos Index
    /// </summary>
    public int TargetPointIndex { get; set; }

    /// <summary>
    /// Gets the target position.
    /// </summary>
    /// <value> The target position. </value>
    public Vector2 TargetPos { get { return points[TargetPointIndex].transform.position.To2D(); } }

    public RockMonsterBehaviour()
        : base(2f)
    {
        MoveOrder = MoveInc;
        TargetPointIndex = 0;
    }

    /// <summary>
    /// Determines whether [is arrived at target point].
    /// </summary>
    /// <returns> <c> true </c> if [is arrived at target point]; otherwise, <c> false </c> . </returns>
    public bool ArrivedAtTargetPoint()
    {
        // The threshold compares squared distances, so arrival means being within 1 unit.
        return Vector2Ex.SqrDistance(Pos, TargetPos) < SqareArriveThreshold;
    }

    /// <summary>
    /// Update walk.
    /// </summary>
    public void UpdateWalk()
    {
        HeadForPos(WalkSpeed, Time.deltaTime, TargetPos);
    }

    /// <summary>
    /// Can hit the given vehicle?
    /// </summary>
    /// <param name="vehicle"> </param>
    /// <returns> </returns>
    public override bool CanHitVehicle(Car vehicle)
    {
        return (
            (Vector3.Distance(vehicle.Position, Position) < Radius + vehicle.Radius) &&
            (!NetworkManager.Instance.IsStandAlone || vehicle.Vel.magnitude > BackFlipSpeedThreshold)
        );
    }

    /// <summary>
    /// Process vehicle collision.
    /// </summary>
    public void ProcessVehicleCollisionInWalk()
    {
        // use back flip
        CheckAndHitCar(v =>
        {
            v.BackFlip();
        }
        );
    }

    /// <summary>
    /// Process vehicle collision.
    /// </summary>
    public void ProcessVehicleCollisionInIdle()
    {
        // use back flip
        CheckAndHitCar(v =>
        {
            v.BackFlip();
        }
        );
    }

    /// <summary>
    /// Updates the target point index.
    /// </summary>
    public void UpdateTargetPointIndex()
    {
        // set target index
        int nextIndex = TargetPointIndex + MoveOrder;

        // The index moves back and forth over the points: with 3 points it goes 0,1,2,1,0,1 and so
        // on.
        if( nextIndex < 0 )
        {
            MoveOrder = MoveInc;
        }
        else if( nextIndex >= points.Length )       // reach the end, drop down the movement
        {
            MoveOrder = MoveDec;
        }

        // MoveOrder is flipped before stepping, so the index stays in range as long as points has
        // at least two entries.
        TargetPointIndex += MoveOrder;
    }

    /// <summary>
    /// On client receive state information.
    /// </summary>
    /// <param name="stateId"> State identifier. </param>
    public override void ClientOnReceiveStateInfo(int stateId)
    {
        StateID id = (StateID)stateId;

        switch (id)
        {
            case StateID.None:
            case StateID.Init:
                break;
            case StateID.Idle:
                PlayAnimation("idle");
                break;
            case StateID.Walk:
                PlayAnimation("walk");
                break;
            case StateID.KnockedOut:
                PlayAnimation("knock");
                break;
            default:
                break;
        }
    }
    #region "Unity Hook"

    /// <summary>
    /// Init Entity
    /// </summary>
    protected override void InitEntity()
    {
        MakeFSM();
        // the start point, do not enter the start state
        fsm.Update(false);
    }

    /// <summary>
    /// Update Entity
    /// </summary>
    protected override void UpdateEntity()
    {
        UpdateCarTimerManager();    // update car timer manager (for server only)
        fsm.Update(true);
        base.UpdateEntity();
    }

    /// <summary>
    /// OnDrawGizmos
    /// </summary>
    protected void OnDrawGizmos()
    {
        Color saveColor = Gizmos.color;
        Gizmos.color = Color.cyan;

        // Needs points[0]; the loop links each point to the next without closing back to the
        // first.
        Gizmos.DrawLine(Position, points[0].transform.position);

        for (int i = 0; i < points.Length - 1; i++)
        {
            Gizmos.DrawLine(points[i].transform.position, points[(i + 1) % points.Length].transform.position);
        }

        Gizmos.color = Color.magenta;
        GizmosEx.DrawCircle(Position, Radius);
        GizmosEx.DrawText(Position, "r: " + Radius);

        Gizmos.color = saveColor;
    }

    protected void OnDrawGizmosSelected()
    {
    }

    #endregion

    #region "FSM"

    /// <summary>
    /// Make FSM
    /// </summary>
    protected void MakeFSM()
    {
        this.fsm = new SuperFSM<StateID, RockMonsterBehaviour>(this);

        fsm.CreateState(StateID.Init).CreateTransition(StateID.Idle, b => true);

        fsm.CreateTimedState<IdleState>(StateID.Idle)
                .CreateTransition(StateID.KnockedOut, b => b.KnockedOut)
                .CreateTimedTransition(IdleTimeLength, StateID.Walk);

        fsm.CreateState<WalkState>(StateID.Walk)
                .CreateTransition(StateID.KnockedOut, b => b.KnockedOut)
                .CreateTransition(StateID.Idle, b => b.ArrivedAtTargetPoint());

        fsm.CreateTimedState<KnockedOutState>(StateID.KnockedOut)
                .CreateTimedTransition(KnockedOutTimeLength, StateID.Walk);

        if (!NetworkManager.Instance.IsClient)
        {
            fsm.OnTransition = OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        if (NetworkManager.Instance.IsServer)
        {
            ServerSendStateInfo((int)stateId);
        }

        ClientOnReceiveStateInfo((int)stateId);

    }


    #region "State Implements"

    /// <summary>
    /// IdleState
    /// </summary>
    public class IdleState : SuperFSM<StateID, RockMonsterBehaviour>.State
    {
        // constructor
        public IdleState(StateID stateID, RockMonsterBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            Behaviour.Vel = Vector2.zero;
        }

        // action
        public override void Action()
        {
            Behaviour.ProcessVehicleCollisionInIdle();
        }
    }

    /// <summary>
    /// WalkState
    /// </summary>
    public class WalkState : SuperFSM<StateID, RockMonsterBehaviour>.State
    {
        // constructor
        public WalkState(StateID stateID, RockMonsterBehaviour behaviour) : base(stateID, behaviour) { }

        // action
        public override void Action()
        {
            // In standalone play an unrendered rock neither walks nor flips cars.
            if (Behaviour.RenderEnabled || !NetworkManager.Instance.IsStandAlone)
            {
                Behaviour.UpdateWalk();
                Behaviour.ProcessVehicleCollisionInWalk();
            }
        }

        // exit action
        public override void ExitAction()
        {
            // The next point is picked on every Walk exit, including a knockout, so the walk after
            // a knockout heads for the next point.
            Behaviour.UpdateTargetPointIndex();
        }
    }

    /// <summary>
    /// KnockedOutState
    /// </summary>
    public class KnockedOutState : SuperFSM<StateID, RockMonsterBehaviour>.State
    {
        // constructor
        public KnockedOutState(StateID stateID, RockMonsterBehaviour behaviour) : base(stateID, behaviour) { }

        // entry action
        public override void EntryAction()
        {
            Behaviour.Vel = Vector2.zero;
            Behaviour.ColliderControlBeKnockedOut();
        }

        // exit action
        public override void ExitAction()
        {
            Behaviour.KnockedOut = false;
            Behaviour.ColliderControlStandUp();
        }
    }

    #endregion

    #endregion
}
