// Stand-in for the Unity engine: plain physics. Rigidbodies integrate gravity, forces, drag and
// torque about y; colliders meet by the overlap of their world bounds. A solid overlap pushes the
// body out and sends OnCollisionEnter; a trigger overlap sends OnTriggerEnter and OnTriggerStay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Resolves contacts only by overlap of axis-aligned world boxes around each collider, so
    /// spheres, capsules and rotated boxes touch sooner than Unity's exact shapes. Only the body
    /// whose turn it is gets pushed out, and the other body's mass plays no part. Unlike Unity, it
    /// never sends OnCollisionStay, OnCollisionExit or OnTriggerExit.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        // the box around these bounds' corners carried through a transform
        internal static Bounds Around(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 w = t.TransformPoint(corner);
                lo = Vector3.Min(lo, w);
                hi = Vector3.Max(hi, w);
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// Stored but never read, unlike Unity, which uses it to choose continuous detection; here
        /// overlap is tested only after each move.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode;
        Vector3 force, torque;

        /// <summary>
        /// Takes no ForceMode, unlike Unity; the sum is held until Integrate, which applies it as
        /// force divided by mass times dt, as ForceMode.Force does.
        /// </summary>
        public void AddForce(Vector3 f)
        {
            force += f;
        }

        public void AddTorque(Vector3 t)
        {
            torque += t;
        }

        internal void Integrate(float dt)
        {
            velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            // Only the y parts of torque and spin are kept, so FreezeRotationX and FreezeRotationZ
            // have no effect; Unity integrates all three axes.
            angularVelocity = new Vector3(0, (angularVelocity.y + torque.y / mass * dt) * Mathf.Clamp01(1 - angularDrag * dt), 0);
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity = Vector3.zero;
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            transform.rotation = Quaternion.Euler(0, angularVelocity.y * dt * 180 / Mathf.PI, 0) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        public virtual Bounds bounds { get { return Bounds.Around(transform, Vector3.zero, Vector3.one); } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return Bounds.Around(transform, center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds { get { return Bounds.Around(transform, center, Vector3.one * radius * 2); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        public override Bounds bounds { get { return Bounds.Around(transform, center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)); } }
    }

    public class MeshCollider : Collider
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                Mesh mesh = mf == null ? null : mf.sharedMesh;
                return mesh == null ? new Bounds(transform.position, Vector3.zero) : Bounds.Around(transform, mesh.bounds.center, mesh.bounds.size);
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> LiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled && !col.destroyed && !go.destroyed) result.Add(col);
                }
            }
            return result;
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            Bounds sphere = new Bounds(position, Vector3.one * radius * 2);
            // Tests the sphere's box against each collider's box and ignores layers, unlike
            // Unity's exact test with a layer mask.
            return LiveColliders().Any(c => c.bounds.Intersects(sphere));
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = LiveColliders();
            Dictionary<Collider, Rigidbody> owner = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            // solid colliders without a body stay put during the step; triggers may be moved by what they set off
            Dictionary<Collider, Bounds> still = colliders.Where(c => owner[c] == null && !c.isTrigger).ToDictionary(c => c, c => c.bounds);
            List<Rigidbody> bodies = owner.Values.Where(rb => rb != null).Distinct().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
            {
                rb.Integrate(dt);
                foreach (Collider mine in colliders.Where(c => owner[c] == rb))
                {
                    Bounds ours = mine.bounds;
                    foreach (Collider other in colliders)
                    {
                        if (owner[other] == rb || !mine.enabled || !LayerMask.Meet(mine.gameObject.layer, other.gameObject.layer)) continue;
                        Bounds theirs = still.TryGetValue(other, out Bounds b) ? b : other.bounds;
                        if (!ours.Intersects(theirs)) continue;
                        bool first = !touching.Contains((mine, other)) && !touching.Contains((other, mine));
                        now.Add((mine, other));
                        if (mine.isTrigger || other.isTrigger)
                        {
                            if (first) Notify(mine, other, "OnTriggerEnter", o => o);
                            Notify(mine, other, "OnTriggerStay", o => o);
                            continue;
                        }
                        Vector3 normal = PushOut(rb, ours, theirs);
                        ours = mine.bounds;
                        // The contact point is the body's own position, not a point where the
                        // surfaces meet as in Unity, and the Collision carries only contacts.
                        if (first) Notify(mine, other, "OnCollisionEnter", o => new Collision { contacts = new[] { new ContactPoint { point = mine.transform.position, normal = normal, otherCollider = o } } });
                    }
                }
            }
            touching = now;
        }

        // moves the body out along the axis of least penetration and stops it going further in
        static Vector3 PushOut(Rigidbody rb, Bounds a, Bounds b)
        {
            float best = float.MaxValue;
            Vector3 normal = Vector3.up;
            for (int axis = 0; axis < 3; axis++)
            {
                float up = Get(b.max, axis) - Get(a.min, axis), down = Get(a.max, axis) - Get(b.min, axis);
                float depth = Mathf.Min(up, down);
                if (depth < best)
                {
                    best = depth;
                    normal = Vector3.zero;
                    Set(ref normal, axis, up <= down ? 1 : -1);
                }
            }
            rb.transform.position += normal * best;
            float into = Vector3.Dot(rb.velocity, normal);
            if (into < 0) rb.velocity -= normal * into;
            return normal;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static void Set(ref Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
        }

        // sends the message to the scripts of both objects, each getting the other's side
        static void Notify(Collider a, Collider b, string message, Func<Collider, object> arg)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                HashSet<GameObject> targets = new HashSet<GameObject> { self.gameObject };
                if (self.attachedRigidbody != null) targets.Add(self.attachedRigidbody.gameObject);
                foreach (GameObject go in targets)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) Engine.Send(mb, message, arg(other));
                    }
                }
            }
        }
    }
}
