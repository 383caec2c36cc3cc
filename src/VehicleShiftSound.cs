/*
 * Plays each of three shift sounds at most once until Reset. Each play method starts its sound
 * only when its flag is clear, then sets the flag. Reset clears all three flags so the sounds can
 * play again.
 */
using UnityEngine;

public class VehicleShiftSound
{
    public const int SoundNormal = 40003;
    public const int SoundSmallFire = 40011;
    public const int SoundBigFire = 40012;

    private bool SoundNormalPlaying;
    private bool SoundSmallFirePlaying;
    private bool SoundBigFirePlaying;

    /// <summary>
    /// Repeat calls before Reset stay silent; they do not restart the sound.
    /// </summary>
    public void PlayShiftNormal()
    {
        if (!SoundNormalPlaying)
        {
            SoundManager.Instance.PlaySoundEx(SoundNormal);
        }
        SoundNormalPlaying = true;
    }


    public void PlayShiftSmallFire()
    {
        if (!SoundSmallFirePlaying)
        {
            SoundManager.Instance.PlaySoundEx(SoundSmallFire);
        }
        SoundSmallFirePlaying = true;
    }

    public void PlayShiftBigFire()
    {
        if (!SoundBigFirePlaying)
        {
            SoundManager.Instance.PlaySoundEx(SoundBigFire);
        }
        SoundBigFirePlaying = true;
    }

    public void Reset()
    {
        SoundNormalPlaying = false;
        SoundSmallFirePlaying = false;
        SoundBigFirePlaying = false;
    }
}
