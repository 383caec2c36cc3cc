/*
 * Controls a spawned visual effect made of particle emitters, mesh emitters, UV animators and
 * legacy animations found under its object. Awake caches the emitters and animators. Pause and
 * Resume hide or show every renderer and stop or restart emission, while Disable and Enable also
 * switch the components off or on and change gameObject.active. Update ends an effect by Pausing
 * and Disabling it, either one frame after it first runs when it is marked one-shot, or after a
 * set life time. Enable clears the stopped state so the same object can be replayed.
 */
using UnityEngine;


public class Effect : MonoBehaviour
{
    /// <summary>
    /// These are cached once in Awake, so emitters added later are not covered by Pause, Resume or
    /// Stop; renderers, by contrast, are searched again on every Pause and Resume.
    /// </summary>
    ParticleEmitter[] pEmitter = null;
    MeshEmitter[] pMeshEmitter = null;
    ParticleRenderer pRenderer = null;
    
    Animation[] pAnimation = null ;
    UVAnimator2[] pUVAnimator = null;


    bool isOneShot = false;
    bool hasEmitted = false;
    bool isStopped = false;

    /// <summary>
    /// -1 means no time limit, and Update skips the timer in that case.
    /// </summary>
    float lifeTime = -1;
    float existTime = 0;



    void Awake()
    {
        pEmitter = GetComponentsInChildren<ParticleEmitter>();
        pMeshEmitter = GetComponentsInChildren<MeshEmitter>();
        pRenderer = GetComponent<ParticleRenderer>(); 
        pAnimation = GetComponentsInChildren<Animation>(); 
        pUVAnimator = GetComponentsInChildren<UVAnimator2>(); 

        isOneShot = false;
        hasEmitted = false;
        isStopped = false;

        lifeTime = -1;
        existTime = 0;
        
    }
   
    void Update()
    {

        if (isOneShot)
        {
            // One-shot effects run for one Update, then Stop on the next. isStopped makes Stop act
            // only once per Enable.
            if (!hasEmitted)
            {
                hasEmitted = true;
            }
            else
            {
                Stop();
            }
            return;
        }

        if (lifeTime == -1)
            return;

        // Example: SetLifeTime(2) at 60 fps ends the effect after about 120 frames and sets
        // existTime back to 0. Because Disable turns the object off, Update stops running until
        // Enable.
        existTime += Time.deltaTime;

        if (existTime >= lifeTime)
        {
            this.Pause();
						this.Disable();
            existTime = 0;
        }

    }

    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }


    public void SetRotation(Vector3 rotation)
    {
        transform.localRotation = Quaternion.Euler(rotation);
    }



    public void SetLifeTime(float life)
    {
        lifeTime = life;
        existTime = 0;
    }


    public void SetTexture(Texture tex)
    {
        // Only the ParticleRenderer on this object itself is used, not any on its children.
        pRenderer.material.mainTexture = tex;
    }

    public void SetOneShot(bool oneShot)
    {
        // Clearing lifeTime keeps the one-shot and timed modes apart; Update also returns in the
        // one-shot branch before the timer is checked.
        isOneShot = oneShot;
        lifeTime = -1;
    }

    //A local position is defined relative to the object's transform component
    public void AttachTo(Transform parentTrans, Vector3 relativePos, Vector3 rotation)
    {
        
        // local poisition is relative to the transform component the object
        this.transform.parent = parentTrans;
        SetPosition(relativePos);
        SetRotation(rotation);
    }

    public void Pause()
    {
        MeshRenderer[] m = transform.GetComponentsInChildren<MeshRenderer>() ;
        if (m != null)
        {
            for (int i = 0; i < m.Length; i++)
            {
                if (null!=m[i])
                {
                    m[i].enabled = false;
                }
            }
        }
        ParticleRenderer[] p = transform.GetComponentsInChildren<ParticleRenderer>();
        if (p != null)
        {
            for (int i = 0; i < p.Length; i++)
            {
                if (null != p[i])
                {
                    p[i].enabled = false;
                }
            }
        }
        foreach (ParticleEmitter emitter in pEmitter)
        {
            emitter.emit = false;
        }
        foreach (MeshEmitter mEmitter in pMeshEmitter)
        {
            mEmitter.emit = false;
        }
    }

    public void Resume()
    {
        MeshRenderer[] m = transform.GetComponentsInChildren<MeshRenderer>();
        if (m != null)
        {
            for (int i = 0; i < m.Length; i++)
            {
                if (null != m[i])
                {
                    m[i].enabled = true;
                }
            }
        }
        ParticleRenderer[] p = transform.GetComponentsInChildren<ParticleRenderer>();
        if (p != null)
        {
            for (int i = 0; i < p.Length; i++)
            {
                if (null != p[i])
                {
                    p[i].enabled = true;
                }
            }
        }
        foreach (ParticleEmitter emitter in pEmitter)
        {
            emitter.emit = true;
        }

        foreach (MeshEmitter mEmitter in pMeshEmitter)
        {
            mEmitter.emit = true;
        }
    }

    public void Reset()
    {
       Resume();
    }

    public void Enable()
    {
        Disable();
        // Disable has just set active to false, so this Reset runs, and Resume turns back on the
        // renderers and emission that Pause switched off.
        if (!gameObject.active)
        {
            Reset();
        }
        gameObject.active = true;
        // Clearing these lets a one-shot effect run one more frame and then be Stopped again.
        isStopped = false;
        hasEmitted = false;

        EmitController[] elimitController = GetComponentsInChildren<EmitController>();
        foreach (EmitController mEmitter in elimitController)
        {
            mEmitter.enabled = true;
            //重新设置起始状态
            mEmitter.doReset();
        }

        foreach (MeshEmitter mEmitter in pMeshEmitter)
        {
            mEmitter.enabled = true;
        }
        foreach (UVAnimator2 uvAnimator in pUVAnimator)
        {
            uvAnimator.enabled = true;
        }


        foreach (Animation a in pAnimation)
        {
            a.enabled = true;
            // Animations restart from Play and their renderers are shown again, mirroring Disable.
            a.Play();
			a.renderer.enabled = true;
        }
    }


    public void Disable()
    {

        EmitController[] elimitController = GetComponentsInChildren<EmitController>();
        foreach (EmitController mEmitter in elimitController)
        {
            mEmitter.enabled = false;
        }

        foreach (MeshEmitter mEmitter in pMeshEmitter)
        {
            mEmitter.enabled = false;
        }

        foreach (UVAnimator2 uvAnimator in pUVAnimator)
        {
            uvAnimator.enabled = false;
        }

        foreach (Animation a in pAnimation)
        {
            a.enabled = false;
            a.Stop();
			a.renderer.enabled = false;
        }
        // Renderers are hidden only while the object is still active; active is cleared afterwards
        // in every case.
        if (gameObject.active == true)
        {
            Pause();         
        }

        gameObject.active = false;

    }



    public void Stop()
    {
        if (!isStopped)
        {
            // Switching emission off here covers the case where the object is already inactive, in
            // which Disable skips Pause.
            foreach (ParticleEmitter emitter in pEmitter)
            {
                emitter.emit = false;
            }
            Disable();
            isStopped = true;
        }
    }
    /// <summary>
    /// 专用于瀑布河
    /// </summary>
    public void doReset()
    {
        // Unlike Enable, this changes neither gameObject.active nor the stopped state; it shows
        // renderers, resumes emission and resets each EmitController.
        Resume();
        EmitController[] elimitController = GetComponentsInChildren<EmitController>();
        foreach (EmitController mEmitter in elimitController)
        {
            mEmitter.doReset();
        }
    }
}
