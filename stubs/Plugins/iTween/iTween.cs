// Stand-in for iTween (tweening library): the camera fade the game calls; no overlay is drawn. CameraFadeTo adds an iTween
// component to the fade object; the engine's frame loop runs it for "time" after "delay", then it sends "oncomplete" to
// "oncompletetarget" (default: the fade object) and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private static GameObject s_CameraFade;

    private float m_Delay;
    private float m_Time;
    private float m_Elapsed;
    private string m_OnComplete;
    private GameObject m_OnCompleteTarget;

    public static GameObject CameraFadeAdd()
    {
        if (s_CameraFade)
        {
            return null;
        }
        s_CameraFade = new GameObject("iTween Camera Fade");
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
        tween.m_Time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.m_Delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.m_OnComplete = args["oncomplete"] as string;
        tween.m_OnCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : s_CameraFade;
    }

    private void Update()
    {
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed < m_Delay || (m_Time > 0f && (m_Elapsed - m_Delay) / m_Time < 1f))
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
