/*
 * Simulates the airborne arc of a bounced car. Entered builds a throw vector from the car's
 * horizontal and vertical speeds and makes the car kinematic. Update integrates that vector in
 * 0.02-second substeps with gravity and damping, moving the car and reporting the vector as its
 * velocity. While rising, the driver can steer the arc. Once falling, a mushroom below or reaching
 * the terrain hands over to the bounce-over state. A mushroom at or above the car, or falling
 * below the invalid height, posts a death event. Exited restores physics, speed and jet.
 */
using UnityEngine;

public class BounceState : FState
{
    private Vector3 m_ThrowDir = Vector3.one;
    private float DELTA_TIME = 0.02f;
    /// <summary>
    /// Steering strength in degrees per substep per unit of steering input; Entered resets it to
    /// 0.6.
    /// </summary>
    private float m_Delta = 0.5f;
    
    public BounceState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToBounce;

        m_LowPriority.Add(EventType.ToAccelerate);
        m_LowPriority.Add(EventType.ToBounceOver);
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToMissile);
    }
    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;
        m_PlayerCar.CarState = m_PlayerCar.CarState | Car.CarStateBounce;
        m_PlayerCar.EnableKinematic();
        m_PlayerCar.SetVecGlobal(Vector3.zero);
        m_PlayerCar.PlayAni("stun01");
        // The horizontal part points along the car's facing, scaled by m_HorizonSpeed, and the
        // vertical part is m_VeticalSpeed.
        m_ThrowDir = m_PlayerCar.m_HorizonSpeed * m_PlayerCar.transform.forward;
        m_ThrowDir.y = m_PlayerCar.m_VeticalSpeed;
        m_Delta = 0.6f;
        m_PlayerCar.EnableJet(true);
        m_PlayerCar.LockSpeed(true);
        CheckAndBreakShift();
    }
    public override void Update()
    {
        //检查碰撞
        if (m_PlayerCar.transform.position.y < HeightMap.m_InvalideHeight)
        {
            m_PlayerCar.m_CarDeadMode = 0;
            FEvent deadEvt = new TransToCarDeadEvt(this);
            m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
            return;
        }

        Vector3 interection;
        Vector3 normal;
        // A guardbar within 2 units ahead replaces the whole vector, vertical part included, with
        // the normal scaled to half the current speed. For example, speed 10 becomes 5 along the
        // normal.
        if (CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_PlayerCar.transform.forward, 2.0f, out interection, out normal))
        {
            m_ThrowDir = normal * m_ThrowDir.magnitude * 0.5f;
        }

        float deltaTime = 0.0f;
        while (deltaTime < Time.deltaTime)
        {
            // Steering only works while rising. m_Delta falls by 0.002 per substep, so from 0.6 it
            // reaches zero after 300 substeps, about 6 seconds of full substeps.
            if (m_ThrowDir.y > 0.0f && m_Delta > 0.0f)
            {
                float steer = 0.0f;
                // Heroes steer from input and NPC cars from their steering rate. Any other car
                // type gets no steering.
                if (m_PlayerCar.m_CarType == Car.CarType.HeroCar)
                {
                    steer = InputManager.Instance.CurrentSteering;
                }
                else
                {
                    if (m_PlayerCar.m_CarType == Car.CarType.NPCCAR)
                    {
                        NPCCar aiCar = m_PlayerCar as NPCCar;
                        steer = aiCar.Steer.Rate;
                    }
                    else
                    {
                        steer = 0.0f;
                    }
                }
                float rotate = m_Delta * steer;
                m_Delta -= 0.002f;
                m_ThrowDir = Quaternion.AngleAxis(rotate, Vector3.up) * m_ThrowDir;
                // The car is turned by the same angle as the throw vector, with its facing
                // flattened to stay level.
                Vector3 facing = Quaternion.AngleAxis(rotate, Vector3.up) * m_PlayerCar.transform.forward;
                facing.y = 0.0f;
                m_PlayerCar.transform.forward = facing.normalized;
            }

            if (m_ThrowDir.y < 0.0f)
            {

                Vector3 hitpoint = new Vector3();
                Vector3 hitnormal = new Vector3();
                Vector3 startPos = m_PlayerCar.transform.position + new Vector3(0, 2.0f, 0);
                float height = HeightMapManager.Instance.Height(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z) + 0.5f;
                // The ray starts 2 above the car and reaches 3.3 down, ending 1.3 below it. A
                // mushroom hit takes precedence over the terrain check.
                if (CollisionLayer.Instance.RayCastHitToMushroom(startPos, Vector3.down, 3.3f, out hitpoint, out hitnormal))
                {
                    if (hitpoint.y >= m_PlayerCar.transform.position.y)
                    {
                        m_PlayerCar.m_CarDeadMode = 0;
                        FEvent deadEvt = new TransToCarDeadEvt(this);
                        m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
                        m_StateFlag = StateFlag.OVER;
                        return;
                    }
                    else
                    {
                        FEvent overEvt = new TransToBounceOverEvt(this);
                        m_Machine.PostEvent(overEvt, FStateMachine.EventPriority.HighPriority);
                        m_StateFlag = StateFlag.OVER;
                        // Leaves the substep loop, and nothing else in Update runs after it.
                        break;
                    }
                }
                else if (m_PlayerCar.transform.position.y < height)
                {
                    FEvent overEvt = new TransToBounceOverEvt(this);
                    m_Machine.PostEvent(overEvt, FStateMachine.EventPriority.HighPriority);
                    m_StateFlag = StateFlag.OVER;
                    break;
                }
            }

            float subDelta = DELTA_TIME < Time.deltaTime - deltaTime ? DELTA_TIME : Time.deltaTime - deltaTime;
            deltaTime += subDelta;
            // Each substep removes a fraction of horizontal speed: with coefficient 1 and 0.02 s,
            // 2% is lost.
            m_ThrowDir.x -= m_ThrowDir.x * subDelta * m_PlayerCar.m_HorizonDampingCoefficient;
            m_ThrowDir.z -= m_ThrowDir.z * subDelta * m_PlayerCar.m_HorizonDampingCoefficient;
            // Gravity is scaled by one coefficient while rising and by another while falling.
            if (m_ThrowDir.y > 0.0f)
                m_ThrowDir.y += -9.8f * subDelta * m_PlayerCar.m_VeticalDampingCoefficient;
            else
                m_ThrowDir.y += -9.8f * subDelta * m_PlayerCar.m_VeticalDampingCoefficient_Down;

            m_PlayerCar.transform.position += m_ThrowDir * subDelta;
            m_PlayerCar.SetVecGlobal(m_ThrowDir);
        }
    }
    public override void Exited()
    {
        m_PlayerCar.DisableKinematic();
        m_PlayerCar.CarState = m_PlayerCar.CarState & (~Car.CarStateBounce);
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.LockSpeed(false);
        m_PlayerCar.EnableJet(false);
    }
}
