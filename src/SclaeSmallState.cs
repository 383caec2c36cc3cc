/*
 * Shrinks the car for ten seconds. Entered drops the prop, plays a lightning animation and effect,
 * sets CarState bit 2048 and brakes to SlowSpeed. It also halves the scale factor, cuts mass to a
 * quarter, narrows m_CarRadius and m_FollowDis and sets torque scale 2. Update posts a
 * high-priority return to normal after ten seconds. Exited plays Lightning02 in the same cases
 * where the flat state plays largen. It then reverses the speed, scale, mass, radius and torque
 * changes.
 */
using System.Xml.Serialization;
using UnityEngine;

public class SclaeSmallState : FState
{
    private float m_ContinueTime = 0.0f;
    /// <summary>
    /// Mass read on entry, before the reduction, and written back by Exited.
    /// </summary>
    private float m_fPreMass;

    public SclaeSmallState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToScaleSmaller;
        m_LowPriority.Add(EventType.ToScaleFlat);
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToInvincible);
        m_HighPriority.Add(EventType.ToMissile);
        m_HighPriority.Add(EventType.ToUpBound);
        m_HighPriority.Add(EventType.ToLeftBound);
        m_HighPriority.Add(EventType.ToRightBound);
        m_HighPriority.Add(EventType.ToBigBound);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_ContinueTime = 0;

        //掉落道具
        m_PlayerCar.DropProp(true);

        //播放动画
        if (m_ForceEnter)
        {
            m_ForceEnter = false;

            if (m_ForceEnterState.m_Type == EventType.ToScaleBigger)
            {
                m_PlayerCar.Play("Lightning01");
            }
            else if (m_ForceEnterState.m_Type == EventType.ToScaleFlat)
            {
                m_PlayerCar.Play("flat_Lightning01");
            }
        }
        else
        {
            m_PlayerCar.Play("Lightning01");
        }

        m_PlayerCar.CarState |= 2048u;

        m_PlayerCar.PlayHitByLightningEffect();

        //速度慢
        m_PlayerCar.BreakVehicle(1f);
        m_PlayerCar.LimitSpeed(m_PlayerCar.SlowSpeed);
        m_PlayerCar.EnableGroundFriction(false);

        //需要先取消动态，否则car的尺寸是放大后的
        bool bSet = !m_PlayerCar.vehicle.IsKinematic();
        if (bSet)
        {
            m_PlayerCar.EnableKinematic();
        }

        //缩小车
        m_PlayerCar.SetDynamicScaleFactor(0.5f);

        if (bSet)
        {
            m_PlayerCar.DisableKinematic();
        }

        //减重
        m_fPreMass = m_PlayerCar.GetMass();
        // Keeps 25 percent of the mass; e.g. 800 becomes 200.
        m_PlayerCar.SetMass(m_fPreMass * (1.0f - 0.75f));

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

        //相应设置其角色的属性
        m_PlayerCar.m_CarRadius = 1.3f;
        m_PlayerCar.m_FollowDis = 0.6f;

        CheckAndBreakShift();

        m_PlayerCar.SetCarTorqueScale(2);
    }

    public override void Update()
    {
        m_ContinueTime += Time.deltaTime;
        if (m_ContinueTime >= 10)
        {
            // Here OVER is set before the event is posted, the reverse of the order the other
            // states use.
            m_StateFlag = StateFlag.OVER;
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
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
                m_PlayerCar.Play("Lightning02");
            }
        }
        else
        {
            m_PlayerCar.Play("Lightning02");
        }

        m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed);
        m_PlayerCar.EnableGroundFriction(true);

        //需要先取消动态,否则scale不起作用
        bool bSet = !m_PlayerCar.vehicle.IsKinematic();
        if (bSet)
        {
            m_PlayerCar.EnableKinematic();
        }

        m_PlayerCar.SetDynamicScaleFactor(1.0f);
        if (bSet)
        {
            m_PlayerCar.DisableKinematic();
        }

        //恢复体重
        m_PlayerCar.SetMass(m_fPreMass);

        m_PlayerCar.CarState &= ~(2048u);
        m_StateFlag = StateFlag.STOP;

        //恢复角色的属性
        m_PlayerCar.m_CarRadius = 1.9f;
        m_PlayerCar.m_FollowDis = 1.5f;

        m_PlayerCar.SetCarTorqueScale(0);
    }
}
