// Stand-in for the device-utility native-plugin binding (keep-awake, spinner, waiting view, toast): logs each request and changes nothing.
using UnityEngine;

public static class UtilBinding
{
    public static void SetScreenWake(bool wake)
    {
        Debug.Log("UtilBinding.SetScreenWake(" + wake + ")");
    }

    public static void ShowWaitingView(bool show)
    {
        Debug.Log("UtilBinding.ShowWaitingView(" + show + ")");
    }

    public static void ShowLoadingIndicator(bool show)
    {
        Debug.Log("UtilBinding.ShowLoadingIndicator(" + show + ")");
    }

    public static void ShowToast(string message)
    {
        Debug.Log("UtilBinding.ShowToast(" + message + ")");
    }
}
