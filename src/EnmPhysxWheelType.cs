/// <summary>
/// Wheel slots of a kinematic (network-driven) kart, in the order btVehicleBase uses (FL, FR, RR, RL).
/// </summary>
public enum EnmPhysxWheelType
{
    PWS_FRONT_WHEEL_LEFT = 0,
    PWS_FRONT_WHEEL_RIGHT = 1,
    PWS_BACK_WHEEL_RIGHT = 2,
    PWS_BACK_WHEEL_LEFT = 3,
}
