/*
 * Keeps a vehicle and a movement direction recorded by Begin, and draws that direction as a gray
 * gizmo ray from the car's position. Update returns at once while the height map is not validated.
 */
using UnityEngine;


public class RemoteBounceSimulator : ISimulator
{
    btVehicleBase m_car;
    float m_fDistanceToMove;
    Vector3 m_vMoveDir;

    public RemoteBounceSimulator(btVehicleBase car)
    {
        m_car = car;
    }

    /// <summary>
    /// Only the direction is stored; fV and eside are not kept.
    /// </summary>
    public void Begin(float fV , Vector3 Dir , VehicleCollisionSide eside)
    {
        m_vMoveDir = Dir;
    }

    public override void Update(float fTickTime)
    {
        if (!HeightMapManager.Instance.bValidate)
        {
            return;
        }
    }

    public override void OnDrawGizmos()
    {
        Vector3 pos0 = m_car.GetPosition();
        Gizmos.color = Color.gray;
        Gizmos.DrawRay(pos0, m_vMoveDir);
    }
}
