/// <summary>
/// Hit and change states tested as bits of Car.CarState by the small map. They sit above the
/// bits of CarLogicState, which sets none of them.
/// </summary>
public enum CarStateDefine : uint
{
    CAR_BREAK_NORMAL = 1 << 19,     // 普通撞击
    CAR_THROW_ICE = 1 << 20,        // 被冰冻
    CAR_BREAK_SUPER = 1 << 21,      // 超级撞击
    CAR_CHANGE_FLASH = 1 << 22,     // 闪烁
    CAR_CHANGE_PUSH = 1 << 23,      // 被推开
}
