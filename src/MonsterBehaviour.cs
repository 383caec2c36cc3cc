/*
 * Splits each monster's update by network role. The server runs the subclass's entity logic
 * through InitEntity and UpdateEntity, while a client only mirrors movement received from the
 * server. A received position is applied on the next update. Between messages the client
 * extrapolates with the received velocity, keeping the sent height when one came and following the
 * terrain otherwise.
 */
using Misc;
using RaceTrack;
using UnityEngine;

/// <summary>
/// Behaviors that run on the monster.
/// </summary>
public abstract class MonsterBehaviour : BaseMonsterBehaviour, IAgent, IMonster
{
    // Clip names of the monsters whose models share one animation set (factory robot, dog).
    protected const string Anim_Idle = "idle";
    protected const string Anim_Walk = "walk";
    protected const string Anim_Walk01 = "walk01";
    protected const string Anim_Transformation = "transformation";
    protected const string Anim_Attack = "attack";
    protected const string Anim_Knock = "knock";

    // =============    Ctor    =============
    public MonsterBehaviour(float carTimerLimit)
        : base(carTimerLimit)
    {
    }

    // =============    State serivce provider    =============
    public override void ClientOnReceiveRemoteMovementInfo(Vector2 position, Vector2 velocity, float rotAngle)
    {
        remotePos = position;
        remoteNeedSync = true;
        // No height was sent, so syncing samples the terrain height at the position.
        hasRemoteH = false;
        Vel = velocity;
        RotAngle = rotAngle;
    }

    public override void ClientOnReceiveRemoteMovementInfo(Vector3 position, Vector2 velocity, float rotAngle)
    {
        remotePos = position.To2D();
        // The sent height is kept. It also selects Move3 for extrapolation, which holds the height
        // constant.
        remoteH = position.y;
        hasRemoteH = true;
        remoteNeedSync = true;
        Vel = velocity;
        RotAngle = rotAngle;
    }

    public override void ClientOnReceiveCommand(int commandId)
    {
    }

    public override void UpdateState()
    {
        if (GameNetwork.NetworkManager.Instance.IsClient)
        {
            ClientUpdateMovement();
        }
        else if (!GameNetwork.NetworkManager.Instance.IsClient)
        {
            UpdateEntity();
        }
    }
    
    // For client only
    protected void ClientUpdateMovement()
    {
        // Snaps once per message, then extrapolates with Vel on later frames.
        if (remoteNeedSync)
        {
            ClientSyncPosWithRemoteInfo();
        }
        else if (hasRemoteH)
        {
            Move3(Time.deltaTime);
        }
        else
        {
            Move(Time.deltaTime);
        }
    }

    public override void StartState()
    {
        base.StartState();

        if (!GameNetwork.NetworkManager.Instance.IsClient)
        {
            // Entity setup runs only on the server, after the base has possibly built the
            // collision body.
            InitEntity();
        }
    }

    private void ServerSendMovementInfo()
    {
    }

    private void ClientSyncPosWithRemoteInfo()
    {
        if (hasRemoteH)
        {
            MoveTo(remotePos, remoteH);
        }
        else
        {
            MoveTo(remotePos);
        }
        remoteNeedSync = false;
    }

    // Monster needs to be synced with network
    private Vector2 remotePos;
    private float remoteH;
    private bool hasRemoteH;
    /// <summary>
    /// Raised by each received message and cleared once the snap has been applied.
    /// </summary>
    private bool remoteNeedSync;

    // =============    Protected methods    =============
    protected abstract void InitEntity();
    protected abstract void UpdateEntity();
}
