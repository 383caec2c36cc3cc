using UnityEngine;

/// <summary>
/// Collision pass of a car whose position comes from the network (PhysxSimulateKart): only
/// car-to-car, and the response is limited to the other car. Trees, boxes and guard bars are left
/// to the car's owner, and this car's own position and speed are not touched.
/// </summary>
public class LimitCarCollisionDetection : CarCollisionDetection
{
    public override void UpdatePhysx(float fTicktime)
    {
        m_car.CollisionSide = VehicleCollisionSide.CS_NONE;
        if (m_car.Flag_ProccessCarToCar)
        {
            ProccessLimitCarToCar();
        }
    }

    /// <summary>
    /// As the full pass, one contact per step: the callback may handle it; otherwise the other car
    /// is slowed and slid away by the collision table.
    /// </summary>
    private bool ProccessLimitCarToCar()
    {
        if (!bColliable || !m_car.bVisible)
        {
            return false;
        }
        bColliable = false;

        foreach (btVehicleBase car in btVehicleBase.ms_ListVehicel)
        {
            if (car == m_car || CheckKeepLivePair(car) || !car.bVisible || car.bRemoteCollider)
            {
                continue;
            }
            VehicleCollisionSide avcs = CheckCollision(m_car, car);
            if (avcs == VehicleCollisionSide.CS_NONE)
            {
                continue;
            }
            car.m_kCarCollisionCenter.bColliable = false;
            if (callback != null && callback.OnHitAnotherCar(car, avcs))
            {
                continue;
            }

            float nOffset0, nOffset1;
            float nTime0, nTime1;
            float nSpeed0, nSpeed1;
            GetCollisionParameters(m_car, car, out nOffset0, out nOffset1, out nTime0, out nTime1, out nSpeed0, out nSpeed1);
            car.SetVecGlobal(car.GetVecGlobal() * nSpeed1);

            if (nTime1 != 0)
            {
                VehicleCollisionSide avcs1 = CheckCollision(car, m_car);
                Vector3 direction1 = GetEscapeDirection(car, car.GetPosition(), avcs1);
                nOffset1 = 0.3f * nOffset1 * car.GetBody().BoundRadius;
                car.GetCollisionSimulator().Begin(nOffset1, direction1, avcs1, nTime1);
                car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_SIDESLIP);
            }

            m_car.CollisionSide |= avcs;
            return true;
        }
        return false;
    }
}
