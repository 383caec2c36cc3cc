/*
 * Boots the game from its first scene and checks startup, the tap into the start menu, and that
 * quitting saves the local user config and leaves no login module.
 */
using FrameWork;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashSceneStartsTheGameAndATapLeadsToTheMenu()
    {
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrames(250);
        // Held across Quit so the same framework instance is checked for the removed module.
        IFrameWork framework = CFrameWork.GetFrameWork();
        Assert.NotNull(framework.GetModule(enmModuleID.MI_LOGIN));
        Assert.NotNull(framework.GetModule(enmModuleID.MI_RACELOGIC));
        Assert.NotNull(framework.GetModule(enmModuleID.MI_RESOURCE));
        Assert.Equal(ScenePlayer.FirstSceneName, Application.loadedLevelName);

        Input.QueueTouch(500, 400);
        PlayerLoop.RunFrames(5);
        Assert.Equal("GameStart_zh-Hans", Application.loadedLevelName);

        PlayerLoop.Quit();
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, "LocalUserConfig.xml")));
        Assert.Null(framework.GetModule(enmModuleID.MI_LOGIN));
    }
}
