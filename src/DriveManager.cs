/*
 * Turns touch input into steering, handbrake and drift-shift commands for the car and writes the
 * results into InputManager. The lazily built singleton picks platform-specific button rectangles
 * on first access. Drive, called only while canDrive is set, first re-reads the control type to
 * decide whether the slider, the accelerometer and the drift button are in use, then scans every
 * touch. Touch positions are flipped to a top-left origin before they are tested against the
 * button rectangles and the bottom-left screen quarter where sliding starts. Slider state persists
 * across frames in fields tied to one finger ID.
 */
using System;
using UnityEngine;

//boost/block control

public class DriveManager
{
    /********************
	 * Singleton
	 */
    private static DriveManager instance = null;

    /********************
     * Boost / Block info
     */
    private bool usingAcceleration;
    /// <summary>
    /// These flags are rewritten on every Drive by UpdateControlSetting from
    /// InputManager.ControlType, so setting them any other way lasts only until the next frame.
    /// </summary>
    private bool usingGUIControl;
    private bool usingDrift;
    private bool isSliding;
    /// <summary>
    /// These rectangles use the flipped, top-left-origin coordinates built in CheckButtonClick;
    /// SetRect fills them on first Instance access and InitBreakRectangle can replace them.
    /// </summary>
    private Rect breakRect;
    private Rect shiftRect;
    /// <summary>
    /// Slide state for the slider finger is kept in slot SlideSlot, whatever its position in
    /// Input.touches.
    /// </summary>
    private Vector2[] slideTouchVec = new Vector2[10];
    private Vector2[] slideTouchOriVec = new Vector2[10];
    private const int SlideSlot = 0;
    private CMD_TYPE btnType = CMD_TYPE.NONE;
    /// <summary>
    /// -1 means no finger owns the slider; the first touch seen in the slide area claims it, and
    /// after that only that finger's touches move the slider until it ends.
    /// </summary>
    int sliderFingerID = -1;
    /// <summary>
    /// This is true at construction, but Reset clears it, so Drive does nothing until
    /// SetCanDrive(true) is called.
    /// </summary>
    private bool canDrive = true;
    //boost constructor

    public DriveManager()
    {
    }

    /// <summary>
    /// Clears all slide state and zeroes steering, sliding and the boost check in InputManager; it
    /// also blocks driving, so callers must follow it with SetCanDrive(true).
    /// </summary>
    public void Reset()
    {
        for(int i = 0 ; i < slideTouchVec.Length ; i++ )
        {
            slideTouchVec[i] = Vector2.zero;
            slideTouchOriVec[i] = Vector2.zero;
        }
        isSliding = false;
        btnType = CMD_TYPE.NONE;
        sliderFingerID = -1;
        canDrive = false ;
        InputManager.Instance.CurrentSliding = 0;
        InputManager.Instance.ResetBoostCheck();
        InputManager.Instance.CurrentSteering = 0 ;
    }

    ///boost instance singleton
    public static DriveManager Instance
    {
        get
        {
            // Construction and SetRect happen together here, so the rectangles are set before any
            // caller can use the instance.
            if (instance == null)
            {
                instance = new DriveManager();
                instance.SetRect();
            }

            return instance;
        }
    }

    private void SetRect()
    {
        string platform = AppMain.Instance.GetCurrentPlatform();
        // Only the exact string iphone selects the first pair of rectangles; any other platform
        // string takes the second pair.
        if (platform == "iphone")
        {
            breakRect = new Rect(847, 531, 85, 85);
            shiftRect = new Rect(847, 419, 86, 86);
        }
        else
        {
            breakRect = new Rect(903, 647, 85, 85);
            shiftRect = new Rect(903, 519, 86, 86);
        }
    }

    /// <summary>
    /// Reaching this method goes through Instance, which has already run SetRect, so these
    /// rectangles replace the platform defaults and keep their values.
    /// </summary>
    public void InitBreakRectangle(Rect bRect, Rect sRect)
    {
        breakRect = bRect;
        shiftRect = sRect;
    }

    public CMD_TYPE BtnType()
    {
        return this.btnType;
    }

    public void Init()
    {
        this.UpdateControlSetting();
    }

    private bool CanUseSlider()
    {
        // Slider control is on for the DAXIA and MASTER control types only.
        if (InputManager.Instance.ControlType == CONTROL_TYPE.CONTROLTYPE_DAXIA ||
            InputManager.Instance.ControlType == CONTROL_TYPE.CONTROLTYPE_MASTER)
        {
            usingGUIControl = true;
        }
        else
        {
            usingGUIControl = false;
        }
        return this.usingGUIControl;
    }

