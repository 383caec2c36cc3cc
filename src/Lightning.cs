/*
 * Lazily created shared instance that applies a lightning hit to one car and returns early on
 * null.
 */
using UnityEngine;

public class Lightning
{
	private static Lightning instance;
	
	public static Lightning Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Lightning();
			}
			return instance;
		}
	}
	
	public void Flashing(Car car)
	{
		if (null == car)
		{
			return;
		}
		
		car.HitByLightning();
	}
}
