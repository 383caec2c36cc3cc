/// <summary>
/// Scene ids under the names AppMain tests them by; the values are those of SceneLevelNumber.
/// Races run on the track ids (1101 to 1109) in every mode, so the race and online-mode names
/// have no scene of their own: they hold ids that no scene in SceneConfig carries.
/// </summary>
public enum GameSceneId
{
    LoginScene = SceneLevelNumber.SPLASH,
    UIMainScene = SceneLevelNumber.SELECTCHARACTER,
    ItemStoreScene = SceneLevelNumber.SELECTTRACK,
    SettingsScene = SceneLevelNumber.SETTINGS,
    HallMainScene = SceneLevelNumber.ONLINEGAME,
    LeadboardScene = SceneLevelNumber.LEADERBOARD,

    RaceScene = 1900,
    RaceBuildingScene = 1901,
    OnlineTandomModeScene = 1910,
    OnlineBalloonModeScene = 1911,
    OnlineBombModeScene = 1912,
    OnlineCollectionModeScene = 1913,
    OnlineProgressiveModeScene = 1914,
    OnlineSpeedModeScene = 1915,
    OnlineTourTheGlobeModeScene = 1916,
    OnlineTreasureModeScene = 1917,
}
