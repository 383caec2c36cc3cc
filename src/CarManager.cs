/*
 * Keeps the race's live cars: it loads each configured car's low_mode prefab into a static cache,
 * instantiates cars from it, and registers them by caller-given id. CreateCar adds a Rigidbody if
 * missing and attaches a Car subclass chosen by the logic role. Every registered car goes into
 * myCars, NPCs also into m_NpcCars, and the hero into m_HeroCar. Update and FixedUpdate loop over
 * myCars, and the lookup and search helpers read the same dictionary. Init fills the prefab cache
 * before races; UnInit empties it and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarManager : TSingleton<CarManager>
{
    /// <summary>
    /// Static, so every instance shares one cache; Init and CreateCar add to it and only UnInit
    /// empties it.
    /// </summary>
    protected static Dictionary<CarModeType, GameObject> m_CarPrefabs = new Dictionary<CarModeType, GameObject>();
    /// <summary>
    /// Set by CreateCar for RT_HERO; a later hero replaces it, and neither DestroyCar overload
    /// resets it.
    /// </summary>
    private Car m_HeroCar = null;
    public Dictionary<int, Car> myCars = new Dictionary<int, Car>();
    /// <summary>
    /// NPC subset of myCars; DestroyCar and RemoveCar remove from both so they stay in step.
    /// </summary>
    private List<Car> m_NpcCars = new List<Car>();
    public enum EDummy_Index
    {
        MOLE_DUMMY = 0,
        SW_DUMMY = 1,
        LOOKAT_DUMMY = 2,
        BRAND_DUMMY = 3
    }
	
    public int Count
    {
        get { return myCars.Count; }
    }

    public Dictionary<int, Car>.ValueCollection Cars
    {
        get { return myCars.Values; }
    }

    //1 初始化
    public bool Init()
    {
        Debug.Log("CarManager:Init");

        // 加载模型
        foreach (CarInf info in CarConfigData.m_CarMap.Values)
        {
            // A prefab that fails to load or a model ID already cached is skipped, so calling Init
            // again adds nothing twice.
            GameObject prefab = Resources.Load(info.low_mode) as GameObject;
            if (prefab != null && !m_CarPrefabs.ContainsKey((CarModeType)info.ID))
            {
                m_CarPrefabs.Add((CarModeType)info.ID, prefab);
            }
        }

        return true;
    }

    public void UnInit()
    {
        Debug.Log("CarManager:UnInit()");
        m_CarPrefabs.Clear();

        // 清楚之前加载的资源
        Resources.UnloadUnusedAssets();
    }
	
	// 创建赛车
    public GameObject CreateCar(int id, CarLogicType eRoleType, string name, Vector3 pos, Quaternion rotate, CarModeType iType)
    {       
      		
		GameObject carPrefab = m_CarPrefabs.ContainsKey(iType) ? m_CarPrefabs[iType] : null;

        // Cache miss: load the low_mode path from config and cache it; an unknown type leaves
        // carPrefab null and falls to the null check below.
        if (null == carPrefab && CarConfigData.m_CarMap.ContainsKey((int)iType))
        {
            string prefabPath = CarConfigData.m_CarMap[(int)iType].low_mode;
            carPrefab = Resources.Load(prefabPath) as GameObject;
            if (null == carPrefab)
            {
                return null;
            }

            m_CarPrefabs.Add(iType, carPrefab);
        }
        
        // This check comes after the load, so a call rejected for a duplicate id still leaves its
        // prefab cached.
        if (myCars.ContainsKey(id))
        {
            Debug.Log("CreateCar" + id + "Already exist!");
            return null;
        }

        if (null == carPrefab)
        {
            return null;
        }

			
        GameObject go = (GameObject)GameObject.Instantiate(carPrefab);

        if (null != go)
        {
            go.transform.localPosition = pos;
            go.transform.localRotation = rotate;

            go.name = name;

			
            // 添加刚体
            if(null == go.GetComponent<Rigidbody>())
            {
                go.AddComponent<Rigidbody>();
            };
			
            // 添加脚本 和游戏普通模式刚体调整
            Car carCS = null;
            // 设置队列 
            switch (eRoleType)
            {
                case CarLogicType.RT_HERO:
                    carCS = m_HeroCar = go.AddComponent<HeroCar>();
                    myCars.Add(id, carCS);
                    break;
                case CarLogicType.RT_NPC:
                    carCS = go.AddComponent<NPCCar>();
                    myCars.Add(id, carCS);
                    m_NpcCars.Add(carCS as NPCCar);
                    break;
                case CarLogicType.RT_PLAYER:
                    carCS = go.AddComponent<PlayerCar>();
                    myCars.Add(id, carCS);
                    break;
                case CarLogicType.RT_PHYSPLAYER:
                    carCS = go.AddComponent<PhysxPlayerCar>();
                    myCars.Add(id, carCS);
                    break;

                case CarLogicType.RT_HOST_PHYSPLAYER:
                    carCS = go.AddComponent<HostPhysxPlayerCar>();
                    myCars.Add(id, carCS);
                    break;
            }

            if (null != carCS)
            {                
                // 设置车类型
                carCS.m_eCarModeType = iType;
            }
        }
        
        return go;
    }

    // 销毁赛车
    public void DestroyCar(GameObject car)
    {
        if( car )
        {
            Car carCS = car.GetComponent<Car>();

            // Only a registered car gets Uninit and leaves the lists; an unregistered object is
            // still destroyed below.
            if( carCS && myCars.ContainsKey(carCS.ID) )
            { 
                carCS.Uninit();
                m_NpcCars.Remove(carCS);
                myCars.Remove(carCS.ID);
				
            }

            GameObject.DestroyImmediate(car);
        }
    }

    // 销毁赛车
    public void DestroyCar()
    {
        // Destroys every registered car without calling Uninit, and leaves m_HeroCar untouched.
        foreach (KeyValuePair<int, Car> kvp in myCars)
        {
            GameObject go = kvp.Value.gameObject;
            GameObject.DestroyImmediate(go);
        }
		
		myCars.Clear();
		m_NpcCars.Clear();
    }

    // 根据ID得到车
    public Car GetCar(int id)
    {
        if (myCars.ContainsKey(id))
        {
            return myCars[id];
        }

        return null;
    }

    public Car GetHeroCar()
    {
        return m_HeroCar;
    }

    public Car GetCarByIndex(int idx)
    {
        // idx counts steps through the dictionary's enumeration, not ids; e.g. idx 2 moves three
        // times and returns the third value seen.
        if (idx >= 0 && idx < GetCarCount())
        {
            Dictionary<int, Car>.Enumerator enumator  = myCars.GetEnumerator();
            
            enumator.MoveNext();
            
            for (;idx > 0; idx--)
            {
                enumator.MoveNext();
            }
            
            return enumator.Current.Value;
        }
        
        return null;
    }

    // 移除车Dictionary中得车 (这里不会移除刚体)
    public void RemoveCar(int id)
    {
        // 得到车
        if (myCars.ContainsKey(id))
        {
            // Removing from the NPC list is harmless when the car is not an NPC; the GameObject
            // and its Rigidbody stay in the scene.
            m_NpcCars.Remove(myCars[id]);
            myCars.Remove(id);
        }
    }

    // 得到车的数量
    public int GetCarCount()
    {
        return myCars == null ? 0 : Count;
    }

    public Dictionary<int, Car> GetCarsDictionary()
    {
        return myCars;
    }
	

    
    // 更新赛车
    public void Update()
    {
		// In standalone play, the state update runs once per frame before any car updates.
		if(GameNetwork.NetworkManager.Instance.IsStandAlone) 
			Misc.FunMaker.Instance.UpdateState();
	
        foreach (KeyValuePair<int, Car> kvp in myCars)
        {
            Car carCS = kvp.Value;
			// Every car gets UpdateCar; only non-hero cars also get AI steering.
			if (!carCS.isHero)
			{
				carCS.UpdateCar();
				carCS.UpdateAISteering();
            }
            else
            {
                carCS.UpdateCar();
            }
        }
    }

    // 更新赛车物理
    public void FixedUpdate()
    {
        foreach (KeyValuePair<int, Car> kvp in myCars)
        {
			Car carCS = kvp.Value;
            carCS.UpdatePhysics();
        }
    }

    /// <summary>
    /// 查找距离目标最近的汽车
    /// </summary>
    /// <param name="ownerCar">自己的车</param>
    /// <param name="obj">对比物体</param>
    /// <param name="radius">搜索范围</param>
    /// <returns></returns>
    public GameObject FindNearestCar(GameObject ownerCar, GameObject obj, float radius)
    {
        GameObject retObj = null;
        float nearDis = radius;
        foreach (KeyValuePair<int, Car> kvp in myCars)
        {
			Car carCS = kvp.Value;
			GameObject go = kvp.Value.gameObject;
            // Skips the owner's car and cars flagged CarCanNotByHit.
            if (null != go && go != ownerCar && !carCS.CarCanNotByHit)
            {
                Vector3 v1 = obj.transform.forward;
                Vector3 v2 = go.transform.position - obj.transform.position;
                // 如果大于0 表示在前方
                if (Vector3.Dot(v1, v2) > 0 && v2.magnitude < nearDis)
                {
                    retObj = go;
                    nearDis = v2.magnitude;
                }
            }
        }

        return retObj;
    }

    public Car FindFirstCar()
    {
        foreach (KeyValuePair<int, Car> kvp in myCars)
        {
            Car car = kvp.Value;
            // Fresh PlayerData per car, so a failed lookup cannot carry over the previous car's
            // ranking.
            PlayerData playerData = new PlayerData();
            RaceSceneData.GetPlayerData((ulong)car.ID, ref playerData);
            // Returns the first car in enumeration whose data shows Ranking 1, or null if none
            // does.
            if (playerData.Ranking == 1)
                return car;
        }
        return null;
    }

    public VehicleData GetVehicleData(CarModeType iType)
    {
        if (CarConfigData.m_CarMap.ContainsKey((int)iType))
        {
            // Physics data for the model type, or null when the type is not configured.
            return CarConfigData.m_CarMap[(int)iType].kPhysData;
        }

        return null;
    }

    public Car LocalCar
    {
        get { return m_HeroCar; }
    }
}
