/// <summary>
/// Bits of Car.carState beside those of CarLogicState (bits 0-18) and CarStateDefine (19-23).
/// A transparent car cannot hold a thunder cloud.
/// </summary>
public enum eCarState : uint
{
    CAR_STATE_TRANSPARENT = 1u << 24,
}
