/*
 * Drives a bear that walks around its home point, flips cars it touches and falls down when
 * knocked out. A state machine is built in InitEntity and stepped each frame in UpdateEntity. It
 * goes from Init to Walk, from Walk to KnockedOut when the KnockedOut flag is set, and from
 * KnockedOut back to Walk after the knock animation's length. On server and standalone instances,
 * each state change plays its animation locally, and a server also sends it to clients.
 */
using System;
using Misc;
using UnityEngine;
using GameNetwork;

public class BearBehaviour : ColliderMonsterBehaviour {
	public GameObject Center;

	private SuperFSM<StateID, BearBehaviour> fsm;
	private const float CarTimerLimit = 2.0f;
	private const float BackFlipSpeedThreshold = 15.0f;
	private const float WalkSpeed = 3;
	private const float IdleTimeLength = 3.0f;
	private const float SqareArriveTargetThreshold = 0.5f;
	private const float hitVehicleDistanceThreshold = 2.0f;

	public float WalkRadius = 13;

	public BearBehaviour() : base(CarTimerLimit) {}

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
	/// Center is optional; without it the home is the world origin. Otherwise the centre's x and z
	/// become the 2D home.
	/// </summary>
	public Vector2 Home {
		get {
			if (Center == null) {
				return Vector2.zero;
			}
			else {
				return Vector3Ex.To2D (Center.transform.position);
			}
		}
	}

	public enum CommandID {
		CarHit = 0,
	}

	public enum StateID {
		None = 0,
		Init = 1,
		Walk = 2,
		KnockedOut = 3,
	}

	/// <summary>
	/// Only a server sends the command; on any other instance this call does nothing.
	/// </summary>
	public void SendCommand(CommandID commandId){
		if (NetworkManager.Instance.IsServer) {
			ServerSendCommand ((int)commandId);
		}
	}

	/// <summary>
	/// Contact means the two centres are closer than the sum of the radii, e.g. radii 1 and 2 at
	/// 2.5 apart. In standalone play the car must also move faster than 15, so a car there at speed
	/// 10 does not count; in networked play contact alone is enough.
	/// </summary>
	public override bool CanHitVehicle(Car vehicle){
		return Vector3.Distance (vehicle.Position, Position) < Radius + vehicle.Radius &&
			(!NetworkManager.Instance.IsStandAlone || vehicle.Vel.magnitude > BackFlipSpeedThreshold);
	}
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
			PlaySound (20601, 1);
			break;
		default:
			break;
		}
	}

	public class WalkState : SuperFSM<StateID, BearBehaviour>.State {
		public WalkState(StateID stateID, BearBehaviour behaviour) : base(stateID, behaviour){}
		public override void Action(){
			// Standalone bears walk and check cars only while rendered; networked bears do so
			// every frame.
			if (Behaviour.RenderEnabled || !NetworkManager.Instance.IsStandAlone) {
				Behaviour.UpdateWalk (Time.deltaTime);
				Behaviour.ProcessVehicleCollision ();
			}
		}
	}

	public class KnockedOutState : SuperFSM<StateID, BearBehaviour>.State {
		public KnockedOutState(StateID stateID, BearBehaviour behaviour) : base(stateID, behaviour){}
		public override void EntryAction(){
			Behaviour.Vel = Vector2.zero;
			Behaviour.ColliderControlBeKnockedOut ();
		}
		/// <summary>
		/// Clearing the flag here keeps the Walk guard from sending the bear straight back to
		/// KnockedOut.
		/// </summary>
		public override void ExitAction(){
			Behaviour.KnockedOut = false;
			Behaviour.ColliderControlStandUp ();
		}
	}

	protected override void InitEntity(){
		// MakeFSM must run first, because fsm is null until it does.
		MakeFSM ();
		fsm.Update (false);
	}
	protected override void UpdateEntity() {
		UpdateCarTimerManager ();
		fsm.Update (true);
		base.UpdateEntity ();
	}
	protected virtual void OnDrawGizmos(){
		Color oldColor = Gizmos.color;
		Gizmos.color = Color.cyan;
		GizmosEx.DrawLine (Position, Home);
		Vector3 homePos = Vector2Ex.To3D (Home, Position.y);
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle (homePos, WalkRadius);
		Gizmos.color = Color.magenta;
		GizmosEx.DrawCircle (Position, Radius);
		Gizmos.color = oldColor;
	}
	protected void MakeFSM() {
		fsm = new SuperFSM<StateID, BearBehaviour> (this);
		fsm.CreateState (StateID.Init)
			.CreateTransition (StateID.Walk, (BearBehaviour b) => {return true;});
		fsm.CreateState<WalkState> (StateID.Walk)
			.CreateTransition (StateID.KnockedOut, (BearBehaviour b) => {return b.KnockedOut;});
		// The flag-guarded self transition is declared ahead of the timed return to Walk.
		fsm.CreateTimedState<KnockedOutState> (StateID.KnockedOut)
			.CreateTransition (StateID.KnockedOut, (BearBehaviour b) => {return b.KnockedOut;})
			.CreateTimedTransition (AnimationLength ("knock"), StateID.Walk);

        // Clients leave OnTransition unset, so their own state changes send nothing and play no
        // animation here.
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
	protected virtual void UpdateWalk(float deltaTime) {
		MoveAroundPos(WalkSpeed, deltaTime, WalkRadius, Home);
	}
}
