/*
 * Drives a car through a timed backward flip. Entered flags the car, makes it kinematic, plays the
 * flip animations and raises its collision child. Update slides the car backwards over the ground
 * with decaying speed until the timer runs out or the car is over invalid terrain. Exited undoes
 * each of these changes. The state ends itself by posting a high-priority death or normal event
 * and marking itself OVER.
 */
using UnityEngine;

public class BackFlipState : FState
{
    private Transform m_CarColliderRoot;
    private Vector3 m_vLocalPos;
    /// <summary>
    /// Overwritten with 1.7 in Entered, so the flip lasts 1.7 seconds of Update time.
    /// </summary>
    private float m_FlipTime = 2.0f;
    private float m_CarSpeed = 0.0f;
    private Vector3 m_CarBackForward = Vector3.zero;
    private Vector3 m_CarTempPos = Vector3.zero;
    public BackFlipState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToBackFlip;
        m_LowPriority.Add(EventType.ToRotate);
        m_LowPriority.Add(EventType.ToNormal);
        m_HighPriority.Add(EventType.ToDead);
    }
    public override void Entered()
    {
        // A state that is already running is not restarted unless m_CanRepeat is set.
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_CarSpeed = 22.0f;
        // The direction is captured once at entry, so later rotation of the car does not change
        // which way it slides.
        m_CarBackForward = -m_PlayerCar.transform.forward;

        m_PlayerCar.CarState = m_PlayerCar.CarState | Car.CarStateBackFlip;
        m_PlayerCar.DropProp(true);
        m_PlayerCar.EnableKinematic();

        if (m_PlayerCar.CarScaleSmall)
            m_PlayerCar.Play("small_back_flip");
        else if (m_PlayerCar.CarScaleFlat)
            m_PlayerCar.Play("flat_back_flip");
        else
            m_PlayerCar.Play("back_flip");

        if (m_PlayerCar.GetRole(0) != null)
            m_PlayerCar.GetRole(0).PlaySound(Role.SCREAM_LOW);

        m_PlayerCar.PlayAniOnly("land");

        m_FlipTime = 1.7f;

        m_CarColliderRoot = m_PlayerCar.transform.FindChild("collision");
        // The original offset is saved so Exited can put the collision child back.
        m_vLocalPos = m_CarColliderRoot.localPosition;

        // The collision child is moved using a point 10 units above the car, converted through the
        // child's own transform.
        Vector3 pos = m_PlayerCar.GetPosition() + new Vector3(0.0f, 10.0f, 0.0f);
        pos = m_CarColliderRoot.InverseTransformPoint(pos);
        m_CarColliderRoot.localPosition = pos;

        CheckAndBreakShift();

        m_PlayerCar.StopBoost();
        m_PlayerCar.vehicle.ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
        SceneUIManager.Instance.RotateCar(m_PlayerCar);
    }
    public override void Update()
    {
        m_FlipTime -= Time.deltaTime;

        Vector3 intersection;
        Vector3 normal;

        // The car only moves while no guardbar lies within 3 units behind it. Otherwise it stays
        // put, but the speed decay still runs.
        if (!CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_CarBackForward, 3.0f, out intersection, out normal))
        {
            // This tests the current position: terrain below HeightMap.m_InvalideHeight ends the
            // flip with death mode 0.
            if (HeightMapManager.Instance.Height(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z) < HeightMap.m_InvalideHeight)
            {
                m_PlayerCar.m_CarDeadMode = 0;
                FEvent deadEvt = new TransToCarDeadEvt(this);
                m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
                m_StateFlag = StateFlag.OVER;
                return;
            }
            // At speed 22 and a 0.02 s frame the step is 0.44 units. The 2.5-unit cap (6.25
            // squared) only applies to frames longer than about 0.114 s.
            m_CarTempPos = m_CarBackForward * m_CarSpeed * Time.deltaTime;
            if (m_CarTempPos.sqrMagnitude > 6.25f)
                m_CarTempPos = m_CarTempPos.normalized * 2.5f;
            m_CarTempPos = m_PlayerCar.transform.position + m_CarTempPos;
            // Casting from y=300 down 1000 units finds a surface anywhere from 300 to -700.
            // Without a hit, the height map plus 0.1 is used.
            m_CarTempPos.y = 300.0f;
            RaycastHit info = new RaycastHit();
            if (Physics.Raycast(m_CarTempPos, Vector3.down, out info, 1000.0f, 256))
                m_CarTempPos.y = info.point.y;
            else
                m_CarTempPos.y = HeightMapManager.Instance.Height(m_CarTempPos.x, m_CarTempPos.z) + 0.1f;

            m_PlayerCar.transform.position = m_CarTempPos;
            m_PlayerCar.MoveToGround();
        }

        // Speed shrinks by 10% on each Update call whatever the frame length, so 22 falls to about
        // 7.7 after ten frames.
        m_CarSpeed = m_CarSpeed * 0.9f;

        if (m_FlipTime <= 0.0f)
        {
            FEvent normalEvt = new TransToNormalEvt(this);
            m_Machine.PostEvent(normalEvt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
            return;
        }
    }
    public override void Exited()
    {
        m_PlayerCar.StopAniOnly();
        // Restores the saved collision offset before physics is turned back on.
        m_CarColliderRoot.localPosition = m_vLocalPos;
        m_PlayerCar.DisableKinematic();
        m_PlayerCar.MoveToGround();
        m_PlayerCar.CarState = m_PlayerCar.CarState & (~Car.CarStateBackFlip);
        m_StateFlag = StateFlag.STOP;
    }
}
