// Stand-in for UnityEngine.Physics and RaycastHit: ray, line, sphere and capsule casts against
// the enabled colliders of active objects on the asked layers (triggers included,
// as Physics.queriesHitTriggers is on by default), and the trigger messages. Before each frame's
// Update it moves the rigidbodies, then sends OnTriggerEnter / OnTriggerExit(Collider other) to the
// scripts of both colliders' objects (and of their Rigidbody's object) when a trigger collider and
// another collider start / stop touching and one of them has a Rigidbody or is a CharacterController.
// As in Unity, a ray ignores colliders it starts inside, a cast reports colliders that it starts in
// at distance 0 with point zero, and disabling or destroying a collider sends no OnTriggerExit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : collider != null ? collider.transform : null;
            }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static bool hooked;

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.PhysicsUpdate += Step;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask, q);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return First(Cast(origin, origin, 0, direction, maxDistance, layerMask, q, false), out hitInfo);
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, maxDistance, layerMask, q);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, origin, 0, direction, maxDistance, layerMask, q, false);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, q);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Linecast(start, end, out RaycastHit hit, layerMask, q);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, q);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            // This passes sweep as true, so a collider that the sphere already overlaps at its
            // origin is returned first, at distance 0. In Unity, SphereCast does not detect
            // colliders that the sphere starts in, though SphereCastAll does report them.
            return First(Cast(origin, origin, radius, direction, maxDistance, layerMask, q, true), out hitInfo);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCast(ray.origin, radius, ray.direction, out RaycastHit hit, maxDistance, layerMask, q);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, q);
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, origin, radius, direction, maxDistance, layerMask, q, true);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, q);
        }

        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(point1, point2, radius, direction, maxDistance, layerMask, q, true);
        }

        static bool First(RaycastHit[] hits, out RaycastHit hit)
        {
            hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        static IEnumerable<Collider> Colliders(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            return Collider.all.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger)).ToArray();
        }

        /// <summary>
        /// Moves a sphere of the radius (a point for rays) from every point of the segment p1-p2
        /// along direction, sampled at most one radius apart; hits sorted by distance.
        /// </summary>
        static RaycastHit[] Cast(Vector3 p1, Vector3 p2, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q, bool sweep)
        {
            Vector3 dir = direction.normalized;
            // A capsule is approximated by at most 16 sample spheres along p1-p2 rather than swept
            // as a true capsule as in Unity. For a radius of 0.5 and a 10-unit segment, ceil(20) +
            // 1 = 21 is clamped to 16, so the centres sit 10/15 ≈ 0.67 apart, and grazing hits
            // near the rim between sample centres can be missed.
            int n = radius > 0 ? Mathf.Clamp(Mathf.CeilToInt((p2 - p1).magnitude / radius) + 1, 1, 16) : 1;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask, q))
            {
                Shape s = c.WorldShape();
                float best = float.PositiveInfinity;
                Vector3 from = p1, normal = -dir;
                for (int i = 0; i < n; i++)
                {
                    Vector3 o = n == 1 ? p1 : Vector3.Lerp(p1, p2, i / (float)(n - 1));
                    if (!s.Ray(o, dir, radius, out float t, out Vector3 nrm) || t > maxDistance || t >= best || (!sweep && t < 0)) continue;
                    best = t;
                    from = o;
                    normal = nrm;
                }
                if (float.IsPositiveInfinity(best)) continue;
                var hit = new RaycastHit { collider = c, distance = Mathf.Max(0, best), normal = normal };
                if (best >= 0) hit.point = sweep ? s.Closest(from + dir * best) : from + dir * best;
                hits.Add(hit);
            }
            // Hits are sorted nearest first. Unity leaves the order of RaycastAll, SphereCastAll
            // and CapsuleCastAll results undefined, so callers that depend on this order may
            // behave differently there.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static void Step()
        {
            // Physics advances once per frame by that frame's deltaTime. Unity instead steps
            // physics by a fixed timestep, zero or more times per frame.
            float dt = Time.deltaTime;
            Rigidbody.all.RemoveAll(r => r.destroyed);
            Collider.all.RemoveAll(c => c.destroyed);
            foreach (Rigidbody body in Rigidbody.all.ToArray())
                if (!body.destroyed && !body.isKinematic && body.gameObject.activeInHierarchy) body.Step(dt);

            var live = Collider.all.Where(c => c.Live).Select(c => (c, s: c.WorldShape(), body: (Component)c.attachedRigidbody ?? c as CharacterController)).ToArray();
            var bounds = live.Select(x => x.s.Bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    var (a, b) = (live[i], live[j]);
                    if (!a.c.isTrigger && !b.c.isTrigger || a.body == null && b.body == null || a.body == b.body) continue;
                    if (!bounds[i].Intersects(bounds[j]) || !Shape.Overlap(a.s, b.s)) continue;
                    now.Add(a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c));
                }
            foreach (var pair in contacts.ToArray())
            {
                if (now.Contains(pair)) continue;
                contacts.Remove(pair);
                if (pair.Item1.Live && pair.Item2.Live) Message(pair, "OnTriggerExit");
            }
            // Pairs that are still touching get no message in this stub. Unity also sends
            // OnTriggerStay to them on each physics step.
            foreach (var pair in now)
                if (contacts.Add(pair)) Message(pair, "OnTriggerEnter");
        }

        static void Message((Collider, Collider) pair, string method)
        {
            Send(pair.Item1, pair.Item2, method);
            Send(pair.Item2, pair.Item1, method);
        }

        static void Send(Collider self, Collider other, string method)
        {
            if (self.destroyed || other.destroyed) return;
            Rigidbody body = self.attachedRigidbody;
            var targets = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Engine.Send(mb, method, new object[] { other });
        }
    }
}
