/*
 * Collects player input in one lazily created singleton: keyboard keys and axes, device tilt,
 * touch points and swipe gestures from GestureChecker. CheckSwap turns swipes into the swapForward
 * and swapBackward flags, which CheckUseProp and CheckBackwardUseProp read back. Those reads
 * therefore reflect the last CheckSwap call. Touch buttons are public flags written from elsewhere
 * and returned by the Check methods. The control type is loaded from LocalUserConfig when the
 * singleton is created and saved back there when it changes.
 */
using UnityEngine;

public class InputManager
{
    public float throttle;
    public float steer;

    public int iCount;
    public float swapDistance;

    public Vector2 deltaPos;
	public bool swapForward;
    public bool swapBackward;

    public Vector3 dragMultiplier = new Vector3(2f, 5f, 1f);

    /// <summary>
    /// The tilt angle in degrees that maps to full steering in GetAccelerationInput.
    /// </summary>
    public float maxAngle = 20f;

    public bool lockTouch = true;

    private Touch swapTouch;
    private Rect breakRect;
    private Rect driftRect;
    /// <summary>
    /// Field initializers read the Screen size once, when the instance is built.
    /// </summary>
    private Rect sliderRect = new Rect(0f, Screen.height / 2f, Screen.width / 2f, Screen.height / 2f);
    private CONTROL_TYPE controlType;
    private ScreenOrientation oritation = new ScreenOrientation();

    public GestureChecker gestureChecker = new GestureChecker();

    public CONTROL_TYPE ControlType { get { return controlType; } }

    //按钮触摸映像
    public bool bTouchMode_Break = false;
    public bool bTouchMode_TurnLeft = false;
    public bool bTouchMode_TurnRight = false;
    public bool bTouchMode_UseProp = false;
    public bool bTouchMode_Shift = false;

    private static InputManager instance;

    public InputManager() { }


    public CONTROL_TYPE LoadControlType()
    {
        controlType = LocalUserConfig.Instance.ControlType;
        return controlType;
    }


    /// <summary>
    /// Stores the choice, writes it to disk, then tells DriveManager to apply it.
    /// </summary>
    public void SaveControlType(CONTROL_TYPE type)
    {
        controlType = type;
        LocalUserConfig.Instance.ControlType = type;
        LocalUserConfig.Instance.SaveDataToDisk();
        DriveManager.Instance.UpdateControlSetting();
    } 

    /// <summary>
    /// The incoming rects are measured from the top of the screen. Subtracting yMin and height from
    /// Screen.height flips them to a bottom origin, so on a 768-high screen a rect at yMin 600 with
    /// height 100 becomes y 68. The pause rect is 100 units scaled by width / 1024 in the top-left
    /// corner, which makes it 200 square on a 2048-wide screen.
    /// </summary>
    public void InitBreakRectangle(Rect bRect, Rect sRect)
    {
        breakRect = new Rect(bRect.xMin, Screen.height - bRect.height - bRect.yMin, bRect.width, bRect.height);
        driftRect = new Rect(sRect.xMin, Screen.height - sRect.height - sRect.yMin, sRect.width, sRect.height);
        if (gestureChecker != null)
        {
            gestureChecker.breakRect = breakRect;
            gestureChecker.driftRect = driftRect;
            gestureChecker.sliderRect = new Rect(0f, 0f, Screen.width / 2f, Screen.height / 2f);
            float fscale = Screen.width / 1024f; ;
            gestureChecker.pauseRect = new Rect(0, Screen.height - 100 * fscale, 100 * fscale, 100 * fscale);
        }
    }

    public bool CheckSwap()
    {
        if (gestureChecker != null)
        {
            int v = gestureChecker.CheckSwap();
            // Code 0 clears both flags, 1 and 3 set forward, and 2 sets backward. Any other code
            // returns false and leaves the flags as they were.
            switch (v)
            {
                case 0:
                    swapForward = false;
                    swapBackward = false;
                    return false;
                case 1:
                    swapForward = true;
                    swapBackward = false;
                    return true;
                case 2:
                    swapForward = false;
                    swapBackward = true;
                    return true;

                case 3://后撤攻击
                   swapForward = true;
                   swapBackward = false;
                   return true;

                default:
                    return false;
            }
        }
        return false;
    }

