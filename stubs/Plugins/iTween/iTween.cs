// Stand-in for iTween (tweening library): the camera fade the game calls. CameraFadeTo adds an iTween component to the fade object;
// the engine's frame loop runs it, it moves the overlay's alpha linearly to "amount" over "time" after "delay", then sends
// "oncomplete" to "oncompletetarget" (default: the fade object) and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private static GameObject s_CameraFade;
    // Alpha of the full-screen fade overlay (0 clear, 1 covered); nothing is drawn.
    private static float s_FadeAmount;

    private float m_Delay;
    private float m_Time;
    private float m_From;
    private float m_To;
    private float m_Elapsed;
    private bool m_Running;
    private string m_OnComplete;
    private GameObject m_OnCompleteTarget;

    public static float cameraFadeAmount
    {
        get { return s_FadeAmount; }
    }

    public static GameObject CameraFadeAdd()
    {
        if (s_CameraFade)
        {
            return null;
        }
        s_CameraFade = new GameObject("iTween Camera Fade");
        s_FadeAmount = 0f;
        return s_CameraFade;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        if (!s_CameraFade)
        {
            Debug.LogError("iTween Error: You must first add a camera fade object with CameraFadeAdd() before attempting to use camera fading.");
            return;
        }
        iTween tween = s_CameraFade.AddComponent<iTween>();
        tween.m_To = args.Contains("amount") ? Convert.ToSingle(args["amount"]) : 0f;
        tween.m_Time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_OnComplete = args["oncomplete"] as string;
        tween.m_OnCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : s_CameraFade;
    }

    private void Update()
    {
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed < m_Delay)
        {
            return;
        }
        if (!m_Running)
        {
            m_Running = true;
            m_From = s_FadeAmount;
        }
        float t = m_Time > 0f ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time) : 1f;
        s_FadeAmount = m_From + (m_To - m_From) * t;
        if (t < 1f)
        {
            return;
        }
        Destroy(this);
        if (!string.IsNullOrEmpty(m_OnComplete) && m_OnCompleteTarget)
        {
            m_OnCompleteTarget.SendMessage(m_OnComplete, SendMessageOptions.DontRequireReceiver);
        }
    }
}
