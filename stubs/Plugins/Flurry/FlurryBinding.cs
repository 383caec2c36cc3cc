// Stand-in for the Flurry analytics native-plugin binding: logs each report it is asked for and sends nothing.
using UnityEngine;

public static class FlurryBinding
{
    public static void StartSession()
    {
        Debug.Log("FlurryBinding.StartSession");
    }

    public static void StopSession()
    {
        Debug.Log("FlurryBinding.StopSession");
    }

    public static void ReportAppRun(string channel)
    {
        Debug.Log("FlurryBinding.ReportAppRun(" + channel + ")");
    }

    public static void ReportBuyTrack(string productId)
    {
        Debug.Log("FlurryBinding.ReportBuyTrack(" + productId + ")");
    }

    public static void ReportBuyCharacter(string productId)
    {
        Debug.Log("FlurryBinding.ReportBuyCharacter(" + productId + ")");
    }

    public static void ReportPlayOnlineGame()
    {
        Debug.Log("FlurryBinding.ReportPlayOnlineGame");
    }
}
