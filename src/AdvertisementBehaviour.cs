/*
 * Shows a downloaded advertisement image that slides in from the right screen edge, drawn with
 * immediate-mode GUI and driven by a state machine. Start builds the machine, asks the ad server
 * for info, parses the reply into AdInfo through AdInfoReader, then downloads the image. The Init
 * state waits until a usable image exists, then shows it fully for up to five seconds and slides
 * it closed, and a side button toggles it open and closed. Update advances the machine each frame
 * and OnGUI hands drawing to the current state. Clicking the image opens the download link and
 * enters Clicked, which reports the click to the server.
 */
using UnityEngine;
using System.Collections;
using Misc;

public class AdvertisementBehaviour : MonoBehaviour
{
    #region 本类专用

    /// <summary>
    /// 按钮ID
    /// </summary>
    public enum ButtonID
    {
        None = 0,
        Close,
        Open
    }

    #endregion

    #region 私有常量

    /// <summary>
    ///  本模块内动画所用时间
    /// </summary>
    const float ImageMovingTimeLength = 1.0f;

    #endregion


    #region 私有变量
    /// <summary>
    /// Download link taken from AdInfo in Start and opened when the image is clicked.
    /// </summary>
    private string url;
    /// <summary>
    /// Null until the image download succeeds, which keeps the machine in Init.
    /// </summary>
    private Texture2D image;
    /// <summary>
    /// Toggle-button textures, loaded when Init exits; both must be loaded before
    /// GuiShowAdvertisement runs.
    /// </summary>
    private Texture2D imageButton01;
    private Texture2D imageButton02;
    private GUIStyle imageGUIStyle = new GUIStyle();
    /// <summary>
    /// Set in Awake; only the y component is used for sizing here.
    /// </summary>
    private Vector2 resolutionScale;

    #endregion


    public AdvertisementBehaviour()
    {
        ButtonClicked = false;
        AdClicked = false;
        CanSendClick = false;
        AdInfo = new AdInfo();
    }

    #region 状态机

    /// <summary>
    /// 广告显示的所有状态ID。
    /// </summary>
    public enum StateID
    {
        None = 0,
        Init,
        FullOpenFirst,
        FullOpen,
        ToClose,
        FullClose,
        ToOpen,
        Clicked,
    }

    /// <summary>
    /// 所有广告显示状态的基类。
    /// </summary>
    public class State : SuperFSM<StateID, AdvertisementBehaviour>.State, IAdvertisementState
    {
        public State(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public virtual void OnGUI()
        {
        }
    }

    /// <summary>
    /// 初始化状态
    /// 状态转换：FullOpenFirst
    /// </summary>
    public class InitState : State
    {
        public InitState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        /// <summary>
        /// Init can only leave toward FullOpenFirst, so the button textures are loaded just before
        /// the first frame that draws them.
        /// </summary>
        public override void ExitAction()
        {
            Behaviour.LoadButtonImages();
        }
    }

    /// <summary>
    /// 全开显示状态；显示时间可能不完整的一段时间后自动过渡到小屏幕状态
    /// 状态转换：FullOpenFirst 、Clicked 、ToClose
    /// </summary>
    public class FullOpenState : State
    {
        public FullOpenState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        /// <summary>
        /// Clears a click left over from an earlier state, so the click that led here does not at
        /// once trigger leaving again.
        /// </summary>
        public override void EntryAction()
        {
            Behaviour.ButtonClicked = false;
        }

        public override void OnGUI()
        {
            Behaviour.GuiShowAdvertisement(1.0f, ButtonID.Close);
        }
    }

    /// <summary>
    /// 过渡到小屏幕显示状态；
    /// 状态转换：Clicked 、FullClose
    /// </summary>
    public class ToCloseState : State
    {
        public ToCloseState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void OnGUI()
        {
            // The rate passed in falls from 1 toward 0 as the timer runs, sliding the image out. A
            // button click during the slide sets ButtonClicked, but entering FullClose clears it,
            // so that click is dropped.
            Behaviour.GuiShowAdvertisement(1.0f - Timer.SaturatedElapsedRate, ButtonID.Close);
        }
    }

