/*
 * Runs a timed boost. Entered sets bit 1024 of CarState, starts the car's boost for the car's own
 * m_AccelerateTime and turns off ground friction. Update counts elapsed time against that duration
 * and posts a high-priority return to normal. Exited clears the bit, disables the jet, restores
 * friction and zeroes the car's duration.
 */
using System.Xml.Serialization;
using UnityEngine;

public class AccelerateState : FState
{
    private float m_AccelerateTime = 0.0f;

    public AccelerateState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        // Repeat entries are allowed, so the guard in Entered never returns, and a new entry
        // restarts the timer from zero.
        m_CanRepeat = true;
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToAccelerate;
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToBounce);
        m_HighPriority.Add(EventType.ToBounceOver);        
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_AccelerateTime = 0.0f;
        m_PlayerCar.CarState |= 1024u;

        m_PlayerCar.StartBoost(m_PlayerCar.m_AccelerateTime);
        m_PlayerCar.EnableGroundFriction(false);
    }

    public override void Update()
    {
        m_AccelerateTime += Time.deltaTime;

        if (m_AccelerateTime >= m_PlayerCar.m_AccelerateTime)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        m_PlayerCar.CarState &= ~(1024u);
        m_StateFlag = StateFlag.STOP;

        m_PlayerCar.EnableJet(false);
        m_PlayerCar.EnableGroundFriction(true);
        m_PlayerCar.m_AccelerateTime = 0;
    }
}
