/*
 * A thunder cloud that rides above the car holding it and passes to another car on contact.
 * CreateThunderCloud attaches it to a first car. Each frame, Update hands it to m_CollideCar once
 * the holder has had it for more than a second, keeps it above a child point of the holder, and
 * removes it if the holder turns transparent. When LIFE_TIME runs out it strikes the holder
 * through SkillManager.LightningSelf. Transfer does the hand-over directly and resets the same
 * timer.
 */
using UnityEngine;
using RaceTrack;

public class ThunderCloud : Prop
{
    /// <summary>
    /// Seconds a holder keeps the cloud before it strikes; m_CreatedTime resets on every hand-over,
    /// so each new holder gets the full time.
    /// </summary>
    public static float LIFE_TIME = 10f;
    private Car m_PlayerCar;
    private Transform m_Pro01;

	// Use this for initialization
	void Start () 
    {
        // The child renderer is shown with shadows off.
        Renderer r = gameObject.GetComponentInChildren<Renderer>();
        if (null != r)
        {
            r.enabled = true;
            r.receiveShadows = false;
            r.castShadows = false;
        }
        PlaySound(52901, 1);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (null != m_PlayerCar && null != m_PlayerCar.m_CollideCar)
        {
            // In online mode only the hero's side performs and broadcasts the hand-over, and it
            // clears the collision so the hand-over is not repeated next frame. Offline, the
            // collision stays pending until more than a second has passed.
            if (AppMain.Instance.IsOnlineMode)
            {
                if (m_PlayerCar.isHero)
                {
                    if (m_CreatedTime > 1.0f)
                    {
                        SendMessageHandler.Instance.BroadCastThunderCloundTransfer(m_PlayerCar, m_PlayerCar.m_CollideCar);
                        m_PlayerCar.DisappearThunderCloud();
                        Car newCar = m_PlayerCar.m_CollideCar;
                        m_PlayerCar = newCar;
                        m_PlayerCar.m_Thunder = this;
                        m_PlayerCar.UseThunderCloud();
                        m_CreatedTime = 0.0f;
                        m_Pro01 = m_PlayerCar.transform.Find("car/root/pro01");
                    }
                    m_PlayerCar.m_CollideCar = null;
                }
            }
            else
            {
                if (m_CreatedTime > 1.0f)
                {
                    m_PlayerCar.DisappearThunderCloud();
                    Car newCar = m_PlayerCar.m_CollideCar;
                    m_PlayerCar.m_CollideCar = null;
                    m_PlayerCar = newCar;
                    m_PlayerCar.UseThunderCloud();
                    m_CreatedTime = 0.0f;
                    m_Pro01 = m_PlayerCar.transform.Find("car/root/pro01");
                }
            }
        }
        

        if (null != m_PlayerCar)
        {
            if (null == m_Pro01)
            {
                m_Pro01 = m_PlayerCar.transform.Find("car/root/pro01");
            }

            if (null != m_Pro01)
            {
                // Height follows the child point, raised by 0.8 per unit of its grandparent's y
                // scale above 1, then by 2 more; a scale of 1.5 adds 0.4.
                Vector3 pos = new Vector3(m_PlayerCar.transform.position.x,
                                          (m_Pro01.position.y + ((m_Pro01.parent.parent).transform.localScale.y - 1) * 0.8f),
                                          m_PlayerCar.transform.position.z);

                gameObject.transform.position = pos + new Vector3(0, 2f, 0);
            }
        }

        // A transparent holder removes the cloud at once, without lightning, and the timer is
        // skipped for this frame.
        if (null != m_PlayerCar && (m_PlayerCar.carState & (uint)eCarState.CAR_STATE_TRANSPARENT) != 0U)
        {
            if (null != m_Audio)
            {
                m_Audio.Stop();
                SoundManager.Instance.RemoveAudio(m_Audio);
            }
            if (null != m_PlayerCar)
            {
                m_PlayerCar.DisappearThunderCloud();
            }
            TSingleton<PropManager>.Instance.Release(ePropType.THUNDER_CLOUD, this);
            Destroy(gameObject);
            return;
        }

		// When the time runs out, the audio is stopped, the holder is cleared and struck, and the
		// cloud is released to PropManager before it is destroyed.
		m_CreatedTime += Time.deltaTime;
		if(m_CreatedTime >= LIFE_TIME)
		{
            if (null != m_Audio)
            {
                m_Audio.Stop();
                SoundManager.Instance.RemoveAudio(m_Audio);
            }
            if (null != m_PlayerCar)
            {
                m_PlayerCar.DisappearThunderCloud();
            }
			SkillManager.Instance.LightningSelf(m_PlayerCar);
            TSingleton<PropManager>.Instance.Release(ePropType.THUNDER_CLOUD, this);
            Destroy(gameObject);
		}
	}

    public void CreateThunderCloud(Car car)
    {
        if (null == car)
        {
            return;
        }
        m_PlayerCar = car;
        m_PlayerCar.m_Thunder = this;
        m_Pro01 = m_PlayerCar.transform.Find("car/root/pro01");
        car.UseThunderCloud();
    }

    /// <summary>
    /// Hands over without the one-second check. m_PlayerCar must already be set, because the
    /// current holder is cleared first.
    /// </summary>
    public void Transfer(Car destCar)
    {
        if (null == destCar)
        {
            return;
        }
        m_PlayerCar.DisappearThunderCloud();
        m_PlayerCar = destCar;
        m_PlayerCar.m_Thunder = this;
        m_PlayerCar.m_CollideCar = null;
        m_PlayerCar.UseThunderCloud();
        m_CreatedTime = 0.0f;
        m_Pro01 = m_PlayerCar.transform.Find("car/root/pro01");
    }
}