    /// <summary>
    /// 小屏幕显示状态；
    /// 状态转换：Clicked 、ToOpen
    /// </summary>
    public class FullCloseState : State
    {
        public FullCloseState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            Behaviour.ButtonClicked = false;
        }

        public override void OnGUI()
        {
            // Rate 0 puts the image's left edge at the screen's right edge, so only the open
            // button shows beside it.
            Behaviour.GuiShowAdvertisement(0.0f, ButtonID.Open);
        }
    }

    /// <summary>
    /// 过渡到全屏显示状态；
    /// 状态转换：Clicked 、FullOpen
    /// </summary>
    public class ToOpenState : State
    {
        public ToOpenState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void OnGUI()
        {
            Behaviour.GuiShowAdvertisement(Timer.SaturatedElapsedRate, ButtonID.Open);
        }
    }

    /// <summary>
    /// 已点击广告状态。
    /// </summary>
    public class ClickedState : State
    {
        public ClickedState(StateID stateID, AdvertisementBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        /// <summary>
        /// Clicked has no outgoing transitions, and its OnGUI draws nothing, so once clicked the ad
        /// disappears and the click is sent once.
        /// </summary>
        public override void EntryAction()
        {
            Behaviour.SendClick();
        }
    }

    /// <summary>
    /// 状态机接口。
    /// </summary>
    public interface IAdvertisementState
    {
        void OnGUI();
    }

    #endregion


    #region Public Properties

    public bool ButtonClicked { get; set; }
    public bool AdClicked { get; set; }
    public bool CanSendClick { get; set; }

    /// <summary>
    /// 获取广告图片是否显示有效。
    /// </summary>
    public bool IsImageAvailable
    {
        get
        {
            // Requires both sides above 8 pixels and no larger than the screen. Because the y
            // scale is at most 1, this also keeps the drawn image within the screen width.
            return image != null && image.width > 8 && image.height > 8 && image.width <= Screen.width && image.height <= Screen.height;
        }
    }

    /// <summary>
    /// 按钮宽度
    /// </summary>
    public float ButtonWidth { get; set; }

    /// <summary>
    /// 平台名。
    /// </summary>
    public string Platform { get; set; }
    #endregion

    #region Network Requests

    /// <summary>
    /// 平台内部需要的渠道字符串。
    /// 规则：应用名_版本号_渠道号 
    /// </summary>
    public string ChannelId { get { return "icar_" + AppMain.Instance.currVersion + "_" + AppMain.Instance.channel; } }

    public string UDID
    {
        get
        {
            string udid = SystemInfo.deviceUniqueIdentifier;
            if (udid == null)
                udid = "000000000000000000000000000";
            return udid;
        }
    }

    /// <summary>
    /// 语言。
    /// </summary>
    public string Lang
    {
        get { return "zh-Hans"; }
    }

    /// <summary>
    /// 请求广告信息用的URL
    /// </summary>
    public string UrlGetAdvertiseContent
    {
        get
        {
            // Any reachability other than local-area network, including no connection, is reported
            // as "wwan".
            string net = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "wifi" : "wwan";
            string plat = "android";
            string name = "icar";
            string size = Screen.width + "*" + Screen.height;
            // Spaces in the OS description become underscores before being placed in the query.
            string platVerison = SystemInfo.operatingSystem.Replace(' ', '_');
            string deviceType = "Unknown";

            // Resolution is sent as width*height, for example "1024*768".
            string url = baseInfoUrl + string.Format("?Type=get_advertise_content&UDID={0}&Channel={1}&Plat={2}&Lang={3}&Net={4}&PlatVersion={5}&GameName={6}&GameVersion={7}&DeviceType={8}&Resolution={9}",
                    UDID, ChannelId, plat, Lang, net, platVerison, name, AppMain.Instance.currVersion, deviceType, size);

            return url;
        }
    }

