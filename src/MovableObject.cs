/*
 * Wraps a Unity Rigidbody and the Transform at its centre of mass, and exposes position, rotation,
 * velocity and angular velocity through getters and setters that keep cached copies in fields.
 * Velocity writes reach the rigidbody only while it is not kinematic; otherwise the cached vector
 * is the only record. Forces are queued with a duration by AddForceGlobal and
 * AddForceAtPointGlobal. TriggerForceTwistPool consumes them once per tick: it applies them,
 * totals them and drops expired entries. m_kRigidBody and m_CenterofMassTransform are public
 * fields that must be assigned before most members are used.
 */
using UnityEngine;
using System.Collections;

public class MovableObject
{
    protected RUNNING_MDOE m_eRunnigMode;	//运动模式
    public RUNNING_MDOE RunningMode
    {
        get { return m_eRunnigMode; }
    }
    #region 基础属性
    /// <summary>
    /// 设置空间位置.
    /// </summary>
    /// <param name="pos">位置.</param>
    public void SetPosition(Vector3 pos)
    {
        m_CenterofMassTransform.position = pos;
    }

    /// <summary>
    /// 获得空间位置.
    /// </summary>
    /// <returns>位置.</returns>
    public Vector3 GetPosition()
    {
        // Only this getter tolerates a missing transform, returning the origin; the other
        // transform members dereference it directly.
        if (null != m_CenterofMassTransform)
        {
            return m_CenterofMassTransform.position;
        }
        else
        {
            return Vector3.zero;
        }
    }
    /// <summary>
    /// 设置角度.
    /// </summary>
    /// <param name="rotation">角度.</param>
    public void SetRotation(Quaternion rotation)
    {
        m_CenterofMassTransform.rotation = rotation;
    }

    /// <summary>
    /// 获得角度.
    /// </summary>
    /// <returns>角度.</returns>
    public Quaternion GetRotation()
    {
        return m_CenterofMassTransform.rotation;
    }
    #endregion

    #region 运动属性
    public Vector3 m_vVecGlobal;	//向量
    /// <summary>
    /// 获得当前速度向量.
    /// </summary>
    /// <returns>速度.</returns>
    public Vector3 GetVecGlobal()
    {
		// A dynamic body reports the physics velocity; a kinematic one reports the last value
		// stored through the setters. The cache is not updated here.
		if ( !m_kRigidBody.isKinematic ) {
		    return m_kRigidBody.velocity;
		}
        return m_vVecGlobal;
    }

    /// <summary>
    /// 设置速度向量.
    /// </summary>
    /// <param name="vec">速度.</param>
    public void SetVecGlobal(Vector3 vec)
    {
        // The cache is updated even for a kinematic body, so the value stays available to
        // GetVecGlobal and the per-axis getters.
        m_vVecGlobal = vec;
		if ( !m_kRigidBody.isKinematic )
		{
            m_kRigidBody.velocity = m_vVecGlobal;
		}
    }



    public void SetAngularVec( Vector3 avec)
    {
		// Kinematic bodies ignore this call, and nothing is cached.
		if ( !m_kRigidBody.isKinematic )
		{
            m_kRigidBody.angularVelocity = avec;
		}
    }
    /// <summary>
    /// 获得当前速度大小.
    /// </summary>
    /// <returns>速度大小.</returns>
    public float GetVelocity()
    {
		if ( !m_kRigidBody.isKinematic )
		{
	        // Refreshing the cache here is what keeps the per-axis getters current for dynamic
	        // bodies.
	        m_vVecGlobal = m_kRigidBody.velocity;
		}
        return m_vVecGlobal.magnitude;
    }

    /// <summary>
    /// 获得x轴速度分量.
    /// </summary>
    /// <returns>x轴速度分量.</returns>
    public float GetVecXGlobal()
    {
        // Reads only the cache, which follows the rigidbody as of the last GetVelocity call or
        // velocity setter, not the physics state of this frame.
        return m_vVecGlobal.x;
    }

    /// <summary>
    /// 设置x轴速度分量.
    /// </summary>
    /// <param name="value">速度.</param>
    public void SetVecXGlobal(float value)
    {
        // Changes one axis of the cached vector and then pushes the whole vector, so the other two
        // axes come from the cache, which may lag the physics velocity unless it is refreshed
        // first.
        m_vVecGlobal.x = value;
		if ( !m_kRigidBody.isKinematic )
		{
            m_kRigidBody.velocity = m_vVecGlobal;
		}
    }

    /// <summary>
    /// 获得y轴速度分量.
    /// </summary>
    /// <returns>y轴速度分量.</returns>
    public float GetVecYGlobal()
    {
        return m_vVecGlobal.y;
    }

