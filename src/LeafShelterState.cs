/*
 * Holds the car in a leaf-shelter phase for eight seconds. Entered resets the timer and both
 * one-shot flags. Update plays sound 52401 at two seconds and 52402 at 6.5 seconds, for the hero
 * car only, and posts a high-priority return to normal at eight seconds. Exited stops the
 * HIT_BY_LEAF screen effect.
 */
using System.Xml.Serialization;
using UnityEngine;

public class LeafShelterState : FState
{
    /// <summary>
    /// One-shot guards so each timed sound plays once per entry; Entered clears them so a later
    /// entry can play them again.
    /// </summary>
    private bool m_OnePlayed = false;
    private bool m_TwoPlayed = false;
    private float m_Time = 0.0f;

    public LeafShelterState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToLeafShelter;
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

        m_OnePlayed = m_TwoPlayed = false;
        m_Time = 0;
        m_StateFlag = StateFlag.UPDATING;
    }

    public override void Update()
    {
        m_Time += Time.deltaTime;
        if (m_PlayerCar.isHero && m_Time >= 2.0f && !m_OnePlayed)
        {
            m_OnePlayed = true;
            SoundManager.Instance.PlaySound(52401);
        }
        if (m_PlayerCar.isHero && m_Time >= 6.5f && !m_TwoPlayed)
        {
            m_TwoPlayed = true;
            SoundManager.Instance.PlaySound(52402);
        }
        if (m_Time >= 8.0f)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.StopScreenEft(eEffectType.HIT_BY_LEAF.ToString());
    }
}
