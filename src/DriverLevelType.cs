/// <summary>
/// Driver level tiers with explicit values. None is 0, so default(DriverLevelType) has no name.
/// </summary>
public enum DriverLevelType
{
    JuniorLevel = 1,
    IntermediateLevel = 20,
    AdvancedLevel = 50,
    MasterLevel = 65
}
