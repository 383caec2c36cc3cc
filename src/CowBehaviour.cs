/*
 * Drives a cow that pauses, then walks to targets placed around Home, flipping cars it touches and
 * falling when knocked out. A state machine built in InitEntity and stepped in UpdateEntity runs
 * from Init to Idle, from Idle to Walk after IdleTimeLength, and from Walk back to Idle on
 * reaching Target. Idle and Walk both move to KnockedOut when the flag is set, and KnockedOut
 * returns to Walk after the knock animation. Each entry into Walk picks the next target through
 * SetTargetPos.
 */
using System;
using Misc;
using UnityEngine;
using GameNetwork;

public class CowBehaviour : ColliderMonsterBehaviour {
	public Vector2 Home;

	private SuperFSM<StateID, CowBehaviour> fsm;
	private const int AvailableTargetCount = 8;
	public const float CarTimerLimit = 2.0f;
	public const float BackFlipSpeedThreshold = 15.0f;
	private const float IdleTimeLength = 3.0f;
	private const float SqareArriveTargetThreshold = 0.5f;
	private const float hitVehicleDistanceThreshold = 2.0f;

	public float WalkRadius = 20;
	public float WalkSpeed = 3;

	/// <summary>
	/// TargetId starts at 0, so the first walk uses angle 45.
	/// </summary>
	public CowBehaviour() : base(CarTimerLimit){
		TargetId = 0;
	}

	public override Transform GrabTransform {
		get {
			return transform;
		}
	}
	public override GameObject GrabGameObject {
		get {
			return gameObject;
		}
	}

	/// <summary>
	/// SetTargetPos sets this on each entry into Walk; UpdateWalk and IsArrivedAtTargetPos read it.
	/// </summary>
	public Vector2 Target { 
		get; set; 
	}
	public int TargetId {
		get; set;
	}
	
	public enum CommandID {
		CarHit = 0,
	}

	public enum StateID {
		None = 0,
		Init = 1,
		Idle = 2,
		Walk = 3,
		KnockedOut = 4,
	}

	/// <summary>
	/// After any server broadcast, the command is also applied locally, so the instance that found
	/// the hit plays the sound itself.
	/// </summary>
	public void SendCommand(CommandID commandId){
		if (NetworkManager.Instance.IsServer) {
			ServerSendCommand ((int)commandId);
		}
		ClientOnReceiveCommand ((int)commandId);
	}
	/// <summary>
	/// Each call advances TargetId, so the angle steps through 45, 90, 135 and onward. The target
	/// is Home plus an offset built from that angle and WalkRadius (20 by default).
	/// </summary>
	public virtual void SetTargetPos(){
		TargetId++;
		Target = Home + Vector2Ex.FromDegree (45 * TargetId, WalkRadius);
	}
	/// <summary>
	/// Arrival ends Walk through the transition to Idle.
	/// </summary>
	public bool IsArrivedAtTargetPos(){
		return Vector2Ex.SqrDistance(Pos, Target) < SqareArriveTargetThreshold; 
	}

	public override bool CanHitVehicle(Car vehicle){
		return Vector3.Distance (vehicle.Position, Position) < Radius + vehicle.Radius &&
			(!NetworkManager.Instance.IsStandAlone || vehicle.Vel.magnitude > BackFlipSpeedThreshold);
	}
	/// <summary>
	/// A struck car is back-flipped, and a non-null result raises the CarHit command.
	/// </summary>
	public void ProcessVehicleCollision(){
		Car hitVehicle = CheckAndHitCar (v => {
			v.BackFlip();
		});
		if (hitVehicle != null) {
			SendCommand (CommandID.CarHit);
		}
	}

	public override void ClientOnReceiveStateInfo(int stateId){
		StateID state = (StateID)stateId;
		switch (state) {
		case StateID.None:
		case StateID.Init:
			break;
		case StateID.Idle:
			PlayAnimation ("idle");
			break;
		case StateID.Walk:
			PlayAnimation ("walk");
			break;
		case StateID.KnockedOut:
			PlayAnimation ("knock");
			break;
		default:
			break;
		}
	}

	public override void ClientOnReceiveCommand(int commandId){
		CommandID cmd = (CommandID)commandId;
		switch (cmd) {
		case CommandID.CarHit:
			PlaySound (20202, 1);
			break;
		default:
			break;
		}
	}

