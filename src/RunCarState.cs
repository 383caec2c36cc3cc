/// <summary>
/// Car.carState bits of a remote car that the network sets while its position is driven by an
/// effect or a cinematic, not by its own motion. They lie above CarLogicState and CarStateDefine.
/// </summary>
public enum RunCarState : uint
{
    CS_PROPTHROW = 1u << 24,                // 被道具抛起
    CS_REWARDFLYING = 1u << 25,             // 奖励飞行
    CS_RANKCINEMATIC = 1u << 26,            // 排名过场
    CS_NITROSCINEMATIC = 1u << 27,          // 氮气过场
    CS_QUICKSTARTSCINEMATIC = 1u << 28,     // 起步加速过场
    CS_STARTSCINEMATIC = 1u << 29,          // 开场过场
    CS_ARRIVEDPOINTSCINEMATIC = 1u << 30,   // 到达终点过场
}
