/*
 * Wraps a box collider for player or NPC bodies. It caches the box centre, size and four corner
 * points at centre height in collider-local space, and returns them in world space through
 * m_tsCollider. Other layers get no box data, so the world-space properties fail for them and
 * MoveToGround does nothing. SphereBuddy owns its own GameObject with a sphere collider and a
 * rigidbody that is kinematic while disabled and dynamic while enabled. Its SetPosition snaps the
 * sphere onto the ground only while enabled.
 */
using System;
using UnityEngine;

public class BoxComponent : CCollisionBody
{
    protected class BoxData
    {
        public Vector3 center;
        public Vector3 size;
        public float scale;
        public Vector3 vFR;
        public Vector3 vFL;
        public Vector3 vBR;
        public Vector3 vBL;
        public Vector3 vForwardDir;
        public Vector3 vUp;
    }

    private Transform m_tsCollider; //because origin box in the car has been changed. use this member for find worldposition
    //temp state for collision
    public EnmCollisionSide m_state; //temp

    public Vector3 CollisionPos = Vector3.zero;
    public Vector3 GroundNormal;
    public float DistanceToGround = 0;
    protected BoxData m_BoxData;

    public BoxComponent(GameObject gameobject, EnmCollisionLayer clLayer)
        : base(gameobject, clLayer)
    {
        m_type = CollisionBodyType.CBT_DYNAMIC;
        if (clLayer == EnmCollisionLayer.CL_PLAYER
            || clLayer == EnmCollisionLayer.CL_NPC)
        {
        		// This constructor transforms box points through the collider's own transform.
        		m_tsCollider = m_Transform;
            BoxCollider box = m_Collider as BoxCollider;
            InitBoxData(box);
        }
    }

    public BoxComponent(GameObject gameobject, float fOffsetDistance, EnmCollisionLayer clLayer) : base(gameobject,clLayer) 
    {
        Debug.Log("BoxComponent: Init = "+gameobject.name);
        m_type = CollisionBodyType.CBT_DYNAMIC;
        if (clLayer == EnmCollisionLayer.CL_PLAYER
            || clLayer == EnmCollisionLayer.CL_NPC)
        {
            BoxCollider box = m_Collider as BoxCollider;
            Vector3 size = box.size;
            // The box height shrinks by the offset, with a floor of 0.1: height 1.0 and offset
            // 0.95 gives 0.05, which is raised to 0.1.
            size.y = size.y - fOffsetDistance;
            if (size.y < 0.1f) size.y = 0.1f;
            box.size = size;
            // This constructor transforms box points through the "collision" child instead.
            m_tsCollider = Utility.FindChildTranform(m_Transform, "collision");

            InitBoxData(box);
        }
    }

    public virtual void SetCurState(EnmCollisionSide curState)
    {
        m_state = curState;
    }

    private void InitBoxData(BoxCollider kBoxCollider)
    {
        m_BoxData = new BoxData();
        m_BoxData.center = kBoxCollider.center;
        m_BoxData.size = kBoxCollider.size;
        // Half the xz diagonal: a 2 by 4 box gives sqrt(20) / 2 ≈ 2.24.
        m_BoxData.scale = Mathf.Sqrt(m_BoxData.size.x * m_BoxData.size.x + m_BoxData.size.z * m_BoxData.size.z) / 2.0f;
        // Corners lie at the centre's height; front is +z and right is +x, so vFR is (sx/2, 0,
        // sz/2) plus the centre.
        m_BoxData.vFR = new Vector3(m_BoxData.size.x / 2.0f, 0, m_BoxData.size.z / 2.0f);
        m_BoxData.vFR += m_BoxData.center;
        m_BoxData.vFL = new Vector3(-m_BoxData.size.x / 2.0f, 0, m_BoxData.size.z / 2.0f);
        m_BoxData.vFL += m_BoxData.center;
        m_BoxData.vBR = new Vector3(m_BoxData.size.x / 2.0f, 0, -m_BoxData.size.z / 2.0f);
        m_BoxData.vBR += m_BoxData.center;
        m_BoxData.vBL = new Vector3(-m_BoxData.size.x / 2.0f, 0, -m_BoxData.size.z / 2.0f);
        m_BoxData.vBL += m_BoxData.center;

        // These are transformed as directions, so only rotation applies to them, not position.
        m_BoxData.vForwardDir = new Vector3(0, 0, 1);
        m_BoxData.vUp = new Vector3(0,1,0);
    }	

    public Vector3 vFR //in world
    {
        get
        {
            // TransformPoint applies the transform's position, rotation and scale to the cached
            // local corner.
            return m_tsCollider.TransformPoint(m_BoxData.vFR);
        }
    }

