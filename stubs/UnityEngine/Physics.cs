// Stand-in for the game engine's (Unity's) physics: colliders with world bounds (rotation taken as
// the box around the turned shape), raycasts, overlap spheres, and trigger and collision messages
// sent each fixed step. There are no forces: bodies move only where the scripts put them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool isTrigger;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        /// <summary>The world box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, h = LocalSize * 0.5f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
        internal bool Live { get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        /// <summary>0, 1 or 2: the axis the capsule runs along.</summary>
        public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize
        {
            get
            {
                Vector3 s = Vector3.one * (radius * 2f);
                s[direction] = Math.Max(height, radius * 2f);
                return s;
            }
        }
    }

    /// <summary>A mesh collider is taken as a box of its size.</summary>
    public class MeshCollider : BoxCollider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        /// <summary>
        /// This gives the hit collider's own transform even when that collider's rigidbody sits on
        /// a parent object, unlike Unity, which then gives the rigidbody's transform.
        /// </summary>
        public Transform transform { get { return collider.transform; } }
    }

    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        /// <summary>The engine's built-in layers, then the game's own names, numbered from 8 in the order first asked.</summary>
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            // A name that is not known yet is added and gets the next number, unlike Unity, which
            // returns -1 for a layer name not set up in the project.
            names.Add(name);
            return names.Count - 1;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<int> ignoredLayerPairs = new HashSet<int>();
        static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

        static IEnumerable<Collider> LiveColliders()
        {
            return Engine.ActiveComponents().OfType<Collider>().Where(c => c.Live);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }

        /// <summary>The nearest enabled collider along the ray within the distance, on a layer of the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            var ray = new Ray(origin, direction);
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // As in the engine, a ray that starts inside a collider does not hit it.
                if (c.bounds.Contains(origin)) continue;
                float d;
                if (!c.bounds.IntersectRay(ray, out d) || d > maxDistance || d >= best) continue;
                best = d;
                hit = new RaycastHit { collider = c, point = ray.GetPoint(d) };
            }
            return hit.collider != null;
        }

        /// <summary>The enabled colliders whose box comes within the radius of the point.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return LiveColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignoredLayerPairs.Add(key); else ignoredLayerPairs.Remove(key);
        }
        static bool Ignored(Collider a, Collider b)
        {
            int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
            return ignoredLayerPairs.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2));
        }

        internal static void Reset() { contacts.Clear(); }

        /// <summary>One fixed step: overlapping pairs where one is a trigger get OnTrigger messages,
        /// other pairs with a rigidbody get OnCollision messages.</summary>
        internal static void Simulate()
        {
            List<Collider> live = LiveColliders().ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (a.gameObject == b.gameObject || Ignored(a, b) || !a.bounds.Intersects(b.bounds)) continue;
                    // A pair with a trigger passes even when neither side has a rigidbody, unlike
                    // Unity, which sends trigger messages only when at least one of the two has a
                    // rigidbody.
                    if (!a.isTrigger && !b.isTrigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    now.Add(Tuple.Create(a, b));
                }
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList())
                Send(p, "Exit");
            foreach (var p in now)
                Send(p, contacts.Contains(p) ? "Stay" : "Enter");
            contacts.Clear();
            contacts.UnionWith(now);
        }
        static void Send(Tuple<Collider, Collider> p, string phase)
        {
            bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
            // Touching solid pairs get no OnCollisionStay here, unlike Unity, which sends it every
            // physics step while they stay in contact.
            if (!trigger && phase == "Stay") return;
            Deliver(p.Item1, p.Item2, trigger, phase);
            Deliver(p.Item2, p.Item1, trigger, phase);
        }
        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.destroyed || other.destroyed) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            self.gameObject.SendMessage(message, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }
}

namespace UnityEngine
{
    public class CharacterController : CapsuleCollider
    {
    }
}
