/*
 * Two base classes for monsters driven by a collider-control state machine.
 * ColliderMonsterBehaviour builds its TrickyColliderControl only on the server and drives it
 * through UpdateEntity; on clients, Awake turns its collider off. ColliderMonsterBehaviour2 builds
 * TrickyColliderControl2 on every side and drives it from UpdateState, after ticking car cooldowns
 * and before MonsterBehaviour's own update. Both cache a radius measured from the collider and use
 * it to test whether a vehicle is touching.
 */
using RaceTrack;
using UnityEngine;

namespace Misc
{
    public abstract class ColliderMonsterBehaviour : MonsterBehaviour
    {
        public ColliderMonsterBehaviour(float carTimerLimit)
            : base(carTimerLimit)
        {
            // Clients keep ColliderControl null, so UpdateEntity and the ColliderControl* wrappers
            // work only on the server.
            if (!GameNetwork.NetworkManager.Instance.IsClient)
            {
                ColliderControl = new TrickyColliderControl(this);
                ColliderControl.MakeFSM();
            }
        }

        /// <summary>
        /// Negative means not yet measured; the first read computes the value from the collider and
        /// caches it.
        /// </summary>
        private float radius = -1.0f;
        public float Radius
        {
            get
            {
                if (radius < 0f)
                {
                    radius = ColliderUtil.Radius(Collider);
                }

                return radius;
            }
        }

        public TrickyColliderControl ColliderControl
        {
            get;
            set;
        }

        public virtual bool ShouldDisableClientPhysics
        {
            get { return true; }
        }

        protected override void UpdateEntity()
        {
            // Reached only on the server, through MonsterBehaviour.UpdateState.
            ColliderControl.Update();
        }

        public void DisablePhysics()
        {
            Collider.enabled = false;
        }

        public void EnablePhysics()
        {
            Collider.enabled = true;
        }

        /// <summary>
        /// True when no vehicle from the proximity query has its centre closer than the two radii
        /// added together, measured in 3D. Example: radii 1.5 and 2 make any vehicle under 3.5
        /// units away count as beside.
        /// </summary>
        public bool IsNotBesideAnyVehicle()
        {
            bool isNotBside = true;

            foreach (var vehicle in RaceTrack.RaceWorld.Instance.VehiclesWeakNear(Pos,
                CheckConditionsWeakDistanceThreshold))
            {
                if (Vector3.Distance(vehicle.Position, Position) < Radius + vehicle.Radius)
                {
                    isNotBside = false;
                    break;
                }
            }

            return isNotBside;
        }

        public void ColliderControlBeKnockedOut()
        {
            ColliderControl.BeKnockedOut();
        }

        public void ColliderControlStandUp()
        {
            ColliderControl.StandUp();
        }

        public void ColliderControlUpdate()
        {
            ColliderControl.Update();
        }

        protected void Awake()
        {
            // On clients the collider is switched off, unless a subclass returns false from
            // ShouldDisableClientPhysics.
            if (GameNetwork.NetworkManager.Instance.IsClient && ShouldDisableClientPhysics)
            {
                DisablePhysics();
            }
        }
    }
    public abstract class ColliderMonsterBehaviour2 : MonsterBehaviour
    {
        public ColliderMonsterBehaviour2(float carTimerLimit)
            : base(carTimerLimit)
        {
            // Unlike ColliderMonsterBehaviour, the control is also created on clients.
            ColliderControl = new TrickyColliderControl2(this);
            ColliderControl.MakeFSM();
        }

        private float radius = -1.0f;
        public float Radius
        {
            get
            {
                if (radius < 0f)
                {
                    radius = ColliderUtil.Radius(Collider);
                }

                return radius;
            }
        }

        public TrickyColliderControl2 ColliderControl
        {
            get;
            set;
        }

        public virtual bool ShouldDisableClientPhysics
        {
            get { return true; }
        }

        public override void UpdateState()
        {
            // Needs a non-negative carTimerLimit, because the cooldown manager exists only then.
            UpdateCarTimerManager();
            ColliderControl.Update();

            // The base update then syncs movement on clients or runs UpdateEntity on the server.
            base.UpdateState();
        }

        public void DisablePhysics()
        {
            Collider.enabled = false;
        }

        public void EnablePhysics()
        {
            Collider.enabled = true;
        }

        /// <summary>
        /// Same touching test as in ColliderMonsterBehaviour.
        /// </summary>
        public bool IsNotBesideAnyVehicle()
        {
            bool isNotBside = true;

            foreach (var vehicle in RaceWorld.Instance.VehiclesWeakNear(Pos,
                CheckConditionsWeakDistanceThreshold))
            {
                if (Vector3.Distance(vehicle.Position, Position) < Radius + vehicle.Radius)
                {
                    isNotBside = false;
                    break;
                }
            }

            return isNotBside;
        }

        public void ColliderControlBeKnockedOut()
        {
            ColliderControl.BeKnockedOut();
        }

        public void ColliderControlStandUp()
        {
            ColliderControl.StandUp();
        }

        public void ColliderControlUpdate()
        {
            ColliderControl.Update();
        }
    }
}
