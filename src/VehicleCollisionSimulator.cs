using UnityEngine;

//车与车碰撞后的侧滑
/// <summary>
/// Side slip after a car-to-car hit: the car is slid fOffset along the escape direction over fTime
/// seconds with a constant slow-down (start speed 2 * offset / time, ending at rest), keeping its
/// own velocity; then it goes back to ground running.
/// </summary>
public class VehicleCollisionSimulator : ISimulator
{
    protected btVehicleBase m_car;
    protected Vector3 m_vMoveDir = Vector3.zero;
    protected float m_fLifeTime = 0f;
    protected float m_fStartVelocity = 0f;
    protected float m_fAccelate = 0f;

    public VehicleCollisionSimulator(btVehicleBase car)
    {
        m_car = car;
    }

    public void Begin(float fOffset, Vector3 vDir, VehicleCollisionSide eside, float fTime)
    {
        m_vMoveDir = vDir;
        m_fLifeTime = fTime;
        if (fTime > 0f)
        {
            m_fAccelate = 2f * fOffset / (fTime * fTime);
            m_fStartVelocity = m_fAccelate * fTime;
        }
        else
        {
            m_fAccelate = 0f;
            m_fStartVelocity = 0f;
        }
    }

    public override void Update(float fTickTime)
    {
        float fDeltaTime = Mathf.Min(fTickTime, m_fLifeTime);
        if (fDeltaTime > 0f)
        {
            float fDistance = m_fStartVelocity * fDeltaTime - m_fAccelate * fDeltaTime * fDeltaTime / 2f;
            m_fStartVelocity -= m_fAccelate * fDeltaTime;
            Slide(m_vMoveDir * fDistance);
        }
        m_fLifeTime -= fTickTime;
        if (m_fLifeTime <= 0f)
        {
            m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
        }
    }

    protected virtual void Slide(Vector3 vOffset)
    {
        Vector3 vOld = m_car.GetVecGlobal();
        m_car.SetPosition(m_car.GetPosition() + vOffset);
        m_car.SetVecGlobal(vOld);
    }

    public override void OnDrawGizmos()
    {
        Vector3 pos = m_car.GetPosition();
        Gizmos.color = Color.yellow;
        Gizmos.DrawRay(pos, m_vMoveDir);
    }
}

/// <summary>
/// Side slip of a remote car: its position comes from the network, so the slide is not applied;
/// only the timing and the return to ground running are kept.
/// </summary>
public class SimpleVehicleCollisionSimulator : VehicleCollisionSimulator
{
    public SimpleVehicleCollisionSimulator(btVehicleBase car)
        : base(car)
    {
    }

    protected override void Slide(Vector3 vOffset)
    {
    }
}
