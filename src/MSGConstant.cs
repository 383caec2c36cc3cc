/// <summary>
/// Messages sent to a car by the track's death zone (ClipDeathCollider). Falling out of the course
/// is the car's death, so both are Car.processMsg's WRMsgCarDead.
/// </summary>
public static class MSGConstant
{
    public const int START_RESURRECTION = (int)GameMessageType.WRMsgCarDead;
    public const int START_LOST_FUEL = (int)GameMessageType.WRMsgCarDead;
}

/// <summary>
/// Buff carried in the death-zone message's iValue.
/// </summary>
public enum BuffEffect
{
    SPACE_TRANSPORT_COOLING_ON = 1,
}
