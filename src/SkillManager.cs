/*
 * Turns a car's held prop into its in-race effect and keeps the car's prop slots in RaceSceneData
 * in step. UseProp is the entry point. It first tries to throw a banana or tortoise already
 * equipped on the car through PropManager. Failing that, it broadcasts the selected prop for the
 * hero, has PropManager equip three-packs, and routes every other type through Discharge to a
 * per-type effect method. It then steps the selProp/altProp pair down and writes it back. DropProp
 * scatters props on the ground around a car at random points chosen by GetThrowAtPos.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkillManager
{
	private const float RETARD_TIME = 3f;
	private const float BOOST_DURATION = 3f;
	private const float BOOST_RATIO = 0.3f;
	private const float SHIELD_DURATION = 5f;
	/// <summary>
	/// Shared instance; the private constructor sets it on first creation and Instance returns it.
	/// </summary>
	private static SkillManager instance;
	private ArrayList instanceList;
	/// <summary>
	/// Result of looking up the object named MainCamera, cached on the first missile launch and
	/// reused by later ones.
	/// </summary>
	private GameObject m_MainCamera;
	
	#region standard
	/// <summary>
	/// Private, so instances come only from Instance; it registers itself only while no instance is
	/// stored, so a second construction leaves the stored one unchanged.
	/// </summary>
	private SkillManager()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	public static SkillManager Instance
	{
		get
		{
			// On first access the constructor stores itself into instance, which is why the result
			// of the new-expression is not kept.
			if(instance == null)
			{
				new SkillManager();
			}
			
			return instance;
		}
	}
	#endregion 
	
	/// <summary>
	/// Replaces instanceList with an empty list, dropping anything a previous call left in it.
	/// </summary>
	public void Init()
	{	
		instanceList = new ArrayList();
	}
	
	/// <summary>
	/// True when PropManager reports at least one prop equipped for the car's name; otherwise true
	/// only when the car's race data holds a selected prop other than NONE. A null car gives false.
	/// </summary>
	public bool HasProp(Car car)
	{
		if(null == car)
		{
			return false;
		}

		if(TSingleton<PropManager>.Instance.Equiped(car.name) > 0)
		{
            return true;
		}
		else
		{
			PlayerData updateData = new PlayerData();
			// The car's race data is filled through ref, keyed by its ID cast to ulong.
			RaceSceneData.GetPlayerData((ulong)car.ID, ref updateData);
			if(updateData.selProp != ePropType.NONE)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	/*if throwForward==true, throw; else throw backward.*/
	public void UseProp(Car car, bool throwForward)
	{
		if(null == car)
		{
			return;
		}

		Vector3 vDir;
		Vector3 vSpeed;
		// Both branches take the same global velocity; only the direction is negated for a
		// backward throw.
		if(throwForward)
		{
			vDir = car.gameObject.transform.forward;
			vSpeed = car.GetVecGlobal();
		}
		else
		{
			vDir = -car.gameObject.transform.forward;
			vSpeed = car.GetVecGlobal();
		}

		PlayerData updateData = new PlayerData();
		RaceSceneData.GetPlayerData((ulong)car.ID, ref updateData);

		// Unless the selected prop is THUNDER_CLOUD, props already equipped on the car take
		// priority, first a banana, then a tortoise, and a success ends the call without touching
		// the slots. The true flag makes those throw methods return false when nothing is
		// equipped, so control falls through to the selected prop.
		if(updateData.selProp != ePropType.THUNDER_CLOUD)
		{
			if(ThrowBanana(car, vDir, vSpeed, true))
			{
				if(car.isHero)
				{
					// Equipped throws broadcast -1 as the last argument, while the selected-prop
					// path below passes an ID from PropIDManager.
					SendMessageHandler.Instance.BroadcastUseProp(ePropType.BANANA, throwForward, car.ID, -1);
				}
				return;
			}
			if(ThrowTortoise(car, vDir, vSpeed, ePropType.TORTOISE, true))
			{
				if(car.isHero)
				{
					SendMessageHandler.Instance.BroadcastUseProp(ePropType.TORTOISE, throwForward, car.ID, -1);
				}
				return;
			}

		}

		if(updateData.selProp != ePropType.NONE)
		{
            if (car.isHero)
            {
                // The tutorial flag is saved only on the hero and for any selected prop except
                // THUNDER_CLOUD.
                if (LocalUserConfig.Instance.CanShowTutorial
					&& updateData.selProp != ePropType.THUNDER_CLOUD)
                {
					LocalUserConfig.Instance.SaveCanUseProp();
                }
                SendMessageHandler.Instance.BroadcastUseProp(updateData.selProp, throwForward, car.ID, PropIDManager.Instance.GetID(car));
            }

            // Three-packs are not fired here; PropManager equips three items on the car, which
            // later UseProp calls can then take through the equipped branch of ThrowBanana or
            // ThrowTortoise.
            if (updateData.selProp == ePropType.BANANA_THREE)
            {
                    TSingleton<PropManager>.Instance.EquipBanana(car, 3);
            }
            else if (updateData.selProp == ePropType.TORTOISE_RED_THREE)
            {
                    TSingleton<PropManager>.Instance.EquipTortoise(car, 3, ePropType.TORTOISE_RED);
            }
            else if (updateData.selProp == ePropType.TORTOISE_GREEN_THREE)
            {

                    TSingleton<PropManager>.Instance.EquipTortoise(car, 3, ePropType.TORTOISE_GREEN);
            }
            else
            {
			    Discharge(updateData.selProp, car, vDir, vSpeed);
            }
			
			// Steps the slots down after use: MUSHROOM_TWO becomes MUSHROOM_ONE, MUSHROOM_THREE
			// becomes MUSHROOM_TWO, MUSHROOM_GOLDERN is kept, THUNDER_CLOUD moves into altProp
			// while selProp clears, and any other type clears both. Example: three mushrooms used
			// once leave both slots at MUSHROOM_TWO.
			if(updateData.selProp == ePropType.MUSHROOM_TWO)
			{
				updateData.selProp = updateData.altProp = ePropType.MUSHROOM_ONE;
			}
			else if(updateData.selProp == ePropType.MUSHROOM_THREE)
			{
				updateData.selProp = updateData.altProp = ePropType.MUSHROOM_TWO;
				if(car.isHero)
				{
					// For MUSHROOM_THREE the hero's prop display is cleared first, then set again
					// from altProp further down.
					SceneUIManager.Instance.ShowProp(ePropType.NONE);
				}
			}
			else if(updateData.selProp == ePropType.MUSHROOM_GOLDERN)
			{
				updateData.selProp = updateData.altProp = ePropType.MUSHROOM_GOLDERN;
			}
            	else if((updateData.selProp == ePropType.NONE) || (updateData.selProp == ePropType.THUNDER_CLOUD))
			{
				updateData.altProp = updateData.selProp;
				updateData.selProp = ePropType.NONE;
			}
			else
			{
				updateData.selProp = ePropType.NONE;
				updateData.altProp = ePropType.NONE;
			}		

			// Writing the stepped-down slots back lets the next HasProp or UseProp see the reduced
			// prop.
			RaceSceneData.SetPlayerData((ulong)car.ID, updateData);
			
			if(car.isHero)
			{
				SceneUIManager.Instance.ShowProp(updateData.altProp);
			}
		}
	}
	
	/// <summary>
	/// Throws a sphere from PropManager along the given path when one is handed out; on the server
	/// the same four parameters are also broadcast, whether or not a sphere was spawned locally.
	/// </summary>
	public void FireSphere(Vector3 fromPos, Vector3 destPos, float speed, float time)
	{
		Prop prop = null;//garbge
        TSingleton<PropManager>.Instance.FireSphere(out prop);
		if(null != prop)
		{
            ((FSphere)prop).ThrowFromPos(fromPos, destPos, speed, time);
		}
		
		if(AppMain.Instance.IsServer)
		{
			SendMessageHandler.Instance.BroadCastFireSphere(fromPos, destPos, speed, time);
		}
	}

    #region Get Drop Vector
    /// <summary>
    /// Picks a random drop point near the transform. Random.Range(0, 900) yields 0 to 899, so the
    /// right flag is 1 for values above 600 (299 of 900) and the forward flag for 600 or more (300
    /// of 900). dir adds forward and right by these flags and is normalized; when both flags are 0
    /// it stays the zero vector.
    /// </summary>
    private bool GetThrowAtPos(Transform transform, ref Vector3 pos, ref Vector3 dir, float delta)
    {
        int iRandLeft = UnityEngine.Random.Range(0, 900);
        int iLeftSign = (iRandLeft > 600) ? 1 : 0;

        int iRandFront = UnityEngine.Random.Range(0, 900);
        int iFrontSign = (iRandFront >= 600) ? 1 : 0;

        dir = ((iFrontSign * transform.forward) + (iLeftSign * transform.right)).normalized;

        // hs shifts all three axes equally by Mathf.Cos of delta * 90, taken in radians; delta 0
        // gives a shift of 1 on each axis.
        Vector3 hs = Mathf.Cos(delta * 90) * Vector3.one;
        Vector3 p = transform.position + transform.up + dir;
        pos = p;
        // Height comes from the height map at the offset point, raised by 2 plus delta, and the hs
        // shift is added after that; the method always returns true.
        pos.y = HeightMapManager.Instance.Height(pos.x, pos.z) + 2.0f + delta;
        pos = pos + hs;

        return true;
    }

    /// <summary>
    /// Each dropped item gets its own GetThrowAtPos point and is passed with speed 30 to the
    /// matching Drop method. Packs drop one single item per count, and the middle item (i == 1)
    /// uses delta 0.5, which changes its height and shift. Unlisted types drop nothing.
    /// </summary>
    public void DropProp(Car car, ePropType type)
    {
        float speed = 30;
        Vector3 pos = new Vector3();
        Vector3 dir = new Vector3();
        switch (type)
        {
            case ePropType.CHEAT_BOX:
                GetThrowAtPos(car.transform, ref pos, ref dir, 0);
                DropCheatBox(car, pos, dir, speed);
                break;
            case ePropType.BANANA:
                GetThrowAtPos(car.transform, ref pos, ref dir, 0);
                DropBanana(car, pos, dir, speed);
                break;
            case ePropType.BANANA_THREE:
                for(int i = 0; i < 3; ++i)
                {
                    GetThrowAtPos(car.transform, ref pos, ref dir, (i == 1) ? 0.5f : 0f);
                    DropBanana(car, pos, dir, speed);
                }
                
                break;
            case ePropType.TORTOISE_RED:
            case ePropType.TORTOISE_GREEN:
                GetThrowAtPos(car.transform, ref pos, ref dir, 0);
                DropTortoise(car, type, pos, dir, speed);
                break;
            // Tortoise three-packs drop single tortoises of the matching colour.
            case ePropType.TORTOISE_GREEN_THREE:
                for (int i = 0; i < 3; ++i)
                {
                    GetThrowAtPos(car.transform, ref pos, ref dir, (i == 1) ? 0.5f : 0f);
                    DropTortoise(car, ePropType.TORTOISE_GREEN, pos, dir, speed);
                }
                break;
            case ePropType.TORTOISE_RED_THREE:
                for (int i = 0; i < 3; ++i)
                {
                    GetThrowAtPos(car.transform, ref pos, ref dir, (i == 1) ? 0.5f : 0f);
                    DropTortoise(car, ePropType.TORTOISE_RED, pos, dir, speed);
                }
                break;
            case ePropType.MUSHROOM_ONE:
                GetThrowAtPos(car.transform, ref pos, ref dir, 0);
                DropMushroom(car, pos, dir, speed);
                break;
            case ePropType.MUSHROOM_TWO:
                for (int i = 0; i < 2; ++i)
                {
                    GetThrowAtPos(car.transform, ref pos, ref dir, (i == 1) ? 0.5f : 0f);
                    DropMushroom(car, pos, dir, speed);
                }
                break;
            case ePropType.MUSHROOM_THREE:
                for (int i = 0; i < 3; ++i)
                {
                    GetThrowAtPos(car.transform, ref pos, ref dir, (i == 1) ? 0.5f : 0f);
                    DropMushroom(car, pos, dir, speed);
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region Effect
    /// <summary>
    /// Maps a selected prop type to its effect. UseProp handles the three-packs before reaching
    /// this point, and unlisted types only produce the log line.
    /// </summary>
    private void Discharge(ePropType type, Car car, Vector3 vDir, Vector3 vSpeed)
	{
		Debug.Log("UseProp: " + car.name + " uses " + type);
		switch(type)
		{
			case ePropType.MISSILE:		LaunchMissile(car); break;
			// The false flag makes ThrowBanana take a new banana from PropManager instead of an
			// equipped one.
			case ePropType.BANANA:		ThrowBanana(car, vDir, vSpeed, false); break;
			case ePropType.TORTOISE_RED: case ePropType.TORTOISE_GREEN: ThrowTortoise(car, vDir, vSpeed, type, false); break;
			case ePropType.TORTOISE_BLUE:	 UseBlueTortoise(car, vDir, vSpeed); break;
			case ePropType.MUSHROOM_ONE: case ePropType.MUSHROOM_TWO: case ePropType.MUSHROOM_THREE: {UseMushroom(car, false);} break;
			case ePropType.MUSHROOM_GOLDERN: UseMushroom(car, true); break;
			case ePropType.LUCKY_STAR:	UseLuckyStar(car); break;
			case ePropType.BOMB:		UseBomb(car, vDir, vSpeed); break;
			case ePropType.LIGHTNING:	UseLightning(car); break;
			case ePropType.CUTTLE_FISH:	UseCuttleFish(car); break;
			case ePropType.MUSHROOM_BIG:	UseBigMushroom(car); break;
			case ePropType.CHEAT_BOX:	UseCheatBox(car, vDir, vSpeed); break;
			case ePropType.THUNDER_CLOUD:	UseThunderCloud(car); break;
			case ePropType.QUAKE:  UseEarthQuake(car); break;
			default:
			break;
		}
	}

	/// <summary>
	/// Takes a missile from PropManager; when one is returned, it is linked to the car and to the
	/// cached camera.
	/// </summary>
	private void LaunchMissile(Car car)
	{
		Prop prop = null;//garbge
		GameObject m = TSingleton<PropManager>.Instance.UseProp(car, ePropType.MISSILE, out prop);
		if((null != m))
		{
            #region MainCamera
            if (null == m_MainCamera)
            {
                m_MainCamera = GameObject.Find("MainCamera");
            }

            ((Missile)prop).SetCar(car, m_MainCamera);
            #endregion
		}
	}
	
	/// <summary>
	/// Places a new banana from PropManager at the given point; nothing happens when none is handed
	/// out.
	/// </summary>
	private void DropBanana(Car car, Vector3 pos, Vector3 vDir, float speed)
	{
		Prop prop = null;//garbge
        GameObject b = TSingleton<PropManager>.Instance.UseProp(car, ePropType.BANANA, out prop);
        if((null != b))
        {
            ((Banana)prop).DropAtPos(pos, vDir, speed);
        }	
	}

    ///vSpeed:the forward speed of car
    private bool ThrowBanana(Car car, Vector3 vDir, Vector3 vSpeed, bool fromCarBack)
    {
        // With fromCarBack, an equipped banana is thrown, and false is returned when there is none
        // so UseProp can fall through. Otherwise a new banana is requested, and true is returned
        // even when none was handed out.
        if (fromCarBack)
        {
            Banana prop = TSingleton<PropManager>.Instance.ThrowBanana(car.name);
            if (null != prop)
            {
                // Unity's Vector3 equality, which allows a tiny tolerance, decides the clip and
                // the last ThrowFromPos flag: the car's own forward counts as forward, and any
                // other vector, such as UseProp's negated forward, counts as backward. Here
                // forward throws start half a unit up and backward ones a full unit up.
                if (car.transform.forward == vDir)
                {
                    car.PlayAni("thrf");
                    Vector3 pos = car.transform.position + car.transform.right + 0.5f * car.transform.up;
                    prop.ThrowFromPos(pos, vDir, car.transform.right, vSpeed.magnitude, true);
                }
                else
                {
                    car.PlayAni("thrb");
                    Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
                    prop.ThrowFromPos(pos, vDir, car.transform.right, vSpeed.magnitude, false);
                }
                car.PlaySound(51001, 1);

                // The throw voice plays only for the hero, and only when its first role exists.
                if (car.isHero && car.GetRole(0) != null)
                {
                    car.GetRole(0).PlaySound(Role.THROW_PROP);
                }

                return true;
            }
            return false;
        }

        // New-banana path; here forward throws start one unit up, not half a unit as in the
        // equipped path.
        Prop p = null;//garbge
        GameObject b = TSingleton<PropManager>.Instance.UseProp(car, ePropType.BANANA, out p);
        if (b != null)
        {
            if (car.transform.forward == vDir)
            {
                car.PlayAni("thrf");
                Vector3 pos = car.transform.position + car.transform.right + 1.0f * car.transform.up;
                ((Banana)p).ThrowFromPos(pos, vDir, car.transform.right, vSpeed.magnitude, true);
            }
            else
            {
                car.PlayAni("thrb");
                Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
                ((Banana)p).ThrowFromPos(pos, vDir, car.transform.right, vSpeed.magnitude, false);
            }
            car.PlaySound(51001, 1);

            if (car.isHero && car.GetRole(0) != null)
            {
                car.GetRole(0).PlaySound(Role.THROW_PROP);
            }
        }
        return true;
    }
	
	/// <summary>
	/// Places a new tortoise of the given type at the given point, when PropManager hands one out.
	/// </summary>
	private void DropTortoise(Car car, ePropType type, Vector3 pos, Vector3 dir, float speed)
	{
        Prop prop = null;
        GameObject tortoise = TSingleton<PropManager>.Instance.UseProp(car, type, out prop);
        if (null != tortoise)
        {
            ((Tortoise)prop).DropAtPos(pos, dir, speed);
        }
	} 
	
	/// <summary>
	/// Same pattern as ThrowBanana: the surround flag picks an equipped tortoise and returns false
	/// when there is none, otherwise a new tortoise of the given type is requested and true is
	/// returned. The car object is also passed to ThrowFromPos.
	/// </summary>
	private bool ThrowTortoise(Car car, Vector3 vDir, Vector3 vSpeed, ePropType type, bool fromCarSurround)
    {
        if (fromCarSurround)
        {
            Tortoise prop = TSingleton<PropManager>.Instance.ThrowTortoise(car, car.name);
            if (null != prop)
            {
                if (car.transform.forward == vDir)
                {
                    car.PlayAni("thrf");
                    // In both paths, forward throws start 1.5 units up and backward ones one unit
                    // up.
                    Vector3 pos = car.transform.position + car.transform.right + 1.5f * car.transform.up;
                    prop.ThrowFromPos(car.gameObject, pos, vDir, car.transform.right, vSpeed.magnitude, true);
                }
                else
                {
                    car.PlayAni("thrb");
                    Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
                    prop.ThrowFromPos(car.gameObject, pos, vDir, car.transform.right, vSpeed.magnitude, false);
                }
                car.PlaySound(51201, 1);

                if (car.isHero && car.GetRole(0) != null)
                {
                    car.GetRole(0).PlaySound(Role.THROW_PROP);
                }
                return true;
            }
            return false;
        }

        Prop p = null;//garbge
        GameObject b = TSingleton<PropManager>.Instance.UseProp(car, type, out p);
        if (b != null)
        {
            if (car.transform.forward == vDir)
            {
                car.PlayAni("thrf");
                Vector3 pos = car.transform.position + car.transform.right + 1.5f * car.transform.up;
                ((Tortoise)p).ThrowFromPos(car.gameObject, pos, vDir, car.transform.right, vSpeed.magnitude, true);
            }
            else
            {
                car.PlayAni("thrb");
                Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
                ((Tortoise)p).ThrowFromPos(car.gameObject, pos, vDir, car.transform.right, vSpeed.magnitude, false);
            }
            car.PlaySound(51201, 1);
            
            if (car.isHero && car.GetRole(0) != null)
            {
                car.GetRole(0).PlaySound(Role.THROW_PROP);
            }
        }
        return true;
    }
	
	/// <summary>
	/// Each dropped mushroom is a single MUSHROOM_ONE, whichever pack it came from.
	/// </summary>
	private void DropMushroom(Car car, Vector3 pos, Vector3 dir, float speed)
	{
		Prop prop = null;//garbge
		GameObject mushroom = TSingleton<PropManager>.Instance.UseProp(car, ePropType.MUSHROOM_ONE, out prop);
		if(null != mushroom)
		{
            ((Mushroom)prop).DropAtPos(pos, dir, speed);
		}
	} 
	
	/// <summary>
	/// Any mushroom calls AccelerateCar with 2. Golden adds a MushroomGolden component, but only
	/// when none is attached yet, so repeated use does not stack components.
	/// </summary>
	private void UseMushroom(Car car, bool golden)
	{
		if(null != car)
		{
			car.AccelerateCar(2f);
			
			if(golden && (null == car.gameObject.GetComponent<MushroomGolden>()))
			{
				car.gameObject.AddComponent<MushroomGolden>();
			}
		}
	}
	
	/// <summary>
	/// Passes the car straight to InvincibleCar.
	/// </summary>
	private void UseLuckyStar(Car car)
	{
		car.InvincibleCar();
	}
	
	/// <summary>
	/// The voice line plays before PropManager is asked, so it plays even when no bomb is returned.
	/// The bomb starts one unit right and one up, and the forward check works as in ThrowBanana.
	/// </summary>
	private void UseBomb(Car car, Vector3 direction, Vector3 speed)
	{
        if (car.isHero && car.GetRole(0) != null)
        {
            car.GetRole(0).PlaySound(Role.THROW_PROP);
        }

		Prop bomb;
        GameObject m_bomb = null;
        m_bomb = TSingleton<PropManager>.Instance.UseProp(car, ePropType.BOMB, out bomb);
		Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
        if (null != m_bomb)
		{
            car.PlaySound(51001, 1);

            if (car.transform.forward == direction)
            {
                car.PlayAni("thrf");
                ((Bomb)bomb).ThrowFromPos(pos, direction, car.transform.right, speed.magnitude, true);
            }
            else
            {
                car.PlayAni("thrb");
                ((Bomb)bomb).ThrowFromPos(pos, direction, car.transform.right, speed.magnitude, false);
            }

		}
	}

    /// <summary>
    /// Takes a cloud from PropManager and attaches it to the car through CreateThunderCloud.
    /// </summary>
    private void UseThunderCloud(Car car)
    {
        Prop thunder;
        GameObject m_Thunder = null;
        m_Thunder = TSingleton<PropManager>.Instance.UseProp(car, ePropType.THUNDER_CLOUD, out thunder);
        if (null != m_Thunder)
        {
            ((ThunderCloud)thunder).CreateThunderCloud(car);
        }
    }

	/// <summary>
	/// Knocks out every monster in RaceWorld, then flashes each car whose Ranking is lower than the
	/// user's. The user's own equal Ranking is not lower, so the user is skipped. Example: a user
	/// at Ranking 3 flashes cars at 1 and 2.
	/// </summary>
	private void UseLightning(Car car)
	{
        if (null == car)
            return;

        foreach (RaceTrack.IMonster mo in RaceTrack.RaceWorld.Instance.Monsters)
        {
            mo.KnockedOut = true;
        }

		for(int i = 0; i < TSingleton<CarManager>.Instance.Count; i ++)
		{
			Car c = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if(null == c)
			{
				continue;
			}
			PlayerData mydata = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)car.ID, ref mydata);		

			PlayerData updateData = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)c.ID, ref updateData);
		    if(mydata.Ranking > updateData.Ranking)
            {
				Lightning.Instance.Flashing(c);
            }
		}
	}

    /// <summary>
    /// Same ranking rule as UseLightning, but it quakes the matching cars and leaves monsters
    /// untouched.
    /// </summary>
    private void UseEarthQuake(Car car)
    {
        if (null == car)
            return;

        for (int i = 0; i < TSingleton<CarManager>.Instance.Count; i++)
        {
            Car c = TSingleton<CarManager>.Instance.GetCarByIndex(i);
            if (null == c)
            {
                continue;
            }
            PlayerData mydata = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)car.ID, ref mydata);

            PlayerData updateData = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)c.ID, ref updateData);
            if (mydata.Ranking > updateData.Ranking)
            {
                EarthQuake.Instance.Quake(c);
            }
        }
    }

    private void UseBigMushroom(Car car)
    {
        if (null == car)
            return;

        BigMushroom.Instance.UseBigMushroom(car);
    }

	/// <summary>
	/// Only the first non-null hero car is checked. It is hit when its Ranking is lower than the
	/// user's, and the loop stops at that car either way.
	/// </summary>
	private void UseCuttleFish(Car car)
	{
        if (null == car)
            return;

		for(int i = 0; i < TSingleton<CarManager>.Instance.Count; i ++)
		{
			Car c = TSingleton<CarManager>.Instance.GetCarByIndex(i);
			if(null == c)
			{
				continue;
			}
			if(c.isHero)
			{
				PlayerData mydata = new PlayerData();
                RaceSceneData.GetPlayerData((ulong)car.ID, ref mydata);		
				
				PlayerData updateData = new PlayerData();
                RaceSceneData.GetPlayerData((ulong)c.ID, ref updateData);
			    if(mydata.Ranking > updateData.Ranking)
                {
                    CuttleFish.Instance.HitByCuttleFish(c);
                }
				break;
			}
		}
	
	}

	/// <summary>
	/// Public so ThunderCloud can flash the car still holding it when the cloud's time runs out; a
	/// null car is ignored.
	/// </summary>
	public void LightningSelf(Car car)
	{
        if (null == car)
            return;

		Lightning.Instance.Flashing(car);
	}

    /// <summary>
    /// The voice plays before PropManager is asked. The box starts half a unit right and two units
    /// up, and the forward check works as in ThrowBanana.
    /// </summary>
    private void UseCheatBox(Car car, Vector3 direction, Vector3 speed)
    {
        if (car.isHero && car.GetRole(0) != null)
        {
            car.GetRole(0).PlaySound(Role.THROW_PROP);
        }

		Prop cheatBox;
        GameObject cb = null;
        cb = TSingleton<PropManager>.Instance.UseProp(car, ePropType.CHEAT_BOX, out cheatBox);
        Vector3 pos = car.transform.position + car.transform.right * 0.5f + car.transform.up * 2f;
        if (null != cb)
		{
            car.PlaySound(51001, 1);
            if (car.transform.forward == direction)
            {
                car.PlayAni("thrf");
                ((CheatBox)cheatBox).ThrowFromPos(pos, direction, car.transform.right, speed.magnitude, true);
            }
            else
            {
                car.PlayAni("thrb");
                ((CheatBox)cheatBox).ThrowFromPos(pos, direction, car.transform.right, speed.magnitude, false);
            }
		}	
    }

    /// <summary>
    /// Places a new cheat box at the given point, when PropManager hands one out.
    /// </summary>
    private void DropCheatBox(Car car, Vector3 pos, Vector3 dir, float speed)
    {
        Prop prop = null;
        GameObject cheatBox = TSingleton<PropManager>.Instance.UseProp(car, ePropType.CHEAT_BOX, out prop);
        if (null != cheatBox)
        {
            ((CheatBox)prop).DropAtPos(pos, dir, speed);
        }
    }

    /// <summary>
    /// The last ThrowFromPos flag is always true whatever vDir is, and no clip or sound is played
    /// here.
    /// </summary>
    private void UseBlueTortoise(Car car, Vector3 vDir, Vector3 vSpeed)
	{
        Prop tortoise;
        Vector3 pos = car.transform.position + car.transform.right + car.transform.up;
        GameObject m_tortoise = TSingleton<PropManager>.Instance.UseProp(car, ePropType.TORTOISE_BLUE, out tortoise);
        if (null != m_tortoise)
		{
            ((Tortoise)tortoise).ThrowFromPos(car.gameObject, pos, vDir, car.transform.right, vSpeed.magnitude, true);
		}
	}
	#endregion
}