    /// <summary>
    /// 请求广告点击用的URL
    /// </summary>
    public string UrlAddClickStat
    {
        get
        {
            // The ad ID comes from the parsed reply and is sent as an empty string if the reply
            // had no id element.
            string appname = AdInfo.ID != null ? AdInfo.ID : string.Empty;
            string url = baseInfoUrl + string.Format("?Type=add_click_stat&Channel={0}&UDID={1}&Appname={2}",
                ChannelId, UDID, appname);
            return url;
        }
    }

    public void SendClick()
    {
        StartCoroutine(SendClickRequest());
    }

    /// <summary>
    /// 广告信息网址，用于切换不同的广告provider
    /// </summary>
    static string baseInfoUrl { get { return System.Environment.GetEnvironmentVariable("KART_AD_URL") ?? "http://ads.example/advertise.fcgi"; } }

    /// <summary>
    /// 广告信息
    /// </summary>
    public AdInfo AdInfo { get; set; }
    #endregion

    #region Rendering
    /// <summary>
    /// 显示广告的基本函数
    /// </summary>
    /// <param name="positionRate">从0到1，表示从小屏到全屏。</param>
    public void GuiShowAdvertisement(float positionRate, ButtonID buttonID)
    {
        // The image slides horizontally, scaled by resolutionScale.y on both axes. Example: screen
        // width 1024, scale 1, image width 400: rate 1 gives offsetX 624 (fully shown), rate 0
        // gives 1024 (just off the right edge).
        float offsetX = Screen.width - positionRate * image.width * resolutionScale.y;

        Rect buttonRect = new Rect(offsetX, 0, image.width * resolutionScale.y, image.height * resolutionScale.y);
        // The image is drawn and clickable only while offsetX is above 0. Because of the
        // short-circuit, GUI.Button is not called at all otherwise.
        if (offsetX > 0 && GUI.Button(buttonRect, image, imageGUIStyle))
        {
            Application.OpenURL(url);
            AdClicked = true;
        }

        switch (buttonID)
        {
            case ButtonID.Close:
                buttonRect.width = ButtonWidth;
                // The toggle button sits directly left of the image's left edge, sharing its top,
                // and moves with it.
                buttonRect.x -= buttonRect.width;
                buttonRect.height = imageButton01.height * resolutionScale.y;
                if (GUI.Button(buttonRect, imageButton01, imageGUIStyle))
                    ButtonClicked = true;
                break;
            case ButtonID.Open:
                buttonRect.width = ButtonWidth;
                buttonRect.x -= buttonRect.width;
                buttonRect.height = imageButton02.height * resolutionScale.y;
                if (GUI.Button(buttonRect, imageButton02, imageGUIStyle))
                    ButtonClicked = true;
                break;
            case ButtonID.None:
                break;
            default:
                Debug.LogError("Unknown button ID: " + buttonID);
                break;
        }
    }
    #endregion

    #region Unity生命周期函数

    private SuperFSM<StateID, AdvertisementBehaviour> fsm;

    protected void Awake()
    {
        string platformString = AppMain.Instance.GetCurrentPlatform();
        if (platformString == null || platformString == string.Empty)
        {
            platformString = "ipad";
        }
        Platform = "ipad";
        // The y scale is the screen height relative to 768, multiplied by 1.25 and capped at 1.
        // Example: height 480 gives 0.78125, and height 768 gives 1.25, which is capped to 1.
        resolutionScale = new Vector2(Screen.width / 1024.0f, Mathf.Min(Screen.height / 768.0f * 1.25f, 1.0f));
        // The button's width is 28 pixels at full scale, for example 21.875 at scale 0.78125.
        ButtonWidth = 28 * resolutionScale.y;
    }

