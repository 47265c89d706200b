// Stand-in for UnityEngine.AI's NavMeshAgent and NavMeshObstacle. There is no navigation mesh: after
// every script's Update an active, enabled agent with a destination that is not stopped walks its
// transform straight toward it in the horizontal plane (its height stays) at speed, up to
// stoppingDistance, turning toward its way at angularSpeed degrees per second. Disabling the agent
// drops its path, as in Unity. Description data, e.g.
//   "NavMeshAgent": { "speed": 3.5, "angularSpeed": 120, "acceleration": 8, "stoppingDistance": 0 }
//   "NavMeshObstacle": { "carving": true }
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> all = new List<NavMeshAgent>();
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_AngularSpeed = 120f;
        [SerializeField] float m_Acceleration = 8f;
        [SerializeField] float m_StoppingDistance;

        static NavMeshAgent() { Engine.SystemsUpdate += UpdateAll; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            all.Add(this);
        }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public Vector3 destination { get; set; }
        public Vector3 velocity { get; private set; }

        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                Vector3 d = destination - transform.position;
                d.y = 0;
                return d.magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        internal override void OnEngineDisable() { ResetPath(); }

        static void UpdateAll(float dt)
        {
            all.RemoveAll(a => a.destroyed);
            foreach (NavMeshAgent a in all.ToArray())
                if (!a.destroyed && a.isActiveAndEnabled) a.Tick(dt);
        }

        void Tick(float dt)
        {
            float left = remainingDistance - m_StoppingDistance;
            if (!hasPath || isStopped || left <= 0f || dt <= 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 way = destination - transform.position;
            way.y = 0;
            Vector3 step = way.normalized * Mathf.Min(m_Speed * dt, left);
            transform.position += step;
            velocity = step / dt;
            if (updateRotation)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(way), m_AngularSpeed * dt);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        [SerializeField] bool m_Carving;

        public bool carving { get { return m_Carving; } set { m_Carving = value; } }
    }
}