    public float GetAccelerationInput()
    {
        // The normalized y tilt is scaled by 90 / maxAngle, which is 4.5 at 20 degrees, and
        // clamped to -1..1. LandscapeLeft negates it, so a normalized y of -0.1 there gives 0.45.
        // Any other orientation returns 0.
        Vector3 v =  Input.acceleration;
        oritation = Screen.orientation;
        if (ScreenOrientation.LandscapeLeft == oritation)
        {
            float retValue = -v.normalized.y * (90 / maxAngle);
            if (retValue >= 1.0f)
            {
                return 1.0f;
            }
            else if (retValue <= -1.0f)
            {
                return -1.0f;
            }
            else
            {
                return retValue;
            }
        }
        else if (ScreenOrientation.LandscapeRight == oritation)
        {
            float retValue = v.normalized.y * (90 / maxAngle);
            if (retValue >= 1.0f)
            {
                return 1.0f;
            }
            else if (retValue <= -1.0f)
            {
                return -1.0f;
            }
            else
            {
                return retValue;
            }
        }
        else
        {
            return 0;
        }    
    }

    bool firstBoostSet = false;
    Vector3 firstBoostVec = Vector3.zero;

    /// <summary>
    /// The first call after a reset records the current tilt as the baseline. Later calls return
    /// true while z is more than 0.4 above it. ResetBoostCheck clears the baseline, so the next
    /// call takes a new one.
    /// </summary>
    public bool CheckBoost()
    {
        if (!firstBoostSet)
        {
            firstBoostVec = Input.acceleration;
            firstBoostSet = true;
        }

        if (Input.acceleration.z - firstBoostVec.z > 0.4f)
        {
            return true;
        }
        return false;
    }
    public void ResetBoostCheck()
    {
            firstBoostSet = false;
            firstBoostVec = Vector3.zero;
    }

