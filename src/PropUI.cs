/*
 * Runs the slot-style prop roll for the hero car. InitUI gathers the icons under RollProp into a
 * ring, and RollPropUI records the picked prop and starts a two-icon vertical scroll. UpdateUI
 * then advances that scroll each frame. The scroll slows each second, and after 4 seconds it stops
 * on the picked icon, gives that prop to the hero car and shows or destroys the tutorial UI.
 * ShowProp(type) cancels any roll and shows one icon on its own, while ShowProp() and HideProp()
 * only pause or resume the visible roll. InitUI must run first, because RollPropUI needs the list
 * it fills and ShowProp(type) needs the transform it stores.
 */
using System;
using System.Collections;
using UnityEngine;

public class PropUI : ISceneUI
{
    /// <summary>
    /// Icon shown without rolling. It is set by ShowProp(type) or to the icon the roll stopped on,
    /// and the next ShowProp(type) hides it.
    /// </summary>
    private Transform m_PreShowProp = null;
    /// <summary>
    /// Inclusive window of ring positions that m_UpIndex cycles through, set to the picked index
    /// minus 5 and plus 4 (ten slots). These values may fall outside 0..Count-1 and are wrapped
    /// only when an icon is fetched.
    /// </summary>
    private int m_StartIndex = 0;
    private int m_EndIndex = 0;
    /// <summary>
    /// m_UpIndex is the icon sliding in from above and m_DownIndex the one sliding out below.
    /// RollPropUI uses -100 in m_DownIndex as a not-found marker.
    /// </summary>
    private int m_UpIndex = 0;
    private int m_DownIndex = 0;
    /// <summary>
    /// Ring position of the picked icon, forced into the upper slot once the roll passes 3.5
    /// seconds.
    /// </summary>
    private int m_SelectIndex = 0;

    /// <summary>
    /// The two icons being animated. Their scale and position are kept in the m_UpScale/m_DownScale
    /// and m_UpPos/m_DownPos copies and written back to the transforms each frame.
    /// </summary>
    private GameObject m_UpProp = null;
    private GameObject m_DownProp = null;
    private Vector3 m_UpScale = new Vector3();
    private Vector3 m_DownScale = new Vector3();
    private Vector3 m_UpPos = new Vector3();
    private Vector3 m_DownPos = new Vector3();

    /// <summary>
    /// Icons in the order InitUI adds them; an icon's position in this list is its ring index.
    /// </summary>
    private ArrayList m_PropUI = new ArrayList();
    /// <summary>
    /// Starts true, so UpdateUI animates nothing until RollPropUI clears it.
    /// </summary>
    private bool m_StopRoll = true;
    public float m_ScaleFactor = 0.2f;
    /// <summary>
    /// Seconds since the roll started; it drives the speed steps and the 3.5 s and 4 s cut-offs.
    /// </summary>
    private float m_RollTime = 0;

    private ePropType m_PickedType = ePropType.NONE;
    /// <summary>
    /// Reused buffer for the hero car's race data in RollPropUI.
    /// </summary>
    private PlayerData playerData = new PlayerData();
    private Transform m_Transform;
    /// <summary>
    /// Set by HideProp and cleared by ShowProp(); it pauses the animation without ending the roll.
    /// </summary>
    private bool m_HideRollUI = false;

    private Vector3 tempVector3 = new Vector3();
    /// <summary>
    /// Timer for the delayed roll sound: -2 means idle, RollPropUI sets it to 0, and UpdateUI plays
    /// sound 50002 once it passes 0.5 seconds.
    /// </summary>
    private float m_DelayPlaySoundTime = -2;

    /// <summary>
    /// RollPropUI looks this up by (int)type, so entry n must be the icon name for the ePropType
    /// whose value is n. The names must also match the child names under RollProp.
    /// </summary>
    readonly string[] typesStrings = new[]
                                     {
                                         "MISSILE", "BANANA","BANANA_THREE","TORTOISE", 
                                         "TORTOISE_RED","TORTOISE_RED_THREE","TORTOISE_GREEN",
                                         "TORTOISE_GREEN_THREE","MUSHROOM_ONE","MUSHROOM_TWO",
                                         "MUSHROOM_THREE","MUSHROOM_GOLDERN","LUCKY_STAR",
                                         "TORTOISE_BLUE","BOMB","BOMB_EFFECT",
                                         "LIGHTNING","CHEAT_BOX","CUTTLE_FISH",
                                         "MUSHROOM_BIG","QUAKE","THUNDER_CLOUD",
                                         "BLUE_TORTOISE_BOMB_EFFECT",
                                         "BOX","SPHERE"
                                     };

