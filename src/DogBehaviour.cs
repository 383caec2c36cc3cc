/*
 * Drives a dog monster that walks around a home point and is knocked out when a car hits it hard
 * enough. Its state machine runs Init straight into Walk, Walk into KnockedOut once the KnockedOut
 * flag is set, and KnockedOut back into Walk after the knock animation's length. Instances that
 * are not clients route every transition through OnStateInfo, which broadcasts it when serving and
 * then applies animations and collider changes locally through ClientOnReceiveStateInfo. Clients
 * reach that method through the network instead. Car hits come in through OnCollision, which calls
 * BackFlipDeputy on the car and sends a CarHit command that plays a sound.
 */
using GameNetwork;
using Misc;
using RaceTrack;
using System;
using UnityEngine;

public class DogBehaviour : ColliderMonsterBehaviour2
{
	/// <summary>
	/// Public so DogCollisionForwarder can use it: collisions with a relative speed at or below 15
	/// never reach OnCollision.
	/// </summary>
	public const float BackFlipSpeedThreshold = 15.0f;
	
	/// <summary>
	/// Handed to the base constructor as its car timer limit.
	/// </summary>
	private const float CarTimerLimit = 2.0f;
	
	private const float WalkSpeed = 9.0f;
	private const float IdleTimeLength = 3.0f;
	
	private const float SqareArriveTargetThreshold = 0.5f;
	
	private const float hitVehicleDistanceThreshold = 2.0f;
	
	public GameObject Center;
	/// <summary>
	/// Radius around Home passed to MoveAroundPos, and drawn as the yellow gizmo circle.
	/// </summary>
	public float WalkRadius = 13.0f;
	
	private SuperFSM<StateID, DogBehaviour> fsm;
	private StateID stateId;
	
	public DogBehaviour() : base(CarTimerLimit) { }
	
	public enum StateID
	{
		None,
		Init,
		
		Walk,
		KnockedOut,
	}
	
	public enum CommandID
	{
		CarHit,
	}
	
	public override Transform GrabTransform { get { return this.transform; } }
	
	public override GameObject GrabGameObject { get { return this.gameObject; } }
	
	public Vector2 Home
	{
		get {
			// With no Center assigned the dog walks around the world origin.
			return (Center == null) ? Vector2.zero : Center.transform.position.To2D();
		}
	}
	
	public void SendCommand(CommandID commandId)
	{
		// Only the server sends commands, so on other instances a CarHit never plays its sound
		// through this path.
		if (NetworkManager.Instance.IsServer)
		{
			this.ServerSendCommand((int) commandId);
		}
	}
	
	public void OnCollision(Car car)
	{
		// SendCommand runs only when CheckAndHitCar returns true.
		if (this.CheckAndHitCar(car, delegate(Car c)
		{
			c.BackFlipDeputy();
		}))
		{
			this.SendCommand(CommandID.CarHit);
		}
	}
	
	public override void ClientOnReceiveStateInfo(int stateId)
	{
		// The old state is checked before it is overwritten, so leaving KnockedOut restores the
		// collider before the new state is applied. For example, KnockedOut to Walk first stands
		// the dog up and then plays the walk animation.
		if (this.stateId == StateID.KnockedOut)
		{
			ColliderControlStandUp();
		}
		
		this.stateId = (StateID) stateId;
		
		switch (this.stateId)
		{
			case StateID.None:
			case StateID.Init:
				break;
			
			case StateID.Walk:
				PlayAnimation(Anim_Walk);
				break;
				
			case StateID.KnockedOut:
				PlayAnimation(Anim_Knock);
				ColliderControlBeKnockedOut();
				break;
			
			default:
				break;
		}
	}
	
	public override void ClientOnReceiveCommand(int commandId)
	{
		CommandID command = (CommandID) commandId;
		switch (command)
		{
			case CommandID.CarHit:
				this.PlaySound(20702, 1);
				break;
		}
	}
	
	protected override void InitEntity()
	{
		// The FSM must exist before the first update. The initial call passes false, and later
		// per-frame calls pass true.
		MakeFSM();
		
		fsm.Update(false);
	}
	
	protected override void UpdateEntity()
	{
		fsm.Update(true);
	}
	
	protected virtual void OnDrawGizmos()
	{
		Color temp = Gizmos.color;
		
		// draw home line
		Gizmos.color = Color.cyan;
		GizmosEx.DrawLine(Position, Home);
		
		// draw arrive
		Vector3 home = Home.To3D(Position.y);
		
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle(home, WalkRadius);
		
		// sensory radius
		Gizmos.color = Color.magenta;
		GizmosEx.DrawCircle(this.Position, Radius);
		
		Gizmos.color = temp;
	}
	
	protected void MakeFSM()
	{
		fsm = new SuperFSM<StateID, DogBehaviour>(this);
		
		// Init
		fsm.CreateState(StateID.Init)
			.CreateTransition(StateID.Walk, (DogBehaviour b) => true);
		
		// Walk
		fsm.CreateState<WalkState>(StateID.Walk)
			.CreateTransition(StateID.KnockedOut, (DogBehaviour b) => b.KnockedOut)
		;
		
		// KnockedOut
		fsm.CreateTimedState<KnockedOutState>(StateID.KnockedOut)
			.CreateTransition(StateID.KnockedOut, (DogBehaviour b) => b.KnockedOut)
			.CreateTimedTransition(AnimationLength(Anim_Knock), StateID.Walk)
		;
		
		// Only server or standalone instances hook transitions, because clients take their state
		// from server messages.
		if (!NetworkManager.Instance.IsClient)
		{
			fsm.OnTransition = OnStateInfo;
		}
	}
	
	private void OnStateInfo(StateID stateId)
	{
		if (NetworkManager.Instance.IsServer)
		{
			this.ServerSendStateInfo((int) stateId);
		}
		
		this.ClientOnReceiveStateInfo((int) stateId);
	}
	
	protected virtual void UpdateWalk()
	{
		this.MoveAroundPos(WalkSpeed, Time.deltaTime, WalkRadius, Home);
	}
	
	public class WalkState : SuperFSM<StateID, DogBehaviour>.State 
	{
		public WalkState(StateID stateID, DogBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void Action()
		{
			// Movement is skipped only in a standalone game while the dog is not rendered. In
			// networked sessions it always moves.
			if (this.Behaviour.RenderEnabled
				|| !NetworkManager.Instance.IsStandAlone)
			{
				this.Behaviour.UpdateWalk();
			}
		}
	}
	
	public class KnockedOutState : SuperFSM<StateID, DogBehaviour>.State 
	{
		public KnockedOutState(StateID stateID, DogBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void EntryAction()
		{
			// Stops any movement carried over from walking.
			this.Behaviour.Vel = Vector2.zero;
		}
		
		public override void ExitAction()
		{
			// Clears the flag that caused entry, so the Walk transition does not send the dog
			// straight back into KnockedOut.
			this.Behaviour.KnockedOut = false;
		}
	}
}
