/*
 * Two-step camera fade with iTween. FadeInAndOut darkens fully over one second. FadeInCompleteFun
 * then switches to the main camera and fades back after a one-second delay. FadeOutCompleteFun
 * finally sets AniState, so AutoCamera runs its path animation.
 */
using System.Collections;
using UnityEngine;

public class FadeOutAndInCallBack : MonoBehaviour
{
	public void FadeInAndOut()
	{
		Hashtable hashtable = new Hashtable();
		iTween.CameraFadeAdd();
		hashtable["time"] = 1f;
		hashtable["amount"] = 1f;
		// iTween calls the callback by name on oncompletetarget, so the method names must match
		// exactly.
		hashtable["oncomplete"] = "FadeInCompleteFun";
		hashtable["oncompletetarget"] = gameObject;
		iTween.CameraFadeTo(hashtable);
	}

	public void FadeInCompleteFun()
	{
		CameraManager.instance.ChangeMainCamera();
		Hashtable hashtable = new Hashtable();
		hashtable["delay"] = 1f;
		hashtable["amount"] = 0f;
		hashtable["time"] = 1f;
		hashtable["oncomplete"] = "FadeOutCompleteFun";
		hashtable["oncompletetarget"] = gameObject;
		iTween.CameraFadeTo(hashtable);
	}

	public void FadeOutCompleteFun()
	{
		CameraManager.instance.SetMainState(CameraManager.MainCameraState.AniState);
	}
}
