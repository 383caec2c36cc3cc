/*
 * Drives a monster that walks between the objects in Points, pausing at each one, and falls
 * through a three-part knockout sequence when the KnockedOut flag is raised. Init passes straight
 * to Idle. Idle moves to Walk after IdleTimeLength, and Walk returns to Idle once the target point
 * is reached. Entering Walk advances the target index, so successive walks visit the points in
 * turn. Idle and Walk both check for vehicle collisions, and a hit car gets BackFlip. One
 * transition object that fires on KnockedOut is shared by every state after Init. The knockout
 * states last as long as their animations and then return to Walk. On non-client instances state
 * changes play animations locally through OnStateInfo and are also sent to clients when running as
 * a server.
 */
using GameNetwork;
using Misc;
using System;
using UnityEngine;

/// <summary>
/// Qiqi behaviour
/// </summary>
public class QiqiBehaviour : ColliderMonsterBehaviour
{
    public const float CarTimerLimit = 2f;

    /// <summary>
    /// Applies only in standalone play, where a car must move faster than 15 to count as a hit; in
    /// networked play any overlap counts.
    /// </summary>
    private const float BackFlipSpeedThreshold = 15f;

    public const float WalkSpeed = 2f;
    public const float IdleTimeLength = 1f;                     // time length in Idle state
    /// <summary>
    /// Compared against a squared distance, so 1 means within one unit of the point.
    /// </summary>
    private const float SqareArriveThreshold = 1f;              // threshold condition for when I've arrived at a point

    public GameObject[] Points = new GameObject[2];
    /// <summary>
    /// Starts at 0, but Walk's entry advances it first, so with two points the first walk heads to
    /// Points[1], the next to Points[0], and so on.
    /// </summary>
    public int TargetPointIndex { get; set; }
    public Vector2 TargetPos
    {
        get { return (Points[TargetPointIndex].transform.position).To2D(); }
    }

    public QiqiBehaviour() : base(WalkSpeed) 
    { 
        TargetPointIndex = 0;
    }

    public override Transform GrabTransform
    {
        get { return this.transform; }
    }

    public override GameObject GrabGameObject
    {
        get { return this.gameObject; }
    }

    public override bool CanHitVehicle(Car vehicle)
    {
        // With radii 1 and 2, the bodies overlap below a distance of 3; at 2.5 a networked game
        // counts a hit, while standalone play also needs a car speed above 15.
        return (Vector3.Distance(vehicle.Position, Position) < (Radius + vehicle.Radius))
            && ((NetworkManager.Instance.IsStandAlone) ? (vehicle.Vel.magnitude > BackFlipSpeedThreshold) : true);
    }

    public void ProcessVehicleCollision()
    {
        // Passes BackFlip as the action to apply to a hit car.
        CheckAndHitCar(v => v.BackFlip());
    }

    public void UpdateTargetPointIndex()
    {
        // Wraps around the array: with two points the index goes 0, 1, 0, 1.
        TargetPointIndex = (TargetPointIndex + 1) % Points.Length;
    }

    public bool ArrivedAtTargetPoint()
    {
        return Pos.SqrDistance(TargetPos) < SqareArriveThreshold;
    }

    public void UpdateWalk()
    {
        HeadForPos(WalkSpeed, Time.deltaTime, TargetPos);
    }

    #region ClientOnReceiveStateInfo()

