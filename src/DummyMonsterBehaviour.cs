/*
 * Implements IMonster as a fixed obstacle: it never moves, is never knocked out, and ignores
 * network state, movement and commands. Position and rotation come only from its transform. The
 * KnockedOut and ForceKnockedOut setters discard their values. In the editor it draws a sphere,
 * its radius circle and its name.
 */
using UnityEngine;
using Misc;
using GameNetwork;
using RaceTrack;

public class DummyMonsterBehaviour : MonoBehaviour, IMonster
{
	public bool KnockedOut { get { return false; } set {} }
	public bool ForceKnockedOut { set { } }
	
	public Vector3 Position { get { return this.Transform.position; } }
	public Vector2 Pos { get { return Position.To2D(); } }
	
	/// <summary>
	/// Converts between Unity's yaw and RotAngle as 90 minus yaw. Yaw 0 reads as 90, and yaw 90
	/// reads as 0. Setting 30 gives a yaw of 60 and resets pitch and roll to zero.
	/// </summary>
	public float RotAngle
	{
		get { return 90.0f - Transform.eulerAngles.y; }
		set { Transform.eulerAngles = new Vector3(0.0f, 90.0f - value, 0.0f); }
	}
	
	public Vector2 Vel { get { return Vector2.zero; } }

	private Transform cachedTransform;
	/// <summary>
	/// Fetched once and then reused. It is virtual, so a subclass can return a different transform.
	/// </summary>
	public virtual Transform Transform
	{
		get
		{
			if (null == cachedTransform)
			{
				cachedTransform = this.transform;
			}
			return cachedTransform;
		}
	}

	private GameObject cachedGameObject;
	public virtual GameObject GameObject
	{
		get
		{
			if (null == cachedGameObject)
			{
				cachedGameObject = this.Transform.gameObject;
			}
			return cachedGameObject;
		}
	}
	
	public string Name { get { return this.GameObject.name; } }

	/// <summary>
	/// Starts at -1. The class never assigns it, so only outside code sets it.
	/// </summary>
	private int indexInScene = -1;
	public int IndexInScene { get { return indexInScene; } set { indexInScene = value; } }

	/// <summary>
	/// A constant radius of 3, also drawn as the yellow gizmo circle.
	/// </summary>
	public float Radius { get { return 3.0f; } }
	public bool ShouldBeAvoided { get { return true; } }
	
	public bool ShouldSendMovementInfo { get { return false; } }


	public void ClientOnReceiveRemoteMovementInfo(Vector2 position, Vector2 velocity, float rotAngle)
	{
	}
	
	public void ClientOnReceiveRemoteMovementInfo(Vector3 position, Vector2 velocity, float rotAngle)
	{
	}

	public void ClientOnReceiveStateInfo(int stateId) { }
	public void ClientOnReceiveCommand(int commandId) { }
	
	public void StartState() { }
	public void UpdateState() { }
	
	public void Uninit() { }
	
	protected void OnDrawGizmos()
	{
		Color temp = Gizmos.color;
		
		Gizmos.color = Color.white;
		Gizmos.DrawSphere(transform.position, 1.5f);
		
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle(Position, Radius);
		
		GizmosEx.DrawText(Position, this.Name);
		
		Gizmos.color = temp;
	}

}