    /// <summary>
    /// 设置y轴速度分量.
    /// </summary>
    /// <param name="value">速度.</param>
    public void SetVecYGlobal(float value)
    {
        m_vVecGlobal.y = value;
		if ( !m_kRigidBody.isKinematic )
		{
            m_kRigidBody.velocity = m_vVecGlobal;
		}
    }

    /// <summary>
    /// 获得z轴速度分量.
    /// </summary>
    /// <returns>z轴速度分量.</returns>
    public float GetVecZGlobal()
    {
        return m_vVecGlobal.z;
    }

    /// <summary>
    /// 设置z轴速度分量.
    /// </summary>
    /// <param name="value">速度.</param>
    public void SetVecZGlobal(float value)
    {
        m_vVecGlobal.z = value;
		if ( !m_kRigidBody.isKinematic )
		{
            m_kRigidBody.velocity = m_vVecGlobal;
		}
    }

    /// <summary>
    /// 获得当前速度向量.
    /// </summary>
    /// <returns>速度.</returns>
    public Vector3 GetVecLocal()
    {
        // Converts the cached world velocity into the local axes of the centre-of-mass transform;
        // InverseTransformDirection ignores position and scale, so only rotation matters.
        Vector3 vec = m_CenterofMassTransform.InverseTransformDirection(m_vVecGlobal);
        return vec;
    }

    protected float m_fYaw;		//航向
    protected float m_fPitch;	//倾斜
    protected float m_fBank;	
    public Transform m_CenterofMassTransform;		//中心点

    /// <summary>
    /// 获得欧拉角.
    /// </summary>
    /// <returns>欧拉角.</returns>
    public Vector3 GetEulerAngle()
    {
        // Refreshes all three cached angles from the world rotation, in the x, y, z order that
        // Quaternion.Euler expects as pitch, yaw and bank.
        m_fYaw = m_CenterofMassTransform.rotation.eulerAngles.y;
        m_fPitch = m_CenterofMassTransform.rotation.eulerAngles.x;
        m_fBank = m_CenterofMassTransform.rotation.eulerAngles.z;
        return new Vector3(m_fPitch,m_fYaw,m_fBank);
    }

    /// <summary>
    /// 设置欧拉角.
    /// </summary>
    /// <returns>true表示设置成功.</returns>
    public bool SetEulerAngle(Vector3 vEuler)
    {
        m_fYaw = vEuler.y;
        m_fPitch = vEuler.x;
        m_fBank = vEuler.z;
        m_CenterofMassTransform.localRotation = Quaternion.Euler(m_fPitch, m_fYaw, m_fBank);
        return true;
    }

    /// <summary>
    /// 设置欧拉角X分量.
    /// </summary>
    public void SetEulerAngleX(float fAngle)
    {
        // Only pitch changes; yaw and bank come from the cached fields. If the transform was
        // rotated elsewhere, call GetEulerAngle or SetEulerAngle first, or this snaps the other
        // two axes back to stale values.
        m_fPitch = fAngle;
        m_CenterofMassTransform.localRotation = Quaternion.Euler(m_fPitch, m_fYaw, m_fBank);
    }

    /// <summary>
    /// 设置欧拉角Y分量.
    /// </summary>
    public void SetEulerAngleY(float fAngle)
    {
        m_fYaw = fAngle;
        m_CenterofMassTransform.localRotation = Quaternion.Euler(m_fPitch, m_fYaw, m_fBank);
    }

    /// <summary>
    /// 获得欧拉角X分量.
    /// </summary>
    /// <returns>欧拉角X分量.</returns>
    public float GetEulerAngleX()
    {
        // Returns the cached value from the last Get or Set call, not the transform's current
        // rotation.
        return m_fPitch;
    }

    /// <summary>
    /// 获得欧拉角Y分量.
    /// </summary>
    /// <returns>欧拉角Y分量.</returns>
    public float GetEulerAngleY()
    {
        return m_fYaw;
    }

    /// <summary>
    /// 获得欧拉角Z分量.
    /// </summary>
    /// <returns>欧拉角Z分量.</returns>
    public float GetEulerAngleZ()
    {
        return m_fBank;
    }

    protected float m_fAngularVelocity;     //角速度			

    protected Vector3 m_vWecGlobal;		//角速度向量
    public Rigidbody m_kRigidBody;	    //刚体
    /// <summary>
    /// 设置角速度向量.
    /// </summary>
    /// <param name="vWec">角速度向量.</param>
    public void SetWecGlobal(Vector3 vWec)
    {
        m_vWecGlobal = vWec;
        m_kRigidBody.angularVelocity = m_vWecGlobal;
    }

