/// <summary>
/// Collider control of the trap; TrapBehaviour forwards its animation events
/// TrapEnterHighState, TrapEnterGoingDownState and TrapEnterLowState.
/// </summary>
public class TrapColliderControl : GateColliderControl
{
    public TrapColliderControl(TrapBehaviour trap)
        : base(trap.ColliderBecomeNothing, trap.ColliderBecomeTrigger, trap.ColliderBecomeBlocker,
            trap.IsNotBesideAnyVehicle)
    {
    }

    public void TrapEnterHighState()
    {
        EnterHighState();
    }

    public void TrapEnterGoingDownState()
    {
        EnterGoingDownState();
    }

    public void TrapEnterLowState()
    {
        EnterLowState();
    }
}
