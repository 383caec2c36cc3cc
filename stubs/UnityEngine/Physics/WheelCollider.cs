// Stand-in for UnityEngine.WheelCollider, JointSpring, WheelFrictionCurve and WheelHit: a ray wheel with a plain tyre.
namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip;
        public float extremumValue;
        public float asymptoteSlip;
        public float asymptoteValue;
        public float stiffness;
    }

    public struct WheelHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal Collider m_Collider;

        public Vector3 point
        {
            get { return m_Point; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
        }

        public Collider collider
        {
            get { return m_Collider; }
        }
    }

    public class WheelCollider : Collider
    {
        private static readonly WheelFrictionCurve s_DefaultFriction = new WheelFrictionCurve
        {
            extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f
        };

        private bool m_Grounded;
        private RaycastHit m_Hit;
        // Suspension extension (0 = fully compressed, suspensionDistance = fully extended) and the bump-stop impulse.
        private float m_Extension;
        private float m_StopImpulse;
        private float m_StopLoad;

        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public JointSpring suspensionSpring { get; set; } = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public WheelFrictionCurve forwardFriction { get; set; } = s_DefaultFriction;
        public WheelFrictionCurve sidewaysFriction { get; set; } = s_DefaultFriction;
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }

        public bool isGrounded
        {
            get { return m_Grounded; }
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!m_Grounded)
            {
                return false;
            }
            hit.m_Point = m_Hit.point;
            hit.m_Normal = m_Hit.normal;
            hit.m_Collider = m_Hit.collider;
            return true;
        }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = Vector3.zero;
            s = new Vector3(0f, 2f * radius, 2f * radius);
            return true;
        }

        // Casts down from the wheel centre; when grounded and the body is dynamic, adds suspension and tyre forces.
        internal void Step(Rigidbody body, float dt, int wheelCount)
        {
            Vector3 up = transform.up;
            Vector3 center = transform.position;
            float travel = suspensionDistance;
            RaycastHit hit;
            m_StopImpulse = 0f;
            m_Grounded = Physics.CastWheel(this, body, center, -up, travel + radius, out hit);
            m_Hit = hit;
            if (!m_Grounded)
            {
                m_StopLoad = 0f;
                return;
            }
            m_Extension = hit.distance - radius;
            if (body.isKinematic)
            {
                return;
            }
            JointSpring js = suspensionSpring;
            float extensionRate = Vector3.Dot(body.GetPointVelocity(center), up);
            float load = js.spring * (js.targetPosition * travel - m_Extension) - js.damper * extensionRate;
            load = Mathf.Max(load, 0f);

            Vector3 n = hit.normal;
            Vector3 fwd = Quaternion.AngleAxis(steerAngle, up) * transform.forward;
            fwd = (fwd - n * Vector3.Dot(fwd, n)).normalized;
            Vector3 side = Vector3.Cross(n, fwd);
            Vector3 v = body.GetPointVelocity(hit.point);
            float vf = Vector3.Dot(v, fwd);
            float vs = Vector3.Dot(v, side);
            float grip = load + m_StopLoad;

            WheelFrictionCurve fc = forwardFriction;
            float along = motorTorque / radius;
            if (brakeTorque > 0f)
            {
                along -= Mathf.Sign(vf) * Mathf.Min(brakeTorque / radius, body.ImpulseFor(fwd, hit.point, Mathf.Abs(vf)) / (wheelCount * dt));
            }
            along = Mathf.Clamp(along, -grip * fc.stiffness, grip * fc.stiffness);

            WheelFrictionCurve sc = sidewaysFriction;
            // Linear in the sideways speed, never more than the wheels together can take out in one step, nor more
            // than the curve's extremum force (newtons, as Unity 3's curve gives it; not the suspension load).
            float gain = body.ImpulseFor(side, hit.point, 1f) / (wheelCount * dt);
            if (sc.extremumSlip > 0f)
            {
                gain = Mathf.Min(sc.extremumValue / sc.extremumSlip, gain);
            }
            float across = Mathf.Clamp(-vs * gain * sc.stiffness, -sc.extremumValue * sc.stiffness, sc.extremumValue * sc.stiffness);

            body.AddForceAtPosition(up * load + fwd * along, hit.point);
            // The sideways force acts at the height of the centre of mass, so it turns the body without rolling it.
            body.AddForceAtPosition(side * across, hit.point + n * Vector3.Dot(body.worldCenterOfMass - hit.point, n));
        }

        // Past full compression the wheel is a hard contact: one pass of an impulse that stops the point sinking.
        internal void Stop(Rigidbody body, float dt)
        {
            if (!m_Grounded || body.isKinematic || m_Extension > 0f)
            {
                m_StopLoad = 0f;
                return;
            }
            Vector3 n = m_Hit.normal;
            Vector3 p = m_Hit.point;
            float target = Mathf.Min(-m_Extension * 0.2f / dt, 2f);
            float dv = target - Vector3.Dot(body.GetPointVelocity(p), n);
            float total = Mathf.Max(m_StopImpulse + body.ImpulseFor(n, p, dv), 0f);
            body.ApplyImpulse(n * (total - m_StopImpulse), p);
            m_StopImpulse = total;
            m_StopLoad = total / dt;
        }
    }
}
