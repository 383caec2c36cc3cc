/*
 * Fades the alpha of a plane's material colour for black screen transitions. FadeIn, FadeOut and
 * AutoFadeInAndOut only set a flag and reset a timer; UpdateUI, called each frame, changes the
 * alpha and writes it to the material. When several flags are set, the auto sequence takes
 * precedence over fading in, and fading in over fading out.
 */
using UnityEngine;

public class FadeInAndOut : ISceneUI
{
    private Transform m_Transform;
    private Color m_Color;
    private bool m_BeginFadeIn;
    private bool m_BeginFadeOut;
    private bool m_FadeInAndOutAuto;

    private float m_FadeInTime;
    private float m_FadeOutTime;
    private float m_FadeInAndOutTime;//auto FadeIn and Out

    GameObject m_obj;

    //init fadeinout ui
    public void InitUI(Transform transform){
        if (null == transform)
            return;
        m_Transform = transform;
        m_obj = transform.FindChild("Plane").gameObject;
        m_obj.active = true;
        // The plane starts fully transparent black.
        m_Color = new Color (0, 0, 0, 0);
        m_BeginFadeIn = false;
        m_BeginFadeOut = false;
        m_obj.renderer.material.color = m_Color;
    }

    public void UpdateUI(){
        // Auto sequence: until 0.1 s, alpha rises by elapsed * 10 each frame (about 0.17 on the
        // first frame at 60 fps). It then holds at 1 until 1.5 s, then falls by (elapsed - 1.5)
        // each frame until it reaches 0 or 2.5 s have passed.
        if (m_FadeInAndOutAuto)
        {
            m_FadeInAndOutTime += Time.deltaTime;
            if (m_FadeInAndOutTime < 0.1f)
            {
                m_Color.a += m_FadeInAndOutTime * 10;
                if (m_Color.a >= 1.0f)
                {
                    m_Color.a = 1.0f;
                }
            }
            else if (m_FadeInAndOutTime >= 0.1f && m_FadeInAndOutTime < 1.5f)
            {
                m_Color.a = 1.0f;
            }
            else if (m_FadeInAndOutTime >= 1.5f && m_FadeInAndOutTime < 2.5f)
            {
                float diffTime = m_FadeInAndOutTime - 1.5f;
                m_Color.a -= diffTime;
                if (m_Color.a <= 0.0f)
                {
                    m_Color.a = 0.0f;
                    m_FadeInAndOutAuto = false;
                }
            }
            else
            {
                m_FadeInAndOutAuto = false;
            }

            m_obj.renderer.material.color = m_Color;
        }
        else if (m_BeginFadeIn)
        {
            m_FadeInTime += Time.deltaTime;
            // Alpha grows by the accumulated time rather than the frame time, so each step is
            // larger than the last: at 60 fps, alpha reaches 1 after about 11 frames. Fading out
            // mirrors this from 1 down to 0.
            m_Color.a += m_FadeInTime;
            if (m_Color.a >= 1.0f)
            {
                m_Color.a = 1.0f;
                m_BeginFadeIn = false;
            }
            m_obj.renderer.material.color = m_Color;

        }
        else if (m_BeginFadeOut)
        {
            m_FadeOutTime += Time.deltaTime;
            m_Color.a -= m_FadeOutTime;
            if (m_Color.a <= 0.0f)
            {
                m_Color.a = 0.0f;
                m_BeginFadeOut = false;
            }
            m_obj.renderer.material.color = m_Color;
        }
    }
    public void ShowTime(float fTime){
        return;

    }

    public void HideTime(){
        return;
    }
    /// <summary>
    /// 黑幕淡入
    /// </summary>
    /// <param name="fTime"></param>
    public void FadeIn(float fTime){
        m_BeginFadeIn = true;
        m_FadeInTime = 0.0f;

    }
    /// <summary>
    /// 黑幕淡出
    /// </summary>
    /// <param name="fTime"></param>
    public void FadeOut(float fTime){
        m_BeginFadeOut = true;
        m_FadeOutTime = 0.0f;
    }
    /// <summary>
    /// 自动淡入淡出
    /// </summary>
    /// <param name="fTime"></param>
    public void AutoFadeInAndOut(float fTime){
        m_FadeInAndOutAuto = true;
        m_FadeInAndOutTime = 0.0f;
    }

}
