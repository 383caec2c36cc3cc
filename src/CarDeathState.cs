/*
 * Plays out a car's death and respawn on a timeline driven by m_DeathTime. Entered clears the
 * car's held props, flags it out of the race, and stops boost and, for heroes, acceleration input.
 * In mode 0 it also makes the car kinematic and keeps its velocity. Update lets a mode-0 car fall
 * for one second, fades the hero's camera, and moves the car to a recover point facing along the
 * racing line. It then plays the stick-down animation, re-enables physics and posts a normal
 * event. Exited clears the flag, zeroes velocity, resets the death mode to -1 and restores hero
 * acceleration.
 */
using System;
using UnityEngine;

public class CarDeathState : FState
{
    private float m_DeathTime = 0.0f;
    private bool m_FadedOut = false;
    private bool m_Recoverd = false;
    private bool m_Played = false;

    private Vector3 vPreVelocity;
    private Vector3 vCarDeadPos;

    public CarDeathState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToDead;

        m_LowPriority.Add(EventType.ToInvincible);
        m_LowPriority.Add(EventType.ToLeafShelter);
        m_LowPriority.Add(EventType.ToLeftBound);
        m_LowPriority.Add(EventType.ToNormal);
        m_LowPriority.Add(EventType.ToQuake);
        m_LowPriority.Add(EventType.ToRightBound);
        m_LowPriority.Add(EventType.ToRotate);
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_LowPriority.Add(EventType.ToScaleFlat);
        m_LowPriority.Add(EventType.ToScaleSmaller);
        m_LowPriority.Add(EventType.ToThunderCloud);
        m_LowPriority.Add(EventType.ToUpBound);
        m_LowPriority.Add(EventType.ToBackFlip);
        m_LowPriority.Add(EventType.ToBounceOver);
        m_LowPriority.Add(EventType.ToBounce);
    }
    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }

        // Prop choices are cleared in the shared race data by car ID: the data is read, changed
        // and written back.
        PlayerData kPlayerData = new PlayerData();
        RaceSceneData.GetPlayerData((ulong)m_PlayerCar.ID, ref kPlayerData);
        kPlayerData.selProp = ePropType.NONE;
        kPlayerData.altProp = ePropType.NONE;
        RaceSceneData.SetPlayerData((ulong)m_PlayerCar.ID, kPlayerData);
        if (m_PlayerCar.isHero)
        {
            //非常特别处理
            SceneUIManager.Instance.ShowProp(ePropType.NONE);
        }

        if (m_PlayerCar is NPCCar)
        {
            NPCCar npcCar = m_PlayerCar as NPCCar;
            npcCar.SteeringBehavior.ResetStickingMonitor();
        }

        m_StateFlag = StateFlag.UPDATING;

        m_PlayerCar.CarState = m_PlayerCar.CarState | Car.CarStateAllOutCar;

        m_DeathTime = 0.0f;
        m_PlayerCar.DropProp(false);

        m_FadedOut = false;
        m_Recoverd = false;
        m_Played = false;

        m_PlayerCar.PlayAniOnly("land");

        m_PlayerCar.GetRole(0).PlaySound(Role.SCREAM_HIGHT);

        // Mode 0 is what the back flip, bounce and bounce-over states set, while BigBoundState
        // sets 1. Any other mode skips the kinematic fall.
        if (m_PlayerCar.m_CarDeadMode == 0)
        {
            vPreVelocity = m_PlayerCar.GetVecGlobal();
            // Speed is capped at 10: a velocity of length 20 is scaled down to length 10.
            if (vPreVelocity.sqrMagnitude > 100.0f)
                vPreVelocity = vPreVelocity.normalized * 10.0f;
            m_PlayerCar.EnableKinematic();
        }

        CameraManager.instance.DeathReset();

        CheckAndBreakShift();

        m_PlayerCar.StopBoost();
        m_PlayerCar.vehicle.ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
        if (m_PlayerCar.isHero)
        {
            InputManager.Instance.m_Accelerate = false;
        }
        // Saved for choosing the recover point at the one-second mark.
        vCarDeadPos = m_PlayerCar.transform.position;
    }
    public override void Update()
    {
        m_DeathTime += Time.deltaTime;

        // The hero's screen fades once, 0.2 s into the death.
        if (m_PlayerCar.isHero && !m_FadedOut && m_DeathTime >= 0.2f)
        {
            m_FadedOut = true;
            CameraManager.instance.FadeInAndOut();
        }

        if (m_DeathTime < 1.0f && m_PlayerCar.m_CarDeadMode == 0)
        {
            Vector3 move = m_PlayerCar.GetPosition();
            // For the first second the car gains 10 units per second of downward speed each
            // second.
            vPreVelocity += Vector3.down * Time.deltaTime * 10.0f;
            move += vPreVelocity * Time.deltaTime;
            m_PlayerCar.SetPosition(move);
        }

        // This block runs once, at the first Update at or after 1 s.
        if (!m_Recoverd && m_DeathTime >= 1.0f)
        {
            if (m_PlayerCar.isHero)
                CameraManager.instance.ForceCameraNormal();
            m_Recoverd = true;

            if (RecoverPointManager.Instance != null)
            {
                // The recover point is chosen from where the car died, not from where it fell to.
                m_PlayerCar.transform.position = RecoverPointManager.Instance.GetRecoverPoint(vCarDeadPos);
            }

            Vector2 finalpos = new Vector2(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z);
            if (RaceTrack.RaceWorld.Instance.RacingLine != null)
            {
                RaceTrack.RaceNode node = RaceTrack.RaceWorld.Instance.RacingLine.QueryClosestNode(finalpos);
                if (node != null)
                {
                    // The next node is taken from this node's first outgoing edge, so the node is
                    // expected to have at least one edge.
                    int cnode = node.Index;
                    Vector2 cur = RaceTrack.RaceWorld.Instance.RacingLine.Node(cnode).Pos;
                    Vector3 pos1 = new Vector3(cur.x, HeightMapManager.Instance.Height(cur.x, cur.y), cur.y);

                    //使用下一个位置进行朝向设置
                    int inode = RaceTrack.RaceWorld.Instance.RacingLine.QueryEdgesByFromNode(cnode)[0].To;
                    Vector2 next = RaceTrack.RaceWorld.Instance.RacingLine.Node(inode).Pos;
                    Vector3 pos2 = new Vector3(next.x, HeightMapManager.Instance.Height(next.x, next.y), next.y);

                    Vector3 posNormal = HeightMapManager.Instance.Normal(cur.x, 0, cur.y);
                    m_PlayerCar.transform.up = posNormal;
                    m_PlayerCar.transform.forward = (pos2 - pos1).normalized;
                    m_PlayerCar.SetVecGlobal(Vector3.zero);
                }
            }

            m_PlayerCar.StopAniOnly();

        }

  
        // The stick-down animation plays once, at 1.2 s.
        if (!m_Played && m_DeathTime >= 1.2f)
        {
            m_Played = true;
            m_PlayerCar.Play("stickdown");
        }

        // From 2 s on, physics is re-enabled on every Update.
        if (m_DeathTime >= 2.0f)
        {
            m_PlayerCar.DisableKinematic();
        }

        // Posted on each Update once 3 s have passed, until the state exits.
        if (m_DeathTime >= 3.0f)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }
    public override void Exited()
    {
        m_PlayerCar.CarState = m_PlayerCar.CarState & (~Car.CarStateAllOutCar);
        m_StateFlag = StateFlag.STOP;
        m_PlayerCar.SetVecGlobal(Vector3.zero);
        // Leaves -1 behind; the other states set 0 or 1 before posting a death event.
        m_PlayerCar.m_CarDeadMode = -1;
        if (m_PlayerCar.isHero)
        {
            InputManager.Instance.m_Accelerate = true;
        }
    }
}
