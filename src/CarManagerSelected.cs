/*
 * Builds display copies of cars from each config entry's high_mode model, the model used for
 * selection scenes. CreateCar makes a new copy on each call; GetCarAndCreateifNotExist makes at
 * most one copy per model type and caches it. ClearCachedSelectedCar destroys the cached copies
 * and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarManagerSelected : TSingleton<CarManagerSelected>
{
    /// <summary>
    /// Holds the last loaded high_mode asset until ClearCachedSelectedCar sets it to null.
    /// </summary>
    protected Object m_CarModel;
    private Dictionary<int, GameObject> mySelectedCars = new Dictionary<int, GameObject>();

    // 1 创建逻辑赛车控制模块
    public GameObject CreateCar(int id, string name, Vector3 pos, Quaternion rotate, Vector3 scale,
                                           CarModeType iType)
    {
        if (!CarConfigData.m_CarMap.ContainsKey((int) iType))
        {
            return null;
        }

        string ModelPath = CarConfigData.m_CarMap[(int)iType].high_mode;
        m_CarModel = Resources.Load(ModelPath);
        if (null == m_CarModel)
        {
            return null;
        }
        
        GameObject go = (GameObject)GameObject.Instantiate(m_CarModel);
        if (null != go)
        {
            // Id 2002 keeps the prefab's own transform, ignoring pos, rotate and scale.
            if (id != 2002) // 自由竞速界面中的麋鹿不摆放
            {
                go.transform.localPosition = pos;
                go.transform.localRotation = rotate;
                go.transform.localScale = scale;
            }

            go.name = name;
        }

        return go;
    }

    // 1 创建逻辑赛车控制模块 一资源类型创建一次
    public GameObject GetCarAndCreateifNotExist(int id, string name, Vector3 pos, Quaternion rotate,Vector3 scale,
                                           CarModeType iType)
    {
        if (!CarConfigData.m_CarMap.ContainsKey((int) iType))
        {
            return null;
        }

        // 寻找是否存在
        if (mySelectedCars.ContainsKey((int) iType))
        {
            return mySelectedCars[(int) iType];
        }

        string ModelPath = CarConfigData.m_CarMap[(int)iType].high_mode;
        m_CarModel = Resources.Load(ModelPath);
        if (null == m_CarModel)
        {
            return null;
        }
        
        GameObject go = (GameObject)GameObject.Instantiate(m_CarModel);
        if (null != go)
        {
            if (id != 2002) // 自由竞速界面中的麋鹿不摆放
            {
                go.transform.localPosition = pos;
                go.transform.localRotation = rotate;
                go.transform.localScale = scale;
            }
            
            go.name = name;
        }

        // The copy is cached even when placement was skipped for id 2002.
        mySelectedCars[(int) iType] = go;
        return go;
    }

    // 清楚当前缓存
    public void ClearCachedSelectedCar()
    {
        foreach (GameObject go in mySelectedCars.Values)
        {
            // Passing true lets DestroyImmediate destroy asset objects too; the cache is cleared
            // after.
            GameObject.DestroyImmediate(go, true);
        }
        mySelectedCars.Clear();
        m_CarModel = null;
        // 清楚之前加载的资源
        Resources.UnloadUnusedAssets();
    }
}
