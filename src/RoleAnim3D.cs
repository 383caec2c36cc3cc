/*
 * Holds Animation components keyed by the order they were added and plays named clips on them.
 * Enum values of RoleAnimClipState index clipNameList, so the two lists must stay in the same
 * order, and MaxAni has no name. Init loops and stops each Animation and lowers the layer of four
 * clips. The play helpers set speed and start time, then record the clip name in m_lastClipName.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleAnim3D
{
    public enum RoleAnimClipState{
    win_mo,
    lose_mo,
    win_RK,
    lose_RK,
    stan,
    turl01,
    turl02,
    turl03,
    turr01,
    turr02,
    turr03,
    drfl01,
    drfl02,
    drfl03,
    drfr01,
    drfr02,
    drfr03,
    hitd,
    beyl,
    beyr,
    reve01,
    reve02,
    reve03,
    stun01,
    stun02,
    stun03,
    thrf,
    thrb,
    land,
	lean01,
	lean02,
	lean03,
    win_molele,
    lose_molele,
    MaxAni
    }

    /// <summary>
    /// GetClipName looks names up by enum position; MaxAni (34) is past the end of these 34
    /// entries.
    /// </summary>
    public static string[] clipNameList = new string[]{
    "win_mo",
    "lose_mo",
    "win_RK",
    "lose_RK",
    "stan",
    "turl01",
    "turl02",
    "turl03",
    "turr01",
    "turr02",
    "turr03",
    "drfl01",
    "drfl02",
    "drfl03",
    "drfr01",
    "drfr02",
    "drfr03",
    "hitd",
    "beyl",
    "beyr",
    "reve01",
    "reve02",
    "reve03",
    "stun01",
    "stun02",
    "stun03",
    "thrf",
    "thrb",
    "land",
	"lean01",
	"lean02",
	"lean03",
    "win_molele",
    "lose_molele"
};

    string m_lastClipName;

    Dictionary<int, Animation> animationList = new Dictionary<int, Animation>();

    public RoleAnim3D(Animation animation)
    {
        if (null != animation)
        {
            Init(animation);
        }
    }

    public int Count
    { 
        get { return animationList.Count; } 
    }

    public void Init(Animation aN)
    {
        // Keys are the count at insertion time, so they run 0..n-1 without gaps, which the index
        // loops in GetAnimation and GetAnimByName rely on.
        int id = animationList.Count;
        aN.wrapMode = WrapMode.Loop;
        aN.Stop();
        animationList.Add(id, aN);

        //设置 turn & stand & reve  layer为负数
        aN["turl01"].layer = -1;
        aN["turr01"].layer = -1;
        aN["stan"].layer = -1;
        aN["reve01"].layer = -1;
    }
    public Animation GetAnimation(int index)
    {
        if (index < 0 || index >= animationList.Count)
        {
            return null;
        }

        return animationList[index];
    }
    public Animation GetAnimByName(string name)
    {
        if (null == animationList)
        {
            return null;
        }
        for (int i = 0;i < animationList.Count;i ++)
        {
            // Compares the Animation component's name, not clip names.
            if (animationList[i].name.Equals(name))
            {
                return animationList[i];
            }
        }
        return null;
    }

    public void PlayAnimation(Animation myAnimation, string animationName,WrapMode w)
    {
        PlayAnimation(myAnimation, animationName, 1.0f, false,w);
    }
    public void PlayRevertAnimation(Animation myAnimation, string animationName)
    {
        PlayAnimation(myAnimation, animationName, 1.0f, true,WrapMode.Loop);
    }
    
    public void PlayAnimation(Animation myAnimation, string animationName)
    {
        PlayAnimation(myAnimation, animationName, 1.0f, false,WrapMode.Loop);
    }

    private void PlayAnimation(Animation myAnimation, string animationName, float speed, bool revert,WrapMode w)
    {
        // A null name or Animation makes this a silent no-op, so m_lastClipName keeps its previous
        // value.
        if (null == animationName || null == myAnimation)
        {
            return;
        }

        AnimationState state = myAnimation[animationName];
        if (revert)
        {
            // Reverse play runs at negative speed from the clip's end, e.g. length 2 starts at
            // time 2 and runs back toward 0.
            state.speed = -speed;
            state.time = state.length;
        }
        else
        {
            state.speed = speed;
            state.time = 0;
        }
        state.wrapMode = w;
        m_lastClipName = animationName;
        myAnimation.Play(animationName);
    }
    public void RewindAnimation(Animation myAnimation, string animationName)
    {
        // Rewinding clears the recorded last clip.
        m_lastClipName = null;
        myAnimation.Rewind(animationName);
    }
    public bool IsAnyAnimationPlay(int index)
    {
        bool bPlay = false;

        if (index < 0 || index >= animationList.Count)
        {
            UnityEngine.Debug.Log("There is no this Animation: " + index);
            return false;
        }
        Animation aN = animationList[index];
        // True as soon as any clip in the Animation is playing; an Animation with no clips reports
        // false.
        if (aN.GetClipCount() > 0)
        {
            foreach(AnimationState aState in aN)
            {
                if (aN.IsPlaying(aState.clip.name))
                {
                    bPlay = true;
                    break;
                }
            }
        }
        return bPlay;
    }

    public bool IsAnyAnimationPlay(Animation aN)
    {
        bool bPlay = false;

        if (null == aN)
        {
            UnityEngine.Debug.Log("There is no Animation: ");
            return false;
        }
        if (aN.GetClipCount() > 0)
        {
            foreach (AnimationState aState in aN)
            {
                if (aN.IsPlaying(aState.clip.name))
                {
                    bPlay = true;
                    break;
                }
            }
        }
        return bPlay;
    }

    public string LastClipName
    {
        get { return m_lastClipName; }
        set { m_lastClipName = value; }
    }

    public static string GetClipName(RoleAnimClipState ec)
    {
        // Example: stan is the fifth value, 4, so it gives "stan".
        return clipNameList[(byte)ec];
    }
}
