using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Each test starts from an empty scene, a clean clock and its own save folder.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath;

    protected GameTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "kart-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        PlayerLoop.Reset();
        // The save file's path is fixed when the profile is first read: point it at this test's folder.
        typeof(LocalUserConfig).GetField("configFilePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(DataPath, "LocalUserConfig.xml"));
        typeof(LocalUserConfig).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        SystemConfig.Instance.localUserConfig = LocalUserConfig.Instance;
    }

    // Each test ends its race, as leaving the track scene does, then quits as the game does, so the next
    // one starts it afresh.
    public virtual void Dispose()
    {
        IRaceLogicModule race = FrameWork.CFrameWork.GetFrameWork().GetModule(FrameWork.enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
        if (race != null)
        {
            race.DestroyGame();
        }
        PlayerLoop.Quit();
        PlayerLoop.Reset();
    }
}
