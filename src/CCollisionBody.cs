using UnityEngine;

/// <summary>
/// A scene object taking part in the collision layer: its node, its collider and the layer it
/// belongs to. For the AI it stands as a round obstacle on the ground plane.
/// </summary>
public class CCollisionBody : RaceTrack.IObstacle
{
    public CollisionBodyType m_type = CollisionBodyType.CBT_STATIC;
    public EnmCollisionLayer m_Layer;
    public GameObject m_GameObject;
    public Transform m_Transform;
    public Collider m_Collider;
    /// <summary>
    /// 碰撞后的法线，world space
    /// </summary>
    public Vector3 CollisionNormal = Vector3.zero;
    /// <summary>
    /// Distance kept around the body, added to its obstacle radius.
    /// </summary>
    protected float m_fOffsetDistance = 0f;

    public CCollisionBody(GameObject gameobject, EnmCollisionLayer clLayer)
    {
        m_GameObject = gameobject;
        m_Transform = gameobject.transform;
        m_Collider = gameobject.GetComponent<Collider>();
        m_Layer = clLayer;
    }

    public Collider GetCollider()
    {
        return m_Collider;
    }

    public void Uninit()
    {
        CollisionLayer.Instance.RemoveCollider(this);
    }

    public RaceTrack.IObstacle GetIObstacle()
    {
        return this;
    }

    float RaceTrack.IObstacle.Radius
    {
        get
        {
            if (m_Collider == null)
            {
                return m_fOffsetDistance;
            }
            Vector3 ext = m_Collider.bounds.extents;
            return Mathf.Max(ext.x, ext.z) + m_fOffsetDistance;
        }
    }

    Vector2 RaceTrack.IObstacle.Pos
    {
        get
        {
            Vector3 pos = m_Collider != null ? m_Collider.bounds.center : m_Transform.position;
            return new Vector2(pos.x, pos.z);
        }
    }

    Vector2 RaceTrack.IObstacle.Vel
    {
        get
        {
            Rigidbody body = m_Collider != null ? m_Collider.attachedRigidbody : null;
            if (body == null)
            {
                return Vector2.zero;
            }
            return new Vector2(body.velocity.x, body.velocity.z);
        }
    }
}

/// <summary>
/// Fixed scene geometry: road, guard bars, trees, props.
/// </summary>
public class CStaticCollisionBody : CCollisionBody
{
    public CStaticCollisionBody(GameObject gameobject, EnmCollisionLayer clLayer)
        : base(gameobject, clLayer)
    {
    }

    public CStaticCollisionBody(GameObject gameobject, EnmCollisionLayer clLayer, float fOffsetDistance)
        : this(gameobject, clLayer)
    {
        m_fOffsetDistance = fOffsetDistance;
    }
}

/// <summary>
/// A terrain region the cars drive into (deep and shallow water).
/// </summary>
public class CTerrainCollisionBody : CCollisionBody
{
    public CTerrainCollisionBody(GameObject gameobject, EnmCollisionLayer clLayer)
        : base(gameobject, clLayer)
    {
    }
}

/// <summary>
/// A moving character (monster). It registers itself with the collision layer and leaves it on
/// Uninit.
/// </summary>
public class CCharacterCollisionBody : CCollisionBody
{
    public CCharacterCollisionBody(GameObject gameobject, EnmCollisionLayer clLayer)
        : base(gameobject, clLayer)
    {
        m_type = CollisionBodyType.CBT_DYNAMIC;
        CollisionLayer.Instance.AddCollider(this);
    }
}
