/*
 * Handles the fall after a bounce. The car drops along a fixed parabola while moving forward at 7
 * units per second, in 0.02-second substeps. A mushroom found below turns the car non-kinematic
 * and records that surface height. The fall then stops just above it with m_BounceOVer set, after
 * which Update does nothing. Landing near the terrain posts a normal event. Falling below the
 * invalid height, or meeting a mushroom at or above the car, posts a death event. Exited restores
 * physics, clears the flag and gives the car forward velocity at MaxSpeed.
 */
using UnityEngine;

public class BounceOverState : FState
{
    private bool m_Kenimatic = false;
    private float m_DownSpeed = 0.0f;
    private float m_InitSpeed = 2.0f;
    private float m_DownTime = 0.0f;
    private float m_InitHeight = 0.0f;
    private float m_HitHeight;
    private bool m_BounceOVer = false;

    /// <summary>
    /// Substep length in seconds. A 0.05 s frame runs as substeps of 0.02, 0.02 and 0.01.
    /// </summary>
    private float DELTA_TIME = 0.02f;
    public BounceOverState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToBounceOver;

        m_LowPriority.Add(EventType.ToAccelerate);
        m_HighPriority.Add(EventType.ToBounce);
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToMissile);
    }
    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        // Reset on each entry so that no earlier mushroom height remains before a new hit is
        // found.
        m_HitHeight = HeightMap.m_InvalideHeight;
        m_BounceOVer = false;
        m_StateFlag = StateFlag.UPDATING;
        m_PlayerCar.CarState = m_PlayerCar.CarState | Car.CarStateBounceOver;
        m_PlayerCar.EnableKinematic();
        m_Kenimatic = true;
        m_DownSpeed = 0.0f;
        m_DownTime = 0.0f;
        // Starting height for the parabola computed in Update.
        m_InitHeight = m_PlayerCar.transform.position.y;
        m_PlayerCar.StopBoost();
        // Speed stays locked for the fall and is unlocked in Exited.
        m_PlayerCar.LockSpeed(true);
        CheckAndBreakShift();
    }
    public override void Update()
    {
        // Once the car has settled on a mushroom the state stays idle, and this path posts no
        // event.
        if (m_BounceOVer)
        {
            return;
        }
        //检查碰撞
        if (m_PlayerCar.transform.position.y < HeightMap.m_InvalideHeight)
        {
            m_PlayerCar.m_CarDeadMode = 0;
            FEvent deadEvt = new TransToCarDeadEvt(this);
            m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
            return;
        }

        // Checked once per frame, before the substeps: being within 0.5 above the terrain counts
        // as landed.
        if (m_PlayerCar.transform.position.y < HeightMapManager.Instance.Height(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z) + 0.5f)
        {
            FEvent normalEvt = new TransToNormalEvt(this);
            m_Machine.PostEvent(normalEvt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
            return;
        }

        float deltaTime = 0.0f;
        while (deltaTime < Time.deltaTime)
        {
            Vector3 hitpoint = new Vector3();
            Vector3 hitnormal = new Vector3();
            Vector3 startPos = m_PlayerCar.transform.position + new Vector3(0, 2.0f, 0);

            // The ray starts 2 above the car and reaches 4 down, ending 2 below it. It is only
            // cast while the car is still kinematic, so the first hit is the one kept.
            if (m_Kenimatic && CollisionLayer.Instance.RayCastHitToMushroom(startPos, Vector3.down, 4.0f, out hitpoint, out hitnormal))
            {
                if (hitpoint.y >= m_PlayerCar.transform.position.y)
                {
                    m_PlayerCar.m_CarDeadMode = 0;
                    FEvent deadEvt = new TransToCarDeadEvt(this);
                    m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
                    m_StateFlag = StateFlag.OVER;
                    return;
                }
                m_PlayerCar.DisableKinematic();
                m_Kenimatic = false;
                m_HitHeight = hitpoint.y;
            }

            // Each substep takes a full DELTA_TIME or the rest of the frame, whichever is smaller.
            float subDelta = DELTA_TIME < Time.deltaTime - deltaTime ? DELTA_TIME : Time.deltaTime - deltaTime;
            deltaTime += subDelta;
            m_DownTime += subDelta;
            m_DownSpeed += 9.8f * subDelta;

            Vector3 newpos = m_PlayerCar.transform.position;
            if (m_Kenimatic)
            {
                Vector3 forwardmove = m_PlayerCar.transform.forward * 7.0f;
                forwardmove.y = 0;
                newpos = newpos + forwardmove * subDelta;
                // Height follows y0 - (2 + 4.9t)t. After 0.5 s the car is 1 + 1.225 = 2.225 units
                // below where it started.
                newpos.y = m_InitHeight - ((4.9f * m_DownTime + m_InitSpeed) * m_DownTime);
                m_PlayerCar.transform.position = newpos;
            }
            else
            {
                Vector3 forwardmove = m_PlayerCar.transform.forward * 7.0f;
                forwardmove.y = 0;
                newpos = newpos + forwardmove * subDelta;
                // The car keeps falling until the next parabola height comes within 0.15 of the
                // mushroom, then rests 0.3 above it.
                if (m_HitHeight < (m_InitHeight - ((4.9f * m_DownTime + m_InitSpeed) * m_DownTime)) - 0.15f)
                {
                    newpos.y = m_InitHeight - ((4.9f * m_DownTime + m_InitSpeed) * m_DownTime);
                }
                else
                {
                    newpos.y = m_HitHeight + 0.3f;
                    m_BounceOVer = true;
                }
                m_PlayerCar.transform.position = newpos;
            }
        }
    }
    public override void Exited()
    {
        m_PlayerCar.DisableKinematic();
        m_PlayerCar.CarState = m_PlayerCar.CarState & (~Car.CarStateBounceOver);
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.SetVecGlobal(m_PlayerCar.transform.forward * m_PlayerCar.MaxSpeed);
        m_PlayerCar.LockSpeed(false);
    }
}
