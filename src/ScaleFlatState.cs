/*
 * Squashes the car for ten seconds. Entered picks a squash animation, brakes and caps speed at
 * SlowSpeed, plays sound 52701 and the missile-hit effect, drops the prop and sets CarState bit
 * 16384. Update posts a high-priority return to normal after ten seconds. Exited plays largen when
 * the state ends on its own, or when it is forced out by the big, invincible, missile or dead
 * state. It then restores MaxSpeed and clears the bit.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ScaleFlatState : FState
{
    private float m_ContinueTime = 0.0f;

    public ScaleFlatState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToScaleFlat;
        m_LowPriority.Add(EventType.ToScaleSmaller);
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToInvincible);
        m_HighPriority.Add(EventType.ToMissile);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_ContinueTime = 0;

        //播放动画
        if (m_ForceEnter)
        {
            m_ForceEnter = false;
            if (m_ForceEnterState.m_Type == EventType.ToScaleSmaller)
            {
                m_PlayerCar.Play("small_squash01");
            }
            else if (m_ForceEnterState.m_Type == EventType.ToScaleBigger)
            {
                m_PlayerCar.Play("squash01");
            }
        }
        else
        {
            m_PlayerCar.Play("squash01");
        }

        //速度慢
        m_PlayerCar.BreakVehicle(1f);
        m_PlayerCar.LimitSpeed(m_PlayerCar.SlowSpeed);

        //播放音效
        m_PlayerCar.PlaySound(52701, 1);

        //播放被导弹攻击效果
        m_PlayerCar.PlayHitByMissile();

        //掉落道具
        m_PlayerCar.DropProp(false);

        m_PlayerCar.CarState |= 16384u;

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

        CheckAndBreakShift();
    }

    public override void Update()
    {
        m_ContinueTime += Time.deltaTime;
        if (m_ContinueTime >= 10)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        //播放放大动画
        if (m_ForceExit)
        {
            m_ForceExit = false;
            if (m_ForceExitState.m_Type == EventType.ToScaleBigger
                || m_ForceExitState.m_Type == EventType.ToInvincible
                || m_ForceExitState.m_Type == EventType.ToMissile
                || m_ForceExitState.m_Type == EventType.ToDead)
            {
                m_PlayerCar.Play("largen");
            }
        }
        else
        {
            m_PlayerCar.Play("largen");
        }

        m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed);
        m_PlayerCar.CarState &= ~(16384u);
        m_StateFlag = StateFlag.STOP;
    }
}