    private bool CanUseAcceleration()
    {
        // The subtraction equals zero only when the type is DAXIA, so accelerometer steering is on
        // for DAXIA and CHILD.
        if (InputManager.Instance.ControlType -
            CONTROL_TYPE.CONTROLTYPE_DAXIA == 0 ||
            InputManager.Instance.ControlType ==
            CONTROL_TYPE.CONTROLTYPE_CHILD)
        {
            usingAcceleration = true;
        }
        else
        {
            usingAcceleration = false;
        }

        return usingAcceleration;
    }

    private bool CanDrift()
    {
        // The shift button counts only for the CHILD and MASTER control types.
        if (InputManager.Instance.ControlType ==
            CONTROL_TYPE.CONTROLTYPE_CHILD ||
            InputManager.Instance.ControlType ==
            CONTROL_TYPE.CONTROLTYPE_MASTER)
        {
            usingDrift = true;
        }
        else
        {
            usingDrift = false;
        }

        return this.usingDrift;
    }

    /// <summary>
    /// Runs from Init and again on every Drive, so a change of InputManager.ControlType takes
    /// effect on the next frame.
    /// </summary>
    public void UpdateControlSetting()
    {
        this.CanUseSlider();
        this.CanUseAcceleration();
        this.CanDrift();
    }

    public int GetSlidingFingerID()
    {
        return this.sliderFingerID;
    }

