/*
 * Plays out an earthquake hit in timed steps. Entered resets the timer and flags and, for the hero
 * car, starts the quake effect. Update plays sound 52801 at one second. At 4.8 seconds it plays
 * the rotation effect, lifts the car unless bit 64 is set and knocks out every monster. Once the
 * car is back within 0.2 of the height map, it drops its prop and posts a high-priority rotate
 * transition.
 */
using System.Xml.Serialization;
using UnityEngine;

public class QuakeCarState : FState
{
    public static float QUAKE_TIME = 6.5f;

    private float m_QuakeTime = 0.0f;

    private bool m_EftPlayed = false;
    private bool m_SoundPlayed = false;
    public QuakeCarState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToQuake;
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
        m_EftPlayed = false;

        m_QuakeTime = 0;

        m_SoundPlayed = false;

        if (m_PlayerCar.isHero)
        {
            m_PlayerCar.PlayEarthQuakeEffect();
        }
    }

    public override void Update()
    {
        m_QuakeTime += Time.deltaTime;
        if (!m_SoundPlayed && m_QuakeTime >= 1.0f)
        {
            SoundManager.Instance.PlaySound(52801);
            m_SoundPlayed = true;
        }
        if (!m_EftPlayed && m_QuakeTime >= 4.8f)
        {
            m_PlayerCar.PlayQuakRotEft();
            m_EftPlayed = true;
            // The car is lifted one unit only when bit 64 of carState is clear; e.g. at ground
            // height 5 it moves to 6, and the check below needs y at most 5.2.
            if((m_PlayerCar.carState & 64u) == 0)
            {
                m_PlayerCar.transform.position += new Vector3(0, 1, 0);
            }
            foreach (RaceTrack.IMonster monster in RaceTrack.RaceWorld.Instance.Monsters)
            {
                monster.KnockedOut = true;
            }
        }

        // Checked from the same frame the effect step runs, so a car that was not lifted and
        // already rests on the ground ends the state at once.
        if (m_EftPlayed)
        {
            if (m_PlayerCar.transform.position.y <= HeightMapManager.Instance.Height(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z) + 0.2f)
            {
                m_PlayerCar.DropProp(true);

                FEvent evt = new TransToRotateEvt(this);
                m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
                m_StateFlag = StateFlag.OVER;
            }
        }
    }
    public override void Exited()
    {
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.StopScreenEft(eEffectType.EARTH_QUAKE.ToString());
    }
}
