/*
 * Base for monsters that take none of the remote updates the base class delivers: UpdateState does
 * nothing, and each client-side movement, state or command callback only logs an error with the
 * monster's Name and the data it received.
 */
using UnityEngine;

public abstract class SimpleMonsterBehaviour : BaseMonsterBehaviour
{
    #region public - ScreenObject related

    /// <summary>
    /// Passes the car timer limit unchanged to the base constructor.
    /// </summary>
    public SimpleMonsterBehaviour(float carTimerLimit)
        : base(carTimerLimit)
    {

    }

    public override void UpdateState()
    {
      
    }

    #endregion

    #region public - BaseMonsterBehaviour overrides

    public override void ClientOnReceiveRemoteMovementInfo(Vector2 position, Vector2 velocity, float rotAngle)
    {
        UnityEngine.Debug.LogError("SimpleMonsterBehaviour: " + Name + " received 2D remote movement info!");
    }
 
    public override void ClientOnReceiveRemoteMovementInfo(Vector3 position, Vector2 velocity, float rotAngle)
    {
        UnityEngine.Debug.LogError("SimpleMonsterBehaviour: " + Name + " received 3D remote movement info!");
    }
    
    public override void ClientOnReceiveStateInfo(int stateId)
    {
        UnityEngine.Debug.LogError("SimpleMonsterBehaviour: " + Name + " received state info: ID = " + stateId);
    }

    public override void ClientOnReceiveCommand(int commandId)
    {
        UnityEngine.Debug.LogError("SimpleMonsterBehaviour: " + Name + " received state info: ID = " + commandId);
    }

    #endregion
}
