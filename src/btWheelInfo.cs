using UnityEngine;

/// <summary>
/// Construction data of one ray-cast wheel; btRaycastVehicle.addWheel fills every field before use.
/// </summary>
public struct btWheelInfoConstructionInfo
{
    public Vector3 m_chassisConnectionCS;
    public Vector3 m_wheelDirectionCS;
    public Vector3 m_wheelAxleCS;
    public float m_suspensionRestLength;
    public float m_maxSuspensionTravel;
    public float m_wheelRadius;

    public float m_suspensionStiffness;
    public float m_wheelsDampingCompression;
    public float m_wheelsDampingRelaxation;
    public float m_frictionSlip;
    public float m_maxSuspensionForce;
    public bool m_bIsFrontWheel;
}

/// <summary>
/// One wheel of a ray-cast vehicle: where it hangs on the chassis, its suspension tuning and the
/// result of the last ground ray.
/// </summary>
public class btWheelInfo
{
    /// <summary>
    /// Result of the last ground ray of the wheel, in world space. A value type, so the vehicle can
    /// copy one wheel's contact onto another.
    /// </summary>
    public struct RaycastInfo
    {
        public Vector3 m_contactNormalWS;    // contactnormal
        public Vector3 m_contactPointWS;     // raycast hitpoint
        public float m_suspensionLength;
        public Vector3 m_hardPointWS;        // raycast starting point
        public Vector3 m_wheelDirectionWS;   // direction in worldspace
        public Vector3 m_wheelAxleWS;        // axle in worldspace
        public bool m_isInContact;
        public Collider m_groundObject;      // collider the wheel stands on, may be null
    }

    public RaycastInfo m_raycastInfo;

    public Vector3 m_chassisConnectionPointCS; // const
    public Vector3 m_wheelDirectionCS;         // const
    public Vector3 m_wheelAxleCS;              // const or modified by steering
    public float m_suspensionRestLength1;      // const
    public float m_maxSuspensionTravel;
    public float m_wheelsRadius;               // const
    public float m_suspensionStiffness;        // const
    public float m_wheelsDampingCompression;   // const
    public float m_wheelsDampingRelaxation;    // const

    public float m_steering;                   // radians, set by TurnAngular
    public float m_rotation;                   // degrees rolled, set by RotateTurnWheel

    public float m_clippedInvContactDotSuspension;
    public float m_suspensionRelativeVelocity;
    public float m_wheelsSuspensionForce;      // calculated by the vehicle

    // world transform of the wheel, set by the vehicle each update
    private Quaternion m_worldRotation = Quaternion.identity;
    private Vector3 m_worldOrigin = Vector3.zero;

    public btWheelInfo(btWheelInfoConstructionInfo ci)
    {
        m_suspensionRestLength1 = ci.m_suspensionRestLength;
        m_maxSuspensionTravel = ci.m_maxSuspensionTravel;

        m_wheelsRadius = ci.m_wheelRadius;
        m_suspensionStiffness = ci.m_suspensionStiffness;
        m_wheelsDampingCompression = ci.m_wheelsDampingCompression;
        m_wheelsDampingRelaxation = ci.m_wheelsDampingRelaxation;
        m_chassisConnectionPointCS = ci.m_chassisConnectionCS;
        m_wheelDirectionCS = ci.m_wheelDirectionCS;
        m_wheelAxleCS = ci.m_wheelAxleCS;

        m_steering = 0f;
        m_rotation = 0f;
        m_clippedInvContactDotSuspension = 1f;
        m_suspensionRelativeVelocity = 0f;
        m_wheelsSuspensionForce = 0f;

        m_raycastInfo.m_suspensionLength = ci.m_suspensionRestLength;
        m_raycastInfo.m_contactNormalWS = Vector3.up;
    }

    public float getSuspensionRestLength()
    {
        return m_suspensionRestLength1;
    }

    public void setRotation(Quaternion rotation)
    {
        m_worldRotation = rotation;
    }

    public void setOrigin(Vector3 origin)
    {
        m_worldOrigin = origin;
    }

    /// <summary>
    /// Suspension terms from the ray result: with a contact, the relative velocity of the chassis
    /// along the suspension and the clipped 1/(normal . suspension direction); without one, the wheel
    /// hangs at rest length with no relative velocity.
    /// </summary>
    public void updateWheel(Rigidbody chassis, ref RaycastInfo raycastInfo)
    {
        if (raycastInfo.m_isInContact)
        {
            float project = Vector3.Dot(raycastInfo.m_contactNormalWS, raycastInfo.m_wheelDirectionWS);
            Vector3 chassis_velocity_at_contactPoint = chassis.GetPointVelocity(raycastInfo.m_contactPointWS);
            float projVel = Vector3.Dot(raycastInfo.m_contactNormalWS, chassis_velocity_at_contactPoint);
            // A normal nearly perpendicular to the suspension would make 1/project blow up.
            if (project >= -0.1f)
            {
                m_suspensionRelativeVelocity = 0f;
                m_clippedInvContactDotSuspension = 1f / 0.1f;
            }
            else
            {
                float inv = -1f / project;
                m_suspensionRelativeVelocity = projVel * inv;
                m_clippedInvContactDotSuspension = inv;
            }
        }
        else
        {
            raycastInfo.m_suspensionLength = getSuspensionRestLength();
            m_suspensionRelativeVelocity = 0f;
            raycastInfo.m_contactNormalWS = -raycastInfo.m_wheelDirectionWS;
            m_clippedInvContactDotSuspension = 1f;
        }
    }

    //转轮胎
    public void TurnAngular(float fAngle)
    {
        m_steering = fAngle;
    }

    /// <summary>
    /// Rolls the wheel by fRpm degrees per second (backwards when driving back); fSteering is the
    /// driver's input, the steer angle itself comes from TurnAngular.
    /// </summary>
    public void RotateTurnWheel(float fRpm, float fTickTime, ENMMOTIONDIR VelocityDir, float fSteering)
    {
        float fDelta = fTickTime * fRpm;
        fDelta = VelocityDir == ENMMOTIONDIR.ECMD_BACK ? -fDelta : fDelta;
        m_rotation += fDelta;
    }
}
