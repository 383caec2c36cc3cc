/// <summary>
/// Numbers shared by the vehicles.
/// </summary>
public static class CommonDefineClass
{
    // Launch speed of a jump platform (m/s), btVehicleBase.fBoostVelocity.
    public const int THIRTYNINE = 39;
    // Wheels of a car, btVehicleBase.MAXWHEELNUM.
    public const int WHEEL_COUNT = btVehicleBase.MAXWHEELNUM;
}