    public static InputManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InputManager();
                instance.LoadControlType();
            }
            return instance;
        }
    }

    /// <summary>
    /// Reads Unity's Vertical and Horizontal axes, each in -1..1.
    /// </summary>
    public void GetInput()
    {
        throttle = Input.GetAxis("Vertical");
        steer = Input.GetAxis("Horizontal");

        CheckHandbrake();
    }

    public bool CheckHandbrake()
    {
        return bTouchMode_Break;
    }

    public bool CheckUseProp()
    {
        return swapForward;
    }

    public bool CheckEquipProp()
    {
        // GetKeyDown is true only in the frame the key goes down, as in the number and function
        // key checks below.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }
        return false;
    }

    public bool CheckShift()
    {
        return Instance.bTouchMode_Shift;
    }

    public bool Check0()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            return true;
        }
        return false;
    }

    public bool Check1()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            return true;
        }
        return false;
    }

    public bool Check2()
    {
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            return true;
        }
        return false;
    }

    public bool Check3()
    {
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            return true;
        }
        return false;
    }

    public bool Check4()
    {
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            return true;
        }
        return false;
    }

    public bool Check5()
    {
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            return true;
        }
        return false;
    }

    public bool Check6()
    {
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            return true;
        }
        return false;
    }

    //输入数字7 
    public bool Check7()
    {
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            return true;
        }
        return false;
    }
    //输入数字8 
    public bool Check8()
    {
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            return true;
        }
        return false;
    }
    //输入数字9
    public bool Check9()
    {
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            return true;
        }
        return false;
    }
    public bool CheckF1()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            return true;
        }
        return false;
    }
    public bool CheckF2()
    {
        if (Input.GetKeyDown(KeyCode.F2))
        {
            return true;
        }
        return false;
    }
    public bool CheckF3()
    {
        if (Input.GetKeyDown(KeyCode.F3))
        {
            return true;
        }
        return false;
    }

    public bool CheckF4()
    {
        if (Input.GetKeyDown(KeyCode.F4))
        {
            return true;
        }
        return false;
    }

    public bool CheckF5()
    {
        if (Input.GetKeyDown(KeyCode.F5))
        {
            return true;
        }
        return false;
    }

    public bool CheckF6()
    {
        if (Input.GetKeyDown(KeyCode.F6))
        {
            return true;
        }
        return false;
    }
    public bool CheckF7()
    {
        if (Input.GetKeyDown(KeyCode.F7))
        {
            return true;
        }
        return false;
    }
    public bool CheckF8()
    {
        if (Input.GetKeyDown(KeyCode.F8))
        {
            return true;
        }
        return false;
    }

    public bool CheckI()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            return true;
        }
        return false;
    }

    public bool CheckEsc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        return false;
    }


    public bool CheckBackwardUseProp()
    {
        return swapBackward;
    }

    /// <summary>
    /// GetKey stays true while the key is held, so turning continues across frames.
    /// </summary>
    public bool IsTurnRight()
    {
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            return true;
        }
        return false;
    }

    public bool IsTurnLeft()
    {
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 当前方向值
    /// </summary>
    float m_fSteering = 0;
    public float CurrentSteering
    {
        get { return m_fSteering; }
        set{ m_fSteering =value;}
    }

    /// <summary>
    /// 漂移值
    /// </summary>
    public float CurrentSliding { get; set; }


    /// <summary>
    /// 计算玩家输入反馈给玩家的方向值
    /// </summary>
    /// <param name="fTicktime">物理引擎步时</param>
    /// <param name="bSteerLeft">向左</param>
    /// <param name="bSteerRight">向右</param>
    void CaculateSteering(float fTicktime, bool bSteerLeft, bool bSteerRight)
    {
        // Steering moves 3 units per second toward the pressed side and is clamped to -1..1. With
        // a 0.02 s tick it changes by 0.06 per call and reaches full lock from center in about 17
        // calls.
        float fSteersing = 3f;
        if ((bSteerRight == true)&&(bSteerLeft == false))
        {
            m_fSteering += fTicktime * fSteersing;
            if (m_fSteering > 1)
                m_fSteering = 1;
        }
        else if ((bSteerLeft == true) && (bSteerRight == false))
        {
            m_fSteering -= fTicktime * fSteersing;
            if (m_fSteering < -1)
                m_fSteering = -1;
        }
        else// 都没有按下，两键都按了，或者两键都没按
        {
            // With both keys or neither pressed, the value relaxes toward center.
            SpringZeroSteering(fTicktime);
        }
    }
    void SpringZeroSteering(float fTicktime)
    {        
        // Each call scales the value by 1 - 5 * fTicktime, which is 0.9 at a 0.02 s tick, so 1.0
        // falls to 0.9, then 0.81. Once its size drops under 0.01 it snaps to 0.
        float sub = -m_fSteering * fTicktime * 5;
        m_fSteering = m_fSteering + sub;
        if (Mathf.Abs(m_fSteering) < 0.01f)
        {
            m_fSteering = 0;
        }
        return;
    }

    public void Update()
    {
        
    }
    /// <summary>
    /// Starts true, and IsAccelerate returns it as is.
    /// </summary>
    public bool m_Accelerate = true;
    public bool IsAccelerate()
    {        
        return m_Accelerate;
    }


    /// <summary>
    /// 返回屏幕触摸点
    /// </summary>
    /// <returns></returns>
    public Vector2[] GetTouchPoints()
    {
        Vector2[] touchPoints;
        // Returns an empty array when nothing touches the screen.
        int tCount = Input.touchCount;
        touchPoints = new Vector2[tCount];
        for (int i = 0; i < tCount; i++)
        {
            touchPoints[i] = Input.GetTouch(i).position;
            // Unity touch positions count y from the bottom. This flips them to count from the
            // top, the same origin that InitBreakRectangle takes.
            touchPoints[i].y = Screen.height - touchPoints[i].y;

        }
        return touchPoints;
    }
}
