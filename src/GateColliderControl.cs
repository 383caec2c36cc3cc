using System;
using Misc;

/// <summary>
/// Collider of a crushing obstacle (trap, toll gate), driven by the animation events of its idle
/// clip. Raised (High) it lets cars through; coming down it is a trigger that presses the cars
/// under it; down (Low) it blocks the lane, but only once no vehicle is inside its box, so a car
/// is never shut inside a solid collider.
/// The FSM is built in the obstacle's constructor and touches no collider until the first event.
/// </summary>
public abstract class GateColliderControl
{
    public enum StateID
    {
        None,
        High,
        GoingDown,
        Low,
        Blocking,
    }

    private SuperFSM<StateID, GateColliderControl> fsm;

    private Action becomeNothing;
    private Action becomeTrigger;
    private Action becomeBlocker;
    private Func<bool> isNotBesideAnyVehicle;

    protected GateColliderControl(Action becomeNothing, Action becomeTrigger, Action becomeBlocker,
        Func<bool> isNotBesideAnyVehicle)
    {
        this.becomeNothing = becomeNothing;
        this.becomeTrigger = becomeTrigger;
        this.becomeBlocker = becomeBlocker;
        this.isNotBesideAnyVehicle = isNotBesideAnyVehicle;
    }

    public void MakeFSM()
    {
        fsm = new SuperFSM<StateID, GateColliderControl>(this);

        // None is current until the first animation event; the collider keeps its set-up state.
        fsm.CreateState(StateID.None);
        fsm.CreateState<HighState>(StateID.High);
        fsm.CreateState<TriggerState>(StateID.GoingDown);
        fsm.CreateState<TriggerState>(StateID.Low)
            .CreateTransition(StateID.Blocking, (GateColliderControl c) => c.isNotBesideAnyVehicle());
        fsm.CreateState<BlockingState>(StateID.Blocking);
    }

    public void Update()
    {
        fsm.Update(true);
    }

    public void EnterHighState()
    {
        fsm.GotoState(StateID.High);
    }

    public void EnterGoingDownState()
    {
        fsm.GotoState(StateID.GoingDown);
    }

    public void EnterLowState()
    {
        fsm.GotoState(StateID.Low);
    }

    public class HighState : SuperFSM<StateID, GateColliderControl>.State
    {
        public HighState(StateID stateID, GateColliderControl control)
            : base(stateID, control)
        {
        }

        public override void EntryAction()
        {
            Behaviour.becomeNothing();
        }
    }

    public class TriggerState : SuperFSM<StateID, GateColliderControl>.State
    {
        public TriggerState(StateID stateID, GateColliderControl control)
            : base(stateID, control)
        {
        }

        public override void EntryAction()
        {
            Behaviour.becomeTrigger();
        }
    }

    public class BlockingState : SuperFSM<StateID, GateColliderControl>.State
    {
        public BlockingState(StateID stateID, GateColliderControl control)
            : base(stateID, control)
        {
        }

        public override void EntryAction()
        {
            Behaviour.becomeBlocker();
        }
    }
}
