/*
 * Turns raw touches into at most one gesture per CheckSwap call: a forward swipe, a backward swipe
 * or a tap. Each finger that begins outside the visible UI rectangles and the pause rectangle gets
 * an entry in Touch2DeltaDistance. Its movement is summed while it moves, and its total vertical
 * travel is judged when it ends. After any gesture, a 0.5 s cool-down blocks further checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GestureChecker 
{
	const float MAX_COOL_TIME = 0.5f;
	
	// for swap judgement
    float swapCoolDown = 0f;
    Dictionary<int, Vector2> Touch2DeltaDistance = new Dictionary<int, Vector2>();
	
	public GameObject breakUI;
	public GameObject driftUI;
	public GameObject sliderUI;
	public Rect breakRect = new Rect(0,0,0,0);
	public Rect driftRect = new Rect(0,0,0,0);
	public Rect sliderRect = new Rect(0,0,0,0);
	public Rect pauseRect = new Rect(0,0,0,0);
	
	bool SwapReady()
	{
		// The cool-down shrinks only on calls to CheckSwap. While it runs, no touches are read, so
		// touch phases during that time are not seen.
		swapCoolDown -= Time.deltaTime;
		if (swapCoolDown >= 0)
			return false;
		return true;
	}
	
	/// <summary>
	/// Checks the swap.
	/// </summary>
	/// <returns>
	/// 1:前滑
	/// 2:后滑
	/// 3:Tap
	/// 0:无操作
	/// </returns>
	public int CheckSwap()																			
	{
		if (AppMain.Instance.Pause)
			return 0;
		
		// for preventing mis-swap
        if (!SwapReady())
			return 0;

		// for detecting fling
		int forwardSwap = CheckAnyFingureSwapAndDirection();
		
		switch(forwardSwap)
		{
		case 1:
			Debug.Log("CheckSwap : forward");
			swapCoolDown = MAX_COOL_TIME;
			break;
		case 2:
			Debug.Log("CheckSwap : backward");
			swapCoolDown = MAX_COOL_TIME;
			break;
		case 3:
			Debug.Log("CheckSwap : Tap");
			swapCoolDown = MAX_COOL_TIME;
			break;
		}
		
		return forwardSwap;
	}
	
	/// <summary>
	/// Checks the any fingure swap and direction.
	/// </summary>
	/// <returns>
	/// 1：往上滑 	（但是已经不用作刹车键了）
	/// 2: 往下滑	（刹车）
	/// 3: TAP		（漂移）
	/// 0：无操作
	/// </returns>
	int CheckAnyFingureSwapAndDirection()
	{
		Vector2 deltaPosition = Vector2.zero;
		bool bForwardSwap = false;
		bool bBackwardSwap = false;
		bool bTap = false;

		foreach( Touch touch in Input.touches )
		{
			switch( touch.phase )
			{
			case TouchPhase.Began:
				// A finger that starts over a visible button area or the pause area is never
				// tracked, so its motion cannot become a gesture. The rects must use the same
				// screen coordinates as touch.position.
				bool bNotInDriftRange = true;
				if (breakUI != null && breakUI.active)
				{
					if (breakRect.Contains(touch.position))
					{
						bNotInDriftRange = false;
					}
				}
				if (driftUI != null && driftUI.active)
				{
					if (driftRect.Contains(touch.position))
					{
						bNotInDriftRange = false;
					}
				}
				if (sliderUI != null && sliderUI.active)
				{
					if (sliderRect.Contains(touch.position))
					{
						bNotInDriftRange = false;
					}					
				}
				if (pauseRect.Contains(touch.position))
				{
					bNotInDriftRange = false;
				}
				
				// for detecting fling
				if (bNotInDriftRange && !Touch2DeltaDistance.ContainsKey(touch.fingerId)) 
				{
					Touch2DeltaDistance.Add(touch.fingerId, Vector2.zero);
				}
				
				break;
				
			case TouchPhase.Moved:
				deltaPosition = touch.deltaPosition;

				// for detecting fling
				if (Touch2DeltaDistance.ContainsKey(touch.fingerId)) 
				{
					Vector2 delta_distance = Touch2DeltaDistance[touch.fingerId];
					Touch2DeltaDistance[touch.fingerId] = delta_distance + deltaPosition;
				}
				break;
			case TouchPhase.Ended:
				
				/// for detecting fling
				if (Touch2DeltaDistance.ContainsKey(touch.fingerId)) 
				{
					Vector2 delta_distance = Touch2DeltaDistance[touch.fingerId];
					Touch2DeltaDistance.Remove(touch.fingerId);
					
					// Judged on total vertical travel in pixels. A travel of 20 or more is
					// forward, -20 or less is backward, and less than 5 either way is a tap, so a
					// travel of 12 is none of these.
					if (delta_distance.y >= 20.0f)
					{
						swapCoolDown = MAX_COOL_TIME;
						bForwardSwap = true;					
					}
					if (delta_distance.y <= -20.0f)
					{
						swapCoolDown = MAX_COOL_TIME;
						bBackwardSwap = true;
					}
					if( (delta_distance.y>-5.0f && delta_distance.y < 5.0f) ||
					   delta_distance.x > -5.0f && delta_distance.x < -5.0f)
					{
						swapCoolDown = MAX_COOL_TIME;
						bTap = true;						
					}
				}
				break;
			case TouchPhase.Canceled:
				/// for detecting fling
				if (Touch2DeltaDistance.ContainsKey(touch.fingerId)) 
				{
					Touch2DeltaDistance.Remove(touch.fingerId);
				}				
				break;
				
			default:
				break;
			}
		}
		
		// When several fingers end in the same call, forward wins over backward, and backward wins
		// over tap.
		if (bForwardSwap)
			return 1;
		if (bBackwardSwap)
			return 2;
		if (bTap)
			return 3;
		
		return 0;
	}	
	
	public Vector2[] GetTouchPoints()
	{
		Vector2[] touchPoints;
		int NumOfGesturePoints = Input.touchCount;
		touchPoints = new Vector2[NumOfGesturePoints];
		for (int i = 0; i < NumOfGesturePoints; ++i) 
		{
			touchPoints[i] = Input.GetTouch(i).position;
			// Flips y to a top-left origin, so on a 480-pixel-high screen a touch at y 100 becomes
			// 380.
			touchPoints[i].y = Screen.height - touchPoints[i].y;
		}
		return touchPoints;
	}
	
	public void Reset()
	{
		// The rects are kept. With the UI references cleared, the break, drift and slider areas
		// stop blocking touches until they are set again.
		Touch2DeltaDistance.Clear();
		breakUI = null;
		driftUI = null;
		sliderUI = null;
	}
	
}