	public class IdleState : SuperFSM<StateID, CowBehaviour>.State {
		public IdleState(StateID stateID, CowBehaviour behaviour) : base(stateID, behaviour){}
		public override void EntryAction(){
			Behaviour.Vel = Vector2.zero;
		}
		/// <summary>
		/// Idle checks cars every frame, without the render test that Walk applies.
		/// </summary>
		public override void Action(){
			Behaviour.ProcessVehicleCollision();
		}
	}

	public class WalkState : SuperFSM<StateID, CowBehaviour>.State {
		public WalkState(StateID stateID, CowBehaviour behaviour) : base(stateID, behaviour){}
		/// <summary>
		/// This runs on every entry, including the return from KnockedOut, so the target always
		/// advances.
		/// </summary>
		public override void EntryAction(){
			Behaviour.SetTargetPos ();
		}
		public override void Action(){
			if (Behaviour.RenderEnabled || !NetworkManager.Instance.IsStandAlone) {
				Behaviour.UpdateWalk ();
				Behaviour.ProcessVehicleCollision ();
			}
		}
	}

	public class KnockedOutState : SuperFSM<StateID, CowBehaviour>.State {
		public KnockedOutState(StateID stateID, CowBehaviour behaviour) : base(stateID, behaviour){}
		public override void EntryAction(){
			Behaviour.Vel = Vector2.zero;
			Behaviour.ColliderControlBeKnockedOut ();
		}
		public override void ExitAction(){
			Behaviour.KnockedOut = false;
			Behaviour.ColliderControlStandUp ();
		}
	}

	protected override void InitEntity(){
		MakeFSM ();
		fsm.Update (false);
	}
	protected override void UpdateEntity() {
		UpdateCarTimerManager ();
		fsm.Update (true);
		base.UpdateEntity ();
	}
	/// <summary>
	/// The saved color is restored at the end so that later gizmo drawing is not tinted.
	/// </summary>
	protected virtual void OnDrawGizmos(){
		Color oldColor = Gizmos.color;
		Gizmos.color = Color.cyan;
		GizmosEx.DrawLine (Position, Home);
		Vector3 homePos = Vector2Ex.To3D (Home, Position.y);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (homePos, 1.5f);
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle (homePos, WalkRadius);
		Gizmos.color = Color.magenta;
		GizmosEx.DrawCircle (Position, Radius);
		Gizmos.color = oldColor;
	}
	protected void MakeFSM() {
		fsm = new SuperFSM<StateID, CowBehaviour> (this);
		fsm.CreateState (StateID.Init)
			.CreateTransition (StateID.Idle, (CowBehaviour b) => {return true;});
		// Idle leaves for KnockedOut when the flag is set, or for Walk after IdleTimeLength of 3.
		fsm.CreateTimedState<IdleState> (StateID.Idle)
			.CreateTransition (StateID.KnockedOut, (CowBehaviour b) => {return b.KnockedOut;})
			.CreateTimedTransition (IdleTimeLength, StateID.Walk);
		fsm.CreateState<WalkState> (StateID.Walk)
			.CreateTransition (StateID.KnockedOut, (CowBehaviour b) => {return b.KnockedOut;})
			.CreateTransition (StateID.Idle, (CowBehaviour b) => {return b.IsArrivedAtTargetPos();});
		// Recovery goes to Walk, not Idle, so a fresh target is drawn at once.
		fsm.CreateTimedState<KnockedOutState> (StateID.KnockedOut)
			.CreateTransition (StateID.KnockedOut, (CowBehaviour b) => {return b.KnockedOut;})
			.CreateTimedTransition (AnimationLength ("knock"), StateID.Walk);

        // Clients leave OnTransition unset, so their own machine raises no state messages here.
        if (!NetworkManager.Instance.IsClient)
        {
            fsm.OnTransition = OnStateInfo;
        }
	}
    void OnStateInfo(StateID stateId)
    {
        if (NetworkManager.Instance.IsServer)
        {
            ServerSendStateInfo((int)stateId);
        }
		ClientOnReceiveStateInfo((int)stateId);
    }
	protected virtual void UpdateWalk() {
		HeadForPos (WalkSpeed, Time.deltaTime, Target);
	}
}
