/*
 * Defines the event contract: an event gives a name and untyped data, and a listener's HandleEvent
 * takes one event and returns a bool.
 */
using UnityEngine;

public interface IEvent{
	string GetName ();
	object GetData ();
}

public interface IEventListener{
	bool HandleEvent(IEvent evt);
}

/// <summary>
/// EventType runs from -1 (None) to 18 with no gaps after 0.
/// </summary>
public enum EventType:int{
	None        = -1,

	ToNormal    = 0,
	ToRotate    = 1,
	ToUpBound   = 2,
	ToLeftBound = 3,
	ToRightBound= 4,
	ToMissile   = 5,
	ToAccelerate= 6,
	ToInvincible= 7,
	ToScaleBigger=8,
	ToQuake     = 9,
	ToThunderCloud=10,
	ToBigBound  = 11,
	ToLeafShelter=12,
	ToScaleFlat = 13,
	ToScaleSmaller = 14,
	ToDead      = 15,
    ToBackFlip = 16,
    ToBounce=17,
    ToBounceOver=18,
};
