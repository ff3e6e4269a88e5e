// Stand-in for Unity's UnityEngine.AI navigation (NavMesh, NavMeshAgent, NavMeshPath, NavMeshHit):
// the mesh is the walkable ground of the level's static colliders, a path is a straight line, and an
// agent walks toward its destination at its speed each frame (after Update).
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public int mask { get; set; }
    }

    public class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public Vector3[] corners => (Vector3[])m_Corners.Clone();
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The mesh is the level's walkable ground: a point is found where a ray meets ground within maxDistance
        // above or below it and no static collider that collides with that ground (a wall, a cover) stands on
        // the spot. Bodies and triggers carve nothing, as they are not baked.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            RaycastHit? ground = null;
            foreach (var h in Physics.RaycastAll(sourcePosition + Vector3.up * maxDistance, -Vector3.up, 2f * maxDistance,
                         Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
                if (h.collider.attachedRigidbody == null && (ground == null || h.distance < ground.Value.distance)) ground = h;
            if (ground == null) return false;
            var floor = ground.Value;
            foreach (var c in Physics.OverlapSphere(floor.point + Vector3.up * 0.5f, 0f, Physics.AllLayers, QueryTriggerInteraction.Ignore))
                if (c != floor.collider && c.attachedRigidbody == null && !Physics.Ignored(c, floor.collider))
                    return false;
            hit = new NavMeshHit { position = floor.point, mask = 1 };
            return true;
        }

        /// <summary>
        /// This reports no obstruction between any two points and puts the hit at the target; Unity
        /// returns true, with the edge point, when the line leaves the mesh.
        /// </summary>
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, mask = 1 };
            return false;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> moving = new List<NavMeshAgent>();
        static NavMeshAgent()
        {
            Engine.AfterUpdate += Tick;
            Engine.Resetting += moving.Clear;
        }

        public float speed { get; set; } = 3.5f;
        const float AngularSpeed = 120f; // Unity's default turn rate, degrees per second
        public float stoppingDistance { get; set; }
        /// <summary>
        /// The radius and avoidancePriority values are stored but steer nothing, because agents
        /// here don't avoid each other; Unity's agents use them for local avoidance.
        /// </summary>
        public float radius { get; set; } = 0.5f;
        public int avoidancePriority { get; set; } = 50;
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }

        Vector3 m_Destination;
        Vector3? m_NextPosition;
        bool m_UpdatePosition = true;

        public Vector3 nextPosition
        {
            get => m_NextPosition ?? transform.position;
            set { m_NextPosition = value; if (m_UpdatePosition) transform.position = value; }
        }

        public bool updatePosition
        {
            get => m_UpdatePosition;
            set
            {
                if (value && !m_UpdatePosition && m_NextPosition.HasValue) transform.position = m_NextPosition.Value;
                m_UpdatePosition = value;
            }
        }

        Vector3 Position => m_UpdatePosition || !m_NextPosition.HasValue ? transform.position : m_NextPosition.Value;

        public Vector3 destination
        {
            get => hasPath ? m_Destination : Position;
            set => SetDestination(value);
        }

        public float remainingDistance => hasPath ? Vector3.Distance(Position, m_Destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            hasPath = true;
            if (!moving.Contains(this)) moving.Add(this);
            return true;
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (var a in moving.ToArray())
            {
                if (a == null || !a.hasPath) { moving.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                a.Advance(dt);
            }
        }

        void Advance(float dt)
        {
            Vector3 pos = Position;
            Vector3 to = m_Destination - pos;
            float dist = to.magnitude;
            float travel = dist - stoppingDistance;
            if (travel <= 1e-4f || isStopped)
            {
                desiredVelocity = travel > 1e-4f ? to / dist * speed : Vector3.zero;
                if (isStopped) desiredVelocity = Vector3.zero;
                velocity = Vector3.zero;
                return;
            }
            Vector3 dir = to / dist;
            desiredVelocity = dir * speed;
            // The agent moves at full speed from its first frame because there is no acceleration,
            // which Unity's agents apply (8 by default) when starting and braking.
            float step = Mathf.Min(speed * dt, travel);
            Vector3 next = pos + dir * step;
            velocity = dt > 0f ? (next - pos) / dt : Vector3.zero;
            m_NextPosition = next;
            if (m_UpdatePosition) transform.position = next;
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), AngularSpeed * dt);
        }
    }
}