    private void CheckButtonClick()
    {
        // The button flags and btnType are cleared each frame, so a button reads as pressed only
        // while a touch is inside it this frame; when several touches hit buttons, the last one in
        // Input.touches decides btnType.
        InputManager.Instance.bTouchMode_Break = false;
        InputManager.Instance.bTouchMode_Shift = false;
        btnType = CMD_TYPE.NONE;

        Touch[] touchs = Input.touches;
        Vector2[] mousePos = new Vector2[0];

        if (null != touchs)
        {
            mousePos = new Vector2[touchs.Length];
            for (int i = 0; i < touchs.Length; i++)
            {
                mousePos[i] = touchs[i].position;
                // Touch positions have a bottom-left origin; subtracting from Screen.height gives
                // the top-left origin the rectangles use. Only y is flipped, so x still equals
                // touch.position.x, which the slide math below relies on.
                mousePos[i].y = Screen.height - mousePos[i].y;
            }
        }

        // Accelerometer steering is written first; a slider touch later in the loop overwrites
        // CurrentSteering in the same frame.
        if (this.usingAcceleration)
        {
            InputManager.Instance.CurrentSteering =
                InputManager.Instance.GetAccelerationInput();
        }

        // With GUI control and no touches at all, steering and sliding drop to zero and the slide
        // vectors are replaced with zeroed arrays; the finger ID and isSliding keep their values.
        if (this.usingGUIControl && mousePos.Length == 0)
        {
            InputManager.Instance.CurrentSteering =
                InputManager.Instance.CurrentSliding = 0;
            slideTouchVec = new Vector2[10];
            slideTouchOriVec = new Vector2[10];
        }
        // This is the bottom-left quarter in flipped coordinates: x runs from 0 to half the width
        // and y from half the height to the full height. On a 960x640 screen that is x 0–480, y
        // 320–640.
        Rect LazerRect = new Rect(0, Screen.height / 2f, Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i < mousePos.Length; i++)
        {
            // Handbrake is tested first, so a touch inside both rectangles counts as handbrake;
            // the shift rectangle counts only when drift is enabled.
            if (breakRect.Contains(mousePos[i]))
            {
                this.btnType = CMD_TYPE.HANDBREAK;

                InputManager.Instance.bTouchMode_Break = true;
            }
            else if (shiftRect.Contains(mousePos[i]) && this.usingDrift)
            {
                this.btnType = CMD_TYPE.SHIFT_LEFT;

                InputManager.Instance.bTouchMode_Shift = true;
            }
            else if (!LazerRect.Contains(mousePos[i]))
            {
                Touch lastTouch = touchs[i];

                // When the slider finger is outside the slide area, it releases the slider on
                // Moved, Ended or Canceled and zeroes steering; on Began or Stationary nothing
                // changes.
                if (lastTouch.fingerId == this.sliderFingerID)
                {
                    switch (lastTouch.phase)
                    {
                        case TouchPhase.Moved:
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            this.sliderFingerID = -1;
                            this.isSliding = false;
                            InputManager.Instance.CurrentSteering =
                            InputManager.Instance.CurrentSliding = 0;

                            break;
                    }
                }

            }
            else if (LazerRect.Contains(mousePos[i]) ||
                this.isSliding == true)
            {
                //start sliding
                if (this.usingGUIControl)
                {
                    Touch lastTouch = touchs[i];
                    // The first touch in the area claims the slider when no finger holds it;
                    // touches from other fingers then skip the block below.
                    if (this.sliderFingerID == -1)
                        this.sliderFingerID = lastTouch.fingerId;

                    if (this.sliderFingerID != -1 &&
                        this.sliderFingerID == lastTouch.fingerId)
                    {
                        this.slideTouchVec[SlideSlot] = lastTouch.position;
                        switch (lastTouch.phase)
                        {
                            case TouchPhase.Began:
                                // The start point becomes the origin, so the first frame gives
                                // zero steering.
                                slideTouchVec[SlideSlot] = new Vector2(mousePos[i].x, mousePos[i].y);
                                slideTouchOriVec[SlideSlot] = slideTouchVec[SlideSlot];
                                isSliding = true;
                                break;
                            case TouchPhase.Moved:
                                if (!isSliding)
                                {
                                    slideTouchVec[SlideSlot] = new Vector2(mousePos[i].x, mousePos[i].y);
                                    slideTouchOriVec[SlideSlot] = slideTouchVec[SlideSlot];
                                    isSliding = true;
                                }
                                else
                                {
                                    // The origin trails the finger by at most 45 pixels. Example:
                                    // origin x 100 and finger x 160 give a gap of 60, which is at
                                    // least 45, so the origin moves to 115, xDifference is 45 and
                                    // steering is 1. Moving back to x 100 then gives −15/45, about
                                    // −0.33, at once.
                                    if (Mathf.Abs(lastTouch.position.x - slideTouchOriVec[SlideSlot].x) >= 45)
                                    {
                                        if (lastTouch.position.x - slideTouchOriVec[SlideSlot].x > 0)
                                        {
                                            slideTouchOriVec[SlideSlot] = new Vector2(lastTouch.position.x - 45, lastTouch.position.y);
                                        }
                                        else
                                        {
                                            slideTouchOriVec[SlideSlot] = new Vector2(lastTouch.position.x + 45, lastTouch.position.y);
                                        }
                                    }

                                }
                                break;

                            case TouchPhase.Ended:
                            case TouchPhase.Canceled:
                               { 
                                    // Setting the origin to the release point makes xDifference
                                    // zero, so steering returns to 0 this frame.
                                    slideTouchVec[SlideSlot] = mousePos[i];
                                    slideTouchOriVec[SlideSlot] = mousePos[i];
                                    isSliding = false;
                                    sliderFingerID = -1;
                                }
                                break;
                            default:
                                //stop -> do nothing
                                break;
                        }
                        this.btnType = CMD_TYPE.SLIDE_BOOST;
                        // Steering and sliding share one value: the horizontal offset from the
                        // origin divided by 45 and clamped to −1..1. For example, 18 pixels right
                        // gives 0.4.
                        float xDifference = mousePos[i].x - slideTouchOriVec[SlideSlot].x;
                        InputManager.Instance.CurrentSteering =
                            Mathf.Clamp(xDifference / 45, -1, 1);
                        InputManager.Instance.CurrentSliding =
                            Mathf.Clamp(xDifference / 45, -1, 1);
                    }

                }
                else
                {
                    if (!breakRect.Contains(mousePos[i]) && this.usingGUIControl)
                    {
                        InputManager.Instance.CurrentSteering =
                            InputManager.Instance.CurrentSliding = 0;
                        for (int j = 0; j < this.slideTouchVec.Length; j++)
                        {
                            slideTouchVec[j] = Vector2.zero;
                            slideTouchOriVec[j] = Vector2.zero;
                        }
                        sliderFingerID = -1;
                    }
                }
            }
        }

    }

    /// <summary>
    /// On the keyboard path, btnType becomes HANDBREAK only while InputManager.CheckHandbrake
    /// reports true; otherwise it stays NONE.
    /// </summary>
    private void CheckKeyBoard()
    {
        btnType = CMD_TYPE.NONE;
        //check handbrake button - placehold
        if (InputManager.Instance.CheckHandbrake())
        {
            this.btnType = CMD_TYPE.HANDBREAK;
        }

    }

    public void Drive()
    {
        if (!this.canDrive)
            return;

        // Order matters: the control flags are refreshed before touches are read so this frame
        // uses the current control type, and CheckSwap runs after touch input is applied.
        this.UpdateControlSetting();
        CheckButtonClick();
        InputManager.Instance.CheckSwap();
    }

    public void SetCanDrive(bool drive)
    {
        // Also sets InputManager.m_Accelerate, so disabling driving stops acceleration as well as
        // touch handling.
        canDrive = drive;
        InputManager.Instance.m_Accelerate = drive;
    }
}
