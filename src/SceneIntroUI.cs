/*
 * Builds the pre-race intro screen by activating children of an IntroUI node, using the root
 * transform that InitUI stores. ShowIntroUI asks the race logic module for the race type to pick a
 * mode label, adds a difficulty label in offline play, shows the skip button and then the name of
 * the current track chosen by scene id. HideIntroUI removes the whole IntroUI node in one step.
 */
using UnityEngine;
using FrameWork;

public class SceneIntroUI : ISceneUI
{
    private Transform theTransform;

    public void InitUI(Transform transform)
    {
        theTransform = transform;
    }

    public void ShowIntroUI()
    {
        GameObject introUIGo = null;

        IFrameWork framework = CFrameWork.GetFrameWork();
        IRaceLogicModule theRaceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
        // Both speed race types use the DashMode label; the two prop types and any other race type
        // use PropMode.
        switch(theRaceLogicModule.GetCurrentRaceType())
        {
            case RacingType.SpeedSingleMode:
                introUIGo = theTransform.FindChild("IntroUI/DashMode").gameObject;
                break;
            case RacingType.OnlineTimingMode:
                introUIGo = theTransform.FindChild("IntroUI/DashMode").gameObject;
                break;
            case RacingType.PropSingleMode:
                introUIGo = theTransform.FindChild("IntroUI/PropMode").gameObject;
                break;
            case RacingType.OnlinePropMode:
                introUIGo = theTransform.FindChild("IntroUI/PropMode").gameObject;
                break;
            default:
                introUIGo = theTransform.FindChild("IntroUI/PropMode").gameObject;
                break;
        }

        introUIGo.SetActive(true);

        // Difficulty appears only offline. TrackLevel picks easy, normal or master, and any
        // unlisted level falls back to easy.
        if (!AppMain.Instance.IsOnlineMode)
        {
            switch ((int)LocalUserInfo.Instance.TrackLevel)
            {
                case (int)EGameLevel.EGL_PRIMARY:
                    introUIGo = theTransform.FindChild("IntroUI/easy").gameObject;
                    break;
                case (int)EGameLevel.EGL_MEDIUM:
                    introUIGo = theTransform.FindChild("IntroUI/normal").gameObject;
                    break;
                case (int)EGameLevel.EGL_SENIOR:
                    introUIGo = theTransform.FindChild("IntroUI/master").gameObject;
                    break;
                default:
                    introUIGo = theTransform.FindChild("IntroUI/easy").gameObject;
                    break;
            }
            
            introUIGo.SetActive(true);
           
            introUIGo = theTransform.FindChild("IntroUI/DifficultyLabel").gameObject;
            introUIGo.SetActive(true);
        }

        introUIGo = theTransform.FindChild("IntroUI/Skip").gameObject;
        introUIGo.SetActive(true);

        // Scene ids 1101 to 1109 each map to one track name object. For any other id, introUIGo
        // still refers to the Skip object, which is then passed to the positioning step and
        // activated again.
        switch(SceneManager.Instance.CurGameSceneId)
        {
            case 1101:
                introUIGo = theTransform.FindChild("IntroUI/port").gameObject;
                break;
            case 1102:
                introUIGo = theTransform.FindChild("IntroUI/farm").gameObject;
                break;
            case 1103:
                introUIGo = theTransform.FindChild("IntroUI/mogu").gameObject;
                break;
            case 1104:
                introUIGo = theTransform.FindChild("IntroUI/sky").gameObject;
                break;
            case 1105:
                introUIGo = theTransform.FindChild("IntroUI/volcano").gameObject;
                break;
            case 1106:
                introUIGo = theTransform.FindChild("IntroUI/ice").gameObject;
                break;
            case 1107:
                introUIGo = theTransform.FindChild("IntroUI/manor").gameObject;
                break;
            case 1108:
                introUIGo = theTransform.FindChild("IntroUI/maple").gameObject;
                break;
            case 1109:
                introUIGo = theTransform.FindChild("IntroUI/factory").gameObject;
                break;
            default:
                break;
        }

        SetEnglishOnlineTrackNamePos(introUIGo);

        introUIGo.SetActive(true);
    }

    public void HideIntroUI()
    {
        // DashMode serves as a probe that the IntroUI node still exists. Its parent, the IntroUI
        // node, is destroyed immediately, so a second call finds nothing and does nothing, and
        // later lookups under IntroUI in ShowIntroUI return null.
        Transform introUI = theTransform.FindChild("IntroUI/DashMode");
        if (null != introUI)
        {
            GameObject go = introUI.parent.gameObject;
            GameObject.DestroyImmediate(go, true);
        }
    }

    /// <summary>
    /// Acts only for English in online mode: it moves the object to a world x of 0 and keeps its y
    /// and z.
    /// </summary>
    private void SetEnglishOnlineTrackNamePos(GameObject gameobject)
    {
        if (
            AppMain.Instance.GetCurrentSystemLanguage() == "en" 
            && AppMain.Instance.IsOnlineMode
        )
        {
            gameobject.transform.position = new Vector3(0.0f, gameobject.transform.position.y, gameobject.transform.position.z);
        }
    }

    /// <summary>
    /// Nothing changes per frame; the intro changes only through ShowIntroUI and HideIntroUI.
    /// </summary>
    public void UpdateUI()
    {

    }
}
