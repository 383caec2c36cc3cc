/*
 * Each gizmo pass finds a Car on this object or its children and draws a red sphere at the
 * vehicle's mass center, a red ray of its current motor force and a green ray of its ground
 * normal.
 */
using UnityEngine;

class DrawForceGizmos : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Car race = gameObject.GetComponentInChildren<Car>();

        if (race != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(race.vehicle.GetMassCenter(), 0.1f);

            btVehicleBase body = race.vehicle;
            Vector3 pos = body.GetPosition();

            Gizmos.color = Color.red;

            Vector3 force = body.GetCurrentMotorForce();
            Gizmos.DrawRay(pos, force);

            Gizmos.color = Color.green;
            Gizmos.DrawRay(pos, body.GetGroundNormal());
        }
    }
}
