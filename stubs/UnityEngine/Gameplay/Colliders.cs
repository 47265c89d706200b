// Stand-ins for UnityEngine's Collider, BoxCollider, SphereCollider, CapsuleCollider,
// CharacterController and Rigidbody. Colliders take their world shape from their transform (box:
// center and size, rotated and scaled; sphere: center and radius; capsule: center, radius, height
// and direction 0=X 1=Y 2=Z; CharacterController: a Y capsule). Description data, e.g.
//   "BoxCollider": { "center": {"x":0,"y":1,"z":0}, "size": {"x":1,"y":2,"z":1}, "isTrigger": false, "enabled": true }
//   "SphereCollider": { "center": {...}, "radius": 0.5, "isTrigger": true }
//   "CapsuleCollider": { "center": {...}, "radius": 0.5, "height": 2, "direction": 1 }
//   "CharacterController": { "center": {...}, "radius": 0.5, "height": 2 }
//   "Rigidbody": { "mass": 1, "drag": 0, "useGravity": true, "isKinematic": false, "constraints": 0 }
// A non-kinematic Rigidbody moves by its velocity (gravity, AddForce) each frame and stops when its
// solid colliders would touch another solid collider; there is no other collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    /// <summary>A collider's world shape: a core (0 point, 1 segment a-b, 2 box at a) grown by r.</summary>
    internal struct Shape
    {
        public int kind;
        public Vector3 a, b, ext;
        public Quaternion rot;
        public float r;

        public Vector3 Center { get { return kind == 1 ? (a + b) * 0.5f : a; } }

        public Vector3 Core(Vector3 p)
        {
            if (kind == 0) return a;
            if (kind == 1)
            {
                Vector3 ab = b - a;
                float len = Vector3.Dot(ab, ab);
                return len == 0 ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
            }
            Vector3 l = Quaternion.Inverse(rot) * (p - a);
            return a + rot * new Vector3(Mathf.Clamp(l.x, -ext.x, ext.x), Mathf.Clamp(l.y, -ext.y, ext.y), Mathf.Clamp(l.z, -ext.z, ext.z));
        }

        public Vector3 Closest(Vector3 p)
        {
            Vector3 c = Core(p), d = p - c;
            float m = d.magnitude;
            return m <= r ? p : c + d * (r / m);
        }

        public Bounds Bounds
        {
            get
            {
                if (kind == 0) return new Bounds(a, Vector3.one * (2 * r));
                if (kind == 1)
                {
                    var bb = new Bounds(a, Vector3.one * (2 * r));
                    bb.Encapsulate(new Bounds(b, Vector3.one * (2 * r)));
                    return bb;
                }
                Vector3 x = rot * Vector3.right, y = rot * Vector3.up, z = rot * Vector3.forward;
                var e = new Vector3(Mathf.Abs(x.x) * ext.x + Mathf.Abs(y.x) * ext.y + Mathf.Abs(z.x) * ext.z,
                    Mathf.Abs(x.y) * ext.x + Mathf.Abs(y.y) * ext.y + Mathf.Abs(z.y) * ext.z,
                    Mathf.Abs(x.z) * ext.x + Mathf.Abs(y.z) * ext.y + Mathf.Abs(z.z) * ext.z);
                return new Bounds(a, e * 2);
            }
        }

        /// <summary>Ray o + d*t (d normalized) against the shape grown by extra: t where it enters,
        /// negative when o is already inside.</summary>
        public bool Ray(Vector3 o, Vector3 d, float extra, out float t, out Vector3 normal)
        {
            float R = r + extra;
            t = float.PositiveInfinity;
            normal = -d;
            if (kind == 2)
            {
                Vector3 lo = Quaternion.Inverse(rot) * (o - a), ld = Quaternion.Inverse(rot) * d;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    float e = At(ext, i) + R, li = At(lo, i), di = At(ld, i);
                    if (Mathf.Abs(di) < 1e-9f)
                    {
                        if (li < -e || li > e) return false;
                        continue;
                    }
                    float t1 = (-e - li) / di, t2 = (e - li) / di;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > near) { near = t1; axis = i; }
                    if (t2 < far) far = t2;
                }
                if (near > far || far < 0) return false;
                t = near;
                if (near >= 0)
                {
                    normal = rot * Axis(axis, At(ld, axis) > 0 ? -1 : 1);
                }
                return true;
            }
            if ((Core(o) - o).magnitude <= R)
            {
                t = -1f;
                return true;
            }
            SphereRay(o, d, a, R, ref t);
            if (kind == 1)
            {
                SphereRay(o, d, b, R, ref t);
                Vector3 ab = b - a, oa = o - a;
                float len = Vector3.Dot(ab, ab);
                if (len > 1e-12f)
                {
                    Vector3 dp = d - ab * (Vector3.Dot(d, ab) / len), op = oa - ab * (Vector3.Dot(oa, ab) / len);
                    float A = Vector3.Dot(dp, dp), B = Vector3.Dot(op, dp), C = Vector3.Dot(op, op) - R * R, h = B * B - A * C;
                    if (A > 1e-12f && h >= 0)
                    {
                        float tc = (-B - Mathf.Sqrt(h)) / A, y = Vector3.Dot(oa + d * tc, ab);
                        if (tc >= 0 && y >= 0 && y <= len && tc < t) t = tc;
                    }
                }
            }
            if (float.IsPositiveInfinity(t)) return false;
            Vector3 p = o + d * t;
            normal = (p - Core(p)).normalized;
            return true;
        }

        internal static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal static Vector3 Axis(int i, float value) { return new Vector3(i == 0 ? value : 0, i == 1 ? value : 0, i == 2 ? value : 0); }

        static void SphereRay(Vector3 o, Vector3 d, Vector3 c, float R, ref float t)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), h = b * b - (Vector3.Dot(oc, oc) - R * R);
            if (h < 0) return;
            float t0 = -b - Mathf.Sqrt(h);
            if (t0 >= 0 && t0 < t) t = t0;
        }

        /// <summary>Whether two shapes touch: alternating closest points between the cores.</summary>
        public static bool Overlap(Shape s, Shape q)
        {
            Vector3 pa = s.Core(q.Center), pb = q.Core(pa);
            for (int i = 0; i < 16 && (pa - pb).magnitude > s.r + q.r; i++)
            {
                pa = s.Core(pb);
                pb = q.Core(pa);
            }
            return (pa - pb).magnitude <= s.r + q.r + 1e-4f;
        }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        [SerializeField] internal bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        static Collider() { Physics.Hook(); }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            all.Add(this);
        }

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// The box is computed from the shape even when the collider is disabled or its object
        /// inactive, whereas Unity returns an empty bounding box in those cases.
        /// </summary>
        public Bounds bounds { get { return WorldShape().Bounds; } }
        public Vector3 ClosestPoint(Vector3 position) { return WorldShape().Closest(position); }

        internal bool Live { get { return !destroyed && m_Enabled && gameObject.activeInHierarchy; } }
        internal virtual Shape WorldShape() { return new Shape { a = transform.position }; }

        internal static float MaxAbs(Vector3 v) { return Mathf.Max(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

        internal Shape Capsule(Vector3 center, float radius, float height, int direction)
        {
            Vector3 s = transform.lossyScale, axis = Shape.Axis(direction, 1);
            float along = Mathf.Abs(Shape.At(s, direction));
            float r = radius * MaxAbs(Vector3.Scale(s, Vector3.one - axis)), half = Mathf.Max(0, height * along * 0.5f - r);
            Vector3 c = transform.TransformPoint(center), w = transform.rotation * axis;
            return new Shape { kind = 1, a = c - w * half, b = c + w * half, r = r };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Shape WorldShape()
        {
            Vector3 e = Vector3.Scale(transform.lossyScale, size * 0.5f);
            return new Shape { kind = 2, a = transform.TransformPoint(center), rot = transform.rotation, ext = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z)) };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            return new Shape { kind = 0, a = transform.TransformPoint(center), r = radius * MaxAbs(transform.lossyScale) };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override Shape WorldShape() { return Capsule(center, radius, height, direction); }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape WorldShape() { return Capsule(center, radius, height, 1); }
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] RigidbodyConstraints m_Constraints;

        static Rigidbody() { Physics.Hook(); }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            all.Add(this);
        }

        public Vector3 velocity { get; set; }
        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float drag { get { return m_Drag; } set { m_Drag = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        /// <summary>
        /// Setting position moves the transform at once, whereas Unity's Rigidbody.position updates
        /// the transform only after the next physics step.
        /// </summary>
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// The change to velocity is made at once and can be read back straight away, unlike Unity,
        /// where added forces take effect during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity += mode == ForceMode.Force ? force * (dt / m_Mass) : mode == ForceMode.Acceleration ? force * dt
                : mode == ForceMode.Impulse ? force / m_Mass : force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

        /// <summary>
        /// upwardsModifier is ignored here, so the push points straight away from
        /// explosionPosition; in Unity it lowers the apparent explosion centre so the push gains an
        /// upward part.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            float scale = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
            AddForce((dist > 0 ? d / dist : Vector3.up) * (explosionForce * scale), mode);
        }

        internal void Step(float dt)
        {
            Vector3 v = velocity;
            if (m_UseGravity) v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1 - m_Drag * dt);
            if ((m_Constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            velocity = v;
            if (v == Vector3.zero) return;
            Vector3 old = transform.position;
            transform.position = old + v * dt;
            foreach (Collider own in Collider.all)
            {
                if (!own.Live || own.isTrigger || own.attachedRigidbody != this) continue;
                Shape s = own.WorldShape();
                foreach (Collider other in Collider.all)
                {
                    if (!other.Live || other.isTrigger || other.attachedRigidbody == this || !s.Bounds.Intersects(other.bounds)) continue;
                    if (!Shape.Overlap(s, other.WorldShape())) continue;
                    transform.position = old;
                    velocity = Vector3.zero;
                    return;
                }
            }
        }
    }
}
