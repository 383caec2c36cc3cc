/*
 * Enlarges the car for 13.3 seconds. Entered plays mushroom01, sets CarState bit 128, raises the
 * speed cap, doubles the scale factor and sets max collider mass. It also widens m_CarRadius and
 * m_FollowDis, and for the hero pauses music and plays sound 52702. Update ends the state with a
 * high-priority return to normal and knocks out nearby monsters each frame. Exited plays
 * mushroom02 and undoes the scale, speed, mass, radius and sound changes.
 */
using System.Xml.Serialization;
using RaceTrack;
using UnityEngine;

public class ScaleBigState : FState
{
    private float m_ContinueTime = 0.0f;
    public ScaleBigState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToScaleBigger;
        m_LowPriority.Add(EventType.ToScaleFlat);
        m_LowPriority.Add(EventType.ToScaleSmaller);
        m_LowPriority.Add(EventType.ToInvincible);
        m_HighPriority.Add(EventType.ToDead);
        m_HighPriority.Add(EventType.ToLeftBound);
        m_HighPriority.Add(EventType.ToRightBound);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_ContinueTime = 0;

        // The force-enter flag is only cleared here; unlike the flat and small states, no
        // animation choice depends on it.
        if (m_ForceEnter)
        {
            m_ForceEnter = false;
        }
        m_PlayerCar.Play("mushroom01");

        m_PlayerCar.CarState |= 128u;

        m_PlayerCar.PlayScaleBigCarEft();

        //加速
        m_PlayerCar.LimitSpeed(m_PlayerCar.FastSpeed);
        m_PlayerCar.EnableGroundFriction(false);

        //需要先取消动态，否则car的尺寸是放大后的
        bool bSet = !m_PlayerCar.vehicle.IsKinematic();
        if (bSet)
        {
            m_PlayerCar.EnableKinematic();
        }

        //放大车
        m_PlayerCar.SetDynamicScaleFactor(2.0f);

        if (bSet)
        {
            m_PlayerCar.DisableKinematic();

        }

        m_PlayerCar.SetMaxColliderMass(true);
        if (m_PlayerCar.isHero)
        {
            SoundManager.Instance.PauseBackgroundMusic();
            SoundManager.Instance.PlaySound(52702);
        }
        // Radius 3.0 and follow distance 2.5 are later reset by Exited to the fixed values 1.9 and
        // 1.5, not to whatever was set before entry.
        m_PlayerCar.m_CarRadius = 3.0f;
        m_PlayerCar.m_FollowDis = 2.5f;
        m_PlayerCar.SetCarTorqueScale(1);
        m_PlayerCar.IgnoreNPC(true);
    }

    public override void Update()
    {
        m_ContinueTime += Time.deltaTime;
        if (m_ContinueTime >= 13.3f)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }

        foreach (IMonster monster in RaceWorld.Instance.Monsters)
        {
            // Reach is the sum of the radii, or the car radius alone for a non-positive monster
            // radius, plus one unit.
            float dis = monster.Radius > 0.0f ? (monster.Radius + m_PlayerCar.Radius) : m_PlayerCar.Radius;
            dis = dis + 1.0f;
            if ((m_PlayerCar.transform.position - monster.Position).magnitude < dis)
            {
                monster.KnockedOut = true;
            }
        }
    }

    public override void Exited()
    {
        m_PlayerCar.Play("mushroom02");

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

        m_PlayerCar.SetMaxColliderMass(false);
        if (m_PlayerCar.isHero)
        {
            SoundManager.Instance.StopSound(52702);
            SoundManager.Instance.PlayBackgroundMusic();
        }

        m_PlayerCar.CarState &= ~(128u);
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.m_CarRadius = 1.9f;
        m_PlayerCar.m_FollowDis = 1.5f;
        m_PlayerCar.SetCarTorqueScale(0);
        m_PlayerCar.IgnoreNPC(false);
    }
}
