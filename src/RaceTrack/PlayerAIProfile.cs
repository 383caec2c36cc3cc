/*
 * Assigns AI profiles to race cars by level. A profile holds four traits, each one of T0 to T3.
 * The builder gives every car the same trait at levels 0 and 2. At level 1 it deals the NPC cars a
 * shuffled mix of T1 and T2 in equal numbers, with T0 for an odd one out, and gives every other
 * car T2.
 */
using Misc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RaceTrack
{
    public class PlayerAIProfile
    {
        public enum Trait
        {
            T0 = 0,
            T1 = 1,
            T2 = 2,
            T3 = 3,
            /// <summary>
            /// Count is the number of traits, not a trait itself; it bounds RandomTrait.
            /// </summary>
            Count = 4,
        }

        public PlayerAIProfile()
        {
            // The default profile uses T0 for all four traits.
            StartTrait = Trait.T0;
            PathTrait = Trait.T0;
            PropTrait = Trait.T0;
            CollisionTrait = Trait.T0;
        }

        public PlayerAIProfile(Trait startTrait, Trait pathTrait, Trait propTrait, Trait collisionTrait)
        {
            StartTrait = startTrait;
            PathTrait = pathTrait;
            PropTrait = propTrait;
            CollisionTrait = collisionTrait;
        }

        public PlayerAIProfile(Trait trait)
        {
            StartTrait = trait;
            PathTrait = trait;
            PropTrait = trait;
            CollisionTrait = trait;
        }

        // =============    Fields    =============
        public Trait StartTrait
        {
            get;
            set;
        }

        public Trait PathTrait
        {
            get;
            set;
        }

        public Trait PropTrait
        {
            get;
            set;
        }

        public Trait CollisionTrait
        {
            get;
            set;
        }
    }

    public class PlayerAIProfileBuilder
    {
        public PlayerAIProfileBuilder(int level)
        {
            Level = level;
        }

        // =============    Fields    =============
        public int Level
        {
            get;
            set;
        }

        // =============    Helper methods    =============
        public static PlayerAIProfile.Trait RandomTrait()
        {
            // The integer overload of Random.Range excludes its upper bound, so the result is T0
            // to T3 with equal chance and never Count.
            return (PlayerAIProfile.Trait)(
                UnityEngine.Random.Range(0, (int)PlayerAIProfile.Trait.Count));
        }

        public static void Build(IEnumerable<Car> vehicles, int level)
        {
            PlayerAIProfileBuilder builder = new PlayerAIProfileBuilder(level);
            builder.Build(vehicles);
        }

        public void Build(IEnumerable<Car> vehicles)
        {
            switch (Level)
            {
                case 0: // cheat with T3
                    SetProfile(PlayerAIProfile.Trait.T3, vehicles);
                    break;
                case 1: // cheat with T1 and T2
                    BuildForLevel1(vehicles);
                    break;
                case 2: // honourable
                    SetProfile(PlayerAIProfile.Trait.T0, vehicles);
                    break;
                default:
                    // An unknown level attaches no profiles at all.
                    Debug.LogError("Unsupported level: " + Level);
                    break;

            }
        }

        static void SetProfile(PlayerAIProfile.Trait trait, IEnumerable<Car> vehicles)
        {
            foreach (var vehicle in vehicles)
            {
                // Every vehicle, NPC or not, gets a new profile with the same trait in all four
                // slots.
                vehicle.AttachAIProfile(new PlayerAIProfile(trait));
            }
        }

        static int CountOfNpcVehicle(IEnumerable<Car> vehicles)
        {
            int count = 0;
            foreach (var vehicle in vehicles)
            {
                if (vehicle is NPCCar)
                {
                    ++count;
                }
            }

            return count;
        }

        void BuildForLevel1(IEnumerable<Car> vehicles)
        {
            int vehicleCount = CountOfNpcVehicle(vehicles);
            // Integer division: 5 NPC cars give 2 pairs, and 1 gives 0.
            int pairCount = vehicleCount / 2; // pairCount may be 0
            PlayerAIProfile.Trait[] tokens = new PlayerAIProfile.Trait[vehicleCount];
            int i = 0;
            // Fills pairs from both ends, T1 at the front and T2 at the back; with 5 cars this
            // gives [T1, T1, _, T2, T2].
            for (; i < pairCount; ++i)
            {
                tokens[i] = PlayerAIProfile.Trait.T1;
                tokens[vehicleCount - i - 1] = PlayerAIProfile.Trait.T2;
            }

            // odd? set the last one to T0.
            if (0 != (vehicleCount % 2))
            {
                // After the loop, i equals pairCount, which is the middle slot left free by an odd
                // count: [T1, T1, T0, T2, T2].
                tokens[i] = PlayerAIProfile.Trait.T0;
            }

            // Shuffled so the traits don't follow the vehicles' order.
            tokens.Shuffle();

            int tokeIndex = 0;
            // The vehicles are enumerated a second time and must yield the same NPC cars as during
            // counting, since each NPC takes the next token; non-NPC cars always get T2.
            foreach (var vehicle in vehicles)
            {
                PlayerAIProfile.Trait trait = (vehicle is NPCCar) ?
                    tokens[tokeIndex++] : PlayerAIProfile.Trait.T2;
                vehicle.AttachAIProfile(new PlayerAIProfile(trait));
            }
        }
    }
}
