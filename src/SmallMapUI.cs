/*
 * Draws a minimap of the race. InitUI binds fixed marker objects under a SmallMap child, assigns
 * NPC markers to cars by car index, retextures them by role, and keeps only the current scene's
 * map. ShowSmallMap places each car's marker from its world x and z and turns the hero's direction
 * arrow. HideSmallMap deactivates the SmallMap tree and sets a flag so the next ShowSmallMap
 * reactivates what is in use. InitUI must run first, since the other methods read the dictionaries
 * and transforms it fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallMapUI : ISceneUI
{
    /// <summary>
    /// Player markers keyed by role ID; only the hero's marker is used.
    /// </summary>
    private Dictionary<int, GameObject> m_PlayerMap = new Dictionary<int, GameObject>();	//玩家的小地图对应的坐标
    /// <summary>
    /// The marker of each car, keyed by car ID. InitUI fills it for every non-null car, the hero
    /// included.
    /// </summary>
    private Dictionary<int, GameObject> m_NpcMap = new Dictionary<int, GameObject>();		//npc的小地图对应的坐标
    /// <summary>
    /// The eight NPC marker objects in a fixed order; car index i takes entry i.
    /// </summary>
    private ArrayList m_NpcList = new ArrayList();									        //npc列表
    private Dictionary<int, Texture> m_PlayerMapTex = new Dictionary<int, Texture>();		//玩家的小地图对应的贴图
    /// <summary>
    /// Role ID to texture, read from each NPC marker's own material so any marker can be retextured
    /// to show any role.
    /// </summary>
    private Dictionary<int, Texture> m_NpcMapTex = new Dictionary<int, Texture>();	//npc的小地图对应的贴图

    private GameObject m_Direction = null;							//小地图上的箭头
    /// <summary>
    /// Set by HideSmallMap; it tells ShowSmallMap to reactivate objects before positioning.
    /// </summary>
    private bool m_HideSmallMap = false;							//是否隐藏小地图
    /// <summary>
    /// The Maps child named after the current scene ID; its localScale.z scales world positions to
    /// map positions.
    /// </summary>
    private Transform m_Map = null;									//当前使用的小地图
    /// <summary>
    /// Heading already applied to the arrow, so each update rotates it only by the change.
    /// </summary>
    private float m_LastRotateAngle = 0.0f;							//上次小地图方向箭头所在位置
    private Transform m_Transform = null;

    public void InitUI(Transform transform)
    {
        Debug.Log("InitUI" + transform.name);

        if (null == transform)
        {
            return;
        }

        m_Transform = transform;

        //mmt
        GameObject mmt = transform.FindChild("SmallMap/Logos/Npc_Bear").gameObject;
        m_NpcMapTex.Add(3101, mmt.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(mmt);

        //momo
        GameObject momo = transform.FindChild("SmallMap/Logos/Npc_Momo").gameObject;
        m_NpcMapTex.Add(3001, momo.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(momo);

        //rk
        GameObject rk = transform.FindChild("SmallMap/Logos/Npc_Rk").gameObject;
        m_NpcMapTex.Add(3002, rk.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(rk);

        //mmb
        GameObject mmb = transform.FindChild("SmallMap/Logos/Npc_Mmt").gameObject;
        m_NpcMapTex.Add(3201, mmb.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(mmb);

        //molele
        GameObject molele = transform.FindChild("SmallMap/Logos/Npc_Molele").gameObject;
        m_NpcMapTex.Add(3003, molele.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(molele);

        //小小猫kula
        GameObject kula = transform.FindChild("SmallMap/Logos/Npc_Kula").gameObject;
        m_NpcMapTex.Add(3004, kula.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(kula);

        //小小鸟puti
        GameObject puti = transform.FindChild("SmallMap/Logos/Npc_Puti").gameObject;
        m_NpcMapTex.Add(3005, puti.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(puti);

        //大鸟yali
        GameObject yali = transform.FindChild("SmallMap/Logos/Npc_yali").gameObject;
        m_NpcMapTex.Add(3006, yali.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
        m_NpcList.Add(yali);

        //mmt
        m_PlayerMap.Add(3101, transform.FindChild("SmallMap/Logos/Player_Bear").gameObject);

        //momo
        m_PlayerMap.Add(3001, transform.FindChild("SmallMap/Logos/Player_Momo").gameObject);

        //rk
        m_PlayerMap.Add(3002, transform.FindChild("SmallMap/Logos/Player_Rk").gameObject);

        //mmb
        m_PlayerMap.Add(3201, transform.FindChild("SmallMap/Logos/Player_Mmt").gameObject);

        //molele
        m_PlayerMap.Add(3003, transform.FindChild("SmallMap/Logos/Player_Molele").gameObject);

        //小小猫kula
        m_PlayerMap.Add(3004, transform.FindChild("SmallMap/Logos/Player_Kula").gameObject);

        //小小鸟puti
        m_PlayerMap.Add(3005, transform.FindChild("SmallMap/Logos/Player_puti").gameObject);

        //大鸟yali
        m_PlayerMap.Add(3006, transform.FindChild("SmallMap/Logos/Player_yali").gameObject);

        m_Direction = transform.FindChild("SmallMap/Logos/Direction").gameObject;
        m_Direction.active = true;
         
        // This mapping holds only while there are at most eight cars and each role ID is a key of
        // m_NpcMapTex; otherwise the list or dictionary lookup throws.
        for (int i = 0; i < CarManager.Instance.GetCarCount(); i++)
        {
            Car car = CarManager.Instance.GetCarByIndex(i);
            if (null != car)
            {
                int roleId = car.GetRole(0).RoleID;
                GameObject mapTermins = (GameObject)m_NpcList[i];
                if (null != mapTermins)
                {
                    mapTermins.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", m_NpcMapTex[roleId]);
                }

                m_NpcMap.Add(car.ID, (GameObject)m_NpcList[i]);
            }
        }

        // Activates one marker per car. The hero uses its role's player marker when one exists,
        // and every other car uses its NPC marker, so the hero's NPC marker is not activated here.
        for (int j = 0; j < CarManager.Instance.GetCarCount(); j++)
        {
            Car car = CarManager.Instance.GetCarByIndex(j);
            if (null != car)
            {
                int roleId = car.GetRole(0).RoleID;
                if (car.isHero && m_PlayerMap.ContainsKey(roleId))
                {
                    m_PlayerMap[roleId].active = true;
                }
                else if (m_NpcMap.ContainsKey(car.ID))
                {
                    m_NpcMap[car.ID].active = true;
                }
            }
        }

        // The scene ID doubles as the map child's name, so scene 1103 activates
        // SmallMap/Maps/1103.
        m_Map = transform.FindChild("SmallMap/Maps/" + SceneManager.Instance.CurGameSceneId);
        if (null != m_Map)
        {
            m_Map.gameObject.active = true;
        }

        // Destroys map children 1101 to 1109 except the current one. With scene 1103, only map
        // 1103 is left.
        for (int j = 1; j <= 9; j++)
        {
            if (1100 + j == SceneManager.Instance.CurGameSceneId)
            {
                continue;
            }

            Transform trans = transform.FindChild("SmallMap/Maps/" + (1100 + j));
            if (null != trans)
            {
                Object.Destroy(trans.gameObject);
            }
        }

        // Positions the markers right away rather than waiting for a later ShowSmallMap call.
        ShowSmallMap();
    }

    //显示小地图
    public void ShowSmallMap()
    {
        // Runs only after HideSmallMap. It reactivates the arrow, the map and the markers of
        // current cars, and resets each marker to 180 degrees about Y. Clearing the flag
        // afterwards means later calls only reposition.
        if (m_HideSmallMap)
        {
            if (null != m_Direction)
            {
                m_Direction.active = true;
            }

            if (null != m_Map)
            {
                m_Map.gameObject.active = true;
            }

            for (int i = 0; i < CarManager.Instance.GetCarCount(); i++)
            {
                Car car = CarManager.Instance.GetCarByIndex(i);
                if (null != car)
                {
                    int roleId = car.GetRole(0).RoleID;
                    if (car.isHero && m_PlayerMap.ContainsKey(roleId))
                    {
                        Quaternion rot = Quaternion.identity;
                        rot.eulerAngles = new Vector3(0, 180, 0);
                        m_PlayerMap[roleId].transform.rotation = rot;

                        m_PlayerMap[roleId].active = true;
                    }
                    else if (m_NpcMap.ContainsKey(car.ID))
                    {
                        Quaternion rot = Quaternion.identity;
                        rot.eulerAngles = new Vector3(0, 180, 0);
                        m_NpcMap[car.ID].transform.rotation = rot;

                        m_NpcMap[car.ID].active = true;
                    }
                }
            }

            m_HideSmallMap = false;
        }

        for (int j = 0; j < CarManager.Instance.GetCarCount(); j++)
        {
            Car car = CarManager.Instance.GetCarByIndex(j);
            if (null == car)
            {
                continue;
            }

            int roleId = car.GetRole(0).RoleID;
            // A car is placed only if its role has a player marker and its ID has an NPC marker,
            // which holds for cars registered in InitUI.
            if (!m_PlayerMap.ContainsKey(roleId) || !m_NpcMap.ContainsKey(car.ID))
            {
                continue;
            }

            GameObject point = null;
            if (car.isHero)
            {
                point = m_PlayerMap[roleId];
            }
            else
            {
                point = m_NpcMap[car.ID];
            }

            if (null == point)
            {
                continue;
            }

            // World x and z are negated, scaled by the map's z scale on both axes, and become the
            // marker's local x and y; local z is kept. A car at x 10, z 20 with scale 0.5 lands at
            // (-5, -10).
            float fX = -car.transform.position.x * m_Map.localScale.z;
            float fY = -car.transform.position.z * m_Map.localScale.z;
            point.transform.localPosition = new Vector3(fX, fY, point.transform.localPosition.z);

            if (car.isHero)
            {
                m_Direction.transform.localPosition = point.transform.localPosition + new Vector3(0, 0, 5.0f);
                // The heading is atan2 of forward z over forward x. Rotating by the difference
                // from m_LastRotateAngle keeps the arrow in step with the heading, so headings 0.5
                // then 0.7 turn it by 0.2.
                float rotate = Mathf.Atan2(car.transform.forward.z, car.transform.forward.x);
                m_Direction.transform.RotateAround(Vector3.forward, rotate - m_LastRotateAngle);
                m_LastRotateAngle = rotate;
            }
        }
    }

    //隐藏小地图
    public void HideSmallMap()
    {
        if (null == m_Transform)
        {
            return;
        }

        // Deactivates the whole SmallMap subtree, unused markers included. The flag lets
        // ShowSmallMap later restore only the objects in use.
        GameObject SmallMap = m_Transform.FindChild("SmallMap").gameObject;
        if (null != SmallMap)
        {
            SmallMap.SetActiveRecursively(false);

            m_HideSmallMap = true;
        }
    }

    bool Rotate(Car car)
    {
        // Returns true when the car's state bitmask has any of the listed flags set, and false
        // otherwise or for a null car.
        if (null == car)
        {
            return false;
        }

        if ((car.CarState & (uint)CarStateDefine.CAR_BREAK_NORMAL) != 0 ||
            (car.CarState & (uint)CarStateDefine.CAR_THROW_ICE) != 0 ||
            (car.CarState & (uint)CarStateDefine.CAR_BREAK_SUPER) != 0 ||
            (car.CarState & (uint)CarStateDefine.CAR_CHANGE_FLASH) != 0 ||
            (car.CarState & (uint)CarStateDefine.CAR_CHANGE_PUSH) != 0 ||
            (car.CarState & (uint)CarStateDefine.CAR_BREAK_SUPER) != 0)
        {
            return true;
        }

        return false;
    }

    //小地图上的赛车顿一下动画
    public void RotateCar(Car car)
    {
        // Finds the marker the same way ShowSmallMap does. Its Animation is played only if it
        // exists and is not already playing, so repeated calls during playback do not restart it.
        if (null == car)
        {
            return;
        }
        int roleId = car.GetRole(0).RoleID;
        if (!m_PlayerMap.ContainsKey(roleId) || !m_NpcMap.ContainsKey(car.ID))
        {
            return;
        }

        GameObject point = null;
        if (car.isHero)
        {
            point = m_PlayerMap[roleId];
        }
        else
        {
            point = m_NpcMap[car.ID];
        }

        if (null == point)
        {
            return;
        }

        if (null != point.animation && !point.animation.isPlaying)
        {
            point.animation.Play();
        }
    }

    /// <summary>
    /// Does nothing; marker positions change only in ShowSmallMap.
    /// </summary>
    public void UpdateUI()
    {
    }
}
