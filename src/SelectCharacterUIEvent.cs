/*
 * Drives a Unity screen for choosing a character and car. On Start it reads the stored car id,
 * removes lock overlays from unlocked slots, loads localized lock texts and shows the chosen role
 * and car models. Each selection handler asks CharacterLockManager whether the pick is unlocked. A
 * locked pick shows a purchase or medal-progress panel; any pick spawns the role and car models,
 * and the choice is saved to LocalUserInfo only when unlocked. While changeState is set,
 * FixedUpdate slides the outgoing page away and the incoming one into place. The tables filled in
 * Init must exist before any selection runs, and OnBack or OnRace set m_Started to freeze further
 * selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UserCarTypes = CarModeType;

public class SelectCharacterUIEvent : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// characterName and carName are given to the spawned role and car models, and
    /// DeletePreviousSelected finds those models again by these names.
    /// </summary>
    private const string characterName = "ShowCharacter";
    private const string carName = "ShowCar";

	//Select Tag And Bubble Logic
	private bool onEnter;
	/// <summary>
	/// The values are passed to SoundManager as sound ids; none means nothing is playing, so
	/// PlayCharacterSound skips the stop call.
	/// </summary>
	private enum CharacterSound
	{
		none = 0,
		momo = 30101,
		rk = 30201,
		lele = 30501,
		fred = 30301,
		mmt = 30405,
		kula = 30601,
		puti = 30701,
		yali = 30801,
	}
	/// <summary>
	/// The sound last started by PlayCharacterSound. Handlers compare against it so that picking
	/// the same character again does not restart its sound, and OnBack and OnRace stop it.
	/// </summary>
	private CharacterSound lastPlay;


	//Switch Logic
	private bool changeState;
	/// <summary>
	/// Car id whose page rests at endPos. During a slide it is the outgoing page; ChangeState
	/// replaces it with m_CurrentID only when the slide finishes, so mid-slide it still names the
	/// old page.
	/// </summary>
	private ushort lastID;
	private float newScaleNum;
	private ushort oldID;
	private float currentScale;
	/// <summary>
	/// True only on the first ChangeState tick after a new pick, when stray pages are reset; every
	/// tick clears it.
	/// </summary>
	private bool onChange;
	/// <summary>
	/// Multiplier on elapsed seconds that gives the slide's Lerp factor. At 3 the factor reaches 1
	/// after 1/3 of a second, so a slide takes about 0.33 s.
	/// </summary>
	private float switchSpeed = 3f;

	/// <summary>
	/// ChangeCharacter sets both to Time.time and ChangeState advances currentTime each tick; the
	/// difference times switchSpeed is the Lerp factor.
	/// </summary>
	private float startTime;
	private float currentTime;
	/// <summary>
	/// Set after the first FixedUpdate has placed the starting page at endPos, so that placement
	/// happens only once.
	/// </summary>
	private bool bInitDefaultPos;

	/// <summary>
	/// Maps each of the eight car ids to the N of the scene object named page_N. Init fills it and
	/// FixedUpdate and ChangeState read it; a car id not in it throws KeyNotFoundException.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, int> m_CarTypeToIndex =
		new System.Collections.Generic. Dictionary<int, int> ();

	//Select Panel
	private UnityEngine.Vector3 beginPos;
	/// <summary>
	/// beginPos is where an incoming page starts sliding, endPos is where the selected page rests,
	/// and oriPos is where pages not in play are parked. Init sets all three per platform.
	/// </summary>
	private UnityEngine.Vector3 endPos;
	private UnityEngine.Vector3 oriPos;

    //Purchase
    private UnityEngine.GameObject m_ReleaseBg;
    /// <summary>
    /// Purchase and lock-panel objects that FindSaveObject finds once. Any of them may be null, and
    /// the Show and Hide methods null-check them before toggling.
    /// </summary>
    private UnityEngine.GameObject m_ReleaseText;
    private UnityEngine.GameObject m_Purchase;
    private UnityEngine.GameObject m_Proceeding;
    private UnityEngine.GameObject m_ProceedingText;
    private UnityEngine.GameObject m_ReleaseTitle;
    private UnityEngine.GameObject m_GoBtn;
    private string m_PurchasePrice = string.Empty;
    /// <summary>
    /// Set by OnBack and OnRace. Once true, the selection handlers, ChangeCharacter and the Show
    /// panel methods return at once, so nothing changes while the screen is being left.
    /// </summary>
    private bool m_Started = false;
    /// <summary>
    /// Car id awaiting purchase, or -1. CheckRelease resets it on every call and sets it on lock
    /// code 1; PurchaseOver tests it for a positive value.
    /// </summary>
    private int m_BuyID = -1;
    /// <summary>
    /// Slot index recorded together with m_BuyID on lock code 1.
    /// </summary>
    private int m_Index = -1;
    /// <summary>
    /// Car id of the models now shown, set by ChangeCharacter whether or not the pick was saved;
    /// ChangeState uses it as the incoming page.
    /// </summary>
    private ushort m_CurrentID = 0;
    /// <summary>
    /// Lock texts keyed by ID_&lt;carId&gt;_&lt;language&gt;, filled by LoadAlertBoxText. A missing
    /// key leaves the panel text empty.
    /// </summary>
    private Dictionary<string, string> m_AlertBoxMap = new Dictionary<string, string>();
    /// <summary>
    /// Resources path, given without a file extension as Resources.Load expects.
    /// </summary>
    private string m_TextFilePath = "Config/AlertBox/ReleaseCharacterText";
    /// <summary>
    /// Role id of the models now shown. CheckPreviousSelected compares against it to ignore a
    /// repeat pick of the same character.
    /// </summary>
    private ushort m_CurrentUserID = 0;

	//Player Posotion
	private System.Collections.Generic.Dictionary<int, UnityEngine.Vector3> rolePos =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Vector3>();
	/// <summary>
	/// rolePos, roleRotation and roleScale are keyed by role id, which is the character's car id
	/// plus 1000, so 3001 pairs with car 2001. ChangeCarModel applies rolePos as a position local
	/// to the Camera object.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> roleRotation =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion>();
	private System.Collections.Generic.Dictionary<int, UnityEngine.Vector3> roleScale =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Vector3>();

	//Car Position
	private System.Collections.Generic.Dictionary<int, UnityEngine.Vector3> carPos =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Vector3>();
	/// <summary>
	/// carPos, carRotation and carScale are keyed by car id. For CAR_RK, ChangeCarModel applies
	/// them to the CarObject holder instead of to the car itself.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> carRotation =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion>();
	private System.Collections.Generic.Dictionary<int, UnityEngine.Vector3> carScale =
		new System.Collections.Generic.Dictionary<int, UnityEngine.Vector3>();

    /// <summary>
    /// Reads each line of the text asset as key*value; for example, the line ID_2001_en*Some text
    /// adds the key ID_2001_en with the value Some text. Empty lines, lines without a '*' and keys
    /// already present are skipped, and any fields after the second are ignored. If the asset is
    /// missing it logs and returns, leaving the map empty.
    /// </summary>
    private void LoadAlertBoxText()
    {
        UnityEngine.TextAsset textFile = UnityEngine.Resources.Load(m_TextFilePath) as UnityEngine.TextAsset;
        if (null == textFile)
        {
            UnityEngine.Debug.Log("-------is null -----------");
            return;
        }
        Stream memStream = new MemoryStream(textFile.bytes);
        // The asset bytes are read from memory line by line; ReadLine returns null at the end,
        // which ends the loop.
        StreamReader sr = new StreamReader(memStream);
        if (null != sr)
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                char[] splitter = { '*' };
                string[] strs = line.Split(splitter);
                if (null != strs && strs.Length >= 2 && null != m_AlertBoxMap && false == m_AlertBoxMap.ContainsKey(strs[0]))
                {
                    m_AlertBoxMap.Add(strs[0], strs[1]);
                }
            }
        }
    }

    /// <summary>
    /// Removes the lock overlay from each of the eight preview slots, pairing each slot index with
    /// the lock type queried for it.
    /// </summary>
    private void CheckEnable()
    {
        CheckEnable(0, (int)OpenCarUIEvent.OpenCarType.MOMO);

        CheckEnable(1, (int)OpenCarUIEvent.OpenCarType.RK);

        CheckEnable(2, (int)OpenCarUIEvent.OpenCarType.BEAR);

        CheckEnable(3, (int)OpenCarUIEvent.OpenCarType.MOLELE);

        CheckEnable(4, (int)OpenCarUIEvent.OpenCarType.RADI);

        CheckEnable(5, (int)OpenCarUIEvent.OpenCarType.KULA);

        CheckEnable(6, (int)OpenCarUIEvent.OpenCarType.PUTI);

        CheckEnable(7, (int)OpenCarUIEvent.OpenCarType.YALI);
    }

    /// <summary>
    /// Destroys the Shelter child under Panel/GameObject&lt;index&gt; when CharacterLockManager
    /// reports code 0 for the type, the same code CheckRelease treats as unlocked. A missing slot
    /// or child is skipped.
    /// </summary>
    private void CheckEnable(int index, int type)
    {
        UnityEngine.GameObject preview = UnityEngine.GameObject.Find("Panel/GameObject" + index);
        if (0 == CharacterLockManager.Instance.ReleaseCharacter(type) && null != preview)
        {
            UnityEngine.Transform shelter = preview.transform.FindChild("Shelter");
            if (null != shelter)
            {
                UnityEngine.GameObject.Destroy(shelter.gameObject);
            }
        }
    }

    /// <summary>
    /// Lets ChangeCarModel and DeletePreviousSelected use one shared name for the role model.
    /// </summary>
    public string CharecterName
    {
        get { return characterName; }
    }

    public string CarName
    {
        get { return carName; }
    }

	#region Unity Event

	/// <summary>
	/// Fills the slide positions and the per-id tables. Dictionary.Add throws on a duplicate key,
	/// so this can run only once per instance. Panel/btn_start must exist, because its x becomes
	/// endPos.x on every platform other than iphone.
	/// </summary>
	bool Init ()
	{
		string platform = AppMain.Instance.GetCurrentPlatform ();

		UnityEngine.GameObject tmpButton = UnityEngine.GameObject.Find ("Panel/btn_start");
		float posX = tmpButton.transform.position.x;

		// Only the exact string iphone picks the first layout.
		if (	platform == "iphone" ) {
						beginPos = new UnityEngine.Vector3 (609.8239f, 16.57338f, -15.27289f);
						endPos = new UnityEngine.Vector3 (285.5035f, 16.57338f, -15.2789f);
						oriPos = new UnityEngine.Vector3 (2048f, 16.57338f, -15.27289f);
				} else {
						beginPos = new UnityEngine.Vector3 (601.8661f, 95.74983f, -20f);
						endPos = new UnityEngine.Vector3 (posX, 78.74983f, -20f);
						oriPos = new UnityEngine.Vector3 (2048f, 95.74983f, -15.27289f);
				}

		rolePos.Add (3001, new UnityEngine.Vector3 (-99f, -327f, 752f));
		rolePos.Add (3002, new UnityEngine.Vector3 (75f, -262f, 643f));
		rolePos.Add (3101, new UnityEngine.Vector3 (-94.85254f, -303.9784f, 1018.871f));
		rolePos.Add (3003, new UnityEngine.Vector3 (-26f, -284f, 1051f));
		rolePos.Add (3201, new UnityEngine.Vector3 (52f, -167f, 1094f));
		rolePos.Add (3004, new UnityEngine.Vector3 (-98f, -285f, 649f));
        rolePos.Add(3005, new UnityEngine.Vector3(-153.2813f, -354.9612f, 873.2233f));
        rolePos.Add(3006, new UnityEngine.Vector3(78.76807f, -328.3894f, 1137.462f));

		roleRotation.Add (3001, UnityEngine.Quaternion.Euler (351f, 180f, 0f));
		roleRotation.Add (3002, UnityEngine.Quaternion.Euler (0f, 189f, 0f));
		roleRotation.Add (3101, UnityEngine.Quaternion.Euler (0f, 174f, 0f));
		roleRotation.Add (3003, UnityEngine.Quaternion.Euler (0f, 180f, 0f));
		roleRotation.Add (3201, UnityEngine.Quaternion.Euler (358f, 191f, 1f));
		roleRotation.Add (3004, UnityEngine.Quaternion.Euler (355f, 180f, 0f));
        roleRotation.Add(3005, UnityEngine.Quaternion.Euler(355f, 172f, 0f));
        roleRotation.Add(3006, UnityEngine.Quaternion.Euler(355f, 180f, 0f));

		roleScale.Add (3001, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3002, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3101, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3003, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3201, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3004, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3005, new UnityEngine.Vector3 (200f, 200f, 200f));
		roleScale.Add (3006, new UnityEngine.Vector3 (200f, 200f, 200f));

		carScale.Add (2001, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2002, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2101, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2003, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2201, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2004, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2005, new UnityEngine.Vector3 (200f, 200f, 200f));
		carScale.Add (2006, new UnityEngine.Vector3 (200f, 200f, 200f));

        carPos.Add(2001, new UnityEngine.Vector3(69f, -380f, 898f));
        carPos.Add(2002, new UnityEngine.Vector3(-46f, -274f, 794f));
        carPos.Add(2101, new UnityEngine.Vector3(126.1692f, -373.2359f, 824.678f));
        carPos.Add(2003, new UnityEngine.Vector3(27f, -331f, 844f));
        carPos.Add(2201, new UnityEngine.Vector3(42f, -476f, 1068f));
        carPos.Add(2004, new UnityEngine.Vector3(82f, -309f, 820f));
        carPos.Add(2005, new UnityEngine.Vector3(40.56104f, -447.7967f, 1055.422f));
        carPos.Add(2006, new UnityEngine.Vector3(-57.27661f, -309.8033f, 842.8025f));
 
		carRotation.Add (2001, UnityEngine.Quaternion.Euler (353.3416f, 168.4497f, 1.718451f));
		carRotation.Add (2002, UnityEngine.Quaternion.Euler (4f, 193f, 351f));
		carRotation.Add (2101, UnityEngine.Quaternion.Euler (270f, 170f, 0f));
		carRotation.Add (2003, UnityEngine.Quaternion.Euler (-90f, 211.0926f, 0f));
		carRotation.Add (2201, UnityEngine.Quaternion.Euler (275f, 351f, 212f));
		carRotation.Add (2004, UnityEngine.Quaternion.Euler (270f, 198f, 0f));
		carRotation.Add (2005, UnityEngine.Quaternion.Euler (270f, 165.771f, 0f));
		carRotation.Add (2006, UnityEngine.Quaternion.Euler (270f, 185.8392f, 0f));

		// The slot indexes match the GameObjectN and page_N object names and the index argument
		// CheckRelease gets from each handler; for example, 2101 is slot 2.
		m_CarTypeToIndex.Add (2001, 0);
		m_CarTypeToIndex.Add (2002, 1);
		m_CarTypeToIndex.Add (2101, 2);
		m_CarTypeToIndex.Add (2003, 3);
		m_CarTypeToIndex.Add (2201, 4);
		m_CarTypeToIndex.Add (2004, 5);
		m_CarTypeToIndex.Add (2005, 6);
		m_CarTypeToIndex.Add (2006, 7);

		return false;		
	}

    /// <summary>
    /// Drops the placement tables and destroys this component. ChangeCarModel needs these tables,
    /// so OnBack calls this only after its other steps.
    /// </summary>
    void Uninit()
    {
        rolePos = null;
        roleRotation = null;
        roleScale = null;
        carPos = null;
        carRotation = null;
        carScale = null;
        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Caches the panel objects and hides them so the screen opens with no lock panel. m_GoBtn is
    /// left as found, and CheckRelease toggles it later.
    /// </summary>
    void FindSaveObject()
    {
        m_ReleaseBg = UnityEngine.GameObject.Find("Panel/Release/Release_Bg");
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = false;
        m_ReleaseText = UnityEngine.GameObject.Find("Panel/Release/Release_Bg/ReleaseText");
        if (null != m_ReleaseText)
            m_ReleaseText.active = false;
        m_Purchase = UnityEngine.GameObject.Find("Panel/Release/Purchase");
        if (null != m_Purchase)
            m_Purchase.active = false;
        m_Proceeding = UnityEngine.GameObject.Find("Panel/Release/Proceeding");
        if (null != m_Proceeding)
            m_Proceeding.active = false;
        m_ProceedingText = UnityEngine.GameObject.Find("Panel/Release/Proceeding/ProceedingText");
        if (null != m_ProceedingText)
            m_ProceedingText.active = false;
        m_ReleaseTitle = UnityEngine.GameObject.Find("Panel/Release/Release_Title");
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = false;
        m_GoBtn = UnityEngine.GameObject.Find("Panel/btn_start");
    }

	/// <summary>
	/// Order matters. FindSaveObject must run before the first handler because CheckRelease uses
	/// m_GoBtn, LoadAlertBoxText so the lock text can be found, and Init so ChangeCarModel can read
	/// the tables. onEnter stays true for the initial pick, so DeletePreviousSelected keeps
	/// objects, the same-character check is bypassed and no slide starts.
	/// </summary>
	void Start ()
	{
        CheckEnable();

        FindSaveObject();
        // Removes the loading object left by the previous scene, if there is one.
        if (null != SceneUIManager.Instance.m_Loading)
        {
            UnityEngine.GameObject.Destroy(SceneUIManager.Instance.m_Loading);
            UtilBinding.ShowLoadingIndicator(false);
        }

        LoadAlertBoxText();

    	Init ();
		
		onEnter = true;

		changeState = false;
		lastPlay = CharacterSound.none;

		// A stored car id outside the accepted set falls back to CAR_MOLELE, so the switch below
		// and the table lookups get a known id.
		lastID = LocalUserInfo.Instance.UserInfo.CarId;
		if (!CheckCarIdIsLegal ((CarModeType)lastID)) {
			lastID = (int)CarModeType.CAR_MOLELE;
		}

		UnityEngine.GameObject tmp;
		UIRadioBtn radioBtn;
        // Marks the matching radio button and runs that character's handler. Each case pairs a car
        // type with GameObjectN; any other id, CAR_MOMO among them, goes to GameObject0.
        switch ((CarModeType)lastID)
        {
			case CarModeType.CAR_RK:
				tmp = UnityEngine.GameObject.Find ("GameObject1");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedRk ();
				break;

			case CarModeType.CAR_BEAR:
				tmp = UnityEngine.GameObject.Find ("GameObject2");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedFred ();
				break;

			case CarModeType.CAR_MOLELE:
				tmp = UnityEngine.GameObject.Find ("GameObject3");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedLele ();
				break;

			case CarModeType.CAR_RADI:
				tmp = UnityEngine.GameObject.Find ("GameObject4");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedMmt ();
				break;

			case CarModeType.CAR_KULA:
				tmp = UnityEngine.GameObject.Find ("GameObject5");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedKula ();
				break;

			case CarModeType.CAR_PUTI:
				tmp = UnityEngine.GameObject.Find ("GameObject6");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedPuti ();
				break;

			case CarModeType.CAR_YALI:
				tmp = UnityEngine.GameObject.Find ("GameObject7");
				radioBtn = tmp.GetComponent<UIRadioBtn> ();
				radioBtn.Value = true;
				CharacterSelectedYali ();
				break;

            default:
                tmp = UnityEngine.GameObject.Find("GameObject0");
                radioBtn = tmp.GetComponent<UIRadioBtn>();
                radioBtn.Value = true;
                CharacterSelectedMomo();
                break;
        }

		// Cleared after the initial pick, so later picks delete the old models and animate the
		// page slide.
		onEnter = false;
	}

    /// <summary>
    /// Sets m_Started first so no handler fires during the level change. The saved selection is
    /// always CAR_MOLELE plus 1000, whatever is on screen.
    /// </summary>
    public void OnBack()
    {
        m_Started = true;
        UtilBinding.ShowWaitingView(true);
        SoundManager.Instance.StopSound((int)lastPlay);

        SceneManager.Instance.RebackToLastLevel();

        SaveSelectedCharacter((int)UserCarTypes.CAR_MOLELE + 1000);

        Uninit();
    }

    //Event can't use custom parameter
    public void OnRace()
    {
        // With onEnter set, the DeletePreviousSelected call below leaves the shown models in
        // place; the cached selected car and role are cleared after it.
        m_Started = true;
        UtilBinding.ShowWaitingView(true);
        onEnter = true;
        SoundManager.Instance.StopSound((int)lastPlay);		

        SceneManager.Instance.LoadLevel(1003);

        DeletePreviousSelected();
        TSingleton<CarManagerSelected>.Instance.ClearCachedSelectedCar();
        TSingleton<SelectedRoleFactory>.Instance.ClearCachedSelectedRole();
    }
	#endregion

    /// <summary>
    /// Takes a role id and stores CarId as id - 1000 and UserId as id; for example, 3001 stores
    /// CarId 2001. The change is persisted by assigning back to LocalUserInfo.Instance.UserInfo.
    /// </summary>
    public void SaveSelectedCharacter(ushort id)
    {
        UserInfo user = LocalUserInfo.Instance.UserInfo;
        
        DeletePreviousSelected();

        user.CarId = (ushort)(id - 1000);
        user.UserId = id;

        LocalUserInfo.Instance.UserInfo = user;    // save to c++
    }

    /// <summary>
    /// True when the role matches the one now shown, which lets a handler ignore a repeat pick
    /// outside onEnter.
    /// </summary>
    private bool CheckPreviousSelected(RoleType role)
    {
        return (ushort)role == m_CurrentUserID;
    }

    /// <summary>
    /// All eight handlers follow this pattern. CheckRelease runs on every pick to refresh the lock
    /// panel and go button. The models change only for a different character, or at any pick during
    /// Start. The release flag decides whether ChangeCharacter saves the pick, so a locked
    /// character is previewed but not stored.
    /// </summary>
    public void CharacterSelectedMomo()
	{
        if (m_Started)
            return;

        bool release = CheckRelease(2001, 0);
        if (!CheckPreviousSelected(RoleType.EMomo) || onEnter) {
			if (lastPlay != CharacterSound.momo) {
				PlayCharacterSound (CharacterSound.momo);
			}
            ChangeCharacter((ushort)(UserCarTypes.CAR_MOMO + 1000), release);
		}
	}

	public void CharacterSelectedRk()
	{
        if (m_Started)
            return;

        bool release = CheckRelease(2002, 1);
        if (!CheckPreviousSelected(RoleType.ERk) || onEnter) {
			if (lastPlay != CharacterSound.rk) {
				PlayCharacterSound (CharacterSound.rk);
			}
            ChangeCharacter((ushort)(UserCarTypes.CAR_RK + 1000), release);
		}
	}

	public void CharacterSelectedLele()
	{
        if (m_Started)
            return;

        bool release = CheckRelease(2003, 3);
        if (!CheckPreviousSelected(RoleType.EMolele) || onEnter) {
			if (lastPlay != CharacterSound.lele) {
				PlayCharacterSound (CharacterSound.lele);
			}
            ChangeCharacter((ushort)(UserCarTypes.CAR_MOLELE + 1000), release);
		}
	}

    public void CharacterSelectedFred()
    {
        if (m_Started)
            return;

        // Car id 2101 with slot 2; Start calls this handler for CAR_BEAR.
        bool release = CheckRelease(2101, 2);
        if (!CheckPreviousSelected(RoleType.EBear) || onEnter)
        {
            if (lastPlay != CharacterSound.fred)
            {
                PlayCharacterSound(CharacterSound.fred);
            }
            ChangeCharacter((ushort)(UserCarTypes.CAR_BEAR + 1000), release);
        }
    }

    public void CharacterSelectedMmt()
    {
        if (m_Started)
            return;

        bool release = CheckRelease(2201, 4);
        if (!CheckPreviousSelected(RoleType.EMmt) || onEnter)
        {
            if (lastPlay != CharacterSound.mmt)
            {
                PlayCharacterSound(CharacterSound.mmt);
            }
            ChangeCharacter((ushort)(UserCarTypes.CAR_RADI + 1000), release);
        }
    }

    public void CharacterSelectedKula()
    {
        if (m_Started)
            return;

        bool release = CheckRelease(2004, 5);
        if (!CheckPreviousSelected(RoleType.EKuLa) || onEnter)
        {
            if (lastPlay != CharacterSound.kula)
            {
                PlayCharacterSound(CharacterSound.kula);
            }
            ChangeCharacter((ushort)(UserCarTypes.CAR_KULA + 1000), release);
        }
    }

    public void CharacterSelectedPuti()
    {
        if (m_Started)
            return;

        bool release = CheckRelease(2005, 6);
        if (!CheckPreviousSelected(RoleType.EPuti) || onEnter)
        {
            if (lastPlay != CharacterSound.puti)
            {
                PlayCharacterSound(CharacterSound.puti);
            }
            ChangeCharacter((ushort)(UserCarTypes.CAR_PUTI + 1000), release);
        }
    }

    public void CharacterSelectedYali()
    {
        if (m_Started)
            return;

        bool release = CheckRelease(2006, 7);
        if (!CheckPreviousSelected(RoleType.EYali) || onEnter)
        {
            if (lastPlay != CharacterSound.yali)
            {
                PlayCharacterSound(CharacterSound.yali);
            }
            ChangeCharacter((ushort)(UserCarTypes.CAR_YALI + 1000), release);
        }
    }

    /// <summary>
    /// Resets both panels and m_BuyID, then acts on the lock code from CharacterLockManager. Code 0
    /// shows the go button and returns true. Code 1 records the pending purchase and shows the
    /// purchase panel. Code 2 shows total medals as held/needed, and code 3 shows the medals for
    /// this id. Codes 1 to 3 hide the go button and return false. Any other code leaves the go
    /// button unchanged, with both panels hidden.
    /// </summary>
    private bool CheckRelease(int id, int index)
    {
        HidePurchasePanel();
        HideRecordReleasePanel();
        m_BuyID = -1;

        int data = CharacterLockManager.Instance.ReleaseCharacter(id);
        if (0 == data)
        {
            m_GoBtn.active = true;
            return true;
        }
        else if (1 == data)
        {
            m_GoBtn.active = false;
            m_BuyID = id;
            m_Index = index;
            // The lookup key is ID_<id>_<language>, for example ID_2001_en; when it is absent the
            // panel shows an empty string.
            string key = "ID_" + id + "_" + AndroidLocalizationBinder.GetLanguageIdentifier();
            string value = string.Empty;
            if (null != m_AlertBoxMap && m_AlertBoxMap.ContainsKey(key))
            {
                value = m_AlertBoxMap[key];
            }
            ShowPurchasePanel(value);
        }
        else if (2 == data)
        {
            // Progress reads held/needed; for example, 12 held of 30 needed gives 12/30.
            string proceeding = string.Empty + CharacterLockManager.Instance.TotalMedals() + "/" + CharacterLockManager.Instance.NeedTotalMedals(id);
            string key = "ID_" + id + "_" + AndroidLocalizationBinder.GetLanguageIdentifier();
            string value = string.Empty;
            if (null != m_AlertBoxMap && m_AlertBoxMap.ContainsKey(key))
            {
                value = m_AlertBoxMap[key];
            }
            ShowRecordReleasePanel(value, proceeding);
            m_GoBtn.active = false;
        }
        else if (3 == data)
        {
            // Code 3 uses the medal counts for this id instead of the totals.
            string proceeding = string.Empty + CharacterLockManager.Instance.GetSpecificMedals(id) + "/" + CharacterLockManager.Instance.NeedSpecificMedals(id);
            m_GoBtn.active = false;
            string key = "ID_" + id + "_" + AndroidLocalizationBinder.GetLanguageIdentifier();
            string value = string.Empty;
            if (null != m_AlertBoxMap && m_AlertBoxMap.ContainsKey(key))
            {
                value = m_AlertBoxMap[key];
            }
            string language = AndroidLocalizationBinder.GetLanguageIdentifier();
            // Only the English text for the KULA type goes to the wide variant of the panel.
            if(language.Equals("en") && id == (int)OpenCarUIEvent.OpenCarType.KULA)
            {
                UnityEngine.Debug.Log("Use Width Panel for Kula!!!");
                ShowWidthRecordReleasePanel(value, proceeding);
            }
            else
            {
                ShowRecordReleasePanel(value, proceeding);
            }
        }

        return false;
    }

    /// <summary>
    /// Hides the purchase panel elements. The Proceeding objects belong to the record panel and are
    /// not touched here.
    /// </summary>
    private void HidePurchasePanel()
    {
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = false;
        if (null != m_ReleaseText)
            m_ReleaseText.active = false;
        if (null != m_Purchase)
            m_Purchase.active = false;
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = false;
    }

    /// <summary>
    /// Shows the lock text and the progress text. The null checks guard only the toggles, so
    /// m_ReleaseText and m_ProceedingText must exist when this runs. Returns at once after OnBack
    /// or OnRace.
    /// </summary>
    private void ShowRecordReleasePanel(string text, string proceeding)
    {
        if (m_Started)
            return;
        UnityEngine.Debug.Log(proceeding);
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = true;
        if (null != m_ReleaseText)
            m_ReleaseText.active = true;
        if (null != m_Proceeding)
            m_Proceeding.active = true;
        if (null != m_ProceedingText)
            m_ProceedingText.active = true;
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = true;
        SpriteText spriteText = m_ReleaseText.GetComponent<SpriteText>();
        spriteText.Text = text;
        SpriteText spriteText2 = m_ProceedingText.GetComponent<SpriteText>();
        spriteText2.Text = proceeding;
    }

    /// <summary>
    /// Same steps and objects as ShowRecordReleasePanel; CheckRelease sends only the English KULA
    /// case here.
    /// </summary>
    private void ShowWidthRecordReleasePanel(string text, string proceeding)
    {
        if (m_Started)
            return;
        UnityEngine.Debug.Log(proceeding);
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = true;
        if (null != m_ReleaseText)
            m_ReleaseText.active = true;
        if (null != m_Proceeding)
            m_Proceeding.active = true;
        if (null != m_ProceedingText)
            m_ProceedingText.active = true;
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = true;
        SpriteText spriteText = m_ReleaseText.GetComponent<SpriteText>();
        spriteText.Text = text;
        SpriteText spriteText2 = m_ProceedingText.GetComponent<SpriteText>();
        spriteText2.Text = proceeding;
    }

    /// <summary>
    /// Hides the record panel elements. Release_Bg, ReleaseText and Release_Title are shared with
    /// the purchase panel, and HidePurchasePanel hides them too.
    /// </summary>
    private void HideRecordReleasePanel()
    {
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = false;
        if (null != m_ReleaseText)
            m_ReleaseText.active = false;
        if (null != m_Proceeding)
            m_Proceeding.active = false;
        if (null != m_ProceedingText)
            m_ProceedingText.active = false;
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = false;
    }

    /// <summary>
    /// Shows the purchase panel with the lock text. m_ReleaseText must exist for the text
    /// assignment.
    /// </summary>
    private void ShowPurchasePanel(string text)
    {
        if (m_Started)
            return;
        if (null != m_ReleaseBg)
            m_ReleaseBg.active = true;
        if (null != m_ReleaseText)
            m_ReleaseText.active = true;
        if (null != m_Purchase)
            m_Purchase.active = true;
        if (null != m_ReleaseTitle)
            m_ReleaseTitle.active = true;
        SpriteText spriteText = m_ReleaseText.GetComponent<SpriteText>();
        spriteText.Text = text;
    }

	/// <summary>
	/// Takes a role id, that is, a car id plus 1000. It restarts the slide timer, removes the old
	/// models and saves the pick only when release is true. It then records the car and role ids
	/// and spawns the new models. For example, 3002 with release false shows car 2002 but leaves
	/// the stored user info unchanged.
	/// </summary>
	public void ChangeCharacter(ushort carId, bool release)
	{
        if (m_Started)
            return;

		startTime = UnityEngine.Time.time;   
		currentTime = startTime;

        UserInfo user = LocalUserInfo.Instance.UserInfo;

        DeletePreviousSelected();

        if (release)
        {
            user.CarId = (ushort)(carId - 1000);
            user.UserId = carId;

            LocalUserInfo.Instance.UserInfo = user;    // save to c++
        }

        m_CurrentID = (ushort)(carId - 1000);
        m_CurrentUserID = carId;
        ChangeCarModel(carId - 1000, carId);
	}

    /// <summary>
    /// Outside onEnter, destroys the objects named ShowCharacter and ShowCar. DestroyImmediate
    /// removes them at once, so a later Find by the same name sees only the new models.
    /// </summary>
    public void DeletePreviousSelected()
    {
        if (!onEnter)
        {
            UnityEngine.GameObject showCharacter = UnityEngine.GameObject.Find(CharecterName);
            if (showCharacter)
            {
                UnityEngine.Object.DestroyImmediate(showCharacter, true);
            }

            UnityEngine.GameObject showCar = UnityEngine.GameObject.Find(CarName);
            if (showCar)
            {
                UnityEngine.Object.DestroyImmediate(showCar, true);
            }
        } 
    }

	/// <summary>
	/// Stops the previous sound unless it is none, then starts the new sound and records it.
	/// </summary>
	void PlayCharacterSound (CharacterSound sound)
	{
		if (lastPlay != CharacterSound.none) {
			SoundManager.Instance.StopSound ((int)lastPlay);
		}
		SoundManager.Instance.PlaySound ((int)sound);

		lastPlay = sound;
	}

	/**
	 * @param carID Car ID will be the prefab name of the car
	 * @param roleID Role ID will be the prefab name of the role
	 */
	public void ChangeCarModel (int carID, int roleID)
	{
		// Outside Start, a new pick starts the page slide in FixedUpdate, and onChange tells
		// ChangeState to reset stray pages on its first tick.
		if (!onEnter) {
			changeState = true;
			onChange = true;
		}

		// roleID indexes the role tables and carID the car tables. Both must be among the eight
		// ids added in Init, or the lookup throws KeyNotFoundException.
		SelectedRole player = TSingleton<SelectedRoleFactory>.Instance.CreateSelectedRole ((RoleType)roleID, 
		                                                                rolePos [roleID], 
		                                                                roleRotation [roleID], 
		                                                                roleScale [roleID],
                                                                        CharecterName);
        player.transform.parent = UnityEngine.GameObject.Find("Camera").transform;
        // The position is set again after reparenting, because assigning parent keeps the world
        // position; this makes the table value apply in the Camera's local space.
        player.transform.localPosition = rolePos[roleID];

		// KULA and YALI roles get extra effects attached before the animation starts.
		if (roleID == (int)RoleType.EKuLa) {
			PlayKulaFire (ref player);
		}
		
		if (roleID == (int)RoleType.EYali) {
			PlayYaliFire (ref player);
		}

		PlayCharacterAnimation (player);
		
        UnityEngine.GameObject car = TSingleton<CarManagerSelected>.Instance.CreateCar(0, carName, carPos[carID], carRotation[carID], carScale[carID], (CarModeType)carID);
        // Every car except CAR_RK is parented to Camera. CAR_RK goes under the CarObject scene
        // object, which takes the position, scale and rotation from the car tables instead.
        if (carID != (int)CarModeType.CAR_RK)
        {
            car.transform.parent = UnityEngine.GameObject.Find("Camera").transform;
            car.transform.localPosition = carPos[carID];
        }
        else
        {
            UnityEngine.GameObject fireCar = UnityEngine.GameObject.Find("CarObject");
            car.transform.parent = fireCar.transform;
            fireCar.transform.localPosition = carPos[carID];
            fireCar.transform.localScale = carScale[carID];
            fireCar.transform.localRotation = carRotation[carID];
        }
	}

	/// <summary>
	/// Adds a PlayAnimationList to the role model. When the clips stan and sele both exist it
	/// passes sele and stan; otherwise it passes sele01 and sele02.
	/// </summary>
	public void PlayCharacterAnimation (SelectedRole player)
	{
        player.m_RoleModel.AddComponent<PlayAnimationList>();

        PlayAnimationList playAnimationList = player.m_RoleModel.GetComponent<PlayAnimationList>();
        playAnimationList.ObjectToPlay = player.m_RoleModel;

        if (player.animation.GetClip ("stan") && player.animation.GetClip("sele"))
        {
		    // Waiting, Waiting2
		    playAnimationList.PlayAnimation ("sele", "stan");
        }
        else
        {
            playAnimationList.PlayAnimation("sele01", "sele02");
        }
	}

	/// <summary>
	/// The first tick moves the page of the starting car to endPos. After that, each tick advances
	/// ChangeState while changeState is set. Inside FixedUpdate, Time.deltaTime returns the fixed
	/// time step, so the slide advances in fixed steps.
	/// </summary>
	public void FixedUpdate ()
	{
		if (!bInitDefaultPos) {
			UnityEngine.GameObject target = UnityEngine.GameObject.Find ("page_" + m_CarTypeToIndex [lastID]);
			if (null != target) {
				target.transform.position = endPos;
			}
			
			bInitDefaultPos = true;
		}
		if (changeState) {
			ChangeState (lastID, m_CurrentID);
		}
	}

	/// <summary>
	/// Moves the outgoing page, found through the lastID field, toward a fixed point while
	/// shrinking it from scale 1 to 0. The incoming page moves from beginPos to endPos while
	/// growing from 0.7 to 1. Both use the factor (currentTime - startTime) * switchSpeed, which
	/// Lerp clamps to 1, so the incoming page lands exactly on endPos. On iphone, a factor of 0.5
	/// gives the incoming x 609.8239 + (285.5035 - 609.8239) * 0.5 ≈ 447.66.
	/// </summary>
	void ChangeState (ushort oldID, ushort newID)
	{
		currentTime += UnityEngine.Time.deltaTime;
		
		UnityEngine.GameObject last = UnityEngine.GameObject.Find ("page_" + m_CarTypeToIndex [lastID]);
		UnityEngine.GameObject current = UnityEngine.GameObject.Find ("page_" + m_CarTypeToIndex [newID]);

        // On the first tick of a switch, if the outgoing page is still right of endPos, every page
        // except the incoming one is parked at oriPos. This covers a new pick made while an
        // earlier slide was unfinished.
        if (onChange) {
            if (last.transform.position.x > endPos.x) {
                ResetAllToBeginPos(m_CarTypeToIndex[newID]);
            }
        }

		onChange = false;

		// Completion is tested before moving, so the slide ends on the tick after the incoming
		// page reaches endPos; newID then becomes lastID.
		if (current.transform.position.x <= endPos.x) {
			changeState = false;
			onChange = false;
            lastID = newID;
            return;
		}
		
		last.transform.position = UnityEngine.Vector3.Lerp (endPos, new UnityEngine.Vector3 (696.8239f, 408.4627f, -10f), 
		                                             (currentTime - startTime) * switchSpeed);
		last.transform.localScale = UnityEngine.Vector3.Lerp (new UnityEngine.Vector3 (1f, 1f, 1f), 
		                                                UnityEngine.Vector3.zero, 
		                                                (currentTime - startTime) * switchSpeed);
		

		current.transform.position = UnityEngine.Vector3.Lerp (beginPos, endPos, 
		                                             (currentTime - startTime) * switchSpeed);
		current.transform.localScale = UnityEngine.Vector3.Lerp (new UnityEngine.Vector3 (0.7f, 0.7f, 0.7f), 
		                                               new UnityEngine.Vector3 (1f, 1f, 1f),
		                                               (currentTime - startTime) * switchSpeed);
	}

	//Do not use Position Change.
	void ResetAllToBeginPos ()
	{
		// Parks page_0 to page_5 at oriPos at scale 0.7. Each of these pages must exist, or the
		// transform access throws.
		for (ushort i = 0; i < 6; i++) {
			UnityEngine.GameObject tmp = UnityEngine.GameObject.Find ("page_" + i);
			tmp.transform.position = oriPos;
			tmp.transform.localScale = new UnityEngine.Vector3 (0.7f, 0.7f, 0.7f);
		}
	}

    /// <summary>
    /// Parks all eight pages except the given slot index at oriPos at scale 0.7, the scale an
    /// incoming page starts from. Every page other than except must exist.
    /// </summary>
    void ResetAllToBeginPos(int except)
    {
        for (ushort i = 0; i < 8; i++)
        {
    		if (i == except) {
                continue;
            }

            UnityEngine.GameObject tmp = UnityEngine.GameObject.Find("page_" + i);
            tmp.transform.position = oriPos;
            tmp.transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f, 0.7f);
        }
    }

	/// <summary>
	/// Treats selectedID as a slot index. The selected page moves to endPos only during onEnter;
	/// every other existing page returns to beginPos at scale 0.7, and missing pages are skipped.
	/// </summary>
	void ResetStatePosition (int oldID, int selectedID)
	{
		for (ushort i = 0; i < 8; i++) {			
			UnityEngine.GameObject tmp = UnityEngine.GameObject.Find ("page_" + i);			
			if (i == selectedID) {
				if (onEnter && tmp) {
					tmp.transform.position = endPos;
				}
			} else if (tmp) {
				newScaleNum = 0.7f;
				tmp.transform.localScale = new UnityEngine.Vector3 (newScaleNum, newScaleNum, newScaleNum);
				tmp.transform.position = beginPos;
			}
		}
	}

	/// <summary>
	/// Takes a car id, maps it to its page and returns that page to beginPos at scale 0.7; the page
	/// must exist.
	/// </summary>
	void ResetStatePosition (int oldID)
	{
		UnityEngine.GameObject tmp = UnityEngine.GameObject.Find ("page_" + m_CarTypeToIndex [oldID]);
		newScaleNum = 0.7f;
		tmp.transform.localScale = new UnityEngine.Vector3 (newScaleNum, newScaleNum, newScaleNum);
        tmp.transform.position = beginPos;
	}

	/// <summary>
	/// Attaches two effects to the role's effect02 and effect01 children at fixed offsets. The
	/// first lives 3 seconds; the second is scaled by 200, the same factor as roleScale.
	/// </summary>
	void PlayKulaFire (ref SelectedRole player)
	{		
		UnityEngine.GameObject fireEffect = EffectManager.Instance.CreateEffect (eEffectType.KULA_FIRE, true, false);
		Effect dt = fireEffect.GetComponent<Effect> ();
        dt.AttachTo(Utility.FindChildTranform(player.transform, "effect02"), new UnityEngine.Vector3(-0.1036772f, -0.04123587f, 0.0795649f), new UnityEngine.Vector3(0, 0, 0));
        
		dt.SetLifeTime (3);
		dt.doReset();

        UnityEngine.GameObject fireEffect2 = EffectManager.Instance.CreateEffect(eEffectType.KULA_FIRE_2, false, false);
        Effect dt2 = fireEffect2.GetComponent<Effect>();

        dt2.transform.localScale = new UnityEngine.Vector3(200, 200, 200);
        dt2.AttachTo(Utility.FindChildTranform(player.transform, "effect01"), new UnityEngine.Vector3(0.02189802f, 0.2715608f, -0.02124882f), new UnityEngine.Vector3(0, 0, 0));

        dt2.doReset();
    }

	/// <summary>
	/// Attaches one effect at the role root, with no offset or rotation.
	/// </summary>
	void PlayYaliFire (ref SelectedRole player)
	{
		UnityEngine.GameObject fireEffect = EffectManager.Instance.CreateEffect (eEffectType.YALI_FIRE, true, false);
		Effect dt = fireEffect.GetComponent<Effect> ();
        dt.AttachTo(player.transform, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);
        
        dt.doReset();
	}

	/// <summary>
	/// Only these eight ids are accepted as a stored starting car.
	/// </summary>
	bool CheckCarIdIsLegal (CarModeType id)
	{
		return (	id == CarModeType.CAR_MOMO ||
                    id == CarModeType.CAR_RK ||
		            id == CarModeType.CAR_BEAR ||
		            id == CarModeType.CAR_MOLELE ||
		            id == CarModeType.CAR_RADI ||
		            id == CarModeType.CAR_KULA ||
		            id == CarModeType.CAR_PUTI ||
		            id == CarModeType.CAR_YALI
		        ); 
	}

    private void EnablePanel()
    {
    }

    private void DisablePanel()
    {
    }

    private void PurchaseOver()
    {
        EnablePanel();
        if (m_BuyID > 0)
        {
        }
    }


    public void Buy()
    {

    }
}
