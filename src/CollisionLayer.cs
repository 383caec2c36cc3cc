using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene collision queries by layer. The EnmCollisionLayer values are the Unity layers of the
/// colliders, so every query is a ray or sphere test against the mask of its layer; the bodies
/// registered with AddCollider are kept per layer for the code that lists them (obstacles for the AI).
/// </summary>
public class CollisionLayer
{
    // A downward probe from above the car finds water within this distance.
    private const float WATER_PROBE_DISTANCE = 5.0f;
    // Extra reach of a kart's head or tail probe past the end of its box.
    private const float GUARDBAR_SKIN = 0.1f;

    private static CollisionLayer instance;
    private CollisionLayer()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static CollisionLayer Instance
    {
        get
        {
            if (instance == null)
            {
                new CollisionLayer();
            }
            return instance;
        }
    }

    private Dictionary<EnmCollisionLayer, List<CCollisionBody>> m_Colliders = new Dictionary<EnmCollisionLayer, List<CCollisionBody>>();

    public bool Init()
    {
        m_Colliders.Clear();
        return true;
    }

    public void Shutdown()
    {
        RemoveAllColliders();
    }

    public void AddCollider(CCollisionBody body)
    {
        List<CCollisionBody> lst = GetCollisionArray(body.m_Layer);
        if (!lst.Contains(body))
        {
            lst.Add(body);
        }
    }

    internal void RemoveCollider(CCollisionBody body)
    {
        List<CCollisionBody> lst;
        if (m_Colliders.TryGetValue(body.m_Layer, out lst))
        {
            lst.Remove(body);
        }
    }

    public void RemoveAllColliders()
    {
        m_Colliders.Clear();
    }

    public List<CCollisionBody> GetCollisionArray(EnmCollisionLayer clLayer)
    {
        List<CCollisionBody> lst;
        if (!m_Colliders.TryGetValue(clLayer, out lst))
        {
            lst = new List<CCollisionBody>();
            m_Colliders[clLayer] = lst;
        }
        return lst;
    }

    private static int Mask(EnmCollisionLayer clLayer)
    {
        return 1 << (int)clLayer;
    }

    private bool Raycast(Vector3 vOrigin, Vector3 vDir, float fMaxDistance, int mask, out Vector3 vHitPoint, out Vector3 vNormal)
    {
        RaycastHit hit;
        if (Physics.Raycast(vOrigin, vDir, out hit, fMaxDistance, mask))
        {
            vHitPoint = hit.point;
            vNormal = hit.normal;
            return true;
        }
        // A miss reports the end of the ray (the origin for an endless one).
        vHitPoint = float.IsInfinity(fMaxDistance) ? vOrigin : vOrigin + vDir.normalized * fMaxDistance;
        vNormal = Vector3.up;
        return false;
    }

    #region ground
    /// <summary>
    /// Straight down from vStart onto the ground layer: the surface normal and the point hit.
    /// </summary>
    public bool VerticalIntersectHitPosition(Vector3 vStart, out Vector3 vNormal, out Vector3 vHitPoint)
    {
        return Raycast(vStart, Vector3.down, float.PositiveInfinity, Mask(EnmCollisionLayer.CL_GROUND), out vHitPoint, out vNormal);
    }

    public bool RaycastDistancetoGround(Vector3 vOrigin, Vector3 vDir, float fMaxDistance, out Vector3 vNormal, out Vector3 vHitPoint)
    {
        return Raycast(vOrigin, vDir, fMaxDistance, Mask(EnmCollisionLayer.CL_GROUND), out vHitPoint, out vNormal);
    }
    #endregion

    #region obstacles
    public bool RayCastHitToGuardbar(Vector3 vOrigin, Vector3 vDir, float fMaxDistance, out Vector3 vHitPoint, out Vector3 vNormal)
    {
        return Raycast(vOrigin, vDir, fMaxDistance, Mask(EnmCollisionLayer.CL_GARDBAR), out vHitPoint, out vNormal);
    }

    public bool RayCastHitToTree(Vector3 vOrigin, Vector3 vDir, float fMaxDistance, out Vector3 vHitPoint, out Vector3 vNormal)
    {
        return Raycast(vOrigin, vDir, fMaxDistance, Mask(EnmCollisionLayer.CL_TREE), out vHitPoint, out vNormal);
    }

