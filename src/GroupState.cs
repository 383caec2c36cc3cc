/*
 * Tracks the states the machine is running and the states pushed since the last Update. Update
 * works in a fixed order: pushed states are filtered by Reject, running states flagged OVER are
 * exited, accepted states are entered and added to the running set, and then every UPDATING state
 * is updated.
 */
using System.Collections;

public class GroupState
{
    private ArrayList m_UpdatingStates = new ArrayList();

    private ArrayList m_EnterStates = new ArrayList();

    private FAbstractState m_NormalState;

    private Car m_Car;

    public GroupState()
	{

	}

	public bool Init( FAbstractState normalState)
	{
		m_Car = normalState.PlayerCar;
		
		m_NormalState = normalState;

        PushState( normalState);

        return true;
	}

	public void PushState( FAbstractState state)
	{
        // A state pushed twice before an Update is queued once.
        if (state == null || m_EnterStates.Contains(state))
            return;

        m_EnterStates.Add(state);
        
    }
	
	
	public bool CanDrive()
	{
		// Driving is refused while any of the dead, spin, bound, back flip or missile bits is set;
		// Init must run first to set m_Car.
		if( (m_Car.CarState & (uint)CarState.DEAD) != 0 || (m_Car.CarState & (uint)CarState.DEAD_P) != 0 ||
			(m_Car.CarState & (uint)CarState.ROTATE) != 0 || (m_Car.CarState & (uint)CarState.UPBOUND) != 0 ||
			(m_Car.CarState & (uint)CarState.LEFTBUNLOCK) != 0 || (m_Car.CarState & (uint)CarState.BACKFLIP) != 0 ||
			(m_Car.CarState & (uint)CarState.MISSILE) != 0 )
		{
			return false;
		}
		
		return true;
	}

	public void Update()
	{
        ArrayList temp = new ArrayList();

        for (int i = 0; i >= 0 && i < m_EnterStates.Count; i++)
        {
            if (!(m_EnterStates[i] as FAbstractState).Reject())
            {
                temp.Add(m_EnterStates[i]);
            }
        }

        // Runs after Reject, so states that Reject just marked OVER exit before the new state
        // enters; exited states stay in the list with flag STOP.
        foreach (FAbstractState item in m_UpdatingStates)
        {
            if (item.m_StateFlag == StateFlag.OVER)
            {
                item.Exited();
                if (m_Car.isHero)
                {
                    CameraManager.instance.EnterCamera();
                }
            }
        }

        foreach (FAbstractState item1 in temp )
        {

            // Entered runs only for a state in INIT or a repeatable one, but an accepted state is
            // added to the running set either way.
            if (item1.m_StateFlag == StateFlag.INIT || item1.CanRepeat)
            {
                item1.Entered();
                UnityEngine.Debug.Log(m_Car.name + ": " + item1.GetType().Name);
                if (m_Car.isHero)
                {
                    CameraManager.instance.EnterCamera();
                }
            }

            if (!m_UpdatingStates.Contains(item1))
                m_UpdatingStates.Add(item1);
        }

        m_EnterStates.Clear();

        foreach (FAbstractState item in m_UpdatingStates)
        {
            if (item.m_StateFlag == StateFlag.UPDATING)
            {
                item.Update();
            }
        }
        
   }
}
