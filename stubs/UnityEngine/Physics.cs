// Engine stand-in: plain physics (axis-aligned boxes, falling bodies, sphere casts) and the
// contacts the player host sends; written for the game's scripts, not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }
    }

    /// <summary>
    /// The one collider shape; its rotation is left out of the physics.
    /// </summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal bool IsSolid => !isTrigger && enabled && !_destroyed && gameObject.activeInHierarchy && !gameObject.IsAsset;

        internal override string Describe() => (isTrigger ? "trigger" : "collider") + (enabled ? "" : " off");
    }

    public sealed class MeshRenderer : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        internal override string Describe() => enabled ? "mesh" : "mesh off";
    }

    /// <summary>
    /// Moves by its velocity each fixed step, under gravity, and stops on top of a solid box it
    /// falls onto.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        private Vector3 _force;

        public void AddForce(Vector3 force) => _force += force;

        internal void Step(float deltaTime, List<BoxCollider> solids)
        {
            if (useGravity)
                velocity += Physics.gravity * deltaTime;
            // Forces act on a mass of one.
            velocity += _force * deltaTime;
            _force = Vector3.zero;

            Vector3 from = transform.position;
            Vector3 to = from + velocity * deltaTime;
            BoxCollider own = GetComponents<BoxCollider>().FirstOrDefault(b => !b.isTrigger && b.enabled);
            // Only a body moving down or level is checked, and only against box tops, so sideways
            // or upward motion passes through solid boxes, whereas Unity's physics blocks a body
            // on every side.
            if (own != null && velocity.y <= 0)
            {
                float bottomOffset = own.center.y - own.size.y / 2;
                float oldBottom = from.y + bottomOffset;
                float newBottom = to.y + bottomOffset;
                float? landing = null;
                foreach (BoxCollider solid in solids.Where(s => s.gameObject != gameObject))
                {
                    Vector3 c = solid.WorldCenter;
                    float top = c.y + solid.size.y / 2;
                    bool overX = Mathf.Abs(to.x + own.center.x - c.x) < (own.size.x + solid.size.x) / 2;
                    bool overZ = Mathf.Abs(to.z + own.center.z - c.z) < (own.size.z + solid.size.z) / 2;
                    if (overX && overZ && oldBottom >= top - 0.05f && newBottom <= top && (landing == null || top > landing))
                        landing = top;
                }
                if (landing != null)
                {
                    to.y = landing.Value - bottomOffset;
                    velocity.y = 0;
                }
            }
            transform.position = to;
        }

        internal override string Describe() => "at " + Engine.Rounded(transform.position);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static List<BoxCollider> Solids() =>
            Engine.LoadedRoots().SelectMany(r => r.GetComponentsInChildren<BoxCollider>()).Where(b => b.IsSolid).ToList();

        internal static void Step(float deltaTime)
        {
            List<BoxCollider> solids = Solids();
            foreach (Rigidbody body in Engine.LoadedRoots().SelectMany(r => r.GetComponentsInChildren<Rigidbody>()).ToList())
                body.Step(deltaTime, solids);
        }

        /// <summary>
        /// Sweeps a sphere along the direction and reports the nearest solid box on the mask's
        /// layers; boxes the sphere already overlaps at the start are not hit.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            // Trigger boxes are never hit, since Solids leaves them out, while Unity's casts hit
            // triggers by default.
            foreach (BoxCollider box in Solids().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                // The sphere is swept as a box grown by the radius on each axis, so near edges and
                // corners it reports hits earlier than, or where, a true sphere as in Unity would
                // miss.
                Vector3 half = box.size / 2 + new Vector3(radius, radius, radius);
                Vector3 min = box.WorldCenter - half;
                Vector3 max = box.WorldCenter + half;
                if (RayEnters(origin, dir, min, max, out float distance) && distance <= maxDistance && distance < best)
                {
                    best = distance;
                    // The point lies one radius past the centre along the direction, on the box
                    // face only for a head-on hit; Unity reports the actual contact point.
                    hitInfo = new RaycastHit { point = origin + dir * (distance + radius), distance = distance, collider = box };
                }
            }
            return best != float.MaxValue;
        }

        private static bool RayEnters(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float distance)
        {
            float enter = float.MinValue;
            float exit = float.MaxValue;
            distance = 0;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] <= lo[i] || o[i] >= hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            distance = enter;
            return enter > 0 && enter <= exit;
        }

        /// <summary>
        /// What the physics would send when the player meets that object: OnTriggerEnter for each
        /// trigger box on it, OnCollisionEnter for each solid one, to the scripts of both.
        /// </summary>
        public static bool Touch(GameObject player, GameObject other, bool leave = false)
        {
            Collider playerCollider = player.GetComponents<Collider>().FirstOrDefault(c => c.enabled && !c.isTrigger) ?? player.GetComponent<Collider>();
            Collider[] colliders = other.GetComponents<Collider>().Where(c => c.enabled).ToArray();
            foreach (Collider collider in colliders)
            {
                if (collider.isTrigger)
                {
                    string message = leave ? "OnTriggerExit" : "OnTriggerEnter";
                    SendAll(player, message, collider);
                    SendAll(other, message, playerCollider);
                }
                else if (!leave)
                {
                    SendAll(player, "OnCollisionEnter", new Collision(collider));
                    SendAll(other, "OnCollisionEnter", new Collision(playerCollider));
                }
            }
            return colliders.Length > 0;
        }

        private static void SendAll(GameObject target, string message, object argument)
        {
            foreach (Component component in target.GetComponents<Component>())
            {
                if (!component._destroyed && component._awoken)
                    Engine.SendMessage(component, message, argument);
            }
        }
    }
}
