/*
 * Defines what the racing AI reads from props and cars. Both are IAgent and so expose a 2D Pos and
 * a 3D Position.
 */
using UnityEngine;

namespace RaceTrack
{
    /// <summary>
    /// 怪物决策AI相关
    /// </summary>
    public interface IProp:IAgent
    {
        /// <summary>
        /// The three prop flags are read-write, so the prop's own state can be switched at runtime.
        /// </summary>
        bool IsPickable
        {
            get;
            set;
        }

        bool IsDangerous
        {
            get;
            set;
        }

        bool IsMoving
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 车的数据模型
    /// </summary>
    public interface IAutoCar : IAgent
    {
        float MaxSpeed
        {
            get;
        }

        float MaxForce
        {
            get;
        }

        float Mass
        {
            get;
        }

        /// <summary>
        /// Vel, Heading and Right are 2D, matching the 2D Pos from IAgent.
        /// </summary>
        Vector2 Vel
        {
            get;
        }

        Vector2 Heading
        {
            get;
        }

        Vector2 Right
        {
            get;
        }

        float Radius
        {
            get;
        }

        /// <summary>
        /// 当前行驶状态下的最小转弯半径
        /// </summary>
        float CurrentMinimalCurveRadius
        {
            get;
        }

        PlayerAIProfile AIProfile
        {
            get;
        }

        bool IsDead
        {
            get;
        }

        bool IsInPowerStatus
        {
            get;
        }

        string Name
        {
            get;
        }


        /// <summary>
        /// Both take a speed as argument, so limits can be asked for any speed, not only the
        /// current one reported by CurrentMinimalCurveRadius.
        /// </summary>
        float GetMaxSteeringAngle(float speed);
        float GetMinimalCurveRadius(float speed);
        /// <summary>
        /// Takes the RacingLine used for AI steering; UpdateAISteering and ResetPathFollowing have
        /// no path argument.
        /// </summary>
        void InitSteeringBehavior(RacingLine racingLine);
        void UpdateAISteering();

        void ResetPathFollowing();

    }
}
