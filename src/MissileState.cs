/*
 * Takes the car out of play for ten seconds. Entered disables role 0, zeroes velocity, makes the
 * body kinematic, hides the car and sets CarState bit 32. Update counts m_Time down and posts a
 * high-priority return to normal at zero. Exited shows the car, plays sound 52102, restores
 * physics and puts the car at m_RecoverPos, m_RecoverQuat and m_RecoverVel. It then clears the
 * player's altProp and moves the car to the ground.
 */
using System.Xml.Serialization;
using UnityEngine;

public class MissileState : FState
{
    /// <summary>
    /// Countdown in seconds, reset to ten on each entry, so this initializer matters only before
    /// the first entry.
    /// </summary>
    private float m_Time = 10f;

    public MissileState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToMissile;
        m_LowPriority.Add(EventType.ToNormal);
        m_LowPriority.Add(EventType.ToInvincible);
        m_LowPriority.Add(EventType.ToAccelerate);
        m_LowPriority.Add(EventType.ToScaleSmaller);
        m_LowPriority.Add(EventType.ToScaleFlat);
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_LowPriority.Add(EventType.ToThunderCloud);
        m_LowPriority.Add(EventType.ToQuake);
        m_LowPriority.Add(EventType.ToLeafShelter);
        m_LowPriority.Add(EventType.ToBounce);
        m_LowPriority.Add(EventType.ToBounceOver);

        m_HighPriority.Add(EventType.ToDead);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;
        m_Time = 10.0f;

        Role role = m_PlayerCar.GetRole(0);
        if (role != null)
        {
            role.Enabled = false;
        }

        m_PlayerCar.SetVecGlobal(Vector3.zero);

        m_PlayerCar.EnableKinematic();

        m_PlayerCar.Hide();

        m_PlayerCar.CarState |= 32u;

        if (m_PlayerCar.isHero)
        {
            SceneUIManager.Instance.ShowTutorialUI(false);
        }
        CheckAndBreakShift();
    }

    public override void Update()
    {
        // Runs every frame before the countdown, so it also runs on the frame the transition is
        // posted.
        m_PlayerCar.DisableAllJetState();

        m_Time -= Time.deltaTime;
        if (m_Time <= 0.0f)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        if (m_PlayerCar.GetRole(0) != null)
        {
            m_PlayerCar.GetRole(0).Enabled = true;
        }
        m_PlayerCar.Show();

        //发射炸弹音效
        m_PlayerCar.PlaySound(52102, 1);

        m_PlayerCar.DisableKinematic();

        // The recover pose and velocity are applied only after DisableKinematic, the reverse of
        // Entered, which zeroed velocity before EnableKinematic.
        m_PlayerCar.SetPosition(m_PlayerCar.m_RecoverPos);
        m_PlayerCar.SetRotation(m_PlayerCar.m_RecoverQuat);
        m_PlayerCar.SetVecGlobal(m_PlayerCar.m_RecoverVel);

        m_PlayerCar.CarState &= ~(32u);
        m_StateFlag = StateFlag.STOP;

        // Only when the lookup by the car's ID succeeds is the copy's altProp set to NONE and
        // written back.
        PlayerData selfdata = new PlayerData();
        if (RaceSceneData.GetPlayerData((ulong)m_PlayerCar.ID, ref selfdata))
        {
            selfdata.altProp = ePropType.NONE;
            RaceSceneData.SetPlayerData((ulong)m_PlayerCar.ID, selfdata);
        }
        //修正位置
        m_PlayerCar.MoveToGround();
    }
}
