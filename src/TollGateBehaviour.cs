/*
 * Runs a toll gate trap. Awake adds a trigger box beside the gate, and a TollGateTriggerForwarder
 * routes cars touching it to HitCar. StartState starts a wait of WaitTimeLength. Until it ends,
 * UpdateState does nothing; after that the idle animation restarts once. From then on each update
 * ticks the collider control, the base state and the car timers. The collider control's states
 * call back into the Enter*State and Collider* methods, which switch the box between trigger,
 * blocker and off and switch the traffic light.
 */
using Misc;

using UnityEngine;

public class TollGateBehaviour : SimpleMonsterBehaviour {
    public TollGateBehaviour() : base(CarTimerLimit) {
        // The collider control is built and its state machine created before any update runs.
        ColliderControl = new TollGateColliderControl(this);
        ColliderControl.MakeFSM();
    }

    public override Transform GrabTransform {
        get {
            return transform;
        }
    }

    public override GameObject GrabGameObject {
        get {
            // The collider box is inserted under the gate's parent, so the parent object is the
            // one grabbed.
            return transform.parent.gameObject;
        }
    }

    public override bool ShouldBeAvoided {
        get {
            return false;
        }
    }

    public override bool ShouldSendMovementInfo {
        get {
            return false;
        }
    }

    public override Collider Collider {
        get {
            return TollGateCollider;
        }
    }

    public TollGateColliderControl ColliderControl { get; set; }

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

    /// <summary>
    /// Entering the high state turns the light green. It turns red only through LightBecameRed.
    /// </summary>
    public void EnterHighState() {
        ColliderControl.EnterHighState();
        TrafficLight.BecomeGreen();
    }

    public void EnterGoingDownState() {
        ColliderControl.EnterGoingDownState();
    }

    public void EnterLowState() {
        ColliderControl.EnterLowState();
    }

    public void LightBecameRed() {
        TrafficLight.BecomeRed();
    }

    public void PlayCloseSound() {
        PlaySound(20802, 1);
    }

    public override void StartState() {
        base.StartState();
        waitTimer = new CrudeElapsedTimer(WaitTimeLength);
    }

    /// <summary>
    /// While the wait timer runs the method returns early, skipping collider control and car
    /// timers. The tick on which it expires restarts the idle animation, and every later tick
    /// reports NoWait.
    /// </summary>
    public override void UpdateState() {
        WaitTimerResult result = TryUpdateWaitTimer();
        switch (result) {
            case WaitTimerResult.Wait:
            return;

            case WaitTimerResult.Start:
            Animation.Stop();
            PlayAnimation("tollgate_idle");
            break;

            case WaitTimerResult.NoWait:
            break;
        }

        ColliderControl.Update();
        base.UpdateState();
        UpdateCarTimerManager();
    }

    public void HitCar(Car car) {
        CheckAndHitCar(car, c => c.PressByTrap());
    }

    public bool IsNotBesideAnyVehicle() {
        var is_not_beside_any_vehicle = true;
        // Searches only vehicles within 7 units of the gate. The first one inside the widened box
        // ends the search.
        foreach (var vehicle in RaceTrack.RaceWorld.Instance.VehiclesWeakNear(Pos, 7f)) {
            if (VehicleTrapRange(vehicle)) {
                is_not_beside_any_vehicle = false;
                break;
            }
        }
        return is_not_beside_any_vehicle;
    }

    protected void Awake() {
        AddCollider();
    }

    protected override void FindAndSetAnimation() {
        animationComponent = GetComponent<Animation>();
        if (animationComponent == null) {
            Debug.LogError("TrapBehaviour.FindAndSetAnimation: Can't found the Animation component.");
        }
    }

    public void AddCollider() {
        var trans = transform;
        var parent = trans.parent;
        // Creates the box at the gate's local pose under the same parent, so it sits alongside the
        // gate. The kinematic rigidbody lets the box raise trigger events without being moved by
        // physics, and the forwarder sends those events back here.
        var collider = GameObjectUtil.InsertGameObject<BoxCollider>(trans.localPosition, trans.localRotation, trans.name + "_collider", parent);
        collider.isTrigger = true;
        collider.center = new Vector3(2f, 0f, 0f);
        collider.size = new Vector3(4.2f, 4f, 0.2f);
        var rigidbody = collider.gameObject.AddComponent<Rigidbody>();
        rigidbody.mass = 1e9f;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        var forwarder = collider.gameObject.AddComponent<TollGateTriggerForwarder>();
        TollGateCollider = collider;
        forwarder.Behaviour = this;
    }

    private bool VehicleTrapRange(RaceTrack.IAutoCar vehicle) {
        var boxCollider = Collider as BoxCollider;
        // Measured from the box center, on the ground plane (x across the lane, z the slab's thin
        // axis). Half of the box is widened by the car radius: a 4.2 by 0.2 box with radius 1
        // gives a range of ±3.1 by ±1.1.
        var localVehiclePosition = boxCollider.transform.InverseTransformPoint(vehicle.Position) - boxCollider.center;
        var half_range = new Vector2(boxCollider.size.x, boxCollider.size.z) / 2f + new Vector2(vehicle.Radius, vehicle.Radius);
        //If the vehicle is inside the range of the collider.
        return ((localVehiclePosition.x < half_range.x)  &&
                (localVehiclePosition.x > -half_range.x) &&
                (localVehiclePosition.z < half_range.y) &&
                (localVehiclePosition.z > -half_range.y) );
    }

    /// <summary>
    /// Returns Start once, on the tick the timer first times out, and clears the timer. It returns
    /// Wait before that and NoWait after.
    /// </summary>
    private WaitTimerResult TryUpdateWaitTimer() {
        if (waitTimer != null) {
            waitTimer.Advance(Time.deltaTime);
            if (waitTimer.TimeOutCount > 0) {
                waitTimer = null;
                return WaitTimerResult.Start;
            }
        } else {
            return WaitTimerResult.NoWait;
        }
        return WaitTimerResult.Wait;
    }

    public Collider TollGateCollider;
    public TrafficLightBehaviour TrafficLight;
    public float WaitTimeLength;

    public const float CarTimerLimit = 2.0f;

    private enum WaitTimerResult {
        Wait, Start, NoWait,
    };

    private CrudeElapsedTimer waitTimer;
}
