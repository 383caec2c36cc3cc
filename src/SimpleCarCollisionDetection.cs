using UnityEngine;

/// <summary>
/// Collision pass of a car that neither moves itself nor slides (SimulateKart): it only reports
/// car-to-car contacts to its callback, so special hits (big car, invincible) still play. The car
/// is marked as a remote collider, so the other cars' passes leave it alone.
/// </summary>
public class SimpleCarCollisionDetection : CarCollisionDetection
{
    public override void Init(BodyComponent body, CollisionCallback callback, btVehicleBase car)
    {
        base.Init(body, callback, car);
        m_car.bRemoteCollider = true;
    }

    public override void UpdatePhysx(float fTicktime)
    {
        m_car.CollisionSide = VehicleCollisionSide.CS_NONE;
        if (!m_car.Flag_ProccessCarToCar || !bColliable || !m_car.bVisible)
        {
            return;
        }

        foreach (btVehicleBase car in btVehicleBase.ms_ListVehicel)
        {
            if (car == m_car || !car.bVisible || CheckKeepLivePair(car))
            {
                continue;
            }
            VehicleCollisionSide avcs = CheckCollision(m_car, car);
            if (avcs == VehicleCollisionSide.CS_NONE)
            {
                continue;
            }
            m_car.CollisionSide |= avcs;
            car.m_kCarCollisionCenter.bColliable = false;
            if (callback != null)
            {
                callback.OnHitAnotherCar(car, avcs);
            }
        }
    }
}
