/*
 * Steers the attached vehicle away from walls using three feeler lines cast from its position: one
 * 12 units straight ahead and two 6 units long at fixed rotations of the heading. The returned
 * force pushes along the hit wall's normal, scaled by how far the feeler reaches past the wall.
 * AttachVehicle must be called before Calculate or DrawGizmos.
 */
using System.Collections.Generic;

using UnityEngine;
using Misc;

namespace RaceTrack.SteeringBehavior
{
    public class WallAvoidance
    {
        private const float WallDetectionFeelerLength = 12.0f;
        private const int FeelerCount = 3;

        private IAutoCar vehicle;
        private Vector2[] feelers = new Vector2[FeelerCount];

        public WallAvoidance()
        {
            
        }

        public void AttachVehicle(IAutoCar vehicle)
        {
            this.vehicle = vehicle;
        }

        public Vector2 Calculate(IList<Wall> walls)
        {
            feelers[0] = vehicle.Pos + WallDetectionFeelerLength * vehicle.Heading;
            feelers[1] = vehicle.Pos + 6.0f * vehicle.Heading.Rotate(5.4977875f);
            feelers[2] = vehicle.Pos + 6.0f * vehicle.Heading.Rotate(Mathf.PI / 4.0f);

            float distToIntersectionPointOnLine = 0.0f;
            float distToThisIntersectionPoint = float.PositiveInfinity;
            int closestWallIndex = -1;
            Vector2 force = Vector2.zero;
            Vector2 closestPoint = Vector2.zero;
            Vector2 intersectionPoint = Vector2.zero;

            // For each feeler, only the nearest wall crossing along the segment from the vehicle
            // to the feeler tip is kept.
            for (int r = 0; r < feelers.Length; ++r)
            {
                distToThisIntersectionPoint = float.PositiveInfinity;
                closestWallIndex = -1;
                for (int m = 0; m < walls.Count; ++m)
                {
                    if (Vector2Ex.LineIntersection(vehicle.Pos, feelers[r], walls[m].From, walls[m].To, 
                        ref distToIntersectionPointOnLine, ref intersectionPoint)
                        && distToIntersectionPointOnLine < distToThisIntersectionPoint)
                    {
                        distToThisIntersectionPoint = distToIntersectionPointOnLine;
                        closestWallIndex = m;
                        closestPoint = intersectionPoint;
                    }
                }

                if (closestWallIndex >= 0)
                {
                    Vector2 distanceToOverShoot = feelers[r] - closestPoint;
                    // The force is assigned, not added, so when several feelers hit, the last
                    // hitting one in order 0, 1, 2 decides the result. If none hit, the force
                    // stays zero.
                    force = walls[closestWallIndex].Normal * distanceToOverShoot.magnitude;
                }
            }

            return force;
        }

        public void DrawGizmos()
        {
            Color oldColor = Gizmos.color;
            Gizmos.color = Color.cyan;

            // Draws the feeler tips from the last Calculate call. Before any call they are all
            // zero vectors.
            foreach (Vector2 feeler in feelers)
            {
                GizmosEx.DrawLine(vehicle.Position, feeler);
            }

            Gizmos.color = oldColor;

        }
    }
}
