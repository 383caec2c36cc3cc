/// <summary>
/// Scene ids the main menu moves to.
/// </summary>
public class LevelAssist
{
    public enum LevelID
    {
        RACE = SceneLevelNumber.SELECTCHARACTER,        // 选人, 再选赛道
        CONFIGURE = SceneLevelNumber.SETTINGS,          // 设置
        MK_LEADER_BOARD = SceneLevelNumber.LEADERBOARD, // 排行榜
    }
}
