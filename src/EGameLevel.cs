/// <summary>
/// Difficulty shown on the race intro, compared with LocalUserInfo.TrackLevel (same values as
/// GAME_DIFFIC).
/// </summary>
public enum EGameLevel
{
    EGL_PRIMARY = 0,    // 初级
    EGL_MEDIUM = 1,     // 中级
    EGL_SENIOR = 2,     // 高级
}
