// Part of the Unity engine stand-in: physics (working, plain: rigidbodies integrated per fixed step, box/sphere colliders as world-space boxes, swept trigger and collision messages, raycasts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezeRotation = 112
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public RigidbodyConstraints constraints { get; set; }

        // Applied at the next fixed step, as in Unity.
        internal Vector3 m_DeltaV, m_Accel, m_DeltaW, m_AngAccel;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { Apply(force, mode, ref m_Accel, ref m_DeltaV); }

        // The inertia is taken as the mass.
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode) { Apply(torque, mode, ref m_AngAccel, ref m_DeltaW); }

        private void Apply(Vector3 v, ForceMode mode, ref Vector3 accel, ref Vector3 delta)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: accel += v / m; break;
                case ForceMode.Acceleration: accel += v; break;
                case ForceMode.Impulse: delta += v / m; break;
                default: delta += v; break;
            }
        }
    }

    // A collider's world-space shape: an axis-aligned box, or a sphere with its box.
    internal struct Aabb
    {
        public Vector3 min, max;
        public bool sphere;
        public Vector3 sphereCenter;
        public float radius;
        public Vector3 center { get { return (min + max) * 0.5f; } }
        public Vector3 extents { get { return (max - min) * 0.5f; } }
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;
        private bool m_IsTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        // The Rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // Local box (center, size) of the shape; spheres override World.
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        internal virtual Aabb World()
        {
            Vector3 c, s;
            LocalBox(out c, out s);
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 scale = t.lossyScale, h = Vector3.Scale(scale, s) * 0.5f;
            Vector3 center = t.position + r * Vector3.Scale(scale, c);
            Vector3 ax = r * new Vector3(h.x, 0f, 0f), ay = r * new Vector3(0f, h.y, 0f), az = r * new Vector3(0f, 0f, h.z);
            // A rotated box becomes the axis-aligned box that encloses it, so it blocks, triggers
            // and takes ray hits over a larger volume than the same box does in Unity, where the
            // shape keeps its orientation.
            Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Aabb { min = center - e, max = center + e };
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Aabb World()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(scale, center);
            float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            Vector3 e = new Vector3(r, r, r);
            // Contacts and triggers use the cube around the sphere, and only Raycast tests the
            // round shape; Unity uses the true sphere for all of them.
            return new Aabb { min = c - e, max = c + e, sphere = true, sphereCenter = c, radius = r };
        }
    }

    // Treated as its bounding box.
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = 2f * radius, h = Mathf.Max(height, d);
            s = direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
        }
    }

    // Treated as the unit box of its transform.
    public sealed class MeshCollider : Collider
    {
    }

    public class Joint : Component
    {
        public float breakForce { get; set; } = float.PositiveInfinity;
    }

    /// <summary>
    /// This joint has no effect on motion, and breakForce is only stored; in Unity a FixedJoint
    /// holds its body to the connected body and breaks when the force passes breakForce.
    /// </summary>
    public class FixedJoint : Joint { }

    public class Collision
    {
        internal Collider m_Collider;
        internal Rigidbody m_Rigidbody;

        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Collider collider { get { return m_Collider; } }
    }

    public struct LayerMask
    {
        private int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
    }

    public static class Physics
    {
        private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
        public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }
        public static bool queriesHitTriggers { get; set; } = true;

        // Contact tolerance: boxes closer than this touch.
        private const float Eps = 1e-3f;

        private sealed class Track { public int id; public Aabb last; public bool fresh = true; }
        private sealed class Live { public Collider c; public Rigidbody rb; public Track track; public Aabb now, last; public bool moved; }

        private static readonly Dictionary<Collider, Track> s_Tracks = new Dictionary<Collider, Track>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<long, bool> s_Pairs = new Dictionary<long, bool>();   // touching pairs -> is a trigger pair
        private static int s_NextId;

        // ---- host side (called by the player loop) ----

        // One fixed step: integrate the non-kinematic bodies (stopping them at solid surfaces), then send the trigger and collision messages.
        internal static void Simulate(float step)
        {
            List<Live> cols = Colliders();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic) Integrate(rb, step, cols);
                rb.m_DeltaV = rb.m_Accel = rb.m_DeltaW = rb.m_AngAccel = Vector3.zero;
            }
            foreach (Live l in cols)
                if ((object)l.rb != null && !l.rb.isKinematic) l.now = l.c.World();
            Detect(cols);
        }

        // After a frame's updates: the messages for colliders moved by the scripts (Translate, position).
        internal static void AfterFrame()
        {
            // Colliders moved by scripts get their enter and exit messages at the end of each
            // frame here; Unity sends these messages only from its next physics step.
            Detect(Colliders());
        }

        // ---- queries ----

        // Nearest hit of the enabled colliders on active objects; a ray starting inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (len == 0f) return false;
            Vector3 dir = direction / len;
            bool found = false;
            float best = maxDistance;
            foreach (Live l in Colliders())
            {
                if (((1 << l.c.gameObject.layer) & layerMask) == 0) continue;
                if (l.c.isTrigger && !queriesHitTriggers) continue;
                float t;
                if (!RayHit(l.now, origin, dir, out t) || t > best) continue;
                best = t; found = true;
                hitInfo.m_Collider = l.c;
            }
            return found;
        }

        // ---- internals ----

        // The enabled colliders on active objects, with their shapes now and at the last check.
        private static List<Live> Colliders()
        {
            List<Live> list = new List<Live>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                Track tr;
                Aabb now = c.World();
                if (!s_Tracks.TryGetValue(c, out tr)) { tr = new Track { id = ++s_NextId, last = now }; s_Tracks[c] = tr; }
                list.Add(new Live { c = c, rb = c.attachedRigidbody, track = tr, now = now, last = tr.last });
            }
            return list;
        }

        private static void Integrate(Rigidbody rb, float step, List<Live> cols)
        {
            RigidbodyConstraints k = rb.constraints;
            Vector3 v = rb.velocity + rb.m_DeltaV + (rb.m_Accel + (rb.useGravity ? s_Gravity : Vector3.zero)) * step;
            v *= Mathf.Clamp01(1f - rb.drag * step);
            v = Freeze(v, (k & RigidbodyConstraints.FreezePositionX) != 0, (k & RigidbodyConstraints.FreezePositionY) != 0, (k & RigidbodyConstraints.FreezePositionZ) != 0);

            Vector3 w = rb.angularVelocity + rb.m_DeltaW + rb.m_AngAccel * step;
            w *= Mathf.Clamp01(1f - rb.angularDrag * step);
            w = Freeze(w, (k & RigidbodyConstraints.FreezeRotationX) != 0, (k & RigidbodyConstraints.FreezeRotationY) != 0, (k & RigidbodyConstraints.FreezeRotationZ) != 0);
            if (w.magnitude > rb.maxAngularVelocity) w = w.normalized * rb.maxAngularVelocity;
            rb.angularVelocity = w;
            if (w != Vector3.zero)
                rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * step * Mathf.Rad2Deg, w.normalized) * rb.transform.rotation;

            Vector3 d = v * step;
            List<Collider> own = new List<Collider>();
            List<Aabb> others = new List<Aabb>();
            if (d != Vector3.zero)
            {
                foreach (Live l in cols)
                {
                    if (l.c.isTrigger) continue;
                    if (ReferenceEquals(l.rb, rb)) own.Add(l.c); else others.Add(l.now);
                }
            }

            // Sweep the body's solid shapes along its displacement; stop at the first surface and slide along it.
            for (int iter = 0; iter < 4 && own.Count > 0 && d != Vector3.zero; iter++)
            {
                float best = 2f; Vector3 bestN = Vector3.zero;
                foreach (Collider a in own)
                {
                    Aabb A = a.World();
                    foreach (Aabb B in others)
                    {
                        float t; Vector3 n;
                        if (Sweep(A, B, d, out t, out n) && t < best) { best = t; bestN = n; }
                    }
                }
                // Anything the body meets is treated as fixed: other bodies are not pushed and the
                // mover gets no spin from the contact, while Unity's solver moves and turns both
                // bodies.
                if (best > 1f) { rb.transform.position += d; break; }
                rb.transform.position += d * best;
                d *= 1f - best;
                d -= bestN * Mathf.Min(0f, Vector3.Dot(d, bestN));
                float vn = Mathf.Min(0f, Vector3.Dot(v, bestN));
                v -= bestN * vn;
                // Friction as Unity's default material (0.6): the contact's normal impulse slows the sliding along the surface.
                Vector3 vt = v - bestN * Vector3.Dot(v, bestN);
                if (vt.magnitude > 0f) v -= vt * Mathf.Min(1f, -0.6f * vn / vt.magnitude);
            }
            if (own.Count == 0 && d != Vector3.zero) rb.transform.position += d;
            rb.velocity = v;
        }

        private static Vector3 Freeze(Vector3 v, bool x, bool y, bool z)
        {
            return new Vector3(x ? 0f : v.x, y ? 0f : v.y, z ? 0f : v.z);
        }

        private static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        private static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        private static Vector3 Axis(int i, float sign) { return new Vector3(i == 0 ? sign : 0f, i == 1 ? sign : 0f, i == 2 ? sign : 0f); }

        private static bool Overlap(Aabb a, Aabb b, float eps)
        {
            for (int i = 0; i < 3; i++)
                if (Get(a.max, i) + eps < Get(b.min, i) || Get(b.max, i) + eps < Get(a.min, i)) return false;
            return true;
        }

        // The shallowest way out of B for A: normal (pointing toward A) and depth along that axis.
        private static void Penetration(Aabb a, Aabb b, out Vector3 normal, out float depth, out int axis)
        {
            depth = float.MaxValue; normal = Vector3.up; axis = 1;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(b.max, i) - Get(a.min, i), down = Get(a.max, i) - Get(b.min, i);
                if (up < depth) { depth = up; normal = Axis(i, 1f); axis = i; }
                if (down < depth) { depth = down; normal = Axis(i, -1f); axis = i; }
            }
        }

        // Segment p -> p+d against a box: entry time (negative when p starts inside), exit time and entry normal.
        private static bool Slab(Vector3 p, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out float tExit, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity; tExit = float.PositiveInfinity; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float pi = Get(p, i), di = Get(d, i), lo = Get(min, i), hi = Get(max, i);
                if (Mathf.Abs(di) < 1e-12f)
                {
                    if (pi < lo || pi > hi) return false;
                    continue;
                }
                float t1 = (lo - pi) / di, t2 = (hi - pi) / di;
                float tn = Mathf.Min(t1, t2), tf = Mathf.Max(t1, t2);
                if (tn > tEnter) { tEnter = tn; normal = Axis(i, di > 0f ? -1f : 1f); }
                if (tf < tExit) tExit = tf;
            }
            return tEnter <= tExit;
        }

        // When A moving by d first meets solid B. A shallow start overlap counts as a contact at t = 0 (a resting body);
        // a deep one (a shape already inside another) does not block.
        private static bool Sweep(Aabb A, Aabb B, Vector3 d, out float t, out Vector3 n)
        {
            Vector3 e = A.extents;
            float tIn, tOut;
            t = 0f;
            if (!Slab(A.center, d, B.min - e, B.max + e, out tIn, out tOut, out n) || tOut < 0f || tIn > 1f) return false;
            if (tIn >= 0f) { t = tIn; return Vector3.Dot(d, n) < 0f; }
            float depth; int axis;
            Penetration(A, B, out n, out depth, out axis);
            float tolerance = Mathf.Max(Eps, 0.25f * Mathf.Min(Get(A.extents, axis), Get(B.extents, axis)));
            // A body that is already deep inside a solid is neither blocked nor pushed out here;
            // Unity's solver separates overlapping bodies.
            return depth <= tolerance && Vector3.Dot(d, n) < 0f;
        }

        private static bool RayHit(Aabb s, Vector3 o, Vector3 dir, out float t)
        {
            t = 0f;
            if (s.sphere)
            {
                Vector3 oc = o - s.sphereCenter;
                float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - s.radius * s.radius;
                if (c <= 0f) return false;
                float disc = b * b - c;
                if (disc < 0f) return false;
                t = -b - Mathf.Sqrt(disc);
                if (t < 0f) return false;
                return true;
            }
            float tOut; Vector3 n;
            if (!Slab(o, dir, s.min, s.max, out t, out tOut, out n) || t < 0f) return false;
            return true;
        }

        private struct Event { public Collider self, other; public bool enter, trigger; }

        // Pair states from the shapes now and at the last check: enter/exit, with a swept test so fast movers do not skip thin colliders.
        private static void Detect(List<Live> cols)
        {
            HashSet<int> alive = new HashSet<int>();
            foreach (Live l in cols)
            {
                alive.Add(l.track.id);
                l.moved = !Same(l.now.min, l.last.min) || !Same(l.now.max, l.last.max);
            }
            List<Event> events = new List<Event>();

            // Only pairs with a moved or new collider can change.
            List<int> changed = new List<int>();
            for (int i = 0; i < cols.Count; i++) if (cols[i].moved || cols[i].track.fresh) changed.Add(i);
            foreach (int i in changed)
            {
                for (int j = 0; j < cols.Count; j++)
                {
                    Live A = cols[i], B = cols[j];
                    if (j == i || (j < i && (B.moved || B.track.fresh))) continue;
                    if (ReferenceEquals(A.c.gameObject, B.c.gameObject)) continue;
                    if ((object)A.rb != null && ReferenceEquals(A.rb, B.rb)) continue;
                    bool trigger = A.c.isTrigger || B.c.isTrigger;
                    bool anyRb = (object)A.rb != null || (object)B.rb != null;
                    // A solid pair gets collision messages whenever either side has a Rigidbody,
                    // kinematic ones included; in Unity a kinematic body that meets a static or
                    // another kinematic collider gets no collision messages.
                    if (!trigger && !anyRb) continue;
                    // Two colliders with no Rigidbody still get trigger messages here when one of
                    // them moved and neither is the other's ancestor; Unity sends trigger messages
                    // only when at least one of the pair has a Rigidbody.
                    if (!anyRb && (!A.moved && !B.moved || A.c.transform.IsChildOf(B.c.transform) || B.c.transform.IsChildOf(A.c.transform))) continue;

                    long key = A.track.id < B.track.id ? ((long)A.track.id << 32) | (uint)B.track.id : ((long)B.track.id << 32) | (uint)A.track.id;
                    bool pairTrigger;
                    bool was = s_Pairs.TryGetValue(key, out pairTrigger);
                    bool now = Overlap(A.now, B.now, Eps);
                    if (!was && (now || Crossed(A, B)))
                    {
                        AddEvents(events, A, B, true, trigger);
                        if (now) s_Pairs[key] = trigger;
                        else AddEvents(events, A, B, false, trigger);
                    }
                    else if (was && !now)
                    {
                        s_Pairs.Remove(key);
                        AddEvents(events, A, B, false, pairTrigger);
                    }
                }
            }

            foreach (Live l in cols) { l.track.last = l.now; l.track.fresh = false; }
            List<Collider> gone = new List<Collider>();
            foreach (KeyValuePair<Collider, Track> kv in s_Tracks) if (!alive.Contains(kv.Value.id)) gone.Add(kv.Key);
            foreach (Collider c in gone) s_Tracks.Remove(c);
            List<long> stale = new List<long>();
            foreach (KeyValuePair<long, bool> kv in s_Pairs)
                if (!alive.Contains((int)(kv.Key >> 32)) || !alive.Contains((int)(kv.Key & 0xffffffff))) stale.Add(kv.Key);
            foreach (long k in stale) s_Pairs.Remove(k);

            foreach (Event e in events) Send(e);
        }

        // Did A pass through B between the checks (motion relative to B)?
        private static bool Crossed(Live A, Live B)
        {
            if (!A.moved && !B.moved) return false;
            Vector3 start = A.last.center + (B.now.center - B.last.center);
            Vector3 e = A.now.extents + new Vector3(Eps, Eps, Eps);
            float tIn, tOut; Vector3 n;
            return Slab(start, A.now.center - start, B.now.min - e, B.now.max + e, out tIn, out tOut, out n) && tOut >= 0f && tIn <= 1f;
        }

        private static void AddEvents(List<Event> events, Live A, Live B, bool enter, bool trigger)
        {
            events.Add(new Event { self = A.c, other = B.c, enter = enter, trigger = trigger });
            events.Add(new Event { self = B.c, other = A.c, enter = enter, trigger = trigger });
        }

        // To the collider's object and to its Rigidbody's object, disabled behaviours included.
        private static void Send(Event e)
        {
            if (e.self == null || e.other == null) return;
            object arg = e.other;
            // Only enter and exit messages are sent; Unity also sends OnTriggerStay and
            // OnCollisionStay on every physics step while a pair stays in contact.
            string message = e.trigger ? (e.enter ? "OnTriggerEnter" : "OnTriggerExit") : (e.enter ? "OnCollisionEnter" : "OnCollisionExit");
            if (!e.trigger)
            {
                arg = new Collision { m_Collider = e.other, m_Rigidbody = e.other.attachedRigidbody };
            }
            GameObject go = e.self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = e.self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.gameObject, go))
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
