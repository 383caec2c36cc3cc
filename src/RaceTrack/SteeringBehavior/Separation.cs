/*
 * Sums a repulsion from every other car, each pointing from the neighbour to the car and shrinking
 * with distance.
 */
using System.Collections.Generic;

using UnityEngine;
using Misc;
using RaceTrack.SteeringBehavior;

namespace RaceTrack.SteeringBehavior
{
    public class Separation
    {
        public Separation()
        {

        }

        public static Vector2 Calculate(IAutoCar self, List<IAutoCar> neighbors)
        {
            Vector2 force = new Vector2(0, 0);
            foreach (IAutoCar neighbor in neighbors)
            {
                if (neighbor == self)
                {
                    continue;
                }

                Vector2 v = self.Pos - neighbor.Pos;
                // Dividing by the squared length gives magnitude 1/distance. Example: a neighbour
                // 2 units away adds 0.5.
                force += v / v.sqrMagnitude;
            }
            return force;
        }
    }
}
