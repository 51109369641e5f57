// Stand-in for the game engine's physics (UnityEngine): colliders as world-space boxes and spheres, rigidbodies
// integrated each frame, trigger and collision messages, ray casts. A plain model, no physics engine.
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
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class PhysicMaterial : Object
    {
        public float bounciness;
        public float dynamicFriction = 0.6f, staticFriction = 0.6f;
        public PhysicMaterial() { }
        public PhysicMaterial(string n) { name = n; }
    }

    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }
        public Vector3 GetPoint(float distance) => o + d * distance;
        public override string ToString() => $"Origin: {o}, Dir: {d}";
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    // What a collision message receives, seen from the receiver: the other side's collider, object and body.
    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    // A collider's shape is an axis-aligned box in world space (`bounds`), from the transform's position, rotation
    // and lossy scale. Spheres test rays as spheres.
    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;
        int materialOwner;      // instance id of the collider that owns sharedMaterial as its own copy
        bool ownMaterial { get { return materialOwner != 0 && materialOwner == GetInstanceID(); } set { materialOwner = value ? GetInstanceID() : 0; } }

        // Reading gives this collider its own copy of the shared material (a fresh one if none), as the engine does.
        public PhysicMaterial material
        {
            get
            {
                if (!ownMaterial)
                {
                    string n = sharedMaterial != null ? sharedMaterial.name : "Default";
                    var m = new PhysicMaterial(n.EndsWith(" (Instance)") ? n : n + " (Instance)");
                    if (sharedMaterial != null)
                    {
                        m.bounciness = sharedMaterial.bounciness;
                        m.dynamicFriction = sharedMaterial.dynamicFriction;
                        m.staticFriction = sharedMaterial.staticFriction;
                    }
                    sharedMaterial = m; ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public bool isActiveInScene => this != null && isEnabled && gameObject.activeInHierarchy;

        public virtual Bounds bounds => WorldBox(Vector3.zero, Vector3.one);

        // World AABB of a local box (center, size) under this transform.
        protected Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion r = t.rotation;
            Vector3 c = t.position + r * Vector3.Scale(localCenter, s);
            Vector3 e = Vector3.Scale(localSize, s) * 0.5f;
            e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
            Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
            Vector3 we = new Vector3(
                Math.Abs(ax.x) * e.x + Math.Abs(ay.x) * e.y + Math.Abs(az.x) * e.z,
                Math.Abs(ax.y) * e.x + Math.Abs(ay.y) * e.y + Math.Abs(az.y) * e.z,
                Math.Abs(ax.z) * e.x + Math.Abs(ay.z) * e.y + Math.Abs(az.z) * e.z);
            return new Bounds(c, we * 2f);
        }

        // Ray against the shape; a ray starting inside the shape does not hit it (as in the engine).
        public virtual bool RaycastShape(Ray ray, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            normal = Vector3.zero;
            if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance)) { distance = 0f; return false; }
            Vector3 p = ray.GetPoint(distance), mn = b.min, mx = b.max;
            float best = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                Vector3 n = Vector3.zero;
                if (Math.Abs(p[i] - mn[i]) < best) { best = Math.Abs(p[i] - mn[i]); n[i] = -1f; normal = n; }
                n = Vector3.zero;
                if (Math.Abs(p[i] - mx[i]) < best) { best = Math.Abs(p[i] - mx[i]); n[i] = 1f; normal = n; }
            }
            return true;
        }

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            if (!isActiveInScene) return false;
            float d; Vector3 n;
            if (!RaycastShape(ray, out d, out n) || d > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = n };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        Vector3 WorldCenter => transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale);
        public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius));

        public override bool RaycastShape(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 c = WorldCenter; float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
            if (cc <= 0f) return false;               // starts inside
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
    }

    // A capsule standing along y; Move shifts the transform by the motion (no sliding against walls).
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f, radius = 0.5f;
        public bool isGrounded;
        public Vector3 velocity;

        public override Bounds bounds => WorldBox(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));

        /// <summary>
        /// Always returns CollisionFlags.None and never changes isGrounded, which keeps whatever
        /// value was assigned to it. Unity's CharacterController is stopped by colliders in its
        /// way, reports the touched sides in the returned flags and updates isGrounded on each
        /// Move.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
        /// <summary>
        /// Moves by the full speed, including its y component, with no gravity added. Unity's
        /// SimpleMove ignores the y component and applies gravity itself.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            Move(speed * Time.deltaTime);
            return isGrounded;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag = 0f, angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        bool sleeping;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        /// <summary>
        /// Changes velocity at once, using EngineLoop.FixedStep as the step, so velocity read right
        /// after the call already includes the force. Unity applies added forces during the next
        /// physics step instead.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f, dt = EngineLoop.FixedStep;
            switch (mode)
            {
                case ForceMode.Force: velocity += f * (dt / m); break;
                case ForceMode.Acceleration: velocity += f * dt; break;
                case ForceMode.Impulse: velocity += f / m; break;
                default: velocity += f; break;
            }
            sleeping = false;
        }
        public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
        public void AddTorque(Vector3 t, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f, dt = EngineLoop.FixedStep;
            angularVelocity += mode == ForceMode.Force ? t * (dt / m) : mode == ForceMode.Acceleration ? t * dt
                : mode == ForceMode.Impulse ? t / m : t;
            sleeping = false;
        }
        /// <summary>
        /// Sets the position immediately, as a teleport. Unity moves the body to the target during
        /// the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() => sleeping;

        internal bool Simulated => this != null && !isKinematic && !sleeping && gameObject.activeInHierarchy;
        internal float InvMass => isKinematic || mass <= 0f ? 0f : 1f / mass;

        // Zero the frozen components of the velocities.
        internal void ApplyConstraints()
        {
            var c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
        }
    }

    // Each frame (EngineLoop calls Simulate): non-kinematic bodies fall and move, in sub-steps short enough not to
    // pass through a collider; a body that overlaps a solid collider is pushed back out the way it came in and
    // bounces (the larger bounciness of the two materials; none below bounceThreshold). Then every pair of
    // overlapping active colliders gets OnTriggerEnter (either is a trigger) or OnCollisionEnter (neither is, and
    // one has a non-kinematic body) once when the overlap starts, OnTriggerExit/OnCollisionExit when it ends, sent
    // to both objects (and to a body's object when the collider sits below it).
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static float bounceThreshold = 2f;
        public static int maxSubSteps = 64;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public Pair(Collider x, Collider y) { a = x; b = y; }
            public bool Equals(Pair o) => (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() =>
                System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
        }

        static HashSet<Pair> triggerPairs = new HashSet<Pair>();
        static HashSet<Pair> contactPairs = new HashSet<Pair>();

        // Forget the overlaps seen so far (for tests that start over).
        public static void ResetState()
        {
            triggerPairs.Clear(); contactPairs.Clear();
        }

        static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>()) if (c != null && c.isActiveInScene) list.Add(c);
            return list;
        }

        public static void Simulate(float dt)
        {
            if (dt <= 0f) return;                     // time stands still: no physics step, no messages
            var cols = ActiveColliders();
            var bodies = new List<Rigidbody>();
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) if (rb != null && rb.Simulated) bodies.Add(rb);
            var touched = new Dictionary<Pair, Vector3>();
            int n = cols.Count;
            var bodiesOf = new Rigidbody[n];
            for (int i = 0; i < n; i++) bodiesOf[i] = cols[i].attachedRigidbody;

            if (bodies.Count > 0)
            {
                var bodyCols = new Dictionary<Rigidbody, List<Collider>>();
                int steps = 1;
                foreach (var rb in bodies)
                {
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    if (rb.drag > 0f) rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
                    if (rb.angularDrag > 0f) rb.angularVelocity *= Math.Max(0f, 1f - rb.angularDrag * dt);
                    rb.ApplyConstraints();
                    var own = new List<Collider>();
                    for (int i = 0; i < n; i++) if (!cols[i].isTrigger && ReferenceEquals(bodiesOf[i], rb)) own.Add(cols[i]);
                    bodyCols[rb] = own;
                    float size = float.MaxValue;
                    foreach (var c in own)
                    {
                        Vector3 e = c.bounds.extents;
                        foreach (float v in new[] { e.x, e.y, e.z }) if (v > 1e-4f) size = Math.Min(size, v);
                    }
                    if (size < float.MaxValue)
                        steps = Math.Max(steps, (int)Math.Ceiling(rb.velocity.magnitude * dt / size));
                }
                steps = Math.Min(Math.Max(steps, 1), Math.Max(1, maxSubSteps));
                float h = dt / steps;
                for (int s = 0; s < steps; s++)
                {
                    foreach (var rb in bodies)
                    {
                        if (!rb.Simulated) continue;
                        rb.transform.position = rb.transform.position + rb.velocity * h;
                        Vector3 w = rb.angularVelocity;
                        if (w.sqrMagnitude > 1e-12f)
                            rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * h * Mathf.Rad2Deg, w) * rb.transform.rotation;
                    }
                    foreach (var rb in bodies)
                    {
                        if (!rb.Simulated) continue;
                        foreach (var mine in bodyCols[rb])
                            for (int k = 0; k < n; k++)
                            {
                                Collider other = cols[k];
                                if (other.isTrigger || ReferenceEquals(other, mine)) continue;
                                var orb = bodiesOf[k];
                                if (ReferenceEquals(orb, rb)) continue;
                                Vector3 rel = rb.velocity - (orb != null ? orb.velocity : Vector3.zero);
                                if (Resolve(mine, rb, rb.velocity * h, other, orb))
                                {
                                    var p = new Pair(mine, other);
                                    if (!touched.ContainsKey(p)) touched[p] = rel;
                                }
                            }
                    }
                }
            }

            // Overlaps after the move.
            var nowTrig = new HashSet<Pair>();
            var nowContact = new HashSet<Pair>();
            var boxes = new Bounds[n];
            for (int i = 0; i < n; i++) boxes[i] = cols[i].bounds;
            for (int i = 0; i < n; i++)
            {
                Collider a = cols[i];
                Rigidbody ra = bodiesOf[i];
                for (int j = i + 1; j < n; j++)
                {
                    Collider b = cols[j];
                    Rigidbody rb = bodiesOf[j];
                    // A pair with a trigger is tracked even when neither collider has a Rigidbody.
                    // Unity sends trigger messages only when at least one side of the pair has
                    // one.
                    bool trig = a.isTrigger || b.isTrigger;
                    if (!trig && !Moving(ra) && !Moving(rb)) continue;
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    var p = new Pair(a, b);
                    if (trig) { if (Overlap(boxes[i], boxes[j])) nowTrig.Add(p); }
                    else if (touched.ContainsKey(p) || Overlap(boxes[i], boxes[j]))
                    {
                        nowContact.Add(p);
                        if (!touched.ContainsKey(p))
                            touched[p] = (ra != null ? ra.velocity : Vector3.zero) - (rb != null ? rb.velocity : Vector3.zero);
                    }
                }
            }

            var oldTrig = triggerPairs; var oldContact = contactPairs;
            triggerPairs = nowTrig; contactPairs = nowContact;
            // Only Enter and Exit messages are sent. Unity also sends OnTriggerStay and
            // OnCollisionStay on every physics step while an overlap lasts.
            foreach (var p in nowTrig) if (!oldTrig.Contains(p)) SendTrigger(p, "OnTriggerEnter");
            foreach (var p in nowContact) if (!oldContact.Contains(p)) SendCollision(p, "OnCollisionEnter", touched[p]);
            foreach (var p in oldTrig) if (!nowTrig.Contains(p) && p.a != null && p.b != null) SendTrigger(p, "OnTriggerExit");
            foreach (var p in oldContact) if (!nowContact.Contains(p) && p.a != null && p.b != null) SendCollision(p, "OnCollisionExit", Vector3.zero);
        }

        static bool Moving(Rigidbody rb) => rb != null && !rb.isKinematic;

        // Push `mine` (on body rb, moved by `moved` in this sub-step) out of `other` and bounce. The contact axis is
        // one on which the two were apart before the move (the least deep of those), else the least deep one.
        // True if they overlapped.
        static bool Resolve(Collider mine, Rigidbody rb, Vector3 moved, Collider other, Rigidbody orb)
        {
            // Contacts use the world boxes for every collider shape, so spheres, capsules and
            // rotated boxes collide as their enclosing axis-aligned boxes. Unity collides the
            // exact shapes.
            Bounds a = mine.bounds, b = other.bounds;
            if (!Overlap(a, b)) return false;
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            int axis = -1, fallback = -1; float depth = float.MaxValue, fdepth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]);
                if (o <= 0f) continue;                                  // flat side: nothing to push along
                if (Frozen(rb, i) && (orb == null || orb.isKinematic || Frozen(orb, i))) continue;
                float before = Math.Min(amax[i] - moved[i], bmax[i]) - Math.Max(amin[i] - moved[i], bmin[i]);
                if (before <= 0f && o < depth) { depth = o; axis = i; }
                if (o < fdepth) { fdepth = o; fallback = i; }
            }
            bool swept = axis >= 0;
            if (!swept) { axis = fallback; depth = fdepth; }
            if (axis < 0) return true;
            // Which side: where it came from if it was apart before, else from the centres.
            float side = a.center[axis] - (swept ? moved[axis] : 0f) - b.center[axis];
            if (side == 0f) side = -moved[axis];
            Vector3 n = Vector3.zero;
            n[axis] = side >= 0f ? 1f : -1f;

            bool otherMoves = orb != null && orb.Simulated && !Frozen(orb, axis);
            bool mineMoves = !Frozen(rb, axis);
            float wa = mineMoves ? rb.InvMass : 0f, wb = otherMoves ? orb.InvMass : 0f;
            if (wa + wb <= 0f) { if (mineMoves) wa = 1f; else if (otherMoves) wb = 1f; else return true; }
            float sum = wa + wb;
            if (wa > 0f) rb.transform.position = rb.transform.position + n * (depth * wa / sum);
            if (wb > 0f) orb.transform.position = orb.transform.position - n * (depth * wb / sum);

            Vector3 vb = orb != null ? orb.velocity : Vector3.zero;
            float vn = Vector3.Dot(rb.velocity - vb, n);
            if (vn < 0f)
            {
                float e = Math.Max(Bounce(mine), Bounce(other));
                if (-vn < bounceThreshold) e = 0f;
                float j = -(1f + e) * vn / sum;
                if (wa > 0f) rb.velocity += n * (j * wa);
                if (wb > 0f) orb.velocity -= n * (j * wb);
                rb.ApplyConstraints();
                if (orb != null) orb.ApplyConstraints();
            }
            return true;
        }

        // Boxes overlap when they share some depth on each axis; a flat box (zero size on an axis) counts when it lies
        // within the other's span there. Boxes that only touch do not overlap.
        public static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            for (int i = 0; i < 3; i++)
            {
                float o = Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]);
                if (o < 0f || (o == 0f && amax[i] > amin[i] && bmax[i] > bmin[i])) return false;
            }
            return true;
        }

        static bool Frozen(Rigidbody rb, int axis) =>
            rb != null && ((int)rb.constraints & (2 << axis)) != 0;

        static float Bounce(Collider c) => c.sharedMaterial != null ? c.sharedMaterial.bounciness : 0f;

        static void SendTrigger(Pair p, string msg)
        {
            if (p.a == null || p.b == null) return;
            Deliver(p.a, msg, p.b);
            if (p.a != null && p.b != null) Deliver(p.b, msg, p.a);
        }

        static void SendCollision(Pair p, string msg, Vector3 relVel)
        {
            if (p.a == null || p.b == null) return;
            var toA = new Collision { collider = p.b, rigidbody = p.b.attachedRigidbody, relativeVelocity = relVel };
            var toB = new Collision { collider = p.a, rigidbody = p.a.attachedRigidbody, relativeVelocity = -relVel };
            Deliver(p.a, msg, toA);
            if (p.a != null && p.b != null) Deliver(p.b, msg, toB);
        }

        // To the collider's object, and to its body's object when that is another one.
        static void Deliver(Collider c, string msg, object arg)
        {
            GameObject go = c.gameObject;
            Rigidbody rb = c.attachedRigidbody;
            GameObject bodyGo = rb != null ? rb.gameObject : null;
            if (go != null) go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            if (bodyGo != null && !ReferenceEquals(bodyGo, go))
                bodyGo.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        // ---- Ray casts: every active collider (triggers too) whose shape the ray enters within maxDistance. ----

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, AllLayers);
        /// <summary>
        /// The overloads without a layer mask use AllLayers here, so they can hit colliders that
        /// Unity's RaycastAll skips, since Unity defaults to DefaultRaycastLayers.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray.origin, ray.direction, maxDistance, AllLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) => RaycastAll(origin, direction, float.PositiveInfinity, AllLayers);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => RaycastAll(origin, direction, maxDistance, AllLayers);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f) return hits.ToArray();
            var ray = new Ray(origin, direction);
            foreach (var c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
            }
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool any = false;
            foreach (var h in RaycastAll(origin, direction, maxDistance, layerMask))
                if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
            return any;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
    }
}
