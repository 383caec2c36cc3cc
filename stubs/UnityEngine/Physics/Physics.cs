// Stand-in for UnityEngine.Physics: gravity, layer matrix, queries on a flat ground (y = 0, layer 8) and bounds, the fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // The placeholder for the missing track: the plane y = 0 on this layer.
        internal const int GroundLayer = 8;

        private static readonly uint[] s_IgnoredLayers = new uint[32];
        private static Dictionary<long, Collider[]> s_Touching = new Dictionary<long, Collider[]>();
        internal static Collider s_Ground;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore)
            {
                s_IgnoredLayers[layer1] |= 1u << layer2;
                s_IgnoredLayers[layer2] |= 1u << layer1;
            }
            else
            {
                s_IgnoredLayers[layer1] &= ~(1u << layer2);
                s_IgnoredLayers[layer2] &= ~(1u << layer1);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            // Colliders are tested by their world bounds boxes, and the ground as the endless
            // plane y = 0 on layer 8, instead of by their real shapes as in Unity.
            return Cast(origin, direction.normalized, maxDistance, 0f, layerMask, ref hitInfo);
        }

        public static bool SphereCast(Ray ray, float radius, float distance, int layerMask)
        {
            RaycastHit hit = new RaycastHit();
            // The sphere is swept as each bounds box grown by the radius on every side, so near a
            // box's edges and corners it hits where Unity's round sphere would pass by.
            return Cast(ray.origin, ray.direction, distance, radius, layerMask, ref hit);
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            // The ground counts wherever the sphere reaches down to y = 0, at any x and z, and
            // other colliders by the point of their bounds box nearest the centre, not by their
            // shape as in Unity.
            if (InMask(layerMask, GroundLayer) && position.y - radius <= 0f)
            {
                EnsureGround();
                return true;
            }
            foreach (Collider c in QueryColliders())
            {
                if (!InMask(layerMask, c.gameObject.layer))
                {
                    continue;
                }
                Bounds b = c.bounds;
                Vector3 nearest = Vector3.Min(Vector3.Max(position, b.min), b.max);
                if ((nearest - position).sqrMagnitude <= radius * radius)
                {
                    return true;
                }
            }
            return false;
        }

        // ---- helpers for queries ----------------------------------------------------------

        internal static bool Ignored(int layer1, int layer2)
        {
            return (s_IgnoredLayers[layer1] & (1u << layer2)) != 0;
        }

        private static bool InMask(int mask, int layer)
        {
            return (mask & (1 << layer)) != 0;
        }

        // The hidden ground object, made on first use (again after a level or test wipes it).
        private static Collider EnsureGround()
        {
            if (s_Ground == null)
            {
                GameObject go = new GameObject("Ground");
                go.layer = GroundLayer;
                go.m_KeepOnLoad = true;
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.center = new Vector3(0f, -0.5f, 0f);
                box.size = new Vector3(100000f, 1f, 100000f);
                s_Ground = box;
            }
            return s_Ground;
        }

        // Every collider made in the scene (not in prefabs), kept so queries need not walk all objects; destroyed ones drop out.
        private static readonly List<Collider> s_Colliders = new List<Collider>();

        internal static void Created(Component c)
        {
            Collider col = c as Collider;
            if (col != null && !col.gameObject.m_IsPrefab)
            {
                s_Colliders.Add(col);
            }
        }

        // Enabled colliders with a shape in active objects: not the ground, not wheels.
        private static List<Collider> QueryColliders()
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed || c.gameObject.m_Destroyed);
            List<Collider> list = new List<Collider>();
            foreach (Collider c in s_Colliders)
            {
                if (c.enabled && c != s_Ground && !(c is WheelCollider) && c.gameObject.activeInHierarchy && c.HasShape)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        private static bool Cast(Vector3 origin, Vector3 dir, float maxDistance, float radius, int layerMask, ref RaycastHit hit)
        {
            bool any = false;
            if (dir.sqrMagnitude < 1e-12f)
            {
                return false;
            }
            if (InMask(layerMask, GroundLayer))
            {
                any = RayGround(origin, dir, maxDistance, radius, ref hit);
            }
            foreach (Collider c in QueryColliders())
            {
                if (InMask(layerMask, c.gameObject.layer) && RayCollider(c, origin, dir, any ? hit.distance : maxDistance, radius, ref hit))
                {
                    any = true;
                }
            }
            return any;
        }

        // A ray (or a sphere of this radius) going down through y = 0 from above.
        internal static bool RayGround(Vector3 origin, Vector3 dir, float maxDistance, float radius, ref RaycastHit hit)
        {
            if (dir.y >= 0f || origin.y < radius)
            {
                return false;
            }
            float t = (origin.y - radius) / -dir.y;
            if (t > maxDistance)
            {
                return false;
            }
            hit.m_Point = origin + dir * t;
            hit.m_Point.y = 0f;
            hit.m_Normal = Vector3.up;
            hit.m_Distance = t;
            hit.m_Collider = EnsureGround();
            return true;
        }

        // A ray (or a sphere of this radius) against the collider's world bounds, from outside them.
        internal static bool RayCollider(Collider c, Vector3 origin, Vector3 dir, float maxDistance, float radius, ref RaycastHit hit)
        {
            if (!c.HasShape)
            {
                return false;
            }
            Bounds b = c.bounds;
            Vector3 lo = b.min - Vector3.one * radius;
            Vector3 hi = b.max + Vector3.one * radius;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / dir[i];
                float t2 = (hi[i] - origin[i]) / dir[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                }
                exit = Mathf.Min(exit, t2);
            }
            if (enter > exit || enter < 0f || enter > maxDistance)
            {
                return false;
            }
            Vector3 n = Vector3.zero;
            n[axis] = dir[axis] > 0f ? -1f : 1f;
            hit.m_Point = origin + dir * enter - n * radius;
            hit.m_Normal = n;
            hit.m_Distance = enter;
            hit.m_Collider = c;
            return true;
        }

        // ---- the fixed step ---------------------------------------------------------------

        private struct Entry
        {
            public Collider collider;
            public Rigidbody body;
        }

        private static List<Entry> s_StepColliders;

        // A wheel's ray: the ground and non-trigger colliders of other bodies, through the layer matrix.
        internal static bool CastWheel(WheelCollider wheel, Rigidbody body, Vector3 origin, Vector3 dir, float length, out RaycastHit hit)
        {
            hit = new RaycastHit();
            int layer = wheel.gameObject.layer;
            bool any = !Ignored(layer, GroundLayer) && RayGround(origin, dir, length, 0f, ref hit);
            foreach (Entry e in s_StepColliders)
            {
                Collider c = e.collider;
                if (c.isTrigger || c is WheelCollider || (e.body != null && e.body == body) || Ignored(layer, c.gameObject.layer))
                {
                    continue;
                }
                if (RayCollider(c, origin, dir, any ? hit.distance : length, 0f, ref hit))
                {
                    any = true;
                }
            }
            return any;
        }

        // Called by the frame loop once per fixed step, after FixedUpdate.
        internal static void Simulate(float dt)
        {
            // Contacts found in this step only raise messages: no colliders are pushed apart or
            // bounced, and the only response is Floor lifting bodies out of y = 0, whereas Unity's
            // solver keeps non-trigger colliders from passing through one another and lets bodies
            // rest on them.
            EnsureGround();
            List<Entry> entries = new List<Entry>();
            Dictionary<Rigidbody, List<WheelCollider>> wheels = new Dictionary<Rigidbody, List<WheelCollider>>();
            Dictionary<Rigidbody, List<Collider>> solids = new Dictionary<Rigidbody, List<Collider>>();
            foreach (Object o in PlayerLoop.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || c == s_Ground)
                {
                    continue;
                }
                Entry e = new Entry { collider = c, body = c.attachedRigidbody };
                entries.Add(e);
                if (e.body == null)
                {
                    continue;
                }
                if (c is WheelCollider)
                {
                    Add(wheels, e.body, (WheelCollider)c);
                }
                else if (!c.isTrigger && c.HasShape && !Ignored(c.gameObject.layer, GroundLayer))
                {
                    Add(solids, e.body, c);
                }
            }
            s_StepColliders = entries;

            List<Rigidbody> bodies = PlayerLoop.FindObjects(typeof(Rigidbody)).ConvertAll(o => (Rigidbody)o);
            foreach (Rigidbody body in bodies)
            {
                body.UpdateShape();
                List<WheelCollider> ws;
                if (wheels.TryGetValue(body, out ws))
                {
                    foreach (WheelCollider w in ws)
                    {
                        w.Step(body, dt, ws.Count);
                    }
                }
            }
            foreach (Rigidbody body in bodies)
            {
                if (body.isKinematic)
                {
                    body.ClearForces();
                    continue;
                }
                body.IntegrateVelocity(dt);
                List<WheelCollider> ws;
                if (wheels.TryGetValue(body, out ws))
                {
                    for (int pass = 0; pass < 4; pass++)
                    {
                        foreach (WheelCollider w in ws)
                        {
                            w.Stop(body, dt);
                        }
                    }
                }
                List<Collider> cs;
                if (solids.TryGetValue(body, out cs))
                {
                    Floor(body, cs);
                }
                body.IntegratePosition(dt);
                body.ClearForces();
            }
            s_StepColliders = null;
            SendContacts(entries);
        }

        private static void Add<T>(Dictionary<Rigidbody, List<T>> map, Rigidbody body, T item)
        {
            List<T> list;
            if (!map.TryGetValue(body, out list))
            {
                list = new List<T>();
                map[body] = list;
            }
            list.Add(item);
        }

        // The body's solid colliders rest on the ground: lifted out of it, no longer falling.
        private static void Floor(Rigidbody body, List<Collider> colliders)
        {
            float bottom = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                bottom = Mathf.Min(bottom, c.bounds.min.y);
            }
            if (bottom > 0.005f)
            {
                return;
            }
            if (bottom < 0f)
            {
                body.transform.position += new Vector3(0f, -bottom, 0f);
            }
            Vector3 v = body.velocity;
            if (v.y < 0f)
            {
                v.y = 0f;
                body.velocity = v;
            }
        }

        // Enter/Stay/Exit where two colliders' bounds overlap and at least one has a rigidbody.
        private static void SendContacts(List<Entry> entries)
        {
            // Touching means the bounds boxes intersect, so colliders whose boxes only meet at a
            // corner or edge count as touching, where Unity needs the real shapes to meet; a
            // kinematic rigidbody against a collider with no rigidbody also gets OnCollision
            // messages here, which Unity does not send.
            List<Entry> shaped = entries.FindAll(e => !(e.collider is WheelCollider) && e.collider.HasShape);
            Bounds[] bounds = new Bounds[shaped.Count];
            HashSet<Collider> present = new HashSet<Collider>();
            for (int i = 0; i < shaped.Count; i++)
            {
                bounds[i] = shaped[i].collider.bounds;
                present.Add(shaped[i].collider);
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            List<KeyValuePair<string, Collider[]>> events = new List<KeyValuePair<string, Collider[]>>();
            for (int i = 0; i < shaped.Count; i++)
            {
                if (shaped[i].body == null)
                {
                    continue;
                }
                for (int j = 0; j < shaped.Count; j++)
                {
                    if (j == i || (shaped[j].body != null && j < i) || shaped[j].body == shaped[i].body)
                    {
                        continue;
                    }
                    Collider a = shaped[i].collider;
                    Collider b = shaped[j].collider;
                    if (Ignored(a.gameObject.layer, b.gameObject.layer) || !bounds[i].Intersects(bounds[j]))
                    {
                        continue;
                    }
                    if (a.GetInstanceID() > b.GetInstanceID())
                    {
                        Collider t = a;
                        a = b;
                        b = t;
                    }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    Collider[] pair = new Collider[] { a, b };
                    now[key] = pair;
                    events.Add(new KeyValuePair<string, Collider[]>(s_Touching.ContainsKey(key) ? "Stay" : "Enter", pair));
                }
            }
            foreach (KeyValuePair<long, Collider[]> old in s_Touching)
            {
                if (!now.ContainsKey(old.Key) && present.Contains(old.Value[0]) && present.Contains(old.Value[1]))
                {
                    events.Add(new KeyValuePair<string, Collider[]>("Exit", old.Value));
                }
            }
            s_Touching = now;
            foreach (KeyValuePair<string, Collider[]> ev in events)
            {
                Send(ev.Key, ev.Value[0], ev.Value[1]);
                Send(ev.Key, ev.Value[1], ev.Value[0]);
            }
        }

        // One side of a contact: to the collider's object, and to its rigidbody's object when that is another.
        private static void Send(string phase, Collider self, Collider other)
        {
            if (self == null || other == null)
            {
                return;
            }
            string message;
            object arg;
            if (self.isTrigger || other.isTrigger)
            {
                message = "OnTrigger" + phase;
                arg = other;
            }
            else
            {
                message = "OnCollision" + phase;
                arg = MakeCollision(phase, self, other);
            }
            GameObject target = self.gameObject;
            PlayerLoop.SendTo(target, message, arg, true);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != target)
            {
                PlayerLoop.SendTo(body.gameObject, message, arg, true);
            }
        }

        private static Collision MakeCollision(string phase, Collider self, Collider other)
        {
            Rigidbody rs = self.attachedRigidbody;
            Rigidbody ro = other.attachedRigidbody;
            Collision col = new Collision();
            col.m_Collider = other;
            col.m_RelativeVelocity = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero);
            if (phase == "Exit")
            {
                col.m_Contacts = new ContactPoint[0];
                return col;
            }
            // The normal is the axis of least overlap, pointing from the other towards self.
            Bounds a = self.bounds;
            Bounds b = other.bounds;
            Vector3 lo = Vector3.Max(a.min, b.min);
            Vector3 hi = Vector3.Min(a.max, b.max);
            Vector3 depth = hi - lo;
            // A single contact is made, and its normal is always a world axis taken from the
            // bounds, whereas Unity reports the real surface normals of its contact points.
            int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : (depth.y <= depth.z ? 1 : 2);
            Vector3 n = Vector3.zero;
            n[axis] = a.center[axis] >= b.center[axis] ? 1f : -1f;
            ContactPoint cp = new ContactPoint();
            cp.m_Normal = n;
            cp.m_ThisCollider = self;
            cp.m_OtherCollider = other;
            col.m_Contacts = new ContactPoint[] { cp };
            return col;
        }
    }
}
