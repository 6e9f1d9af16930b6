// Stand-in for Unity's colliders, ray casts and navigation: plain geometry on open ground (ray against collider bounds, straight paths).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> s_All = new List<Collider>();
        bool m_On = true;
        public bool enabled { get { return m_On; } set { m_On = value; } }
        public bool isTrigger { get; set; }
        public Bounds bounds { get { return WorldBounds(LocalCenter, LocalSize); } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        /// <summary>
        /// The size is scaled by lossyScale but the transform's rotation is ignored, so a rotated
        /// collider keeps its unrotated box, unlike Unity, whose bounds enclose the rotated shape.
        /// </summary>
        internal Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            Vector3 s = Vector3.Scale(transform.lossyScale, size);
            return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override void OnEnabled() { s_All.Add(this); }
        internal override void OnDisabled() { s_All.Remove(this); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// The capsule is always upright along Y and stands in as its enclosing box, whereas a
        /// Unity capsule can lie along any local axis and has rounded ends.
        /// </summary>
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = default(RaycastHit);
            if (all.Length == 0) return false;
            hitInfo = all[0];
            foreach (RaycastHit h in all) if (h.distance < hitInfo.distance) hitInfo = h;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Collider.s_All.ToArray())
            {
                if (c.m_Destroyed || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d; Vector3 n;
                // Each collider is hit-tested as its bounds box rather than its true shape, and a
                // collider that contains the ray's origin counts as a hit at distance 0, unlike
                // Unity, which tests the real shape and does not detect colliders the origin is
                // inside.
                if (Slab(ray, c.bounds, out d, out n) && d <= maxDistance)
                    hits.Add(new RaycastHit { m_Collider = c, point = ray.origin + ray.direction * d, normal = n, distance = d });
            }
            return hits.ToArray();
        }

        // Trigger messages, once a frame after the engine's movement: a trigger collider and a CharacterController whose bounds
        // start or stop overlapping each get OnTriggerEnter / OnTriggerExit with the other collider.
        static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void StepTriggers()
        {
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            Collider[] all = Collider.s_All.ToArray();
            // Only a trigger and a CharacterController are ever paired, and OnTriggerStay is never
            // sent, unlike Unity, which also pairs triggers with Rigidbody colliders and sends
            // OnTriggerStay on every physics step while they overlap.
            foreach (Collider t in all)
                if (t.isTrigger && t.enabled && !t.m_Destroyed)
                    foreach (Collider c in all)
                        if (c is CharacterController && c.enabled && !c.m_Destroyed && c.gameObject != t.gameObject && Overlap(t.bounds, c.bounds))
                            now.Add(new KeyValuePair<Collider, Collider>(t, c));
            foreach (KeyValuePair<Collider, Collider> pair in now)
                if (!s_Touching.Contains(pair)) Touch(pair, "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
                if (!now.Contains(pair) && !pair.Key.m_Destroyed && !pair.Value.m_Destroyed) Touch(pair, "OnTriggerExit");
            s_Touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
        }

        static void Touch(KeyValuePair<Collider, Collider> pair, string message)
        {
            pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
            if (!pair.Value.m_Destroyed) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
        }

        // Ray against an axis-aligned box; d = entry distance (0 when the origin is inside).
        static bool Slab(Ray ray, Bounds b, out float d, out Vector3 normal)
        {
            Vector3 o = ray.origin, dir = ray.direction, mn = b.min, mx = b.max;
            float tmin = 0f, tmax = float.PositiveInfinity;
            normal = -dir;
            d = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                float lo = i == 0 ? mn.x : i == 1 ? mn.y : mn.z, hi = i == 0 ? mx.x : i == 1 ? mx.y : mx.z;
                if (Math.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) return false; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tmin) { tmin = t1; normal = new Vector3(i == 0 ? sign : 0f, i == 1 ? sign : 0f, i == 2 ? sign : 0f); }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            d = tmin;
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    // The whole world is open walkable ground: every point is on the mesh, paths are straight, no edge is near.
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, hit = true };
            return true;
        }
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, normal = Vector3.zero, distance = Vector3.Distance(sourcePosition, targetPosition), hit = false };
            return false;
        }
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.zero, distance = float.PositiveInfinity, hit = false };
            return false;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        bool m_HasPath, m_Stopped, m_Placed;
        Vector3 m_Destination, m_Next;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int avoidancePriority { get; set; } = 50;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;

        Vector3 Current { get { if (!m_Placed || updatePosition) { m_Next = transform.position; m_Placed = true; } return m_Next; } }
        public Vector3 nextPosition { get { return Current; } set { m_Next = value; m_Placed = true; if (updatePosition) transform.position = value; } }
        public Vector3 destination { get { return m_HasPath ? m_Destination : Current; } set { SetDestination(value); } }
        public bool hasPath { get { return m_HasPath; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(Current, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; m_Stopped = false; return true; }
        public void Stop() { m_Stopped = true; }
        public void Resume() { m_Stopped = false; }
        public void ResetPath() { m_HasPath = false; }
        public void Move(Vector3 offset) { nextPosition = Current + offset; }
        public bool FindClosestEdge(out NavMeshHit hit) { return NavMesh.FindClosestEdge(Current, out hit, NavMesh.AllAreas); }

        internal override bool HasPhase(int phase) { return phase == PlayerLoop.EnginePhase; }
        internal override void RunPhase(int phase)
        {
            Vector3 from = Current;
            if (!m_HasPath || m_Stopped || Time.deltaTime <= 0f) return;
            // The agent moves at full speed from its first frame, and acceleration, radius, height
            // and avoidancePriority are stored but never read, whereas Unity's agent speeds up by
            // its acceleration and steers around other agents.
            Vector3 to = Vector3.MoveTowards(from, m_Destination, speed * Time.deltaTime);
            nextPosition = to;
            Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
            // The rotation snaps at once to the direction of travel, unlike Unity's agent, which
            // turns gradually toward it.
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
