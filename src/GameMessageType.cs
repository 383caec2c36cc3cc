/// <summary>
/// Messages a car handles in Car.processMsg; each makes its actor run CarDead with its own mode.
/// </summary>
public enum GameMessageType
{
    WRMsgCarDead = 1201,    // CarDead(0)
    WRMsgBackFlip = 1202,   // CarDead(1)
    WRMsgShift = 1203,      // CarDead(2), also the reverse-driving and stuck reset
}