    public override void ClientOnReceiveStateInfo(int stateId)
    {
        StateID state = (StateID)stateId;

        switch (state)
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

            case StateID.KnockedOut01:
                PlayAnimation("knock01");
                break;

            case StateID.KnockedOut02:
                PlayAnimation("knock02");
                break;

            case StateID.KnockedOut03:
                PlayAnimation("knock03");
                break;

            default:
                break;

        }
    }

    #endregion

    #region Monster behaviour functions

    protected override void InitEntity()
    {
        MakeFSM();
        fsm.Update(false);
    }

    protected override void UpdateEntity()
    {
        UpdateCarTimerManager();
        fsm.Update(true);
        base.UpdateEntity();
    }

    protected void OnDrawGizmos()
    {
        var c = Gizmos.color;
        Gizmos.color = Color.cyan;

        // Draws a line from the current position to the first point, then lines joining
        // consecutive points.
        Gizmos.DrawLine(Position, Points[0].transform.position);
        for (int i = 0; i < Points.Length-1; i++)
        {
            Gizmos.DrawLine(Points[i].transform.position, Points[(i+1) % Points.Length].transform.position);
        }

        Gizmos.color = c;
    }

    #endregion

    #region FSM

    /// <summary>
    /// Qiqi state ID.
    /// </summary>
    public enum StateID
    { 
        None, 
        Init,
        Idle, 
        Walk,
        KnockedOut01,
        KnockedOut02,
        KnockedOut03
    }


    /// <summary>
    /// A single instance is shared by all states after Init. KnockedOutProcessed keeps it from
    /// firing again while the knockout sequence runs, because KnockedOutState01 sets that flag on
    /// entry.
    /// </summary>
    public class KnockedOutBeginTransition : SuperFSM<StateID, QiqiBehaviour>.Transition
    {
        public KnockedOutBeginTransition(StateID destStateID, QiqiBehaviour behaviour)
            : base(destStateID, behaviour)
        { }

        public override bool IsTriggered()
        {
            return Behaviour.KnockedOut && !Behaviour.KnockedOutProcessed;
        }
    }

    public class IdleState : SuperFSM<StateID, QiqiBehaviour>.State
    {
        public IdleState(StateID stateID, QiqiBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void Action()
        {
            Behaviour.ProcessVehicleCollision();
        }
    }

    public class WalkState : SuperFSM<StateID, QiqiBehaviour>.State
    {
        public WalkState(StateID stateID, QiqiBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void EntryAction()
        {
            Behaviour.UpdateTargetPointIndex();
        }

        public override void Action()
        {
            // In standalone play the monster only moves and checks collisions while it is
            // rendered; networked instances always do.
            if (Behaviour.RenderEnabled || !NetworkManager.Instance.IsStandAlone)
            {
                Behaviour.UpdateWalk();
                Behaviour.ProcessVehicleCollision();
            }
        }
    }

    public class KnockedOutState01 : SuperFSM<StateID, QiqiBehaviour>.State
    {
        public KnockedOutState01(StateID stateID, QiqiBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void EntryAction()
        {
            // Setting this first stops the shared knockout transition from firing again during
            // KnockedOut01 to KnockedOut03.
            Behaviour.KnockedOutProcessed = true;
            Behaviour.ColliderControlBeKnockedOut();
        }
    }

    public class KnockedOutState03 : SuperFSM<StateID, QiqiBehaviour>.State
    {
        public KnockedOutState03(StateID stateID, QiqiBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void ExitAction()
        {
            // Both flags are cleared on the way out to Walk, so a later hit can start a new
            // knockout.
            Behaviour.KnockedOut = false;
            Behaviour.KnockedOutProcessed = false;
            Behaviour.ColliderControlStandUp();
        }
    }

    protected void MakeFSM()
    {
        // Create SuperFSM
        fsm = new SuperFSM<StateID, QiqiBehaviour>(this);

        // Create states
        fsm.CreateState(StateID.Init)
            .CreateTransition(StateID.Idle, (b) => { return true; });

        var knockedOutBeginTransition = new KnockedOutBeginTransition(StateID.KnockedOut01, this);

        fsm.CreateTimedState<IdleState>(StateID.Idle)
            .AddTransition(knockedOutBeginTransition)
            .CreateTimedTransition(IdleTimeLength, StateID.Walk);

        // Re-entering Walk after a knockout also advances the index, so the monster heads on to
        // the next point instead of resuming its previous target.
        fsm.CreateState<WalkState>(StateID.Walk)
            .AddTransition(knockedOutBeginTransition)
            .CreateTransition(StateID.Idle, (b) => { return b.ArrivedAtTargetPoint(); });

        // Each knockout state lasts as long as its clip, and the three play back to back.
        fsm.CreateTimedState<KnockedOutState01>(StateID.KnockedOut01)
            .AddTransition(knockedOutBeginTransition)
            .CreateTimedTransition(AnimationLength("knock01"), StateID.KnockedOut02);
        fsm.CreateState(StateID.KnockedOut02)
            .AddTransition(knockedOutBeginTransition)
            .CreateTimedTransition(AnimationLength("knock02"), StateID.KnockedOut03);
        fsm.CreateTimedState<KnockedOutState03>(StateID.KnockedOut03)
            .AddTransition(knockedOutBeginTransition)
            .CreateTimedTransition(AnimationLength("knock03"), StateID.Walk);

        // On clients no callback is set, so their animations follow only the state ids they
        // receive.
        if (!NetworkManager.Instance.IsClient)
        {
            fsm.OnTransition = OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        // In standalone play, neither client nor server, the state is only applied locally.
        if (NetworkManager.Instance.IsServer)
            ServerSendStateInfo((int)stateId);
        
        ClientOnReceiveStateInfo((int)stateId);
    }

    #endregion

    #region private data members

    private Vector2 home;
    private SuperFSM<StateID, QiqiBehaviour> fsm;

    #endregion
}