    public Vector3 vFL //in world
    {
        get
        {
            return m_tsCollider.TransformPoint(m_BoxData.vFL);
        }
    }

    public Vector3 vBR //in world
    {
        get
        {
            return m_tsCollider.TransformPoint(m_BoxData.vBR);
        }
    }

    public Vector3 vBL //in world
    {
        get
        {
            return m_tsCollider.TransformPoint(m_BoxData.vBL);
        }
    }

    public Vector3 vBoxCenter
    {
        get
        {
            return m_tsCollider.TransformPoint(m_BoxData.center);
        }
    }

    public Vector3 vForwardDir //in world
    {
        get
        {
            return m_tsCollider.TransformDirection(m_BoxData.vForwardDir);
        }
    }

    public Vector3 size
    {
        get
        {
            return m_BoxData.size;
        }
    }

    public float scale
    {
        get
        {
            return m_BoxData.scale;
        }
    }

    public Vector3 up
    {
        get
        {
            return m_tsCollider.TransformDirection(m_BoxData.vUp);
        }
    }

    public void MoveToGround()
    {
        if (m_BoxData != null)
        {
            Debug.Log("MoveToGround()" + this.vBoxCenter);
            Vector3 normal, hitPos;
            Vector3 centerpos = vBoxCenter;
            // Without a ground hit below the centre, the box does not move.
            if (CollisionLayer.Instance.VerticalIntersectHitPosition(centerpos, out normal, out hitPos))
            {
                normal.Normalize();
                // Lifts by half the box height, measured along the hit
                // normal.
                float offset = m_BoxData.size.y / 2.0f;
                // Example: hit at y 0, normal up, box height 2, centre at y 3: the target is y 1,
                // so the whole GameObject moves by -2.
                Vector3 offsetpos = hitPos + normal * (offset);
                offsetpos = offsetpos - centerpos;
                m_GameObject.transform.Translate(offsetpos, Space.World);
            }
        }
    }
}

/// <summary>
/// 为车辆模拟碰撞运动的一个大体积Sphere
/// </summary>
public class SphereBuddy
{
	//unity object
	public Rigidbody m_kRigidbody;
	private SphereCollider m_collider;
	//node
	private Transform m_Node;
	private bool bEnable = true;
	public Vector3 m_vLastForce = Vector3.zero;

    public SphereBuddy(Vector3 vPos, float fRadius)
    {
        m_Node = (new GameObject()).transform;
        // The static counter gives each sphere a distinct name.
        string name = "SphereBuddy_" + iIdx++;
        m_Node.name = name;
        m_collider = m_Node.gameObject.AddComponent<SphereCollider>();
        m_kRigidbody = m_Node.gameObject.AddComponent<Rigidbody>();
        // Created kinematic and without gravity, so it stays put until Enable.
        m_kRigidbody.isKinematic = true;
        m_kRigidbody.useGravity = false;
        m_collider.name = name;
        m_collider.radius = fRadius;
        m_collider.center = Vector3.zero;
        m_Node.gameObject.layer = 13;  //use for simulator
        SetPosition(vPos);
    }
    private static int iIdx = 0;

    public void SetPosition(Vector3 vWorldPos)
    {
        Vector3 normal, hitPos;
        // Snapping happens only while enabled; the centre is placed at the hit point raised by the
        // radius on world y.
        if (bEnable && CollisionLayer.Instance.VerticalIntersectHitPosition(vWorldPos, out normal, out hitPos))
        {
            vWorldPos = hitPos;
            vWorldPos.y += m_collider.radius;
        }
        m_Node.position = vWorldPos;
    }

    public Vector3 GetPosition() { return m_Node.transform.position; }

    public void SetRotation(Quaternion rot)
    {
        m_Node.rotation = rot;
    }
    public void Disable()
    {
        m_Node.gameObject.active = false;
        bEnable = false;
        // Velocity is cleared only while the body is still dynamic, before it is made kinematic
        // again.
        if (!m_kRigidbody.isKinematic)
        {
            m_kRigidbody.velocity = Vector3.zero;
        }
        m_kRigidbody.isKinematic = true;
    }
    public void Enable()
    {
        m_Node.gameObject.active = true;
        bEnable = true;
        m_kRigidbody.isKinematic = false;
    }
    public void AddForce(Vector3 vForce)
    {
        // While kinematic the force is dropped and m_vLastForce is zeroed, so it only reflects a
        // force actually applied.
        if (!m_kRigidbody.isKinematic)
        {
            m_vLastForce = vForce;
            m_kRigidbody.AddForce(vForce);
        }
        else
        {
            m_vLastForce = Vector3.zero;
        }
    }
}
