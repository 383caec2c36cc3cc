/*
 * Flings the car to its right for two seconds. Entered plays a scream and the land animation,
 * computes a push vector and drops the prop. It makes the body kinematic with zero velocity, plays
 * a flick animation matching the car's scale and sets CarState bit 8192. While more than 0.2 s
 * remain, Update moves the car along the push vector unless a guardbar lies within 2 units.
 * Leaving the height map posts a dead transition. At zero it posts a return to normal, and Exited
 * puts the car back on the ground.
 */
using System.Xml.Serialization;
using UnityEngine;

public class RightBoundState : FState
{
    private float m_BoundTime = 2f;
    private Vector3 m_RightUpVec;
    private Vector3 m_CarTempPos;

    public RightBoundState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToRightBound;
        m_LowPriority.Add(EventType.ToRotate);
        m_LowPriority.Add(EventType.ToNormal);
        m_LowPriority.Add(EventType.ToScaleBigger);
        m_HighPriority.Add(EventType.ToDead);
    }

    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }

        m_StateFlag = StateFlag.UPDATING;

        //播放叫声
        if (m_PlayerCar.GetRole(0) != null)
        {
            m_PlayerCar.GetRole(0).PlaySound(Role.SCREAM_LOW);
        }

        //播放人物动画
        m_PlayerCar.PlayAniOnly("land");

        //将坦克向右上方抛出
        m_RightUpVec = (((m_PlayerCar.transform.right) + 0.2f * (m_PlayerCar.transform.up)).normalized) * 10.0f;

        //掉落道具
        m_PlayerCar.DropProp(false);

        m_PlayerCar.EnableKinematic();

        m_PlayerCar.SetVecGlobal(new Vector3(0, 0, 0));

        //播放动画
        if (m_PlayerCar.CarScaleSmall)
        {
            m_PlayerCar.Play("small_right_flick");
        }
        else if (m_PlayerCar.CarScaleFlat)
        {
            m_PlayerCar.Play("flat_right_flick");
        }
        else
        {
            m_PlayerCar.Play("right_flick");
        }

        m_BoundTime = 2.0f;

        m_PlayerCar.CarState |= 8192u;

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

        CheckAndBreakShift();
    }

    public override void Update()
    {
        m_BoundTime -= Time.deltaTime;
        if (m_BoundTime > 0.2f)
        {
            Vector3 hitpos = Vector3.zero;
            Vector3 rayDir = Vector3.zero;

            if (!CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_RightUpVec, 2.0f, out hitpos, out rayDir))
            {
                // The step is capped at 2.5 units (6.25 squared); at 10 units per second this only
                // applies when a frame lasts more than 0.25 s.
                m_CarTempPos = m_RightUpVec * Time.deltaTime;
                if (m_CarTempPos.sqrMagnitude > 6.25f)
                {
                    m_CarTempPos = m_CarTempPos.normalized * 2.5f;
                }
                m_CarTempPos += m_PlayerCar.transform.position;

                // Tests the next position rather than the current one, so the car is reported dead
                // before it is moved; m_CarDeadMode is set to 1 first.
                if (HeightMapManager.Instance.Height(m_CarTempPos.x, m_CarTempPos.z) < HeightMap.m_InvalideHeight)
                {
                    m_PlayerCar.m_CarDeadMode = 1;
                    FEvent evt = new TransToCarDeadEvt(this);
                    m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
                    m_StateFlag = StateFlag.OVER;
                    return;
                }
                // Casts down from height 300 against layer mask 256 to find the surface; if
                // nothing is hit, it uses the height map plus 0.1.
                m_CarTempPos.y = 300.0f;
                RaycastHit info;
                if (Physics.Raycast(m_CarTempPos, Vector3.down, out info, 1000.0f, 256))
                {
                    m_CarTempPos.y = info.point.y;
                }
                else
                {
                    m_CarTempPos.y = HeightMapManager.Instance.Height(m_CarTempPos.x, m_CarTempPos.z) + 0.1f;
                }
                m_PlayerCar.SetPosition(m_CarTempPos);
            }
        }

        if (m_BoundTime <= 0.0f)
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
        }
    }

    public override void Exited()
    {
        m_PlayerCar.StopAniOnly();
        m_PlayerCar.CarState &= ~(8192u);
        m_StateFlag = StateFlag.STOP;

        m_PlayerCar.DisableKinematic();

        Vector3 pos = m_PlayerCar.GetPosition();
        Vector3 dir = -m_PlayerCar.GetUpGlobal();
        pos += -1.0f * dir;
        m_PlayerCar.MoveToGround(pos);

        m_PlayerCar.DisableKinematic();
    }
};
