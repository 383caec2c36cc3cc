/*
 * Passes cars entering the trap to HitCar: any car in standalone play, otherwise only the hero
 * car.
 */
using UnityEngine;

public class TrapTriggerForwarder : MonoBehaviour {
    public TrapBehaviour trap;

    protected void OnTriggerEnter(Collider other) {
        var car = Misc.CarUtil.FindCarInCollision(other);
        if (null != car) {
            if (GameNetwork.NetworkManager.Instance.IsStandAlone || car.isHero) {
                trap.HitCar(car);
            }
        }
    }
}