    /// <summary>
    /// 获得角速度向量.
    /// </summary>
    /// <returns>返回角速度向量.</returns>
    public Vector3 GetWecGlobal()
    {
        m_vWecGlobal = m_kRigidBody.angularVelocity;
        return m_vWecGlobal;
    }

    /// <summary>
    /// 设置角速度向量.
    /// </summary>
    /// <param name="vWec">角速度向量.</param>
    public void SetWecLocal(Vector3 vWec)
    {
        // Multiplying a Matrix4x4 by a Vector3 converts it to a Vector4 with w of zero, so
        // translation is dropped and only rotation and scale apply.
        m_vWecGlobal = m_CenterofMassTransform.localToWorldMatrix * vWec;
		if ( !m_kRigidBody.isKinematic )
            m_kRigidBody.angularVelocity = m_vWecGlobal;
    }

    /// <summary>
    /// 获得角速度向量.
    /// </summary>
    /// <returns>角速度向量.</returns>
    public Vector3 GetWecLocal()
    {
        m_vWecGlobal = m_kRigidBody.angularVelocity;
        // Reverse of SetWecLocal: the world angular velocity is mapped into local axes with the
        // inverse matrix, again without translation.
        Vector3 vec = m_CenterofMassTransform.worldToLocalMatrix * m_vWecGlobal;
        return vec;
    }
    #endregion

    protected ENMLOCKMOTION m_eLockMotion;		//锁定类型
    /// <summary>
    /// 获得锁定类型.
    /// </summary>
    /// <returns>锁定类型.</returns>
    public ENMLOCKMOTION LockMotion
    {
        get { return m_eLockMotion; }
    }
    /// <summary>
    /// 锁定旋转中心点.
    /// </summary>
    /// <param name="bLockX">X轴是否锁定.</param>
    /// <param name="bLockY">Y轴是否锁定.</param>
    /// <param name="bLockZ">Z轴是否锁定.</param>
    public void LockRotation(bool bLockX, bool bLockY, bool bLockZ)
    {
        // Constraints are replaced, not merged, so any position freeze or other lock set earlier
        // is cleared; passing three false values unlocks everything.
        RigidbodyConstraints eType = RigidbodyConstraints.None;
        if (bLockX) eType |= RigidbodyConstraints.FreezeRotationX;
        if (bLockY) eType |= RigidbodyConstraints.FreezeRotationY;
        if (bLockZ) eType |= RigidbodyConstraints.FreezeRotationZ;

        m_kRigidBody.constraints = eType;
    }

    #region 力和扭矩计算
    protected ArrayList arrForcePool = new ArrayList();  //力池
    protected ArrayList arrTwistPool = new ArrayList();  //扭矩池

    protected Vector3 m_vTotalForce = Vector3.zero;      //总力
    protected Vector3 m_vTotalTwist = Vector3.zero;      //总扭矩
    public Vector3 vTotalForce
    {
        get { return m_vTotalForce; }
    }
    public Vector3 vTotalTwist
    {
        get { return m_vTotalTwist; }
    }

    /// <summary>
    /// fTime is how long the force stays in the pool, measured in the units of
    /// TriggerForceTwistPool's tick; eType selects how the force is applied there.
    /// </summary>
    public void AddForceGlobal(Vector3 vForce, ENMFORCETYPE eType, float fTime)
    {
        FORCE tempForce;
        tempForce = new FORCE();
        tempForce.vForce = vForce;
        tempForce.dwTime = fTime;
        tempForce.eType = eType;
        arrForcePool.Add(tempForce);
    }

    /// <summary>
    /// Point forces are tagged EFT_POSITION so that TriggerForceTwistPool applies them at
    /// vPosition, which turns the body as well as pushing it.
    /// </summary>
    public void AddForceAtPointGlobal(Vector3 vForce,Vector3 vPosition,float fTime)
    {
        FORCE tempForce;
        tempForce = new FORCE();
        tempForce.vForce = vForce;
        tempForce.dwTime = fTime;
        tempForce.vPosition = vPosition;
        tempForce.eType = ENMFORCETYPE.EFT_POSITION;
        arrForcePool.Add(tempForce);
    }

