/*
 * Plays legacy animation clips on ObjectToPlay, which must be set before any play or stop call.
 * The one-name PlayAnimation looks the name up in a table that GetAllClips fills from
 * RoleAnim3D.RoleAnimClipState, then queues that clip. The two-name PlayAnimation arms Update.
 * Update crossfades to the first clip for its length minus the last 0.3 seconds, then crossfades
 * to the second clip and loops it.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationList : MonoBehaviour
{
    /// <summary>
    /// Maps each RoleAnimClipState value to its name string. Null until GetAllClips or the setter
    /// assigns it.
    /// </summary>
    private Hashtable animationList;

    public Hashtable AnimationList
    {
        get
        {
            return this.animationList;
        }
        set
        {
            this.animationList = value;
        }
    }

    public void GetAllClips()
    {
        this.animationList = new Hashtable();

        foreach (RoleAnim3D.RoleAnimClipState clip in System.Enum.GetValues(typeof(RoleAnim3D.RoleAnimClipState)))
        {
            animationList.Add(clip, clip.ToString());
        }
    }

    private GameObject objectToPlay;

    public GameObject ObjectToPlay
    {
        get
        {
            return this.objectToPlay;
        }
        set
        {
            this.objectToPlay = value;
        }
    }

    string currentClip;

    public void PlayAnimation(string name, bool crossFade, bool loop)
    {
        // If no entry matches, currentClip keeps its previous value, so the last found clip is
        // queued again, or null on the first call.
        foreach (DictionaryEntry de in animationList)
        {
            if ((string)de.Value == name)
            {
                currentClip = (string)de.Value;
                break;
            }
        }

        if (crossFade)
        {
            this.objectToPlay.animation.CrossFadeQueued(currentClip);
        }
        else
        {
            this.objectToPlay.animation.PlayQueued(currentClip);
        }
    }

    string[] clipNameList = new string[2];

    bool beginPlay = false;

    public string[] ClipNameList
    {
        get
        {
            return this.clipNameList;
        }
        set
        {
            this.clipNameList = value;
        }
    }

    public void PlayAnimation(string name1, string name2)
    {
        clipNameList[0] = name1;
        clipNameList[1] = name2;
        beginPlay = true;
        // 100 marks that the first clip's length has not been read yet; Update replaces it on its
        // next frame.
        currentTime = 100.0f;
    }

    public void StopAllAnimation()
    {
        if (this.objectToPlay.animation.isPlaying)
        {
            this.objectToPlay.animation.Stop();
        }
    }

    float currentTime = 100.0f;

    public void Update()
    {
        // With a 1.5-second first clip, the first frame sets currentTime to 1.5. It then counts
        // down by frame time, and once it reaches 0.3 or less, after about 1.2 seconds, the second
        // clip takes over.
        if (beginPlay && currentTime > 0.3f)
        {
            this.objectToPlay.animation.CrossFade(clipNameList[0]);
            if (currentTime == 100.0f)
            currentTime = objectToPlay.animation.GetClip(clipNameList[0]).length;
            currentTime -= Time.deltaTime;
        }
        else
        {
            this.objectToPlay.animation.CrossFade(clipNameList[1]);
            // This sets the wrap mode on the whole Animation component, not only on the second
            // clip.
            this.objectToPlay.animation.wrapMode = WrapMode.Loop;
        }
    }
}
