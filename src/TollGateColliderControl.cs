/// <summary>
/// Collider control of the toll gate; TollGateBehaviour forwards its animation events
/// EnterHighState, EnterGoingDownState and EnterLowState.
/// </summary>
public class TollGateColliderControl : GateColliderControl
{
    public TollGateColliderControl(TollGateBehaviour gate)
        : base(gate.ColliderBecomeNothing, gate.ColliderBecomeTrigger, gate.ColliderBecomeBlocker,
            gate.IsNotBesideAnyVehicle)
    {
    }
}
