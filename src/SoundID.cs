/// <summary>
/// Sound ids of the in-race rank announcements (first to sixth), played through
/// SoundManager.PlaySound. They sit in the UI range (600xx).
/// </summary>
public static class SoundID
{
    public const int SSID_ONE = 60005;
    public const int SSID_TWO = 60006;
    public const int SSID_THREE = 60007;
    public const int SSID_FOUR = 60008;
    public const int SSID_FIVE = 60009;
    public const int SSID_SIX = 60010;
}