    // Use this for initialization
    protected IEnumerator Start()
    {
        // Runs before the first yield, so fsm exists before the first Update or OnGUI call uses
        // it.
        MakeFSM();

        string infoUrl = UrlGetAdvertiseContent;
        WWW  infoWww = new WWW(infoUrl);
        yield return infoWww;

        // On any request, parse or image error the method just ends, image stays null, and the ad
        // never leaves Init.
        if (infoWww.error == null)
        {
            // The reader fills this same AdInfo instance in place, so the URL properties see the
            // parsed ID afterwards.
            var info = AdInfo;
            AdInfoReader reader = new AdInfoReader(info);
            bool success = reader.Read(infoWww.bytes);
            if (success)
            {
                url = info.DownloadUrl;
                WWW imageWww = new WWW(info.ImageUrl);
                yield return imageWww;
                if (imageWww.error == null)
                {
                    image = imageWww.texture;
                }
            }
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        fsm.Update(true);
    }

    protected void OnGUI()
    {
        // Every state created in MakeFSM derives from State, which implements IAdvertisementState;
        // Init and Clicked draw nothing.
        IAdvertisementState st = fsm.CurrentState as IAdvertisementState;
        st.OnGUI();
    }
    #endregion

    /// <summary>
    /// 创建状态机
    /// </summary>
    protected void MakeFSM()
    {
        fsm = new SuperFSM<StateID, AdvertisementBehaviour>(this);

        var initState = fsm.CreateState<InitState>(StateID.Init);

        // Polled each update. The machine leaves Init once the image has downloaded and fits the
        // screen.
        initState.CreateTransition(StateID.FullOpenFirst, b => b.IsImageAvailable);

        var fullOpenFirstState = fsm.CreateState<FullOpenState>(StateID.FullOpenFirst);

        fullOpenFirstState.CreateTransition(StateID.Clicked, b => b.AdClicked);

        fullOpenFirstState.CreateTransition(StateID.ToClose, b => b.ButtonClicked);

        // FullOpenFirst and FullOpen share the FullOpenState class. Only the first showing closes
        // by itself after 5 seconds, while later full showings wait for the button.
        fullOpenFirstState.CreateTimedTransition(5.0f, StateID.ToClose);

        var fullOpenState = fsm.CreateState<FullOpenState>(StateID.FullOpen);

        fullOpenState.CreateTransition(StateID.Clicked, b => b.AdClicked);

        fullOpenState.CreateTransition(StateID.ToClose, b => b.ButtonClicked);

        var toCloseState = fsm.CreateState<ToCloseState>(StateID.ToClose);

        toCloseState.CreateTransition(StateID.Clicked, b => b.AdClicked);

        // Both slides last ImageMovingTimeLength (one second), matching the timer rate used in the
        // states' OnGUI.
        toCloseState.CreateTimedTransition(ImageMovingTimeLength, StateID.FullClose);

        var closeState = fsm.CreateState<FullCloseState>(StateID.FullClose);

        closeState.CreateTransition(StateID.Clicked, b => b.AdClicked);

        closeState.CreateTransition(StateID.ToOpen, b => b.ButtonClicked);

        var toOpenState = fsm.CreateState<ToOpenState>(StateID.ToOpen);

        toOpenState.CreateTransition(StateID.Clicked, b => b.AdClicked);

        toOpenState.CreateTimedTransition(ImageMovingTimeLength, StateID.FullOpen);

        fsm.CreateState<ClickedState>(StateID.Clicked);
    }

    private IEnumerator SendClickRequest()
    {
        string url = UrlAddClickStat;
        WWW www = new WWW(url);
        // The response is not read; the coroutine only waits for the request to finish.
        yield return www;
    }

    /// <summary>
    /// 读取按钮图片。
    /// </summary>
    private void LoadButtonImages()
    {
        // The texture is chosen by Platform suffix. A missing or non-texture resource gives null
        // through the "as" cast.
        imageButton01 = Resources.Load("UI/Ad/AdBtn01_" + Platform) as Texture2D;
        imageButton02 = Resources.Load("UI/Ad/AdBtn02_" + Platform) as Texture2D;
    }
}
