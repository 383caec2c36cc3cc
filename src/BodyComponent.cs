/*
 * Builds the collision setup for a vehicle body. It finds the model's "collision" child, wraps
 * "collision/bodybox" in a BoxComponent using the "carbody_material" physic material, and sizes a
 * SphereBuddy from that box's horizontal footprint. The sphere stays disabled until BeginSimulate
 * makes the car kinematic. Simulate then pushes the sphere forward, SynchronousSpherebuddy drags
 * the car after it, and EndSimulate undoes both steps. The four-argument constructor also sets up
 * head and tail colliders and a CollisionHandler when the chassis is a Vehicle.
 */
using System.Collections;
using UnityEngine;

public class BodyComponent  
{
	public const int FRONT_INDEX =  0;
	public const int RIGHT_INDEX =  1;
	public const int BACK_INDEX  =  2;
	public const int LEFT_INDEX  =  3;
    //
    public Vector3 CollisionNormal = Vector3.zero;//碰撞后最后的结果Normal，world space
    public SphereBuddy m_BuddySphere; 
    public float BoundRadius;


	//Nodes
	private GameObject m_Node; //m_Node is different from m_gameObject
	private Transform m_ColliderRoot;   //in local space,"collision"
	private Transform m_tsCollider;


    private int m_TotalNumber = 0;
    private btVehicleBase chassis;

    //list of component
    ArrayList m_arrBoxcomponents = new ArrayList();
    ArrayList m_arrOthercomponents = new ArrayList();

    //physics
    //简化的物理模拟
    private btVehicleBase m_car;
    private float m_fOrigioBoundRadius; //原始car 半径
    private bool m_bIsSimulate = false;
    private Vector3 m_vOriginLocalPosition = Vector3.zero;

    //constructor

    public BodyComponent(GameObject gameobject,btVehicleBase chassis, EnmCollisionLayer clLayer) 
	{
		m_Node = gameobject;
        this.chassis = chassis;
		//get nodes
		m_ColliderRoot = m_Node.transform.FindChild("collision");
        // The model must have a "collision" child; without one, FindChild returns null and this
        // line throws.
        m_vOriginLocalPosition = m_ColliderRoot.localPosition;

        PhysicMaterial pmMaterial = null;
        pmMaterial = Resources.Load("carbody_material") as PhysicMaterial;

        Transform node = m_Node.transform.FindChild("collision/bodybox");
		if(node != null)
		{
			++m_TotalNumber;
			BoxComponent boxcomponent;
			boxcomponent = new BoxComponent(node.gameObject, clLayer);
            boxcomponent.m_Collider.material = pmMaterial;
			m_arrBoxcomponents.Add(boxcomponent);
		}
        if (node != null)
        {
            // m_tsCollider is set only when "collision/bodybox" exists, and CreateSphereBuddy
            // reads its rotation, so a model without that box fails there.
            m_tsCollider = node.parent;
        }

        //进行简化的初始化，一个sphere作为整个车body的体积,地面碰撞不受影响
        CreateSphereBuddy();

    }

    public BodyComponent(GameObject gameobject, btVehicleBase chassis, EnmCollisionLayer clLayer, CollisionCallback callback)
    {
        m_Node = gameobject;
        this.chassis = chassis;
        //get nodes
        m_ColliderRoot = m_Node.transform.FindChild("collision");
        m_vOriginLocalPosition = m_ColliderRoot.localPosition;

        PhysicMaterial pmMaterial = null;
        pmMaterial = Resources.Load("carbody_material") as PhysicMaterial;

        Transform node = m_Node.transform.FindChild("collision/bodybox");
        if (node != null)
        {
            ++m_TotalNumber;
            BoxComponent boxcomponent;
            boxcomponent = new BoxComponent(node.gameObject, clLayer);
            boxcomponent.m_Collider.material = pmMaterial;
            m_arrBoxcomponents.Add(boxcomponent);
        }
        if (node != null)
        {
            m_tsCollider = node.parent;
        }

        //进行简化的初始化，一个sphere作为整个车body的体积,地面碰撞不受影响
        CreateSphereBuddy();

        // Only Vehicle chassis get head and tail colliders, and only when both children exist.
        if (chassis is Vehicle)
        {
            Vehicle vehicle = chassis as Vehicle;
            Transform _bodyhead = m_Node.transform.FindChild("collision/bodyhead");
            Transform _bodytail = m_Node.transform.FindChild("collision/bodytail");
            if (_bodyhead != null && _bodytail != null)
            {
                _bodyhead.collider.material = pmMaterial;
                _bodyhead.gameObject.layer = 19;
                _bodytail.collider.material = pmMaterial;
                _bodytail.gameObject.layer = 19;

                CollisionHandler pColliHandler = m_Node.GetComponent<CollisionHandler>();
                // A handler is added and initialised only if the GameObject has none yet; when one
                // already exists, vehicle.m_colHandler is not assigned here and the callback is
                // not passed on.
                if (pColliHandler == null)
                {
                    vehicle.m_colHandler = m_Node.AddComponent<CollisionHandler>();
                    vehicle.m_colHandler.Init(vehicle, _bodyhead.collider, _bodytail.collider, m_Node.gameObject, callback);
                }

                // Head and tail are stored as Transforms, not BoxComponents, and Uninit does not
                // touch them.
                m_arrOthercomponents.Add(_bodyhead);
                m_arrOthercomponents.Add(_bodytail);
            }
        }
    }

	public int TotalNumber
    {
    	get {return m_TotalNumber;}
    }
	
