/*
 * Declares what track logic sees of obstacles, agents, NPC cars and monsters. IMonster extends
 * IAgent with knock-out state, rotation, a scene-unique index and a GameObject. It also adds
 * network hooks through which a client receives remote movement in 2D or 3D, state ids and command
 * ids. StartState, UpdateState and Uninit mark entry into the main loop, each frame, and
 * unloading.
 */
using UnityEngine;

namespace RaceTrack
{
    /// <summary>
    /// IObstacle is not an IAgent, though it has its own Pos of the same 2D type plus a radius and
    /// velocity.
    /// </summary>
    public interface IObstacle
    {
        float Radius
        {
            get;
        }
        Vector2 Pos
        {
            get;
        }
        Vector2 Vel
        {
            get;
        }
    }

    public interface IAgent
    {
        Vector2 Pos
        {
            get;
        }
        Vector3 Position
        {
            get;
        }
    }

    /// <summary>
    /// INpcCar holds two writable scale factors, one for turning and one for motor force.
    /// </summary>
    public interface INpcCar
    {
        float MaxTurnScale
        {
            get;
            set;
        }
        float MotorForceScale
        {
            get;
            set;
        }
    }

    public interface IMonster : IAgent
    {
        bool KnockedOut
        {
            get;
            set;
        }

        /// <summary>
        /// ForceKnockedOut has only a setter, so through this interface it can be written but never
        /// read back.
        /// </summary>
        bool ForceKnockedOut
        {
            set;
        }

        float RotAngle
        {
            get;
            set;
        }

        Vector2 Vel
        {
            get;
        }

        GameObject GameObject
        {
            get;
        }

        string Name
        {
            get;
        }


        /// <summary>
        /// 该物体在场景中的唯一ID
        /// </summary>
        int IndexInScene
        {
            get;
            set;
        }


        /// <summary>
        /// 在直线寻径时推算路径使用的半径
        /// </summary>
        float Radius
        {
            get;
        }

        /// <summary>
        /// 是否由单机状态载入
        /// </summary>
        bool ShouldBeAvoided
        {
            get;
        }

        /// <summary>
        /// 服务器是否需要发送此怪的位置
        /// </summary>
        bool ShouldSendMovementInfo
        {
            get;
        }

        /// <summary>
        /// The two overloads differ only in a 2D or 3D position; velocity stays 2D and rotation a
        /// float in both.
        /// </summary>
        void ClientOnReceiveRemoteMovementInfo(Vector2 position, Vector2 velocity, float rotAngle);
        void ClientOnReceiveRemoteMovementInfo(Vector3 position, Vector2 velocity, float rotAngle);

        void ClientOnReceiveStateInfo(int stateId);

        void ClientOnReceiveCommand(int commandId);

        /// <summary>
        /// 复杂怪状态对象进入主循环时的入口
        /// </summary>
        void StartState();

        /// <summary>
        /// 主循环预留接口,每帧被调用
        /// </summary>
        void UpdateState();

        /// <summary>
        /// 主循环即将被卸载时调用次函数
        /// </summary>
        void Uninit();
    }
}
