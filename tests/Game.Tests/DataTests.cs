/*
 * Checks the config loaders against the shipped data. The scene table names scenes and links them
 * so next and back navigation walks between them. The track table gives laps, time limit and asset
 * paths. The car and role tables give model paths and physics curves. Each test empties the static
 * map a loader fills, calls its Init, then reads the map.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

// The loaders read the shipped data files (Resources/Config/xmlConfig) afresh, and hold what the files say.
public class DataTests : GameTest
{
    [Fact]
    public void SceneConfigNamesEachSceneAndLinksItToItsParentAndChild()
    {
        ((IDictionary)typeof(SceneManager).GetField("m_SceneMap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // m_SceneMap is private, so the line above reaches it by reflection; Init then refills it
        // and must report success.
        Assert.True(SceneManager.Instance.Init());
        Assert.Equal("RankUI", SceneManager.Instance.GetSceneName(101));
        // Track scene names carry a locale suffix, here zh-Hans, while the menu scene 101 has
        // none.
        Assert.Equal("Port_zh-Hans", SceneManager.Instance.GetSceneName(1101));
        Assert.Equal("Factory_zh-Hans", SceneManager.Instance.GetSceneName(1109));
        // The track screen (1003) leads on to Port (1101), and back from there.
        SceneManager.Instance.LoadLevel(1003);
        // A frame is run after each load so the checks see the level the player has switched to.
        PlayerLoop.RunFrame();
        SceneManager.Instance.GoToNextLevel();
        PlayerLoop.RunFrame();
        Assert.Equal(1101, SceneManager.Instance.CurGameSceneId);
        Assert.Equal("Port_zh-Hans", Application.loadedLevelName);
        SceneManager.Instance.RebackToLastLevel();
        PlayerLoop.RunFrame();
        Assert.Equal(1003, SceneManager.Instance.CurGameSceneId);
        Assert.Equal("SelectTrack_zh-Hans", Application.loadedLevelName);
        SceneManager.Instance.RebackToLastLevel();
        // Going back from 1003 gives 1002 with no frame run, so CurGameSceneId changes at the
        // call, before any scene load.
        Assert.Equal(1002, SceneManager.Instance.CurGameSceneId);
    }

    [Fact]
    public void ScenePointConfigGivesEveryTrackItsLapsTimeAndPaths()
    {
        RaceModeFactory.ScenePointMap.Clear();
        RaceModeFactory.Init();
        Assert.Equal(9, RaceModeFactory.ScenePointMap.Count);
        ScenePointConfig port = RaceModeFactory.ScenePointMap[1101];
        Assert.Equal(3, port.Total_Laps);
        Assert.Equal(300f, port.Total_Time);
        Assert.Equal("Config/track/RaceWorld", port.RaceTrackPath);
        Assert.Equal("Config/track/PropWay", port.PropWay);
        Assert.Equal("Config/track/PropBox", port.SceneBox);
        // Another track, 1109, reads the same track file as 1101.
        Assert.Equal("Config/track/RaceWorld", RaceModeFactory.ScenePointMap[1109].RaceTrackPath);
    }

    [Fact]
    public void CarAndRoleConfigsGiveEachCarItsModelsAndPhysicsAndEachRoleItsModels()
    {
        CarConfigData.m_CarMap.Clear();
        Assert.True(TSingleton<CarConfigData>.Instance.Init());
        Assert.Equal(8, CarConfigData.m_CarMap.Count);
        CarInf car = CarConfigData.m_CarMap[2101];
        Assert.Equal("Prefabs/Car/2101_low", car.low_mode);
        Assert.Equal("Prefabs/Car/2101_high", car.high_mode);
        VehicleData phys = car.kPhysData;
        Assert.Equal(new[] { 0.2f, 5f, 26f, 4f, 10f }, new[] { phys.fShiftMinSteer, phys.fShiftMaxSteer, phys.fShiftP1Speed, phys.fShiftP1DownAcc, phys.fShiftP1UpAcc });
        Assert.Equal(4, phys.m_kSteeringCurve.Count);
        Assert.Equal(new VehicleData.Streering(19.47f, 3f), phys.m_kSteeringCurve[0]);
        Assert.Equal(6, phys.m_lstMotorCurve0.Count);
        Assert.Equal(new CurvePair(867.5f, 2300f), phys.m_lstMotorCurve0[1]);
        Assert.Equal(4, phys.m_lstMotorCurve1.Count);
        Assert.Equal(new CurvePair(10f, 2000f), phys.m_lstMotorCurve1[3]);

        // A device whose locale writes decimals with a comma reads the data's decimal points the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Comma is the decimal separator and dot the group separator. Parsed with this culture, a
        // value written 19.47 would read as 1947, so the equality below holds only if the loader
        // parses independently of the culture.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            // Emptied again so Init parses the files under the comma culture instead of keeping
            // the earlier result.
            CarConfigData.m_CarMap.Clear();
            Assert.True(TSingleton<CarConfigData>.Instance.Init());
            Assert.Equal(new VehicleData.Streering(19.47f, 3f), CarConfigData.m_CarMap[2101].kPhysData.m_kSteeringCurve[0]);
        }
        finally
        {
            // Restored in finally so a failing assert does not leave the comma culture on the
            // thread for later tests.
            CultureInfo.CurrentCulture = culture;
        }

        RoleConfigData.m_RoleMap.Clear();
        Assert.True(TSingleton<RoleConfigData>.Instance.Init());
        Assert.Equal(8, RoleConfigData.m_RoleMap.Count);
        RoleInf role = RoleConfigData.m_RoleMap[3201];
        // Besides the low and high models that cars also have, a role has a third, npc_mode.
        Assert.Equal(1, role.type);
        Assert.Equal("Prefabs/Role/3201_low", role.low_mode);
        Assert.Equal("Prefabs/Role/3201_high", role.high_mode);
        Assert.Equal("Prefabs/Role/3201_npc", role.npc_mode);
    }
}
