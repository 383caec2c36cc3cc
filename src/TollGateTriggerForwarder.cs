/*
 * Passes cars entering the toll gate box to HitCar: any car in standalone play, otherwise only the
 * hero car.
 */
using UnityEngine;

public class TollGateTriggerForwarder : MonoBehaviour {
    public TollGateBehaviour Behaviour;

    protected void OnTriggerEnter(Collider other) {
        var car = Misc.CarUtil.FindCarInCollision(other);
        if (null != car) {
            if (GameNetwork.NetworkManager.Instance.IsStandAlone || car.isHero) {
                Behaviour.HitCar(car);
            }
        }
    }
}
