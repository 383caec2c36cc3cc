/*
 * Exercises the persistent profile: LocalUserConfig's encrypted XML save file, the medal-driven
 * unlocks reported by TrackLockManager and CharacterLockManager, the paid-track flow on the
 * SelectTrack screen, PlayerPrefs written at quit, and the settings and name screens. A restart is
 * simulated by clearing LocalUserConfig's private static instance through reflection, so the next
 * Instance read builds a new object from the file. Screens are assembled from ScenePlayer command
 * lines and advanced with PlayerLoop frames. All file checks use the save file under DataPath.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

// Save files, profile, settings, name, unlocks and the purchase completion.
public class ProfileTests : GameTest
{
    /// <summary>
    /// Reflection handle to LocalUserConfig's private static singleton field; if that field is
    /// renamed, GetField yields null and every RestartConfig call throws.
    /// </summary>
    private static readonly FieldInfo s_ConfigInstance = typeof(LocalUserConfig).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);

    private readonly string m_ConfigFile;

    public ProfileTests()
    {
        m_ConfigFile = Path.Combine(DataPath, "LocalUserConfig.xml");
    }

    // A new start of the save file: a fresh instance reads it from disk.
    private static LocalUserConfig RestartConfig()
    {
        // Without this reset the cached object would answer every read-back assertion, and the
        // tests would not prove that anything reached the file.
        s_ConfigInstance.SetValue(null, null);
        return LocalUserConfig.Instance;
    }

    private static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            ScenePlayer.Execute(command);
        }
    }

    private static void Boot()
    {
        ScenePlayer.LoadFirstScene();
        // One frame lets the first scene's start-up scripts run before any test adds objects or
        // sends commands.
        PlayerLoop.RunFrames(1);
    }

    [Fact]
    public void ARaceRecordAndMedalAreSavedEncryptedAndReadBackAfterARestart()
    {
        // What the results screen saves for a win on track 1101, normal difficulty.
        LocalUserConfig.Instance.SaveRecord(1101, 1, 83.456f);
        // The record is kept in hundredths of a second: 83.456 s gives 8345.6, stored as 8345, and
        // the slower 90 s run that follows (9000) leaves it unchanged.
        LocalUserConfig.Instance.SaveMedal(1101, 1);
        LocalUserConfig.Instance.SaveRecord(1101, 1, 90f);
        // The plain root tag must not appear on disk, which shows the file was written encrypted.
        Assert.DoesNotContain("<Config>", File.ReadAllText(m_ConfigFile));

        LocalUserConfig config = RestartConfig();
        Assert.Equal(8345f, config.Record(1101, 1));
        Assert.Equal(1, config.Medal(1101, 1));
        Assert.Equal(1, config.TotalMedals());
    }

    [Fact]
    public void AnOldSaveFileIsCompletedEncryptedAndStillReadsOnTheNextStart()
    {
        XmlDocument old = new XmlDocument();
        old.LoadXml("<Config><ControlType>1</ControlType><UserName>Old</UserName></Config>");
        // An older save holding only the control type and the name, written with the same
        // encryption the game reads.
        EncryptXMLDocument.SaveToEncryptXML(old, m_ConfigFile);

        // The load adds the prop counter; the first lock query adds the track locks.
        Assert.Equal(0, RestartConfig().ReleaseTrack(1101));

        LocalUserConfig config = RestartConfig();
        Assert.Equal("Old", config.userName);
        // The stored value 1 reads back as the child control type.
        Assert.Equal(CONTROL_TYPE.CONTROLTYPE_CHILD, config.ControlType);
        XmlDocument saved = EncryptXMLDocument.Load(m_ConfigFile);
        // Reading the raw file proves the added prop counter and track locks were written back,
        // not just held in memory.
        Assert.Equal("0", saved.SelectSingleNode("Config/PropUseTimes").InnerText);
        Assert.NotNull(saved.SelectSingleNode("Config/LockTracks/ID_1101"));
    }

    [Fact]
    public void MedalsUnlockTracksAndCharactersAsTheReleaseConfigsSay()
    {
        LocalUserConfig config = LocalUserConfig.Instance;
        // Before any medal these queries return nonzero for locked content: 3 for 1103, 2 for 1105
        // and 2 for character 2001.
        Assert.Equal(3, TrackLockManager.Instance.ReleaseTrack(1103));
        Assert.Equal(2, TrackLockManager.Instance.ReleaseTrack(1105));
        Assert.Equal(2, CharacterLockManager.Instance.ReleaseCharacter(2001));

        // A medal on 1101 alone leaves 1103 locked; it opens only once 1102 has a medal too.
        config.SaveMedal(1101, 0);
        Assert.Equal(3, TrackLockManager.Instance.ReleaseTrack(1103));
        config.SaveMedal(1102, 0);
        Assert.Equal(0, TrackLockManager.Instance.ReleaseTrack(1103));
        Assert.Equal(0, CharacterLockManager.Instance.ReleaseCharacter(2001));
        Assert.Equal(2, TrackLockManager.Instance.ReleaseTrack(1105));

        // Further medals 1 and 2 on 1102, on top of 0, open 1105.
        config.SaveMedal(1102, 1);
        config.SaveMedal(1102, 2);
        Assert.Equal(0, TrackLockManager.Instance.ReleaseTrack(1105));
        // After a restart LocalUserConfig's own queries report 1 for the opened track and
        // character, while the managers above reported 0.
        config = RestartConfig();
        Assert.Equal(1, config.ReleaseTrack(1103));
        Assert.Equal(1, config.ReleaseCharacter(2001));
    }

    [Fact]
    public void APaidTrackStaysLockedOnTheTrackScreenUntilThePurchaseCompletes()
    {
        Boot();
        // The track screen with its start button, purchase panel, two shelters and a SelectTrack
        // controller sized by the given array lengths.
        Run("add UI/Show_Panel/Pic_1", "add UI/StartGame", "add UI/Release/Purchase",
            "add UI/ScrollList/Mover/Item2/Shelter", "add UI/ScrollList/Mover/Item5/Shelter",
            "add Controller SelectTrack m_PicTexs=10 m_PicTimes=10 m_TimePlanes=9 m_TimePic=9");
        GameObject go = GameObject.Find("UI/StartGame");
        GameObject purchase = GameObject.Find("UI/Release/Purchase");
        // Item1 is the random pick, Item2 track 1101 ... Item5 track 1104.
        GameObject portShelter = GameObject.Find("UI/ScrollList/Mover/Item2/Shelter");
        GameObject skyShelter = GameObject.Find("UI/ScrollList/Mover/Item5/Shelter");
        // Assigned directly so the controller's pass on the next frame can remove the shelter over
        // each open track.
        GameObject.Find("Controller").GetComponent<SelectTrack>().m_Shelters = new[] { portShelter, skyShelter };
        PlayerLoop.RunFrames(1);
        // Unity's overloaded equality makes a destroyed GameObject compare equal to null: 1101's
        // shelter is gone, 1104's paid one remains.
        Assert.True(portShelter == null);
        Assert.False(skyShelter == null);

        // Picking the paid track and pressing Buy hides the start button and shows the purchase
        // panel while 1104 stays locked.
        Run("send Controller SelectItem4", "send Controller Buy", "frames 1");
        Assert.False(go.active);
        Assert.True(purchase.active);
        Assert.Equal(1, TrackLockManager.Instance.ReleaseTrack(1104));

        // The store's side reports the purchase done (the player refuses this message: only a test makes it).
        Run("send Controller ReleaseTrack", "frames 1");
        // The start button staying hidden is what shows the command-line message was refused; the
        // direct SendMessage after it is what unlocks.
        Assert.False(go.active);
        GameObject.Find("Controller").SendMessage("ReleaseTrack");
        PlayerLoop.RunFrames(1);
        Assert.True(go.active);
        Assert.False(purchase.active);
        Assert.True(skyShelter == null);
        // The purchase is saved (1 after a restart) and the manager reports 1104 open (0), while
        // 1106 stays locked.
        Assert.Equal(1, RestartConfig().ReleaseTrack(1104));
        Assert.Equal(0, TrackLockManager.Instance.ReleaseTrack(1104));
        Assert.Equal(1, TrackLockManager.Instance.ReleaseTrack(1106));
    }

    [Fact]
    public void QuitSavesTheProfileAndSettingsForTheNextStart()
    {
        // What an earlier session left in PlayerPrefs, with a role id past 255.
        PlayerPrefs.SetInt("bFirstPlayTheGame", 0);
        PlayerPrefs.SetString("UserName", "Racer");
        PlayerPrefs.SetInt("Species", 3201);
        PlayerPrefs.SetInt("CarId", 2201);
        PlayerPrefs.SetFloat("TotalGameTime", 100f);

        Boot();
        LocalUserConfig.Instance.userName = "Racer";
        // Quitting must write PlayerPrefs, the profile file and the achievements file.
        PlayerLoop.Quit();

        // Ids above 255 must come back unchanged, so nothing on the way narrows them to a byte.
        Assert.Equal(3201, PlayerPrefs.GetInt("Species"));
        Assert.Equal(2201, PlayerPrefs.GetInt("CarId"));
        Assert.Equal("Racer", PlayerPrefs.GetString("UserName"));
        // The stored total is expected to have grown past the 100 it started with.
        Assert.True(PlayerPrefs.GetFloat("TotalGameTime") > 100f);
        Assert.Equal("Racer", RestartConfig().userName);
        Assert.True(File.Exists(DataPath + "/Achievements.xml"));
    }

    [Fact]
    public void TheSettingsScreenSavesTheControlTypeAndBackReturnsToTheMenu()
    {
        Boot();
        // Selecting props, then child mode, then going back; the two frames let the menu level
        // load.
        Run("add UI", "add baby", "add child", "add daxia", "add master", "add controlBtn", "add Support", "add Prop_Scroll",
            "add SettingsController SettingsController", "frames 1",
            "send SettingsController PropBtnSelected", "send SettingsController ChildModeSelected",
            "send SettingsController BackToMainMenu", "frames 2");
        Assert.Equal("GameStart_zh-Hans", Application.loadedLevelName);
        Assert.Equal(CONTROL_TYPE.CONTROLTYPE_CHILD, RestartConfig().ControlType);
    }

    [Fact]
    public void ACommittedNameLosesMarkupAndSpacesIsCutTo8AndSaved()
    {
        // Trace: the characters <, >, & and spaces are dropped, so "a <b> c racer&driver1" becomes
        // "abcracerdriver1", and its first 8 characters "abcracer" are saved.
        Run("add NameUI/Label SpriteText", "add NameUI/Field UITextField spriteText=NameUI/Label", "add NameUI/Tip",
            "add NameCtl NameController playerField=NameUI/Field playerName=NameUI/Label firstTip=NameUI/Tip", "frames 1",
            "send NameUI/Field Commit a <b> c racer&driver1");
        Assert.Equal("abcracer", RestartConfig().userName);
        // Committing a name also clears the first-time tip flag.
        Assert.False(LocalUserConfig.Instance.LoadShowFirstTip());

        // Nothing left after stripping: the saved name comes back and stays.
        Run("send NameUI/Field Commit & <>");
        Assert.Equal("abcracer", GameObject.Find("NameUI/Label").GetComponent<SpriteText>().Text);
        Assert.Equal("abcracer", RestartConfig().userName);
    }
}
