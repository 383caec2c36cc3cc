/// <summary>
/// Defines the events that drive the car state machine: each subclass records the state that raised
/// it and fixes an EventType in its constructor. FStateMachine queues these events and uses type()
/// as the dictionary key to find the state to push into the group, so the type picks the target
/// state, not the class. While the machine has a current state, an event whose type has no
/// registered state is popped and not pushed anywhere.
/// </summary>
public class FEvent
{
	/// <summary>
	/// The state that posted the event; every subclass sets it from its constructor argument, while
	/// the base constructor leaves it null.
	/// </summary>
	public FState m_Sender;

	protected EventType m_EvtType;

	public FEvent()
	{
		// A plain FEvent carries None, so it reaches a state only if one is registered under None.
		m_EvtType = EventType.None;
	}

	/// <summary>
	/// FStateMachine.Update reads this to look up the target state.
	/// </summary>
	public EventType type()
	{
		return m_EvtType;
	}
}

//rotate
public class TransToRotateEvt : FEvent
{
    public TransToRotateEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToRotate;
    }
}

//Upbound
public class TransToUpBoundEvt : FEvent
{
    public TransToUpBoundEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToUpBound;
    }
}

//LeafShelter
public class TransToLeafShelter : FEvent
{
    public TransToLeafShelter(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToLeafShelter;
    }
}

//leftbound
public class TransToLeftBoundEvt : FEvent
{
    public TransToLeftBoundEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToLeftBound;
    }
}

//rightbound
public class TransToRightBoundEvt : FEvent
{
    public TransToRightBoundEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToRightBound;
    }
}

//normal
public class TransToNormalEvt : FEvent
{
    public TransToNormalEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToNormal;
    }
}

//missile
public class TransToMissileEvt : FEvent
{
    public TransToMissileEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToMissile;
    }
}

//accelerate
public class TransToAcclerateEvt : FEvent
{
    public TransToAcclerateEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToAccelerate;
    }
}

//invincible
public class TransToInvincibleEvt : FEvent
{
    public TransToInvincibleEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToInvincible;
    }
}

//smaller
public class TransToScaleSmallerEvt : FEvent
{
    public TransToScaleSmallerEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToScaleSmaller;
    }
}

//bigger
public class TransToScaleBigEvt : FEvent
{
    /// <summary>
    /// Carries ToScaleBigger, which LeftBoundState lists as low priority.
    /// </summary>
    public TransToScaleBigEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToScaleBigger;
    }
}

//Quake
public class TransToQuakeEvt : FEvent
{
    public TransToQuakeEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToQuake;
    }
}

//ThunderCloud
public class TransToThunderCloudEvt : FEvent
{
    public TransToThunderCloudEvt( FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToThunderCloud;
    }
}

//Flat
public class TransToScaleFlatEvt : FEvent
{
    public TransToScaleFlatEvt(FState state)
    {
        m_Sender = state;
        m_EvtType = EventType.ToScaleFlat;
    }
}

//BigBound
public class TransToBigBoundEvt : FEvent
{
    public TransToBigBoundEvt( FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToBigBound;
    }
}

//Car Dead
public class TransToCarDeadEvt : FEvent
{
    /// <summary>
    /// Carries ToDead, so the dead state must be registered under that key; the bound states set
    /// the car's dead mode before posting this event.
    /// </summary>
    public TransToCarDeadEvt( FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToDead;
    }
}

//Backflip
public class TransToBackFlipEvt : FEvent
{
    public TransToBackFlipEvt( FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToBackFlip;
    }
}

//Bounce
public class TransToBounceEvt : FEvent
{
    public TransToBounceEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToBounce;
    }
}

//BounceOver
public class TransToBounceOverEvt : FEvent
{
    public TransToBounceOverEvt(FState sender)
    {
        m_Sender = sender;
        m_EvtType = EventType.ToBounceOver;
    }
}
