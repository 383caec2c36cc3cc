/*
 * Sets up and shows the on-screen driving controls. InitUI finds the panel parts, makes the
 * background and slider kinematic, and computes square touch areas for the handbrake and drift
 * buttons, which it passes to both DriveManager and InputManager. ShowSlider then toggles the
 * parts on each call and moves the slider knob to the current sliding input. The two permission
 * setters decide whether the slider and the drift button may appear.
 */
using UnityEngine;
using GameNetwork;

public class ControlPanelUI : ISceneUI
{
    private GameObject slider;
    private GameObject background;
    private GameObject handbreak;
    private GameObject drift;
    private bool canShowSlider = true;
    private bool canShowDrift = true;

    public void InitUI(Transform transform)
    {
        // Each path must exist under the given transform; InitUI has to run before ShowSlider,
        // which uses all four objects.
        handbreak = transform.FindChild("ControlPanel/handbreak").gameObject;
        background = transform.FindChild("ControlPanel/background").gameObject;
        slider = transform.FindChild("ControlPanel/background/slider").gameObject;
        drift = transform.FindChild("ControlPanel/drift").gameObject;

        Rigidbody rigidbody = background.AddComponent<Rigidbody>();
        rigidbody.useGravity = false;   // ensure rigibody don't affect by acceleration speed, otherwise it can't control panel slider normal.
        rigidbody.isKinematic = true;
        rigidbody = slider.AddComponent<Rigidbody>();
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;

        Debug.Log("ControlPanelUI:init break control rectangle");
        // Button size scales with screen width from a 1024-pixel reference: at 2048 px wide, the
        // handbrake square is 180 px and the drift square 190 px. Each square is centred at ((1 +
        // screenPos.x) * width, (1 - screenPos.y) * height).
        float radio = Screen.width / 1024f * 90;
        EZScreenPlacement handbreakPlace = handbreak.GetComponent<EZScreenPlacement>();
        Rect breakRectangle = new Rect((1 + handbreakPlace.screenPos.x) * Screen.width - radio / 2, (1 - handbreakPlace.screenPos.y) * Screen.height - radio / 2, radio, radio);

        Debug.Log("Handbreak Retangle = " + breakRectangle);
        radio = Screen.width / 1024f * 95;
        EZScreenPlacement driftPlace = drift.GetComponent<EZScreenPlacement>();
        Rect shiftRetangle = new Rect((1 + driftPlace.screenPos.x) * Screen.width - radio / 2, (1 - driftPlace.screenPos.y) * Screen.height - radio / 2, radio, radio);
        Debug.Log("Shift Rectangle = " + shiftRetangle);

        DriveManager.Instance.InitBreakRectangle(breakRectangle, shiftRetangle);
        InputManager.Instance.InitBreakRectangle(breakRectangle, shiftRetangle);
    }

    private void ShowDrift()
    {
        CONTROL_TYPE curControlType = InputManager.Instance.LoadControlType();
        // Drift is always hidden under these two control types; for any other type, CanShowDrift
        // decides.
        if (curControlType == CONTROL_TYPE.CONTROLTYPE_GRAVITY || curControlType == CONTROL_TYPE.CONTROLTYPE_DAXIA)
        {
            drift.active = false;
        }
        else
        {
            drift.active = canShowDrift;
        }
    }

    public void ShowSlider(bool show)
    {
        bool flag = show;
        // The handbrake follows show alone, while the background and slider also need
        // CanShowSlider to be true.
        handbreak.active = show;
        if (!canShowSlider)
            flag = false;
        ShowDrift();
        background.active = flag;
        slider.active = flag;
        if (flag)
        {
            Vector3 pos = new Vector3(0.0f, 0.0f, -10f);
            // Knob x is the sliding input times 60, so an input of 0.5 gives x = 30; z stays at
            // -10.
            pos.x += InputManager.Instance.CurrentSliding * 60;
            slider.transform.localPosition = pos;
        }
    }

    public bool CanShowSlider
    {
        set { this.canShowSlider = value; }
    }

    public bool CanShowDrift
    {
        set { this.canShowDrift = value; }
    }

    public void UpdateUI()
    {
    }
}
