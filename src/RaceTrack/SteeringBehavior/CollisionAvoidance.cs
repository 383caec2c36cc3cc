/*
 * Computes a steering force that turns the attached vehicle away from the obstacle it will reach
 * soonest. It is based on closest approach under constant velocities within a 2-second window.
 * AttachVehicle and AttachObstacles must be called before Calculate. Calculate also records the
 * chosen obstacle for DrawGizmos.
 */
using System.Collections.Generic;

using UnityEngine;
using Misc;

namespace RaceTrack.SteeringBehavior
{
    public class CollisionAvoidance
    {
        /// <summary>
        /// 检测威胁物体的时间阈值。
        /// </summary>
        private const float TimeToCollisionThreshold = 2.0f; // 以秒为单位

        /// <summary>
        /// Result of the last Calculate call, drawn by DrawGizmos; it is null when no threat was
        /// found.
        /// </summary>
        private IObstacle firstTarget = null;

        protected IAutoCar Vehicle { get; set; }
        private IList<IObstacle> targets;

        public CollisionAvoidance()
        {
            
        }

        public void AttachVehicle(IAutoCar vehicle)
        {
            this.Vehicle = vehicle;
        }

        public void AttachObstacles(IList<IObstacle> obstacles)
        {
            targets = obstacles;
        }

        public void DrawGizmos()
        {
            if (firstTarget != null)
            {
                Color oldColor = Gizmos.color;
                Gizmos.color = Color.magenta;

                GizmosEx.DrawLine(Vehicle.Position, firstTarget.Pos);

                Gizmos.color = oldColor;
            }
        }

        public virtual Vector2 Calculate()
        {
            // 找出最紧迫的威胁
            float timeToClosest = float.PositiveInfinity;
            IObstacle target = null;
            float currentDistance = 0.0f; // 当前时刻距离
            float smallestDistance = 0.0f; // 预计发生危险时的最近距离
            Vector2 toTarget = Vector2.zero;
            Vector2 relativeVel = Vector2.zero;

            foreach (IObstacle obstacle in targets)
            {
                Vector2 _toTarget = obstacle.Pos - Vehicle.Pos;
                Vector2 _relativeVel = obstacle.Vel - Vehicle.Vel;
                float relSpeedSqr = _relativeVel.sqrMagnitude;
                float relSpeed = Mathf.Sqrt(relSpeedSqr);

                // This is the time until closest approach: the projection of the offset onto the
                // relative velocity, divided by its squared length. Example: obstacle at (10,0),
                // relative velocity (-5,0): -(-50)/25 = 2 seconds.
                float relSpeedRatio = -Vector2.Dot(_toTarget, _relativeVel) / relSpeedSqr;

                // Negative means the two are moving apart. Times beyond the threshold are ignored,
                // while exactly 2 seconds is kept.
                if (relSpeedRatio < 0.0f || relSpeedRatio > TimeToCollisionThreshold)
                    continue;

                float _currentDistance = _toTarget.magnitude;

                // 预计最近距离
                float _smallestDistance = _currentDistance - relSpeed * relSpeedRatio;

                if (
                    _smallestDistance < obstacle.Radius + Vehicle.Radius
                    && relSpeedRatio < timeToClosest
                    )
                {
                    timeToClosest = relSpeedRatio;
                    target = obstacle;
                    currentDistance = _currentDistance;
                    smallestDistance = _smallestDistance;
                    toTarget = _toTarget;
                    relativeVel = _relativeVel;
                }
            }

            // The obstacle with the smallest time to closest approach that is predicted to come
            // within the radius sum wins.
            firstTarget = target;

            if (target == null)
            {
                return Vector2.zero;
            }

            // 如果预计最近距离不为正，或当前距离小于两者半径之和，认为这是危险的情况，立即逃离它。
            // 否则选择预判位置逃离
            Vector2 fleeVector = smallestDistance <= 0.0f
                || (currentDistance < Vehicle.Radius + target.Radius)
                ? Vehicle.Pos - target.Pos
                : -(toTarget + relativeVel * timeToClosest);

            // The result always has length MaxForce in the flee direction, or is zero when there
            // is no threat.
            return fleeVector.normalized * Vehicle.MaxForce;
        }
        
    }
}
