/*
 * Short-lived blast area spawned by the Explode of Bomb and FSphere. DropAtPosition places it and
 * plays its sound. Each Update checks monsters and other props within 8 units. While m_CreatedTime
 * is below 0.6, it also hits each car within 10 units. Once m_CreatedTime passes 1 second, it
 * returns itself to PropManager and destroys its object.
 */
using UnityEngine;
using System.Collections.Generic;


public class BombEffect : Prop
{
	/// <summary>
	/// Cars already hit, so that each car is hit at most once per blast.
	/// </summary>
	List<Car> m_Cars = new List<Car>();
	void Start ()
	{
		Renderer BombRenderer = gameObject.GetComponentInChildren<Renderer>();
		if (null != BombRenderer)
		{
			BombRenderer.receiveShadows = false;
			BombRenderer.castShadows = false;
		}

		InitDistanceToCamera();
	}
	
	void Update ()
	{
		UpdateDistanceToCamera();
		UpdateVisible();

		CheckCollidWithMonster(8.0f);
		CheckCollideWithOtherProps(8.0f);
		
		if (m_CreatedTime < 0.6f)
		{
			//震动半径10米范围内的车都被撞
			for (int i=0; i<TSingleton<CarManager>.Instance.GetCarCount(); i++)
			{
				Car car = TSingleton<CarManager>.Instance.GetCarByIndex(i);
	            if (null != car && !m_Cars.Contains(car))
	            {
	                if ((car.transform.position - transform.position).magnitude < 10.0f)
	                {
	                    //被炸到
	                    car.HitByBomb();
						m_Cars.Add(car);
	                }
	            }
			}
		}
		
		m_CreatedTime += Time.deltaTime;
		if (m_CreatedTime > 1f)
		{
			TSingleton<PropManager>.Instance.Release(ePropType.BOMB_EFFECT, this);
			SoundManager.Instance.RemoveAudio(m_Audio);
			Destroy(gameObject);
		}
	}
	
	public void DropAtPosition(Vector3 vPosd)
	{
		transform.position = vPosd;
		// Start is run at once so the renderer and camera-distance setup happen before the first
		// Update.
		Start();

		m_bitUpdateFlag = 16;
		
		UpdateDistanceToCamera();
		UpdateVisible();
		
		PlaySound(51602,1);
	}
}
