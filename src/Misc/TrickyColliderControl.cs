using System;

namespace Misc
{
    /// <summary>
    /// Knock-out and stand-up of a collider monster's collider. A knocked-out monster has no
    /// collider. On standing up it gets the collider back only once no vehicle is beside it, so a
    /// car is never caught inside a collider that turns solid around it.
    /// The FSM is built in the monster's constructor and touches no collider until the first
    /// BeKnockedOut.
    /// </summary>
    public abstract class TrickyColliderControlBase
    {
        public enum StateID
        {
            Normal,
            KnockedOut,
            StandingUp,
        }

        private SuperFSM<StateID, TrickyColliderControlBase> fsm;

        private Action disablePhysics;
        private Action enablePhysics;
        private Func<bool> isNotBesideAnyVehicle;

        protected TrickyColliderControlBase(Action disablePhysics, Action enablePhysics,
            Func<bool> isNotBesideAnyVehicle)
        {
            this.disablePhysics = disablePhysics;
            this.enablePhysics = enablePhysics;
            this.isNotBesideAnyVehicle = isNotBesideAnyVehicle;
        }

        public void MakeFSM()
        {
            fsm = new SuperFSM<StateID, TrickyColliderControlBase>(this);

            // Normal is the first state, so it is current without running its entry action.
            fsm.CreateState<NormalState>(StateID.Normal);

            fsm.CreateState<KnockedOutState>(StateID.KnockedOut);

            // Waits until no vehicle overlaps the monster before the collider comes back.
            fsm.CreateState(StateID.StandingUp)
                .CreateTransition(StateID.Normal, (TrickyColliderControlBase c) => c.isNotBesideAnyVehicle());
        }

        public void Update()
        {
            fsm.Update(true);
        }

        /// <summary>
        /// Takes effect at once, also while standing up or already knocked out.
        /// </summary>
        public void BeKnockedOut()
        {
            fsm.GotoState(StateID.KnockedOut);
        }

        /// <summary>
        /// Only a knocked-out monster stands up; the collider returns on a later Update.
        /// </summary>
        public void StandUp()
        {
            if (fsm.CurrentStateID == StateID.KnockedOut)
            {
                fsm.GotoState(StateID.StandingUp);
            }
        }

        public class NormalState : SuperFSM<StateID, TrickyColliderControlBase>.State
        {
            public NormalState(StateID stateID, TrickyColliderControlBase control)
                : base(stateID, control)
            {
            }

            public override void EntryAction()
            {
                Behaviour.enablePhysics();
            }
        }

        public class KnockedOutState : SuperFSM<StateID, TrickyColliderControlBase>.State
        {
            public KnockedOutState(StateID stateID, TrickyColliderControlBase control)
                : base(stateID, control)
            {
            }

            public override void EntryAction()
            {
                Behaviour.disablePhysics();
            }
        }
    }

    /// <summary>
    /// Collider control of a ColliderMonsterBehaviour (run by the server and stand-alone only).
    /// </summary>
    public class TrickyColliderControl : TrickyColliderControlBase
    {
        public TrickyColliderControl(ColliderMonsterBehaviour monster)
            : base(monster.DisablePhysics, monster.EnablePhysics, monster.IsNotBesideAnyVehicle)
        {
        }
    }

    /// <summary>
    /// Collider control of a ColliderMonsterBehaviour2 (run on every peer).
    /// </summary>
    public class TrickyColliderControl2 : TrickyColliderControlBase
    {
        public TrickyColliderControl2(ColliderMonsterBehaviour2 monster)
            : base(monster.DisablePhysics, monster.EnablePhysics, monster.IsNotBesideAnyVehicle)
        {
        }
    }
}
