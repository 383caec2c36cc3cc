/*
 * Runs a timed bounce after the car is hit. Entered caps speed at FastSpeed, flags the car, makes
 * it kinematic, plays the flip animations and deactivates the collision child. Update pushes the
 * car over the ground along the stored hit direction until 1.7 seconds pass or the next position
 * is over invalid terrain. Exited restores the speed limit, collision, physics and flags, and
 * clears the hit direction. The state ends itself by posting a high-priority death or normal event
 * and marking itself OVER.
 */
using UnityEngine;

public class BigBoundState : FState
{
    private Transform m_CarColliderRoot;
    private Vector3 m_vLocalPos;
    private float m_BoundTime = 2.0f;
    private Vector3 m_MoveDirection = Vector3.zero;
    private Vector3 m_TempPos = Vector3.zero;
    public BigBoundState(CarActor actor)
        : base(ChildMode.ExclusiveStates)
    {
        m_PlayerCar = actor.GetPlayerCar();
        m_Type = EventType.ToBigBound;
        m_LowPriority.Add(EventType.ToRotate);
        m_LowPriority.Add(EventType.ToNormal);
        m_HighPriority.Add(EventType.ToDead);
    }
    public override void Entered()
    {
        if (!m_CanRepeat && m_StateFlag == StateFlag.UPDATING)
        {
            return;
        }
        m_StateFlag = StateFlag.UPDATING;

        m_PlayerCar.LimitSpeed(m_PlayerCar.FastSpeed);
        m_PlayerCar.CarState = m_PlayerCar.CarState | Car.CarStateBigBounce;
        m_PlayerCar.DropProp(true);
        m_PlayerCar.EnableKinematic();

        if (m_PlayerCar.CarScaleSmall)
            m_PlayerCar.Play("small_flip02");
        else if (m_PlayerCar.CarScaleFlat)
            m_PlayerCar.Play("flat_flip02");
        else
            m_PlayerCar.Play("flip02");

        if (m_PlayerCar.GetRole(0) != null)
            m_PlayerCar.GetRole(0).PlaySound(Role.SCREAM_LOW);

        m_PlayerCar.PlayAniOnly("land");

        m_BoundTime = 1.7f;

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

        m_CarColliderRoot = m_PlayerCar.transform.FindChild("collision");
        // The collision child stays deactivated for the whole bounce and is reactivated in Exited.
        m_CarColliderRoot.gameObject.SetActiveRecursively(false);

        CheckAndBreakShift();

        // The 2D hit vector maps x to world x and y to world z. A zero vector makes the car bounce
        // in place.
        if (m_PlayerCar.m_ForwardHitByRobb != Vector2.zero)
        {
            m_MoveDirection = new Vector3(m_PlayerCar.m_ForwardHitByRobb.x, 0, m_PlayerCar.m_ForwardHitByRobb.y);
        }
        else
        {
            m_MoveDirection = Vector3.zero;
        }
    }
    public override void Update()
    {
        Vector3 intersection;
        Vector3 normal;

        // Sliding pauses while a guardbar is within 3 units ahead or while the car is in a
        // mushroom bounce or bounce-over.
        if (m_MoveDirection != Vector3.zero && !(CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_MoveDirection, 3, out intersection, out normal)) && !(m_PlayerCar.CarMushroomBounce) && !(m_PlayerCar.CarBounceOver))
        {
            // At 6 units per second, a unit direction moves the car 0.12 units in a 0.02 s frame.
            // A longer vector moves it proportionally further, up to the 2.5 cap.
            m_TempPos = m_MoveDirection * Time.deltaTime * 6;
            if (m_TempPos.sqrMagnitude > 6.25f)
                m_TempPos = m_TempPos.normalized * 2.5f;
            m_TempPos = m_PlayerCar.transform.position + m_TempPos;
            // Unlike the back flip, the target position is tested before the car moves, and death
            // uses mode 1.
            if (HeightMapManager.Instance.Height(m_TempPos.x, m_TempPos.z) < HeightMap.m_InvalideHeight)
            {
                m_PlayerCar.m_CarDeadMode = 1;

                FEvent deadEvt = new TransToCarDeadEvt(this);
                m_Machine.PostEvent(deadEvt, FStateMachine.EventPriority.HighPriority);
                m_StateFlag = StateFlag.OVER;
                return;
            }
            m_TempPos.y = 300.0f;
            RaycastHit info = new RaycastHit();
            // Without a raycast hit, the raw height map value is used with no added offset.
            if (Physics.Raycast(m_TempPos, Vector3.down, out info, 1000.0f, 256))
                m_TempPos.y = info.point.y;
            else
                m_TempPos.y = HeightMapManager.Instance.Height(m_TempPos.x, m_TempPos.z);
            m_PlayerCar.transform.position = m_TempPos;
            m_PlayerCar.MoveToGround();
        }

        // The timer runs even on frames when the car does not move.
        m_BoundTime -= Time.deltaTime;
        if (m_BoundTime <= 0.0f)
        {
            FEvent normalEvt = new TransToNormalEvt(this);
            m_Machine.PostEvent(normalEvt, FStateMachine.EventPriority.HighPriority);
            m_StateFlag = StateFlag.OVER;
            return;
        }
    }
    public override void Exited()
    {
        m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed);
        // Cleared so that a later bounce without a new hit does not reuse this direction.
        m_PlayerCar.m_ForwardHitByRobb = Vector2.zero;
        m_PlayerCar.StopAniOnly();
        m_CarColliderRoot.gameObject.SetActiveRecursively(true);
        m_PlayerCar.DisableKinematic();
        m_PlayerCar.MoveToGround();
        m_PlayerCar.CarState = m_PlayerCar.CarState & (~Car.CarStateBigBounce);
        m_StateFlag = StateFlag.STOP;
    }
}
