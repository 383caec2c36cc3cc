// Stand-in for the Android localization native-plugin binding: logs the request and answers "zh-Hans", the language the game fixes
// (AppMain.GetCurrentSystemLanguage), as there is no device to ask.
using UnityEngine;

public static class AndroidLocalizationBinder
{
    public static string GetLanguageIdentifier()
    {
        Debug.Log("AndroidLocalizationBinder.GetLanguageIdentifier");
        return "zh-Hans";
    }
}