    public bool RayCastHitToMushroom(Vector3 vOrigin, Vector3 vDir, float fMaxDistance, out Vector3 vHitPoint, out Vector3 vNormal)
    {
        return Raycast(vOrigin, vDir, fMaxDistance, Mask(EnmCollisionLayer.MUSHROOM), out vHitPoint, out vNormal);
    }

    /// <summary>
    /// Tests the head (part 0) or tail (part 1) of the box against the guard bars: rays from the box
    /// centre to the two corners and to the middle of that end. The nearest hit gives the box's
    /// CollisionNormal and CollisionPos; the side is LEFT or RIGHT when only that corner touches.
    /// A Vehicle's head and tail colliders meet the bars themselves, so its probe stops at the box;
    /// a kart's reaches GUARDBAR_SKIN further.
    /// </summary>
    public EnmCollisionSide DetectToGuardBar(BoxComponent box, int part, bool isVehicle)
    {
        Vector3 vCenter = box.vBoxCenter;
        Vector3 vForward = box.vForwardDir;
        Vector3 vLeft = part == 0 ? box.vFL : box.vBL;
        Vector3 vRight = part == 0 ? box.vFR : box.vBR;
        Vector3 vMid = part == 0 ? vCenter + vForward * (box.size.z / 2.0f) : vCenter - vForward * (box.size.z / 2.0f);
        float fSkin = isVehicle ? 0f : GUARDBAR_SKIN;
        int mask = Mask(EnmCollisionLayer.CL_GARDBAR);

        bool bLeft = false, bRight = false, bMid = false;
        float fNearest = float.PositiveInfinity;
        Vector3[] ends = { vLeft, vRight, vMid };
        for (int i = 0; i < ends.Length; i++)
        {
            Vector3 vDir = ends[i] - vCenter;
            float fDistance = vDir.magnitude + fSkin;
            RaycastHit hit;
            if (fDistance > 0f && Physics.Raycast(vCenter, vDir, out hit, fDistance, mask))
            {
                if (i == 0) bLeft = true;
                else if (i == 1) bRight = true;
                else bMid = true;
                if (hit.distance < fNearest)
                {
                    fNearest = hit.distance;
                    box.CollisionNormal = hit.normal;
                    box.CollisionPos = hit.point;
                }
            }
        }

        EnmCollisionSide side = EnmCollisionSide.NOTTOUCH;
        if (bLeft && !bRight)
        {
            side = part == 0 ? EnmCollisionSide.TOUCHFRONTLEFT : EnmCollisionSide.TOUCHBACKLEFT;
        }
        else if (bRight && !bLeft)
        {
            side = part == 0 ? EnmCollisionSide.TOUCHFRONTRIGHT : EnmCollisionSide.TOUCHBACKRIGHT;
        }
        else if (bMid || (bLeft && bRight))
        {
            side = part == 0 ? EnmCollisionSide.TOUCHFRONT : EnmCollisionSide.TOUCHBACK;
        }
        box.SetCurState(side);
        return side;
    }
    #endregion

    #region water
    public bool CheckHitDeepWater(Vector3 vOrigin, Vector3 vDir, out Vector3 vHitPoint)
    {
        Vector3 vNormal;
        return Raycast(vOrigin, vDir, WATER_PROBE_DISTANCE, Mask(EnmCollisionLayer.CL_DEEPWATER), out vHitPoint, out vNormal);
    }

    public bool CheckHitShallowWater(Vector3 vOrigin, Vector3 vDir, out Vector3 vHitPoint)
    {
        Vector3 vNormal;
        return Raycast(vOrigin, vDir, WATER_PROBE_DISTANCE, Mask(EnmCollisionLayer.CL_SHALLOWWATER), out vHitPoint, out vNormal);
    }

    /// <summary>
    /// The position is in the water when the water surface lies within the probe distance above or
    /// below it.
    /// </summary>
    public bool IsInDeepWater(Vector3 vPos)
    {
        Vector3 vHitPoint, vNormal;
        return Raycast(vPos + Vector3.up * WATER_PROBE_DISTANCE, Vector3.down, 2f * WATER_PROBE_DISTANCE, Mask(EnmCollisionLayer.CL_DEEPWATER), out vHitPoint, out vNormal);
    }

    public bool IsInShallowWater(Vector3 vPos)
    {
        Vector3 vHitPoint, vNormal;
        return Raycast(vPos + Vector3.up * WATER_PROBE_DISTANCE, Vector3.down, 2f * WATER_PROBE_DISTANCE, Mask(EnmCollisionLayer.CL_SHALLOWWATER), out vHitPoint, out vNormal);
    }
    #endregion
}
