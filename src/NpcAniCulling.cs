/*
 * Turns off this object's first child skinned mesh renderer when the smooth camera is more than 70
 * units away (squared distance 4900). It also stops or plays the object's legacy Animation
 * according to whether that renderer is visible.
 */
using UnityEngine;

public class NpcAniCulling : MonoBehaviour {

    Transform m_cur;
    SkinnedMeshRenderer render;

    void Start()
    {
        m_cur = this.transform;      
        render = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
    }

    void Update()
    {
        if (render == null || m_cur == null)
            return;

        // With no smooth camera, nothing runs and the renderer keeps whatever state it had.
        if (CameraManager.instance.m_SmoothCam)
        {
            if ((CameraManager.instance.m_SmoothCam.transform.position - m_cur.position).sqrMagnitude > 4900)
            {
                render.enabled = false;        
            }
            else
            {
                render.enabled = true;
            }

            if (this.gameObject.animation)
            {
                    // Play() without a clip name plays the component's default clip, and it is
                    // called on every visible frame.
                    if (render.isVisible == false)
                    {
                        this.gameObject.animation.Stop();
                    }
                    else
                    {
                        this.gameObject.animation.Play();
                    }

            }

        }
    }
}
