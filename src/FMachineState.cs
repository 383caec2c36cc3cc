/*
 * Defines the base state for a car's state machine and the concrete FState, whose Reject decides
 * whether a pushed state may start given what is already running. Each state holds two lists of
 * EventType keys: a running high-priority state blocks entry, and running low-priority states are
 * stopped to make room. GroupState calls Reject on each pushed state, then calls Exited, Entered
 * and Update according to m_StateFlag.
 */
using System.Collections;

public abstract class FAbstractState
{
    public bool m_ForceEnter;

	public FAbstractState m_ForceEnterState;

    public bool m_ForceExit;

    public FAbstractState m_ForceExitState;
	
    /// <summary>
    /// Set by FStateMachine.AddState; Reject looks up other states through it, so a state must be
    /// added before it is pushed.
    /// </summary>
    public FStateMachine m_Machine;

    protected FState m_Parent;

	protected ArrayList m_HighPriority = new ArrayList();

	protected ArrayList m_LowPriority = new ArrayList();

	public StateFlag m_StateFlag;

    public EventType m_Type = EventType.None;

    protected Car m_PlayerCar;

	protected bool m_CanRepeat = false;


    protected FAbstractState( FState parent)
	{
        m_Parent = parent;
    }

    public bool CanRepeat
    {
        get{ return m_CanRepeat; }
    }
    public Car PlayerCar
    {
        get { return m_PlayerCar; }
    }
	
	public abstract void Entered();

	public abstract void Exited();

	public abstract void Update();

    public abstract void UpdatePhysics();

    public abstract bool Reject();
}

public class FState : FAbstractState
{
	public enum ChildMode
	{
		ExclusiveStates,
		ParallelStates
	}
	
	private ChildMode m_Mode;


    public FState( ChildMode childMode ,FState parent) : base( parent)
	{
		m_Mode = childMode;
	}

    public FState( ChildMode childMode ) : this( childMode, null )
	{
	}

	public void CheckAndBreakShift()
	{
		if( m_PlayerCar.vehicle is Vehicle )
		{
			Vehicle vec = m_PlayerCar.vehicle as Vehicle;
			if(	vec.m_kShift.IsShiftMode() )
			{
				vec.m_kShift.BreakShift();
			}
		}
	}

    public ChildMode childMode
    {
        get { return m_Mode; }
    }

    public void SetChildMode(ChildMode mode)
    {
        m_Mode = mode;
    }


	public override void Entered()
	{

	}

	public override void Exited()
	{

	}

	public override void Update()
    {
    }

    public override void UpdatePhysics()
    {
    }

	public override bool Reject()
	{
		foreach( EventType item in m_HighPriority )
		{
			// Any listed state that is running blocks entry: Reject returns true and the state is
			// dropped. For example, NormalState is refused while RotateState is UPDATING.
			if( m_Machine.GetState( item ).m_StateFlag == StateFlag.UPDATING )
			{
				m_ForceExit = true;
                m_ForceExitState = m_Machine.GetState(item);
                
                m_Machine.GetState( item ).m_ForceEnterState = this;
				return true;
			}
		}

		
		foreach( EventType item in m_LowPriority )
		{
			if( m_Machine.GetState( item ).m_StateFlag == StateFlag.UPDATING  )
			{
				// Each running low-priority state is marked OVER so GroupState exits it before
				// this state enters. The loop does not stop at the first match, so several states
				// can be stopped at once.
				m_Machine.GetState( item ).m_StateFlag = StateFlag.OVER;

				m_Machine.GetState( item ).m_ForceExit = true;
                m_ForceEnterState = m_Machine.GetState( item );
                m_Machine.GetState( item ).m_ForceExitState = this;
                m_ForceEnter = true ;
                
			}
		}

		return false;
	}
}
