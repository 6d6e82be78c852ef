// Plain stand-in for the engine's physics, not a physics engine: box-shaped bounds around each
// collider, bodies that move by their velocity with no gravity and no contact response, rays,
// capsule checks and trigger messages. Only the members that the scripts, the example and the
// tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112 }

    public struct LayerMask
    {
        // The layer names, as the project's settings would give them.
        public static readonly string[] names = new string[32];
        int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(names, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        internal abstract Vector3 Size { get; }
        public Bounds bounds => new Bounds(transform.position + center, Size);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The change goes into velocity at once. Unity collects forces and changes velocity only
        /// in its next physics step, so reading velocity right after the call gives the new value
        /// here but the old one in Unity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        // The nearest collider that the ray enters; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            bool found = false;
            Vector3 d = direction.normalized;
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
                if (c.bounds.Cross(origin, d, out float enter, out _) && enter >= 0 && enter <= maxDistance && (!found || enter < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = c };
                }
            return found;
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask) =>
            Candidates(layerMask, QueryTriggerInteraction.UseGlobal).Any(c =>
                new Bounds(c.bounds.center, c.bounds.size + Vector3.one * (2 * radius)).Cross(start, end - start, out float enter, out float exit)
                && enter <= 1 && exit >= 0);

        static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction query) =>
            Engine.Live<Collider>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0 && !(c.isTrigger && query == QueryTriggerInteraction.Ignore));

        // Moves the bodies, then tells both objects of each trigger overlap that starts or ends.
        internal static void Step(HashSet<(Collider, Collider)> touching)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            List<Collider> all = Engine.Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.bounds.Intersects(b.bounds))
                        now.Add((a, b));
                }
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay on every step
            // while a pair keeps overlapping, and this stub never does.
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Message(a, "OnTriggerEnter", b);
                Message(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                Message(a, "OnTriggerExit", b);
                Message(b, "OnTriggerExit", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message(Collider to, string method, Collider other)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.gameObject.activeInHierarchy) Engine.Send(b, method, other);
        }
    }
}
