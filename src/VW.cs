/// <summary>
/// Wheel slots of a kart, in the order btVehicleBase and InitChassis use (FL, FR, RR, RL).
/// </summary>
public enum VW
{
    VW_FrontLeft = 0,
    VW_FrontRight = 1,
    VW_BackRight = 2,
    VW_BackLeft = 3,
}