    /// <summary>
    /// Builds m_PropUI from the RollProp children in the order below and removes their UIPanelTab
    /// components. A null transform leaves the list empty, so RollPropUI later returns early.
    /// </summary>
    public void InitUI(Transform transform)
    {
        if (null == transform)
        {
            return;
        }

        m_Transform = transform;

        // The order of these lookups fixes each icon's ring index, and so which neighbours scroll
        // past before the picked one: BANANA is index 0 and TORTOISE_RED_THREE is the last.
        GameObject tempGo = transform.FindChild("RollProp/BANANA").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/BANANA_THREE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);

            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/BOMB").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/CHEAT_BOX").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/CUTTLE_FISH").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/LIGHTNING").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/LUCKY_STAR").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MISSILE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MUSHROOM_BIG").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MUSHROOM_GOLDERN").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MUSHROOM_ONE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MUSHROOM_THREE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/MUSHROOM_TWO").gameObject;
        if (null != tempGo)
        {
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/QUAKE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/THUNDER_CLOUD").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/TORTOISE_BLUE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/TORTOISE_GREEN").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/TORTOISE_GREEN_THREE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/TORTOISE_RED").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }

        tempGo = transform.FindChild("RollProp/TORTOISE_RED_THREE").gameObject;
        if (null != tempGo)
        {
            UIPanelTab panelTab = tempGo.GetComponent<UIPanelTab>();
            if (null != panelTab)
            {
                GameObject.Destroy(panelTab);
            }
            m_PropUI.Add(tempGo);
        }
    }

    /// <summary>
    /// Resumes a roll paused by HideProp. A roll that has already stopped stays stopped, because
    /// m_StopRoll is left unchanged.
    /// </summary>
    public void ShowProp()
    {
        m_HideRollUI = false;
        if (null != m_UpProp)
        {
            m_UpProp.active = true;
        }
        if (null != m_DownProp)
        {
            m_DownProp.active = true;
        }
    }
    /// <summary>
    /// Hides both rolling icons and pauses UpdateUI's animation; m_RollTime does not advance while
    /// hidden.
    /// </summary>
    public void HideProp()
    {
        m_HideRollUI = true;
        if (null != m_UpProp)
        {
            m_UpProp.active = false;
        }
        if (null != m_DownProp)
        {
            m_DownProp.active = false;
        }
    }
    /// <summary>
    /// The picked prop is stored in the hero car's race data first, so that happens even when no
    /// icon matches and no roll starts.
    /// </summary>
    public void RollPropUI(ePropType type)
    {
        RaceSceneData.GetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, ref playerData);
        playerData.altProp = type;
        RaceSceneData.SetPlayerData((ulong)TSingleton<CarManager>.Instance.GetHeroCar().ID, playerData);

        m_PickedType = type;
        if (null == m_PropUI || m_PropUI.Count <= 0)
        {
            return;
        }

        // Example: a picked icon at index 2 gives start -3, end 6, down 2 and up 1. At index 0, up
        // is -1, which fetches index Count-1 through the wrap below.
        m_UpIndex = m_DownIndex = -100;
        for (int index = 0; index < m_PropUI.Count; index++)
        {
            if (null != m_PropUI[index] && ((GameObject)m_PropUI[index]).name.Equals(typesStrings[(int)type]))
            {
                m_StartIndex = index - 5;
                m_EndIndex = index + 4;
                m_DownIndex = index;
                m_SelectIndex = index;
                m_UpIndex = m_DownIndex - 1;
                break;
            }
        }

        // The picked type has no icon in m_PropUI, so no roll starts, but m_PickedType and the
        // race data were already updated.
        if (m_DownIndex == -100)
        {
            return;
        }

        // The upper icon starts flat (y scale 0) at y 75 and the lower one full size at y 0.
        // UpdateUI grows the upper icon while shrinking the lower, and moves both down 75 per unit
        // of scale.
        m_UpProp = (GameObject)m_PropUI[(m_UpIndex + m_PropUI.Count) % m_PropUI.Count];
        m_UpScale.x = 1;
        m_UpScale.y = 0;
        m_UpScale.z = 1;
        m_UpProp.transform.localScale = m_UpScale;
        tempVector3 = m_UpProp.transform.localPosition;
        tempVector3.y = 75;
        m_UpProp.transform.localPosition = tempVector3;
        m_UpPos = m_UpProp.transform.localPosition;

        m_DownProp = (GameObject)m_PropUI[(m_DownIndex + m_PropUI.Count) % m_PropUI.Count];
        m_DownScale.x = 1;
        m_DownScale.y = 1;
        m_DownScale.z = 1;
        m_DownProp.transform.localScale = m_DownScale;
        tempVector3 = m_DownProp.transform.localPosition;
        tempVector3.y = 0;
        m_DownProp.transform.localPosition = tempVector3;
        m_DownPos = m_DownProp.transform.localPosition;

        m_DownProp.active = true;
        m_UpProp.active = true;

        m_StopRoll = false;
        m_RollTime = 0;

        // Arms the delayed sound that UpdateUI plays after 0.5 seconds.
        m_DelayPlaySoundTime = 0;

		PropIDManager.Instance.RequestID();
    }

    /// <summary>
    /// Ends any roll and shows the icon named after type at full size and local position 0. NONE
    /// also stops sound 50002, hides the tutorial UI and disarms a pending sound. m_Transform must
    /// already be set by InitUI.
    /// </summary>
    public void ShowProp(ePropType type)
    {
        if (type == ePropType.NONE)
        {
            SoundManager.Instance.StopSound(50002);
            SceneUIManager.Instance.ShowTutorialUI(false);
            m_DelayPlaySoundTime = -2;
        }
        if (null != m_UpProp)
        {
            m_UpProp.active = false;
            m_UpProp = null;
        }

        if (null != m_DownProp)
        {
            m_DownProp.active = false;
            m_DownProp = null;
        }

        if (null != m_PreShowProp)
        {
            m_PreShowProp.gameObject.active = false;
        }

        // If no child has this name, m_PreShowProp becomes null and nothing is shown; the previous
        // icon was already hidden.
        m_PreShowProp = m_Transform.FindChild("RollProp/" + type.ToString());
        if (null != m_PreShowProp)
        {
            m_PreShowProp.gameObject.active = true;

            tempVector3.x = 1;
            tempVector3.y = 1;
            tempVector3.z = 1;
            m_PreShowProp.localScale = tempVector3;

            tempVector3.x = 0;
            tempVector3.y = 0;
            tempVector3.z = 0;
            m_PreShowProp.localPosition = tempVector3;
        }
        m_StopRoll = true;
    }

    /// <summary>
    /// Called each frame. It handles the delayed sound first, then advances the roll only if one is
    /// running and visible.
    /// </summary>
    public void UpdateUI()
    {
        // The timer counts only while armed at 0 or above; at -2 it stays idle, so the sound plays
        // once per armed roll.
        if (m_DelayPlaySoundTime > -1)
        {
            m_DelayPlaySoundTime += Time.deltaTime;
        }
        if (m_DelayPlaySoundTime > 0.5f)
        {
            SoundManager.Instance.PlaySoundEx(50002);
            m_DelayPlaySoundTime = -2;
        }
        if (m_HideRollUI || m_StopRoll || (null == m_UpProp || null == m_DownProp))
        {
            return;
        }

        m_RollTime += Time.deltaTime;
        // A swap is complete when the entering icon is full height or the leaving one is flat. The
        // pair then steps along the ring: the old upper index becomes the lower one, and the upper
        // index goes back by one, wrapping from below m_StartIndex to m_EndIndex.
        if (m_UpProp.transform.localScale.y >= 1 || m_DownProp.transform.localScale.y <= 0)
        {
            m_DownProp.active = false;
            m_DownIndex = m_UpIndex;
            m_UpIndex--;
            if (m_UpIndex < m_StartIndex)
            {
                m_UpIndex = m_EndIndex;
            }

            // The roll stops only after 4 seconds, and only when the icon that just finished
            // sliding in is the picked one; that icon stays on screen as m_PreShowProp.
            if (m_RollTime > 4 && m_UpProp.name.Equals(m_PickedType.ToString()))
            {
                m_PreShowProp = m_UpProp.transform;
                m_StopRoll = true;

                Car car = TSingleton<CarManager>.Instance.GetHeroCar();
                if (null != car)
                {
                    car.PickProp(m_PickedType);
                    // THUNDER_CLOUD skips the tutorial handling and is used at once through
                    // SkillManager instead.
                    if (m_PickedType != ePropType.THUNDER_CLOUD)
                    {
                        if (LocalUserConfig.Instance.CanShowTutorial)
                        {
                            SceneUIManager.Instance.ShowTutorialUI(true);
                        }
                        else
                        {
                            SceneUIManager.Instance.DestroyTutorialUI();
                        }
                    }
                }

                if (m_PickedType == ePropType.THUNDER_CLOUD)
                {
                    SkillManager.Instance.UseProp(car, false);
                }
            }
            else
            {
                // After 3.5 seconds the entering icon is always the picked one, so it can land
                // once the 4 second mark passes. The lower icon still comes from m_DownIndex.
                if (m_RollTime > 3.5f)
                {
                    this.m_UpProp = (GameObject)m_PropUI[m_SelectIndex];
                    this.tempVector3.x = 1;
                    this.tempVector3.y = 0;
                    this.tempVector3.z = 1;
                    Vector3 tempVector4 = this.tempVector3;
                    m_UpProp.transform.localScale = tempVector4;
                    this.m_UpScale = tempVector4;
                    this.tempVector3 = m_UpProp.transform.localPosition;
                    tempVector3.y = 75;
                    Vector3 tempVector5 = this.tempVector3;
                    m_UpProp.transform.localPosition = tempVector5;
                    this.m_UpPos = tempVector5;
                    m_UpProp.active = true;
                }
                else
                {
                    this.m_UpProp = (GameObject)this.m_PropUI[(m_UpIndex + m_PropUI.Count) % m_PropUI.Count];
                    this.tempVector3.x = 1;
                    this.tempVector3.y = 0;
                    this.tempVector3.z = 1;
                    Vector3 tempVector6 = this.tempVector3;
                    m_UpProp.transform.localScale = tempVector6;
                    this.m_UpScale = tempVector6;
                    this.tempVector3 = m_UpProp.transform.localPosition;
                    this.tempVector3.y = 75;
                    Vector3 tempVector7 = this.tempVector3;
                    m_UpProp.transform.localPosition = tempVector7;
                    this.m_UpPos = tempVector7;
                    m_UpProp.active = true;
                }

                // The new pair is reset to the start pose: upper icon flat at y 75, lower icon
                // full size at y 0.
                m_DownProp = (GameObject)m_PropUI[(m_DownIndex + m_PropUI.Count) % m_PropUI.Count];
                this.tempVector3.x = 1;
                this.tempVector3.y = 1;
                this.tempVector3.z = 1;
                Vector3 tempVector8 = this.tempVector3;
                m_DownProp.transform.localScale = tempVector8;
                this.m_DownScale = tempVector8;
                this.tempVector3 = m_DownProp.transform.localPosition;
                this.tempVector3.y = 0;
                Vector3 tempVector9 = this.tempVector3;
                m_DownProp.transform.localPosition = tempVector9;
                this.m_DownPos = tempVector9;
                m_DownProp.active = true;
            }
        }

        // The swap above may have just stopped the roll; returning here keeps the landed icon from
        // being moved further.
        if (m_StopRoll)
        {
            return;
        }

        // The clamp keeps the speed at 1 per second from 4 seconds on. Once (int)m_RollTime
        // reached 5 the factor would be 0 and the roll would freeze, and a larger value would
        // reverse it.
        if (m_RollTime > 4)
        {
            m_RollTime = 4;
        }
        // Speed steps down by whole seconds: 5, 4, 3, 2, then 1 scale unit per second. Example:
        // m_RollTime 0.3 with deltaTime 0.02 gives factor 0.1, so the upper icon grows 0.1 and
        // both icons move down 7.5. A full swap therefore takes 0.2 s in the first second and 1 s
        // at the end.
        float factor = (5 - (int)m_RollTime) * Time.deltaTime;
        m_UpScale.y += factor;
        m_UpScale.y = m_UpScale.y > 1 ? 1 : m_UpScale.y;
        m_UpScale.y = m_UpScale.y < 0 ? 0 : m_UpScale.y;
        m_UpPos.y -= factor * 75;
        m_UpProp.transform.localPosition = m_UpPos;
        m_UpProp.transform.localScale = m_UpScale;

        m_DownScale.y -= factor;
        m_DownScale.y = m_DownScale.y < 0 ? 0 : m_DownScale.y;
        m_DownScale.y = m_DownScale.y > 1 ? 1 : m_DownScale.y;
        m_DownPos.y -= factor * 75;
        m_DownProp.transform.localScale = m_DownScale;
        m_DownProp.transform.localPosition = m_DownPos;
    }
}
