/*
 * Runs a trap whose collider control state machine calls back into the collider and state methods
 * to make the trap's box a trigger, a blocker or nothing. Cars entering it are sent through
 * TrapTriggerForwarder to HitCar, which presses them. StartState restarts the idle animation, and
 * each update ticks the collider control, the base state and the car timers in that order.
 */
using Misc;

using UnityEngine;

public class TrapBehaviour : SimpleMonsterBehaviour {
    public const float CarTimerLimit = 2.0f;

    public TrapBehaviour() : base(CarTimerLimit) {
        ColliderControl = new TrapColliderControl(this);
        ColliderControl.MakeFSM();
    }

    public override Transform GrabTransform {
        get {
            return transform;
        }
    }

    public override GameObject GrabGameObject {
        get {
            return transform.parent.gameObject;
        }
    }

    public override bool ShouldSendMovementInfo {
        get {
            return false;
        }
    }

    public override Collider Collider {
        get {
            return trapCollider;
        }
    }

    public TrapColliderControl ColliderControl { get; set; }

    public void ColliderBecomeTrigger() {
        Collider.enabled = true;
        Collider.isTrigger = true;
    }

    public void ColliderBecomeBlocker() {
        Collider.enabled = true;
        Collider.isTrigger = false;
    }

    public void ColliderBecomeNothing() {
        Collider.enabled = false;
    }

    public void TrapEnterHighState() {
        ColliderControl.TrapEnterHighState();
    }

    public void TrapEnterGoingDownState() {
        ColliderControl.TrapEnterGoingDownState();
    }

    public void TrapEnterLowState() {
        // The hit-ground sound plays before the collider control switches to the low state.
        PlayHitGroundSound();
        ColliderControl.TrapEnterLowState();
    }

    public override void StartState() {
        base.StartState();
        Animation.Stop();
        PlayAnimation("trap_idle");
    }

    public override void UpdateState() {
        ColliderControl.Update();
        base.UpdateState();
        UpdateCarTimerManager();
    }

    public void HitCar(Car car) {
        CheckAndHitCar(car, c => c.PressByTrap());
    }

    public bool IsNotBesideAnyVehicle() {
        var is_not_beside_any_vehicle = true;
        // Checks only vehicles within 7 units. Any vehicle inside the widened box makes the result
        // false.
        foreach (var vehicle in RaceTrack.RaceWorld.Instance.VehiclesWeakNear(Pos, 7f)) {
            if (VehicleTrapRange(vehicle)) {
                is_not_beside_any_vehicle = false;
                break;
            }
        }
        return is_not_beside_any_vehicle;
    }

    protected void OnDrawGizmos() {
        GizmosEx.DrawText(Position, transform.localPosition.y.ToString());
    }

    protected void PlayHitGroundSound() {
        PlaySound(20502, 1);
    }

    private bool VehicleTrapRange(RaceTrack.IAutoCar vehicle) {
        // Unlike the toll gate, this test uses the trap Transform's local x and y axes and does
        // not subtract the box center, so it assumes the box is centred on the trap.
        var localVehiclePosition = Transform.InverseTransformPoint(vehicle.Position);
        var boxCollider = Collider as BoxCollider;
        var half_range = new Vector2(boxCollider.size.x, boxCollider.size.y) / 2f + new Vector2(vehicle.Radius, vehicle.Radius);
        //If the vehicle is inside the range of the collider.
        return ((localVehiclePosition.x < half_range.x)  &&
                (localVehiclePosition.x > -half_range.x) &&
                (localVehiclePosition.y < half_range.y) &&
                (localVehiclePosition.y > -half_range.y) );
    }

    public Collider trapCollider;

    private const float CarBesidesIDistance = 5f;
}
