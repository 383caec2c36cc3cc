/*
 * Trigger volume that speeds up a car when it enters, with a cooldown so the same pad does not
 * boost it again at once.
 */
using UnityEngine;

public class SpeedUpTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.gameObject.layer = (int)Layer_Mask.LM_Other;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		bool conditionLatestRun = false;
        Car car = Misc.CarUtil.FindCarInCollision(other);
		if (null != car)
		{
            if (!car.CheckSpeedUpCondition())
            {
                return;
            }

			if(car.currentTouchSpeedUp != this.transform)
			{
				conditionLatestRun = true;
			}

			// The same pad boosts again only after 0.75 s: touched at 10.0, a re-entry at 10.5 is
			// ignored and one at 10.8 boosts. A different pad boosts at once.
			if(Time.time - car.lastTimeTouchSpeedUp > 0.75f)
			{
				conditionLatestRun = true;
			}

			if(!conditionLatestRun)
			{
				return;
			}

			car.AccelerateCar(1.0f);

			car.lastTimeTouchSpeedUp = Time.time;
			
			car.currentTouchSpeedUp = this.transform;
		}
	}
}
