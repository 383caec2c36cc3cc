// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider and PhysicMaterial.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float staticFriction { get; set; } = 0.6f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }

        // The first rigidbody on this object or up its parents.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    foreach (Component c in t.gameObject.m_Components)
                    {
                        if (c is Rigidbody && !c.m_Destroyed)
                        {
                            return (Rigidbody)c;
                        }
                    }
                }
                return null;
            }
        }

        // World axis-aligned bounds (empty at the position for a shapeless collider).
        public virtual Bounds bounds
        {
            get
            {
                // The box is built from the eight transformed corners of the local box, so a
                // rotated capsule gets a looser box than Unity gives; a disabled collider still
                // reports its full box here, where Unity reports empty bounds.
                Vector3[] corners;
                if (!WorldCorners(out corners))
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds b = new Bounds(corners[0], Vector3.zero);
                foreach (Vector3 p in corners)
                {
                    b.Encapsulate(p);
                }
                return b;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled)
            {
                return false;
            }
            if (this == Physics.s_Ground)
            {
                return Physics.RayGround(ray.origin, ray.direction, maxDistance, 0f, ref hitInfo);
            }
            // The ray is tested only against the collider's world bounds box, so a sphere or
            // capsule is hit on its box's faces with axis-aligned normals, whereas Unity hits the
            // real surface.
            return Physics.RayCollider(this, ray.origin, ray.direction, maxDistance, 0f, ref hitInfo);
        }

        // The shape as a box in this transform's local space; false when there is no shape.
        internal virtual bool LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            return false;
        }

        internal bool WorldCorners(out Vector3[] corners)
        {
            Vector3 c;
            Vector3 s;
            corners = null;
            if (!LocalBox(out c, out s))
            {
                return false;
            }
            corners = new Vector3[8];
            Matrix4x4 m = transform.localToWorldMatrix;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = new Vector3(
                    c.x + ((i & 1) == 0 ? -0.5f : 0.5f) * s.x,
                    c.y + ((i & 2) == 0 ? -0.5f : 0.5f) * s.y,
                    c.z + ((i & 4) == 0 ? -0.5f : 0.5f) * s.z);
                corners[i] = m.MultiplyPoint3x4(p);
            }
            return true;
        }

        internal bool HasShape
        {
            get
            {
                Vector3 c;
                Vector3 s;
                return LocalBox(out c, out s);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // Unity 3: half the size.
        public Vector3 extents
        {
            get { return size * 0.5f; }
        }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (2f * radius);
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0, 1, 2: the local X, Y or Z axis.
        public int direction { get; set; } = 1;

        internal override bool LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (2f * radius);
            s[direction] = Mathf.Max(height, 2f * radius);
            return true;
        }
    }

    // No mesh data exists here (the art is missing), so a mesh collider has no shape: rays and overlaps miss it.
    public class MeshCollider : Collider
    {
    }
}