    /// <summary>
    /// 处理力和扭矩.
    /// </summary>
    /// <param name="fTicktime">时间.</param>
    public void TriggerForceTwistPool(float fTicktime)
    {
		// Totals are rebuilt from zero on each tick, so they describe only this tick's pool.
		m_vTotalForce = Vector3.zero;
		m_vTotalTwist = Vector3.zero;
		
		bool blFirst = true;
        FORCE ReadyForce;

		Vector3 vAtPointForce = Vector3.zero; // 增加的用于转动车身的力
		TWIST ReadyTwist;
		System.Collections.ArrayList arrForcePoolTemp = new ArrayList();
        for( int i=0; i<arrForcePool.Count; i++ )
        {
            ReadyForce = (FORCE)arrForcePool[i];
            if (ReadyForce.eType == ENMFORCETYPE.EFT_ONLYONE)
            {
                // Only the first EFT_ONLYONE entry in pool order counts each tick; later ones are
                // skipped but still age and expire.
                if (blFirst)
                {
                    m_vTotalForce += ReadyForce.vForce;
                    blFirst = false;
                }
            }
            else if (ReadyForce.eType == ENMFORCETYPE.EFT_POSITION)
            {
                if ( !m_kRigidBody.isKinematic )
                {
                    // Applied immediately rather than through the total; vAtPointForce collects it
                    // only for reporting.
                    m_kRigidBody.AddForceAtPosition(ReadyForce.vForce, ReadyForce.vPosition);
                }
				vAtPointForce += ReadyForce.vForce;
            }
            else if (ReadyForce.eType == ENMFORCETYPE.EFT_VELOCITY_CHANGE)
            {
                if ( !m_kRigidBody.isKinematic )
                {
                    // Scaling by the tick turns the stored value into a per-tick velocity change
                    // that ignores mass.
                    m_kRigidBody.AddForce(ReadyForce.vForce * fTicktime, ForceMode.VelocityChange);
                }
            }
            else
            {
                m_vTotalForce += ReadyForce.vForce;
            }
            // An entry survives while its remaining time stays above zero. For example, fTime 0.05
            // with ticks of 0.02 is applied at remaining times 0.05, 0.03 and 0.01, which is three
            // ticks; a time at or below one tick is applied once.
            ReadyForce.dwTime -= fTicktime;
            if (ReadyForce.dwTime > 0)
            {
                arrForcePoolTemp.Add(ReadyForce);
            }
        }

		System.Collections.ArrayList arrTwistPoolTemp = new ArrayList();
        for (int i = 0; i < arrTwistPool.Count; i++)
        {
            ReadyTwist = (TWIST)arrTwistPool[i];
            m_vTotalTwist += ReadyTwist.vTwist;
            ReadyTwist.dwTime -= fTicktime;
            if (ReadyTwist.dwTime > 0)
            {
                arrTwistPoolTemp.Add(ReadyTwist);
            }
        }
        // Swapping in the survivor lists drops expired entries in one step, rather than removing
        // them from the list being iterated.
        arrTwistPool = arrTwistPoolTemp;
        arrForcePool = arrForcePoolTemp;
        if ( !m_kRigidBody.isKinematic )
        {
            // Kinematic bodies receive nothing, yet the totals are still computed so that
            // vTotalForce and vTotalTwist can be read.
            m_kRigidBody.AddForce(m_vTotalForce);
            m_kRigidBody.AddTorque(m_vTotalTwist);
        }
		// Added after AddForce so that point forces, already applied at their positions, appear in
		// the reported total without being applied twice.
		m_vTotalForce += vAtPointForce;
    }

    // 对aV按照从大到小进行排序。 返回排序后各元素的原始位置
    public void SortDec<T>(T[] aV, int[] aIndices, int num) where T : System.IComparable<T>
    {
		// Bubble-sorts a list of indices instead of aV itself, leaving aV untouched; num must not
		// exceed 8, the length of aIndicesOrg. Swaps happen only when a value is strictly smaller,
		// so equal values keep their original order. For aV = {3, 7, 5} and num 3, aIndices
		// becomes {1, 2, 0}.
		int j;
		for( j=0; j<num; j++)
		{
			aIndicesOrg[j]=j;
		}
		for( j=num;j>0;j--)
		{
			for( int i=0;i<j-1;i++)
			{			   		
				if(aV[aIndicesOrg[i]].CompareTo(aV[aIndicesOrg[i+1]]) <0)
				{
					int tt=aIndicesOrg[i];
					aIndicesOrg[i]=aIndicesOrg[i+1];
					aIndicesOrg[i+1]=tt;
				}
			}
		}
		for(j=0;j<num;j++)
		{
			aIndices[j]=aIndicesOrg[j];
		}
    }

    /// <summary>
    /// Scratch buffer reused by each SortDec call; its length of 8 caps num.
    /// </summary>
    private int[] aIndicesOrg = new int[8];
    #endregion
    public RUNNINGSTATES m_state;               //运动状态   


    public MovableObject()
    {
        // New objects start on the ground, in ground-running mode, with zero cached velocity.
        m_state = RUNNINGSTATES.RS_ONEARTH;
        m_eRunnigMode = RUNNING_MDOE.RM_GROUNDRUNING;
        m_vVecGlobal = Vector3.zero;
    }
}
