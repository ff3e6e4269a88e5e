// Stand-in for Unity's 3D physics (Collider, BoxCollider, SphereCollider, CapsuleCollider, CharacterController,
// Rigidbody, Physics queries, RaycastHit, LayerMask, Collision, ControllerColliderHit).
// Colliders are boxes, spheres and capsules around their transforms; queries test them by signed distance;
// each fixed step moves non-kinematic bodies and sends trigger and collision messages, except between layers
// the layer collision matrix ignores (IgnoreLayerCollision).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI"; }

        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int value) => new LayerMask { m_Mask = value };

        // Host API (not Unity): fills the project's layer-name table.
        public static void SetLayerName(int layer, string name) => names[layer] = name;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform { get { var rb = rigidbody; return rb != null ? rb.transform : collider != null ? collider.transform : null; } }
        /// <summary>
        /// Always zero here; in Unity it is the lightmap UV at the hit point.
        /// </summary>
        public Vector2 lightmapCoord => Vector2.zero;
    }


    // The other object of a contact: its body's object when it has one, as Unity gives it.
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
    }

    public abstract class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; RefreshLifecycle(); } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal override bool IsEnabledFlag => m_Enabled;
        internal override void CoreEnable() => PhysicsWorld.Register(this, true);
        internal override void CoreDisable() => PhysicsWorld.Register(this, false);
        internal override void CoreDestroy() => PhysicsWorld.Register(this, false);

        internal bool Live => this != null && m_Enabled && gameObject != null && gameObject.activeInHierarchy;
        internal virtual Vector3 WorldCenter => transform.position;
        internal abstract float Distance(Vector3 p);
        internal abstract Bounds ComputeBounds();
        internal virtual bool Segment(out Vector3 a, out Vector3 b, out float r) { a = b = Vector3.zero; r = 0f; return false; }
        /// <summary>
        /// Computed even for a disabled collider or an inactive object; Unity returns empty bounds
        /// then.
        /// </summary>
        public Bounds bounds => ComputeBounds();

        internal static float MaxAbs(Vector3 v) => Mathf.Max(Mathf.Abs(v.x), Mathf.Max(Mathf.Abs(v.y), Mathf.Abs(v.z)));
        internal static Bounds BoundsOfPoints(Vector3[] pts)
        {
            var b = new Bounds(pts[0], Vector3.zero);
            for (int i = 1; i < pts.Length; i++) b.Encapsulate(pts[i]);
            return b;
        }
        internal static float SegmentDistance(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float den = Vector3.Dot(ab, ab);
            float t = den > 1e-12f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / den) : 0f;
            return (p - (a + ab * t)).magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 WorldCenter => transform.TransformPoint(center);
        Vector3 HalfExtents { get { var s = transform.lossyScale; return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f; } }
        internal override float Distance(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - WorldCenter);
            Vector3 h = HalfExtents;
            Vector3 q = new Vector3(Mathf.Abs(local.x) - h.x, Mathf.Abs(local.y) - h.y, Mathf.Abs(local.z) - h.z);
            Vector3 outside = Vector3.Max(q, Vector3.zero);
            return outside.magnitude + Mathf.Min(Mathf.Max(q.x, Mathf.Max(q.y, q.z)), 0f);
        }
        internal override Bounds ComputeBounds()
        {
            Vector3 c = WorldCenter, h = HalfExtents;
            Quaternion r = transform.rotation;
            var pts = new Vector3[8];
            for (int i = 0; i < 8; i++)
                pts[i] = c + r * new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
            return BoundsOfPoints(pts);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius => radius * MaxAbs(transform.lossyScale);
        internal override float Distance(Vector3 p) => (p - WorldCenter).magnitude - WorldRadius;
        internal override Bounds ComputeBounds() => new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius));
        internal override bool Segment(out Vector3 a, out Vector3 b, out float r) { a = b = WorldCenter; r = WorldRadius; return true; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Vector3 WorldCenter => transform.TransformPoint(center);
        internal override float Distance(Vector3 p) => PhysicsWorld.CapsuleDistance(transform, center, radius, height, direction, p);
        internal override Bounds ComputeBounds() => PhysicsWorld.CapsuleBounds(transform, center, radius, height, direction);
        internal override bool Segment(out Vector3 a, out Vector3 b, out float r) { PhysicsWorld.CapsuleSegment(transform, center, radius, height, direction, out a, out b, out r); return true; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public Vector3 velocity { get; private set; }

        internal override Vector3 WorldCenter => transform.TransformPoint(center);
        internal override float Distance(Vector3 p) => PhysicsWorld.CapsuleDistance(transform, center, radius, height, 1, p);
        internal override Bounds ComputeBounds() => PhysicsWorld.CapsuleBounds(transform, center, radius, height, 1);
        internal override bool Segment(out Vector3 a, out Vector3 b, out float r) { PhysicsWorld.CapsuleSegment(transform, center, radius, height, 1, out a, out b, out r); return true; }

        /// <summary>
        /// Motion is tried one axis at a time and a blocked axis is dropped whole, so nothing
        /// slides; stepOffset is never read and no CollisionFlags are returned, whereas Unity's
        /// controller slides along surfaces, climbs steps up to stepOffset and returns flags from
        /// Move.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            var hits = new List<Collider>();
            if (enabled && gameObject.activeInHierarchy)
            {
                var world = new PhysicsWorld.World();
                var self = new List<Collider> { this };
                for (int axis = 0; axis < 3; axis++)
                {
                    if (motion[axis] == 0f) continue;
                    Vector3 step = Vector3.zero; step[axis] = motion[axis];
                    var blocking = PhysicsWorld.TryMove(transform, step, self, world);
                    foreach (var c in blocking) if (!hits.Contains(c)) hits.Add(c);
                }
            }
            else transform.position = start + motion;
            Vector3 moved = transform.position - start;
            velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
            Vector3 dir = motion.normalized;
            foreach (var c in hits)
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = dir }, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        /// <summary>
        /// Never read here: a body sleeps only after Sleep and wakes only in AddForce or AddTorque,
        /// while Unity puts a body to sleep on its own once its energy falls below this threshold.
        /// </summary>
        public float sleepThreshold { get; set; } = 0.005f;
        internal bool sleeping;
        internal Vector3? pendingPosition;
        internal Quaternion? pendingRotation;
        internal override void CoreEnable() => PhysicsWorld.Register(this, true);
        internal override void CoreDisable() => PhysicsWorld.Register(this, false);
        internal override void CoreDestroy() => PhysicsWorld.Register(this, false);

        /// <summary>
        /// Setting this moves the transform at once; in Unity the body is teleported and its
        /// transform follows after the next physics step.
        /// </summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

        static Vector3 Delta(Vector3 f, ForceMode mode, float mass)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: return f * (dt / mass);
                case ForceMode.Acceleration: return f * dt;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            sleeping = false;
            velocity += Delta(force, mode, mass);
        }
        /// <summary>
        /// Torque is divided by mass like a force, not by the inertia tensor as in Unity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            sleeping = false;
            angularVelocity += Delta(torque, mode, mass);
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            // the radius and the fall-off are measured from the explosion's position; upwardsModifier only moves the
            // point the push comes from down, lifting its direction
            float dist = (transform.position - explosionPosition).magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            Vector3 dir = d.magnitude > 1e-5f ? d.normalized : Vector3.up;
            AddForce(dir * (explosionForce * scale), mode);
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) ignoredLayers.Add(pair); else ignoredLayers.Remove(pair);
        }
        internal static bool Ignored(Collider a, Collider b)
        {
            int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
            return ignoredLayers.Contains(l1 < l2 ? (l1, l2) : (l2, l1));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(origin, direction, out _, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, q);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);

        /// <summary>
        /// Hits come sorted by distance; Unity's RaycastAll guarantees no order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => PhysicsWorld.Cast(origin, direction, 0f, maxDistance, layerMask, q, true).ToArray();

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Linecast(start, end, out _, layerMask, q);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask, q);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = PhysicsWorld.Cast(origin, direction, radius, maxDistance, layerMask, q, false);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => PhysicsWorld.Overlap(position, radius, layerMask, q).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var found = PhysicsWorld.Overlap(position, radius, layerMask, q);
            int n = Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }

        internal static void ResetState() { gravity = new Vector3(0f, -9.81f, 0f); }
    }

    // Registry of live colliders and bodies, queries and the fixed-step simulation (not Unity API).
    internal static class PhysicsWorld
    {
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        const float ContactOffset = 0.01f;

        static PhysicsWorld()
        {
            Engine.FixedStepped += Step;
            Engine.Resetting += () => { colliders.Clear(); bodies.Clear(); contacts.Clear(); Physics.ResetState(); };
        }
        internal static void Register(Collider c, bool live) { colliders.Remove(c); if (live) colliders.Add(c); }
        internal static void Register(Rigidbody b, bool live) { bodies.Remove(b); if (live) bodies.Add(b); }

        static List<Collider> LiveColliders()
        {
            colliders.RemoveAll(c => c == null);
            var l = new List<Collider>(colliders.Count);
            foreach (var c in colliders) if (c.Live) l.Add(c);
            return l;
        }

        static bool Passes(Collider c, int mask, QueryTriggerInteraction q)
        {
            if ((mask & (1 << c.gameObject.layer)) == 0) return false;
            if (!c.isTrigger) return true;
            return q != QueryTriggerInteraction.Ignore;
        }

        internal static Vector3 Gradient(Collider c, Vector3 p)
        {
            const float e = 1e-3f;
            var g = new Vector3(
                c.Distance(p + new Vector3(e, 0, 0)) - c.Distance(p - new Vector3(e, 0, 0)),
                c.Distance(p + new Vector3(0, e, 0)) - c.Distance(p - new Vector3(0, e, 0)),
                c.Distance(p + new Vector3(0, 0, e)) - c.Distance(p - new Vector3(0, 0, e)));
            return g.sqrMagnitude > 1e-12f ? g.normalized : Vector3.up;
        }

        internal static void CapsuleSegment(Transform t, Vector3 center, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = t.lossyScale;
            float axisScale = Mathf.Abs(direction == 0 ? s.x : direction == 2 ? s.z : s.y);
            float other = direction == 0 ? Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)) : direction == 2 ? Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)) : Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            r = radius * other;
            float half = Mathf.Max(height * axisScale * 0.5f - r, 0f);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            Vector3 c = t.TransformPoint(center);
            Vector3 w = t.rotation * axis * half;
            a = c - w; b = c + w;
        }
        internal static float CapsuleDistance(Transform t, Vector3 center, float radius, float height, int direction, Vector3 p)
        {
            CapsuleSegment(t, center, radius, height, direction, out var a, out var b, out var r);
            return Collider.SegmentDistance(p, a, b) - r;
        }
        internal static Bounds CapsuleBounds(Transform t, Vector3 center, float radius, float height, int direction)
        {
            CapsuleSegment(t, center, radius, height, direction, out var a, out var b, out var r);
            var bounds = new Bounds(a, Vector3.one * (2f * r));
            bounds.Encapsulate(new Bounds(b, Vector3.one * (2f * r)));
            return bounds;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float tmin, out float tmax)
        {
            tmin = 0f; tmax = float.PositiveInfinity;
            Vector3 mn = b.min, mx = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
                float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            return true;
        }

        internal static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int mask, QueryTriggerInteraction q, bool all)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f) return hits;
            Vector3 dir = direction.normalized;
            foreach (var c in LiveColliders())
            {
                if (!Passes(c, mask, q)) continue;
                var b = c.bounds;
                b.Expand(2f * radius + 0.002f);
                if (!RayBox(origin, dir, b, out float t0, out float t1) || t0 > maxDistance) continue;
                // as in Unity, a cast that starts inside a collider (or on its surface) does not hit it
                if (c.Distance(origin) - radius <= 1e-3f) continue;
                float t = t0, end = Mathf.Min(t1, maxDistance);
                bool hit = false;
                for (int i = 0; i < 200 && t <= end; i++)
                {
                    float d = c.Distance(origin + dir * t) - radius;
                    if (d < 1e-4f) { hit = true; break; }
                    t += d;
                }
                if (!hit) continue;
                Vector3 p = origin + dir * t;
                Vector3 n = Gradient(c, p);
                hits.Add(new RaycastHit { collider = c, distance = t, normal = n, point = radius > 0f ? p - n * radius : p });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        internal static List<Collider> Overlap(Vector3 position, float radius, int mask, QueryTriggerInteraction q)
        {
            var l = new List<Collider>();
            foreach (var c in LiveColliders())
                if (Passes(c, mask, q) && c.Distance(position) <= radius) l.Add(c);
            return l;
        }

        static bool Overlaps(Collider a, Collider b, Bounds ba, Bounds bb, float skin)
        {
            if (skin > 0f) ba.Expand(2f * skin);
            if (!ba.Intersects(bb)) return false;
            Collider core = a, other = b;
            if (!a.Segment(out var p0, out var p1, out float r)) { core = b; other = a; if (!b.Segment(out p0, out p1, out r)) return true; }
            int n = p0 == p1 ? 0 : 8;
            for (int i = 0; i <= n; i++)
                if (other.Distance(n == 0 ? p0 : Vector3.Lerp(p0, p1, i / (float)n)) <= r + skin) return true;
            return false;
        }

        // Colliders alive this step, with their bodies and bounds computed once.
        internal sealed class World
        {
            public readonly List<Collider> live;
            public readonly Dictionary<Collider, Rigidbody> body = new Dictionary<Collider, Rigidbody>();
            readonly Dictionary<Collider, Bounds> bounds = new Dictionary<Collider, Bounds>();
            public World() { live = LiveColliders(); foreach (var c in live) body[c] = c.attachedRigidbody; }
            public Rigidbody Body(Collider c) => body.TryGetValue(c, out var r) ? r : c.attachedRigidbody;
            public Bounds BoundsOf(Collider c) { if (!bounds.TryGetValue(c, out var b)) bounds[c] = b = c.bounds; return b; }
            public void Moved(Collider c) => bounds.Remove(c);
            public bool Same(Collider a, Collider b) { var r = Body(a); return r != null && r == Body(b); }
            public bool Overlap(Collider a, Collider b, float skin = 0f) => Overlaps(a, b, BoundsOf(a), BoundsOf(b), skin);
        }

        internal static List<Collider> SolidOverlaps(Collider self, World w)
        {
            var l = new List<Collider>();
            w.Moved(self);
            foreach (var c in w.live)
            {
                if (c == self || c.isTrigger || w.Same(self, c) || Physics.Ignored(self, c)) continue;
                if (w.Overlap(self, c)) l.Add(c);
            }
            return l;
        }

        // Moves t by delta unless one of the movers would newly overlap, or sink deeper into, a solid collider;
        // returns the colliders that blocked the move.
        internal static List<Collider> TryMove(Transform t, Vector3 delta, List<Collider> movers, World w)
        {
            var before = new Dictionary<(Collider, Collider), float>();
            foreach (var m in movers)
                foreach (var o in SolidOverlaps(m, w)) before[(m, o)] = o.Distance(m.WorldCenter);
            t.position += delta;
            var blocking = new List<Collider>();
            foreach (var m in movers)
                foreach (var o in SolidOverlaps(m, w))
                    if (!before.TryGetValue((m, o), out float d0) || o.Distance(m.WorldCenter) < d0 - 1e-5f)
                        if (!blocking.Contains(o)) blocking.Add(o);
            if (blocking.Count > 0) { t.position -= delta; foreach (var m in movers) w.Moved(m); }
            return blocking;
        }

        static void Step(float dt)
        {
            bodies.RemoveAll(b => b == null);
            var w = new World();
            foreach (var rb in bodies.ToArray())
            {
                if (rb == null || !rb.gameObject.activeInHierarchy) continue;
                if (rb.pendingPosition.HasValue) { rb.transform.position = rb.pendingPosition.Value; rb.pendingPosition = null; }
                if (rb.pendingRotation.HasValue) { rb.transform.rotation = rb.pendingRotation.Value; rb.pendingRotation = null; }
                if (rb.isKinematic || rb.sleeping) continue;
                Vector3 v = rb.velocity;
                if (rb.useGravity) v += Physics.gravity * dt;
                // Angular velocity has no cap here; Unity clamps it to maxAngularVelocity, 7
                // radians per second by default.
                Vector3 av = rb.angularVelocity * Mathf.Clamp01(1f - rb.angularDrag * dt);
                rb.angularVelocity = av;
                if (av.sqrMagnitude > 1e-10f)
                    rb.transform.rotation = Quaternion.AngleAxis(av.magnitude * Mathf.Rad2Deg * dt, av.normalized) * rb.transform.rotation;
                var own = new List<Collider>();
                foreach (var c in w.live) if (!c.isTrigger && w.Body(c) == rb) own.Add(c);
                for (int axis = 0; axis < 3; axis++)
                {
                    if (v[axis] == 0f) continue;
                    Vector3 step = Vector3.zero; step[axis] = v[axis] * dt;
                    if (!rb.detectCollisions) { rb.transform.position += step; continue; }
                    // A blocked axis just loses its velocity, with no bounce or friction, and
                    // bodies never push one another, unlike Unity's contact solver.
                    if (TryMove(rb.transform, step, own, w).Count > 0) v[axis] = 0f;
                }
                rb.velocity = v;
            }
            UpdateContacts(new World());
        }

        static void UpdateContacts(World w)
        {
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in w.live)
            {
                bool aBody = w.Body(a) != null || a is CharacterController;
                if (!aBody) continue;
                foreach (var b in w.live)
                {
                    if (a == b || w.Same(a, b) || Physics.Ignored(a, b)) continue;
                    bool bBody = w.Body(b) != null || b is CharacterController;
                    if (bBody && now.Contains((b, a))) continue;
                    if (w.Overlap(a, b, ContactOffset)) now.Add((a, b));
                }
            }
            var old = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                // A collision that goes on gets no OnCollisionStay here; Unity sends it every
                // fixed step while the contact lasts.
                if (old.Contains(pair) || old.Contains((pair.Item2, pair.Item1))) { if (pair.Item1.isTrigger || pair.Item2.isTrigger) Send(pair, "OnTriggerStay"); }
                else Send(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            }
            foreach (var pair in old)
            {
                if (now.Contains(pair) || now.Contains((pair.Item2, pair.Item1))) continue;
                if (!pair.Item1.Live || !pair.Item2.Live) continue;
                Send(pair, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
            }
        }

        static bool Dynamic(Collider c) { var rb = c.attachedRigidbody; return rb != null && !rb.isKinematic; }

        static void Send((Collider, Collider) pair, string message)
        {
            var (a, b) = pair;
            bool collision = message.StartsWith("OnCollision");
            if (collision && !Dynamic(a) && !Dynamic(b)) return;
            Deliver(a, b, message, collision);
            if (a != null && b != null) Deliver(b, a, message, collision);
        }

        static void Deliver(Collider self, Collider other, string message, bool collision)
        {
            if (self == null || other == null) return;
            object arg = collision ? new Collision { gameObject = other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject } : (object)other;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
