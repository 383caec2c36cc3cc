/*
 * Runs a flying volcano rock. It plays its flight animation when its state starts and hits any car
 * entering its trigger. Hits and car timers are handled only off clients, so servers and
 * standalone games decide the outcome. The animation is looked up on child objects, and the
 * grabbed object is two levels up the hierarchy.
 */
using Misc;

using UnityEngine;

public class VolcanoRockBehaviour : SimpleMonsterBehaviour {
    public const float CarTimerLimit = 2.0f;

    public VolcanoRockBehaviour() : base(CarTimerLimit) { }

    public override Transform GrabTransform {
        get {
            // The rock sits two levels below the object that is moved and grabbed.
            return transform.parent.parent;
        }
    }

    public override GameObject GrabGameObject {
        get {
            return transform.parent.parent.gameObject;
        }
    }

    public override bool ShouldSendMovementInfo {
        get {
            return false;
        }
    }

    public override bool ShouldBeAvoided {
        get {
            return shouldBeAvoided;
        }
    }

    public bool shouldBeAvoided = true;

    public override void UpdateState() {
        base.UpdateState();
        if (! GameNetwork.NetworkManager.Instance.IsClient) {
            UpdateCarTimerManager();
        }
    }

	public override void StartState() {
		base.StartState();
		PlayAnimation("A_rock_02");
	}

    protected void PlayFlyinggSound() {
        PlaySound(20501, 1);
    }

    protected override void FindAndSetAnimation() {
        animationComponent = GetComponentInChildren<Animation>();
        if (animationComponent == null) {
            Debug.LogError("VolcanoRockBehaviour.FindAndSetAnimation: Can't found the Animation component.");
        }
    }

    protected void OnTriggerEnter(Collider other) {
        // Clients ignore contacts. The server decides hits, and the car timers it updates are
        // skipped on clients as well.
        if (GameNetwork.NetworkManager.Instance.IsClient) { return; }

        var car = Misc.CarUtil.FindCarInCollision(other);
        if (null != car) {
            CheckAndHitCar(car, c => c.HitByTortoise());
        }
    }
}
