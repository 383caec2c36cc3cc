/*
 * Speeds up the car for as long as ThunderCloud.LIFE_TIME lasts. Entered sets CarState bit 256,
 * raises the speed cap to FastSpeed, turns off ground friction and sets torque scale 1. Update
 * posts a high-priority return to normal when the timer reaches that lifetime. Exited restores
 * MaxSpeed, friction and torque scale 0, and clears the bit.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ThunderCloudState : FState
{
    private float m_ThunderCloudTime = 0.0f;

    public ThunderCloudState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToThunderCloud;
        m_HighPriority.Add(EventType.ToDead);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        // The timer restarts from zero on each entry that passes the guard.
        m_ThunderCloudTime = 0.0f;
        m_PlayerCar.CarState |= 256u;

        //加速
        m_PlayerCar.LimitSpeed(m_PlayerCar.FastSpeed);
        m_PlayerCar.EnableGroundFriction(false);

        m_PlayerCar.SetCarTorqueScale(1);
    }

    public override void Update()
    {
        m_ThunderCloudTime += Time.deltaTime;

        if (m_ThunderCloudTime >= ThunderCloud.LIFE_TIME)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed);
        m_PlayerCar.EnableGroundFriction(true);

        m_PlayerCar.CarState &= ~(256u);
        m_StateFlag = StateFlag.STOP;

        m_PlayerCar.SetCarTorqueScale(0);
    }
}
