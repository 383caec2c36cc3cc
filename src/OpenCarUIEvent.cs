/// <summary>
/// Characters that can be unlocked on the character screen; each value is the car id that
/// CharacterLockManager and the ReleaseCharacter texts ("ID_<carId>_<lang>") use.
/// </summary>
public class OpenCarUIEvent
{
    public enum OpenCarType
    {
        MOMO = CarModeType.CAR_MOMO,
        RK = CarModeType.CAR_RK,
        BEAR = CarModeType.CAR_BEAR,
        MOLELE = CarModeType.CAR_MOLELE,
        RADI = CarModeType.CAR_RADI,
        KULA = CarModeType.CAR_KULA,
        PUTI = CarModeType.CAR_PUTI,
        YALI = CarModeType.CAR_YALI,
    }
}
