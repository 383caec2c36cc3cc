/*
 * Runs a fixed-length invincibility phase. Entered starts the effect, raises the speed cap to
 * FastSpeed, sets CarState bit 64, drops ground friction and ignores NPCs, and for the hero swaps
 * background music for sound 52001. Each Update adds frame time and posts a high-priority return
 * to normal once TIME is reached. It also knocks out any monster within reach. Exited reverses
 * these changes and stops the invincible effect.
 */
using System.Xml.Serialization;
using RaceTrack;
using UnityEngine;

public class InvincibleState : FState
{
    /// <summary>
    /// Shared duration in seconds; being static and public, a change to it applies to every
    /// instance.
    /// </summary>
    public static float TIME = 12.9f;
    private float m_InvincibleTime = 0.0f;

    public InvincibleState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToInvincible;
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_LowPriority.Add(EventType.ToScaleSmaller);
        m_LowPriority.Add(EventType.ToScaleFlat);
        m_LowPriority.Add(EventType.ToRotate);
        m_LowPriority.Add(EventType.ToLeafShelter);
        m_HighPriority.Add(EventType.ToDead);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_InvincibleTime = 0;

        //播放无敌光环效果
        m_PlayerCar.PlayInvincibleEffect();

        //加速
        m_PlayerCar.LimitSpeed(m_PlayerCar.FastSpeed);

        if (m_PlayerCar.isHero)
        {
            SoundManager.Instance.StopBackgroundMusic(true);
            SoundManager.Instance.PlaySoundEx(52001);
        }

        m_PlayerCar.EnableGroundFriction(false);

        m_PlayerCar.CarState |= 64u;
        m_PlayerCar.SetCarTorqueScale(1);
        m_PlayerCar.IgnoreNPC(true);
    }

    public override void Update()
    {
        m_InvincibleTime += Time.deltaTime;

        // The monster sweep below still runs in the frame the transition is posted.
        if (m_InvincibleTime >= TIME)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }

        foreach (IMonster monster in RaceWorld.Instance.Monsters)
        {
            // Reach is the sum of both radii, or just the car radius when the monster radius is
            // zero or negative, plus one unit; e.g. radii 2 and 1.9 give 4.9.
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
        m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed);
        m_PlayerCar.EnableGroundFriction(true);

        if (m_PlayerCar.isHero)
        {
            SoundManager.Instance.StopSound(52001);
            SoundManager.Instance.PlayBackgroundMusic();
        }

        m_PlayerCar.CarState &= ~(64u);
        m_StateFlag = StateFlag.STOP;

        m_PlayerCar.StopCarEft(eEffectType.INVINCIBLE_EFFECT.ToString());
        m_PlayerCar.SetCarTorqueScale(0);
        m_PlayerCar.IgnoreNPC(false);
    }
}