	public bool IsSimulateMode {
		get {return m_bIsSimulate;}
	}
    public void Uninit()
    {
        foreach (BoxComponent boxcomponent in m_arrBoxcomponents)
        {
            boxcomponent.Uninit();
        }
        m_arrBoxcomponents.Clear();
    }
	
    /// <summary>
    /// Indexes past the end are clamped to the last box, e.g. Count 1 and i 3 gives index 0;
    /// negative indexes, or an empty list, still throw.
    /// </summary>
    public BoxComponent this[int i]
    {
        get
        {   
			//make sure index is inRange(0,TotalNumber-1)
			i = i >= m_arrBoxcomponents.Count ? m_arrBoxcomponents.Count - 1 : i;

            return m_arrBoxcomponents[i] as BoxComponent;
        }
    }
	
	#region Simulator
	/// <summary>
	/// 为车辆的简化SphereBuddy
	/// </summary>
	private void CreateSphereBuddy()
	{
        //get sphere beddy radius
        float fcenterY = 0;
        // Infinite starting values let the first box set every bound; the "y" variables hold the z
        // axis, so the footprint is x by z.
        float xMin = float.PositiveInfinity;
        float yMin = float.PositiveInfinity;
        float xMax = float.NegativeInfinity; ;
        float yMax = float.NegativeInfinity;
        //to assume identity rotation
        Quaternion tmp = m_tsCollider.rotation;
        // Rotation is reset while reading the world-space bounds so they measure the box's own
        // extent rather than the larger footprint of a rotated box; it is restored after the loop.
        m_tsCollider.rotation = Quaternion.identity;

        for (int i = 0; i < m_arrBoxcomponents.Count; i++)
        {
            BoxComponent bc = m_arrBoxcomponents[i] as BoxComponent;
            Vector3 vMin = bc.GetCollider().bounds.min;
            Vector3 vMax = bc.GetCollider().bounds.max;
            //1.xy
            if (xMin > vMin.x) xMin = vMin.x;
            if (yMin > vMin.z) yMin = vMin.z;
            if (xMax < vMax.x) xMax = vMax.x;
            if (yMax < vMax.z) yMax = vMax.z;
        }
        m_tsCollider.rotation = tmp;

        // Half the diagonal of the xz footprint: a 2 by 4 box gives sqrt(4 + 16) / 2 ≈ 2.24.
        BoundRadius = Mathf.Sqrt((xMax - xMin) * (xMax - xMin) + (yMax - yMin) * (yMax - yMin)) / 2;
		Vector3 m = chassis.GetPosition();
        m.y += fcenterY;  //make up top position
        // The unscaled radius is kept so Scale can work from it.
        m_fOrigioBoundRadius = BoundRadius;
        m_BuddySphere = new SphereBuddy(m, BoundRadius);
        // The sphere starts disabled, which makes it kinematic and stops SetPosition from snapping
        // it to the ground.
        m_BuddySphere.Disable();
        
	}
	
	/// <summary>
    /// Synchronous with main car.Update Simplified collider Position. it is a inverse process of SetWorldPosition
	/// </summary>
	/// <param name="vPos">position of car,not sphere buddy position in a state of simulating</param>
	public void SynchronousSpherebuddy(Vector3 vPos)
	{
        // Outside simulation the sphere follows the car; during simulation the car is moved to the
        // ground under the sphere instead.
        if (!m_bIsSimulate)
        {
            m_BuddySphere.SetPosition(vPos);
        }
        else
        {
        	//move maincar to ground
			m_car.MoveToGround(m_BuddySphere.GetPosition());
        }
	}
	
	public void BeginSimulate(btVehicleBase car)
	{
		// A second call while simulating is ignored, so the first car stays bound.
		if (!m_bIsSimulate) {
			m_bIsSimulate = true;
			m_car = car;

			//show SphereBuddy
			m_BuddySphere.Enable();
            // Enable comes first so that SetPosition, now enabled, snaps the sphere onto the
            // ground.
            m_BuddySphere.SetPosition(m_car.GetPosition());

			//other action for main car
			m_car.EnableKinematic();
		}
	}
	
	public void EndSimulate()
	{
		if (m_bIsSimulate) {
			m_bIsSimulate = false;
			
			//other action for main car
			m_car.DisableKinematic();
			
			
			// m_car is cleared only after the car leaves kinematic mode, since that call needs it.
			m_car = null;
			//hide sphere buddy
			m_BuddySphere.Disable();
		}
	}
	
	public void Simulate(float fTickTime)
	{
		if (!m_bIsSimulate) return;

        // CheckSphere reports whether any collider in layer mask 512 overlaps the sphere; once
        // nothing overlaps, EndSimulate hands control back to the car.
        bool bOutRange = Physics.CheckSphere(m_BuddySphere.GetPosition(), BoundRadius, 512);

		if (!bOutRange) {
			EndSimulate();
			return;
		}
		
		// The car's forward direction is scaled by 5 and flattened to horizontal; SphereBuddy
		// ignores the force while kinematic.
		Vector3 vForce = m_car.GetForwardGlobal() * 5;
        vForce.y = 0;
		m_BuddySphere.AddForce(vForce);
	}
	
	/// <summary>
	/// Scale the specified fScale. Just input a inital value that only presents actual scale,not like EffectedByScale().
	/// </summary>
	/// <param name="fScale">F scale.</param>
	public void Scale(float fScale)
	{
		// Scaling always starts from the original radius, so calls don't compound: with radius 2,
		// Scale(1.5) and then Scale(2) gives 4, not 6. The collider root is scaled in x and z
		// only.
		BoundRadius = m_fOrigioBoundRadius * fScale;
        m_ColliderRoot.localScale = new Vector3(fScale, 1, fScale);
	}
#endregion
}
