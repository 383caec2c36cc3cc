/// <summary>
/// Track difficulty, the value of LocalUserInfo.TrackLevel: 0 easy, 1 normal, 2 hard, as
/// TrackLockManager.CheckDiffculty returns it.
/// </summary>
public enum GAME_DIFFIC
{
    GAME_DIFFIC_EASY = 0,
    GAME_DIFFIC_NORMAL = 1,
    GAME_DIFFIC_KUN = 2,    // 困难
}
