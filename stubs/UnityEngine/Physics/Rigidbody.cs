// Stand-in for UnityEngine.Rigidbody, ForceMode and RigidbodyConstraints: a plain integrated rigid body.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        private const RigidbodyConstraints FreezeRotation =
            RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;
        private float m_Mass = 1f;
        private bool m_HasCenterOfMass;
        private Vector3 m_CenterOfMass;
        // Shape from the body's colliders (refreshed each step): centre in local space, box size in world units.
        private bool m_HasShape;
        private Vector3 m_AutoCenter;
        private Vector3 m_BoxSize = Vector3.one;
        // Forces (N, N.m) and impulses (N.s) gathered until the next step.
        private Vector3 m_Force;
        private Vector3 m_Torque;
        private Vector3 m_Impulse;
        private Vector3 m_AngularImpulse;

        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7f;
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Mathf.Max(value, 1e-7f); }
        }

        /// <summary>
        /// This property can only be set in this stub, while Unity's freezeRotation can also be
        /// read.
        /// </summary>
        public bool freezeRotation
        {
            set { constraints = value ? constraints | FreezeRotation : constraints & ~FreezeRotation; }
        }

        // Local space; unless set, the centre of the body's colliders.
        public Vector3 centerOfMass
        {
            get
            {
                if (m_HasCenterOfMass)
                {
                    return m_CenterOfMass;
                }
                if (!m_HasShape)
                {
                    UpdateShape();
                }
                return m_AutoCenter;
            }
            set
            {
                m_CenterOfMass = value;
                m_HasCenterOfMass = true;
            }
        }

        public Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(centerOfMass); }
        }

        /// <summary>
        /// This property is read-only here and comes straight from the transform, while Unity's
        /// Rigidbody.rotation can also be set.
        /// </summary>
        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    m_Force += force;
                    break;
                case ForceMode.Acceleration:
                    m_Force += force * m_Mass;
                    break;
                case ForceMode.Impulse:
                    m_Impulse += force;
                    break;
                default:
                    m_Impulse += force * m_Mass;
                    break;
            }
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForceAtPosition(force, position, ForceMode.Force);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            // Acceleration and VelocityChange scale by mass, as Force and Impulse would take them.
            if (mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange)
            {
                force *= m_Mass;
            }
            Vector3 torque = Vector3.Cross(position - worldCenterOfMass, force);
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
            {
                m_Force += force;
                m_Torque += torque;
            }
            else
            {
                m_Impulse += force;
                m_AngularImpulse += torque;
            }
        }

        /// <summary>
        /// There is no ForceMode overload here, while Unity also has AddTorque overloads that take
        /// a mode.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
            m_Torque += torque;
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass);
        }

        public Vector3 GetRelativePointVelocity(Vector3 relativePoint)
        {
            return GetPointVelocity(transform.TransformPoint(relativePoint));
        }

        // ---- the fixed step (called by Physics.Simulate) ----------------------------------

        // Centre and box of the non-trigger colliders that belong to this body.
        internal void UpdateShape()
        {
            m_HasShape = true;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 origin = transform.position;
            Bounds box = new Bounds();
            bool any = false;
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                Vector3[] corners;
                if (c.isTrigger || c is WheelCollider || c.attachedRigidbody != this || !c.WorldCorners(out corners))
                {
                    continue;
                }
                foreach (Vector3 p in corners)
                {
                    Vector3 local = inv * (p - origin);
                    if (!any)
                    {
                        box = new Bounds(local, Vector3.zero);
                        any = true;
                    }
                    box.Encapsulate(local);
                }
            }
            if (!any)
            {
                m_AutoCenter = Vector3.zero;
                m_BoxSize = Vector3.one;
                return;
            }
            m_AutoCenter = transform.InverseTransformPoint(origin + transform.rotation * box.center);
            m_BoxSize = Vector3.Max(box.size, Vector3.one * 0.01f);
        }

        // World inverse inertia times v, for a solid box; a frozen rotation axis has infinite inertia.
        internal Vector3 InverseInertia(Vector3 v)
        {
            Quaternion rot = transform.rotation;
            Vector3 l = Quaternion.Inverse(rot) * v;
            Vector3 s = m_BoxSize;
            float k = 12f / m_Mass;
            l.x = (constraints & RigidbodyConstraints.FreezeRotationX) != 0 ? 0f : l.x * k / (s.y * s.y + s.z * s.z);
            l.y = (constraints & RigidbodyConstraints.FreezeRotationY) != 0 ? 0f : l.y * k / (s.x * s.x + s.z * s.z);
            l.z = (constraints & RigidbodyConstraints.FreezeRotationZ) != 0 ? 0f : l.z * k / (s.x * s.x + s.y * s.y);
            return rot * l;
        }

        // An impulse at a world point takes effect at once (contacts).
        internal void ApplyImpulse(Vector3 impulse, Vector3 point)
        {
            m_Velocity += impulse / m_Mass;
            m_AngularVelocity += InverseInertia(Vector3.Cross(point - worldCenterOfMass, impulse));
        }

        // Impulse along n at point that changes the point's speed along n by dv.
        internal float ImpulseFor(Vector3 n, Vector3 point, float dv)
        {
            Vector3 r = point - worldCenterOfMass;
            float k = 1f / m_Mass + Vector3.Dot(n, Vector3.Cross(InverseInertia(Vector3.Cross(r, n)), r));
            return dv / k;
        }

        internal void IntegrateVelocity(float dt)
        {
            // No linear drag is applied and this stub has no drag property, while Unity damps
            // velocity by Rigidbody.drag, which defaults to zero.
            m_Velocity += m_Force * (dt / m_Mass) + m_Impulse / m_Mass;
            if (useGravity)
            {
                m_Velocity += Physics.gravity * dt;
            }
            m_AngularVelocity += InverseInertia(m_Torque * dt + m_AngularImpulse);
            m_AngularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
        }

        internal void IntegratePosition(float dt)
        {
            Quaternion rot = transform.rotation;
            if ((constraints & FreezeRotation) != 0)
            {
                Vector3 l = Quaternion.Inverse(rot) * m_AngularVelocity;
                l.x = (constraints & RigidbodyConstraints.FreezeRotationX) != 0 ? 0f : l.x;
                l.y = (constraints & RigidbodyConstraints.FreezeRotationY) != 0 ? 0f : l.y;
                l.z = (constraints & RigidbodyConstraints.FreezeRotationZ) != 0 ? 0f : l.z;
                m_AngularVelocity = rot * l;
            }
            float w = m_AngularVelocity.magnitude;
            if (w > maxAngularVelocity)
            {
                m_AngularVelocity *= maxAngularVelocity / w;
                w = maxAngularVelocity;
            }
            Vector3 com = worldCenterOfMass;
            Vector3 arm = transform.position - com;
            if (w * dt > 1e-7f)
            {
                Quaternion dq = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity / w);
                transform.rotation = Normalized(dq * rot);
                arm = dq * arm;
            }
            transform.position = com + m_Velocity * dt + arm;
        }

        internal void ClearForces()
        {
            m_Force = Vector3.zero;
            m_Torque = Vector3.zero;
            m_Impulse = Vector3.zero;
            m_AngularImpulse = Vector3.zero;
        }

        private static Quaternion Normalized(Quaternion q)
        {
            float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : Quaternion.identity;
        }
    }
}
