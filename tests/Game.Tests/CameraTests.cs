using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    // A car's death fades the screen out (1 s), swaps to the main camera, then fades back in (1 s after 1 s)
    // and only then starts the camera path: iTween calls each step back when its time is up.
    [Fact]
    public void DeathFadeStartsTheCameraPathOnlyWhenBothFadesAreDone()
    {
        ScenePlayer.Execute("add MainCamera Camera");
        ScenePlayer.Execute("add CyclicCamAni/CameraManager/Camera1 Camera iTweenEvent m_Values=time:2");
        ScenePlayer.Execute("add CyclicCamAni/CameraManager FadeOutAndInCallBack");
        CameraManager.instance.Init();
        GameObject.Find("MainCamera").active = false;

        CameraManager.instance.FadeInAndOut();
        PlayerLoop.RunFrames(45);
        Assert.False(GameObject.Find("MainCamera"));
        PlayerLoop.RunFrames(10);
        Assert.True(GameObject.Find("MainCamera"));
        Assert.Equal(CameraManager.MainCameraState.StaticState, CameraManager.instance.m_CamState);
        PlayerLoop.RunFrames(110);
        Assert.Equal(CameraManager.MainCameraState.AniState, CameraManager.instance.m_CamState);
    }
}
