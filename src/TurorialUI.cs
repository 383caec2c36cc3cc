/*
 * Drives a tutorial hint. InitUI caches the hand, arrow and words objects under Tutorial and sets
 * the first phase. ShowTutorialUI toggles those objects and restarts the phase clock. UpdateUI,
 * while shown, eases the hand from its middle start up to the top and then keeps bouncing it
 * between bottom and top.
 */
using UnityEngine;

public class TurorialUI : ISceneUI {
	
	private enum MOVE_DIR{
		NONE=0,
		MID_TO_TOP=1,
		TOP_TO_BOTTOM,
		BOTTOM_TO_TOP,
	}
	
	bool showUI = false;
	MOVE_DIR moveDir;
	GameObject hand;
	GameObject words;
	GameObject arrow;
	
	float startTime;
	float currentTime;
	
	public float moveSpeed = 3;
	
	private static Vector3 handOriPos = new Vector3(84,-67,-50);
	private static Vector3 topOriPos = new Vector3(84,40,-50);
	private static Vector3 bottomOriPos = new Vector3(84,-162,-50);
	
	/// <summary>
	/// Like moveDir, this position is not reset by ShowTutorialUI, so showing the hint again
	/// resumes the current phase from where the hand stopped.
	/// </summary>
	private Vector3 currentPos = handOriPos;
	
	void Start () {
	
	}
	
	#region ISceneUI implementation
	
	public void InitUI (Transform transform)
	{
		hand = transform.Find("Tutorial/hand").gameObject;
		arrow = transform.Find("Tutorial/arrow").gameObject;
		words = transform.Find("Tutorial/words").gameObject;
		moveDir = MOVE_DIR.MID_TO_TOP;
	}
	
	
	public void ShowTutorialUI(bool show)
	{
		showUI = show;
		hand.SetActive(showUI);
		arrow.SetActive(showUI);
		words.SetActive(showUI);
		if(show)
		{
			startTime = Time.time;
			currentTime = startTime;
		}
	}
	
	public void UpdateUI ()
	{
		if(showUI)
		{
			switch(moveDir)
			{
			case MOVE_DIR.MID_TO_TOP:
				{
					currentTime += Time.deltaTime;
					// The factor (elapsed × moveSpeed) grows every frame and Lerp clamps it at 1,
					// so with moveSpeed 3 the hand lands exactly on the target about a third of a
					// second into the phase, letting the equality check switch phases.
					currentPos = Vector3.Lerp(currentPos, topOriPos, (currentTime-startTime)*moveSpeed);
					if(currentPos == topOriPos)
					{
						moveDir = MOVE_DIR.TOP_TO_BOTTOM;
						startTime = Time.time;
						currentTime = startTime;
					}
				}
				break;
			case MOVE_DIR.TOP_TO_BOTTOM:
				{
					currentTime += Time.deltaTime;
					currentPos = Vector3.Lerp(currentPos, bottomOriPos, (currentTime-startTime)*moveSpeed);
					if(currentPos == bottomOriPos)
					{
						moveDir = MOVE_DIR.BOTTOM_TO_TOP;
						startTime = Time.time;
						currentTime = startTime;
					}
				}
				break;
			case MOVE_DIR.BOTTOM_TO_TOP:
				{
					currentTime += Time.deltaTime;
					currentPos = Vector3.Lerp(currentPos, topOriPos, (currentTime-startTime)*moveSpeed);
					if(currentPos == topOriPos)
					{
						// Reaching the top from below returns to TOP_TO_BOTTOM, so after the first
						// climb the hand alternates between bottom and top indefinitely.
						moveDir = MOVE_DIR.TOP_TO_BOTTOM;
						startTime = Time.time;
						currentTime = startTime;
					}
				}
				break;
			default:
				break;
			}
			hand.transform.localPosition = currentPos;
		}
	}
	
	#endregion
}
