// Stand-in for Unity's engine (UnityEngine): plain sphere physics — Rigidbody, Collider, Joint, collisions, Physics queries, layers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        VelocityChange = 2,
    }

    /// <summary>
    /// A body moved by Physics.Step while it is not kinematic. Forces change its velocity at once.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;

        private void Awake() => Physics.s_Bodies.Add(this);
        private void OnDestroy() => Physics.s_Bodies.RemoveAll(b => ReferenceEquals(b, this));

        // The torque part of a force at a position is not simulated: only its push.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            ApplyForce(force, mode);
        }

        /// <summary>
        /// As Unity documents: a push away from the explosion centre whose size falls off linearly to
        /// nothing at the radius (a radius of 0 gives the full force at any distance).
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            float falloff = 1f;
            if (explosionRadius > 0f)
            {
                if (distance > explosionRadius) return;
                falloff = 1f - distance / explosionRadius;
            }
            Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
            ApplyForce(direction * (explosionForce * falloff), ForceMode.Force);
        }

        // A Force or Acceleration acts for one fixed step; Impulse and VelocityChange at once.
        private void ApplyForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }

    /// <summary>
    /// Every collider is a sphere: radius (scaled by the largest axis of the object's scale) around
    /// center (in the object's local space).
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public Vector3 center;
        public bool isTrigger;
        public bool enabled = true;

        private void Awake() => Physics.s_Colliders.Add(this);
        private void OnDestroy() => Physics.s_Colliders.RemoveAll(c => ReferenceEquals(c, this));

        /// <summary>The Rigidbody on this object or its nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    /// <summary>
    /// Holds its connectedBody in place (the body does not move) until the joint breaks, is released
    /// (connectedBody = null) or its object goes inactive. A break limit of 0 breaks it at the next step.
    /// </summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;

        internal bool m_Broken;

        private void Awake() => Physics.s_Joints.Add(this);
        private void OnDestroy() => Physics.s_Joints.RemoveAll(j => ReferenceEquals(j, this));
    }

    public class HingeJoint : Joint
    {
    }

    public struct ContactPoint
    {
        internal Vector3 m_Point;

        public Vector3 point => m_Point;
    }

    /// <summary>What the receiver of OnCollisionEnter hit: the other side of the touch.</summary>
    public class Collision
    {
        internal Collision(Collider other, Vector3 point)
        {
            rigidbody = other.attachedRigidbody;
            contacts = new[] { new ContactPoint { m_Point = point } };
        }

        public Rigidbody rigidbody { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider => m_Collider;
    }

    public struct LayerMask
    {
        /// <summary>The layer number named in ProjectSettings/TagManager.json, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            Physics.LoadLayers();
            return Physics.s_LayerNumbers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public static class Physics
    {
        static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);
        const float TouchTolerance = 1e-3f;

        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Joint> s_Joints = new List<Joint>();
        // Pairs that touched and have not separated since: they send OnCollisionEnter only once.
        static readonly List<(Collider a, Collider b)> s_Touching = new List<(Collider, Collider)>();
        // This step's move of each moving body, worked out before any sweep.
        static readonly Dictionary<Rigidbody, Vector3> s_Planned = new Dictionary<Rigidbody, Vector3>();

        // From ProjectSettings/TagManager.json, read once.
        internal static Dictionary<string, int> s_LayerNumbers;
        static List<(int, int)> s_IgnoredLayerPairs;

        internal static void ResetState()
        {
            s_Bodies.Clear();
            s_Colliders.Clear();
            s_Joints.Clear();
            s_Touching.Clear();
        }

        // ---- queries (like Unity's defaults, they see trigger colliders too) ----

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            bool found = false;
            float nearest = maxDistance;
            foreach (Collider c in s_Colliders)
            {
                if (!Queryable(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 center = c.WorldCenter;
                float r = c.WorldRadius;
                Vector3 m = origin - center;
                float b = Vector3.Dot(m, dir);
                float cc = m.sqrMagnitude - r * r;
                if (cc <= 0f) continue;                 // a ray starting inside a collider does not see it
                float disc = b * b - cc;
                if (disc < 0f) continue;
                float t = -b - Mathf.Sqrt(disc);
                if (t < 0f || t > nearest) continue;
                nearest = t;
                found = true;
                hitInfo = new RaycastHit { m_Collider = c };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var result = new List<Collider>();
            foreach (Collider c in s_Colliders)
            {
                if (!Queryable(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Vector3.Distance(c.WorldCenter, position) <= c.WorldRadius + radius) result.Add(c);
            }
            return result.ToArray();
        }

        static bool Queryable(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        // ---- the step (called by the frame loop once per frame with Time.deltaTime) ----

        internal static void Step(float dt)
        {
            var held = new List<Rigidbody>();
            foreach (Joint joint in s_Joints)
            {
                if (joint.m_Broken || !joint.gameObject.activeInHierarchy) continue;
                if (joint.breakForce <= 0f || joint.breakTorque <= 0f)
                {
                    joint.m_Broken = true;
                    continue;
                }
                if (joint.connectedBody != null) held.Add(joint.connectedBody);
            }

            // Every body's move is worked out from where all bodies stand at the start of the step.
            var touches = new List<(Collider self, Collider other, Vector3 point)>();
            var moves = new List<(Rigidbody body, Vector3 target, int depth)>();
            s_Planned.Clear();
            foreach (Rigidbody body in s_Bodies.ToArray())
            {
                if (body == null || body.isKinematic || !body.gameObject.activeInHierarchy) continue;
                Vector3 move = Vector3.zero;
                if (!held.Contains(body))
                {
                    if (body.useGravity) body.velocity += Gravity * dt;
                    move = body.velocity * dt;
                }
                s_Planned[body] = move;
            }
            foreach (var (body, move) in s_Planned)
            {
                float stopAt = Sweep(body, move, touches);
                if (stopAt < 1f) body.velocity = Vector3.zero;
                if (move != Vector3.zero) moves.Add((body, body.transform.position + move * stopAt, Depth(body.transform)));
            }

            // Bodies move in world space, as a physics engine places them: parents first, so a body
            // under another body (a ragdoll's limb) ends where it moved itself, not dragged along too.
            moves.Sort((x, y) => x.depth.CompareTo(y.depth));
            foreach (var m in moves) m.body.transform.position = m.target;

            s_Touching.RemoveAll(p => !CanTouch(p.a, p.b) || !Overlapping(p.a, p.b));

            foreach (var touch in touches)
            {
                Send(touch.self, touch.other, touch.point);
                Send(touch.other, touch.self, touch.point);
            }
        }

        /// <summary>
        /// Tests each of the body's colliders along move against every other collider and answers the
        /// fraction of move the body can go: a collider without a moving body (static or kinematic)
        /// that it runs into stops it there. Every new touch up to that point is recorded.
        /// </summary>
        static float Sweep(Rigidbody body, Vector3 move, List<(Collider, Collider, Vector3)> touches)
        {
            var hits = new List<(float t, Collider mine, Collider other, Vector3 point)>();
            float stopAt = 1f;
            foreach (Collider mine in s_Colliders)
            {
                if (!Solid(mine) || !ReferenceEquals(mine.attachedRigidbody, body)) continue;
                Vector3 start = mine.WorldCenter;
                float myRadius = mine.WorldRadius;
                foreach (Collider other in s_Colliders)
                {
                    if (!CanTouch(mine, other)) continue;
                    Vector3 otherCenter = other.WorldCenter;
                    float reach = myRadius + other.WorldRadius;
                    // Against another moving body, the relative move: two bodies flying side by side never meet.
                    Rigidbody otherMoving = other.attachedRigidbody;
                    Vector3 relative = otherMoving != null && s_Planned.TryGetValue(otherMoving, out Vector3 otherMove) ? move - otherMove : move;
                    if (!SweepSphere(start, relative, otherCenter, reach, out float t)) continue;
                    Vector3 at = start + move * t;
                    Vector3 otherAt = otherCenter + (move - relative) * t;
                    Vector3 point = reach > 0f ? at + (otherAt - at) * (myRadius / reach) : at;
                    hits.Add((t, mine, other, point));

                    Rigidbody otherBody = other.attachedRigidbody;
                    bool blocks = (otherBody == null || otherBody.isKinematic) && Vector3.Dot(move, otherCenter - at) > 0f;
                    if (blocks && t < stopAt) stopAt = t;
                }
            }


            hits.Sort((x, y) => x.t.CompareTo(y.t));
            foreach (var hit in hits)
            {
                if (hit.t > stopAt) break;
                if (IsTouching(hit.mine, hit.other)) continue;
                s_Touching.Add((hit.mine, hit.other));
                touches.Add((hit.mine, hit.other, hit.point));
            }
            return stopAt;
        }

        static int Depth(Transform t)
        {
            int depth = 0;
            for (Transform p = t.parent; p != null; p = p.parent) depth++;
            return depth;
        }

        // The first t in [0, 1] at which a sphere moving from start by move comes within reach of center.
        static bool SweepSphere(Vector3 start, Vector3 move, Vector3 center, float reach, out float t)
        {
            t = 0f;
            Vector3 m = start - center;
            float c = m.sqrMagnitude - reach * reach;
            if (c <= 0f) return true;                   // already touching
            float a = move.sqrMagnitude;
            if (a <= 0f) return false;
            float b = Vector3.Dot(m, move);
            float disc = b * b - a * c;
            if (disc < 0f) return false;
            t = (-b - Mathf.Sqrt(disc)) / a;
            return t >= 0f && t <= 1f;
        }

        static bool Solid(Collider c) => c != null && c.enabled && !c.isTrigger && c.gameObject.activeInHierarchy;

        // Two solid colliders of different bodies, at least one body moving, on layers that collide.
        static bool CanTouch(Collider a, Collider b)
        {
            if (ReferenceEquals(a, b) || !Solid(a) || !Solid(b)) return false;
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra != null && ReferenceEquals(ra, rb)) return false;
            bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
            if (!aMoves && !bMoves) return false;
            return !LayersIgnore(a.gameObject.layer, b.gameObject.layer);
        }

        static bool Overlapping(Collider a, Collider b)
            => Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.WorldRadius + b.WorldRadius + TouchTolerance;

        static bool IsTouching(Collider a, Collider b)
        {
            foreach (var p in s_Touching)
                if ((ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a)))
                    return true;
            return false;
        }

        // OnCollisionEnter goes to the collider's object and, when it differs, to its body's object.
        static void Send(Collider self, Collider other, Vector3 point)
        {
            var collision = new Collision(other, point);
            self.gameObject.Broadcast("OnCollisionEnter", collision);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.Broadcast("OnCollisionEnter", collision);
        }

        // ---- layers ----

        internal static void LoadLayers()
        {
            if (s_LayerNumbers != null) return;
            s_LayerNumbers = new Dictionary<string, int>();
            s_IgnoredLayerPairs = new List<(int, int)>();
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.json");
            if (!File.Exists(path)) return;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
            if (doc.RootElement.TryGetProperty("layers", out JsonElement layers))
                foreach (JsonProperty layer in layers.EnumerateObject())
                    s_LayerNumbers[layer.Name] = layer.Value.GetInt32();
            if (doc.RootElement.TryGetProperty("ignoreCollisions", out JsonElement pairs))
                foreach (JsonElement pair in pairs.EnumerateArray())
                    s_IgnoredLayerPairs.Add((pair[0].GetInt32(), pair[1].GetInt32()));
        }

        static bool LayersIgnore(int a, int b)
        {
            LoadLayers();
            foreach (var (x, y) in s_IgnoredLayerPairs)
                if ((x == a && y == b) || (x == b && y == a)) return true;
            return false;
        }
    }
}
