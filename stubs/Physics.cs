// Stand-in for Unity's physics (Collider, BoxCollider, Rigidbody, Collision, RaycastHit, Physics):
// no forces and no gravity; rigidbodies move by their velocity and are kept out of static colliders,
// box overlaps raise the trigger and collision messages (none between layers set to ignore each
// other), and Raycast finds the nearest box on the masked layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        internal virtual (Vector3 min, Vector3 max) WorldBounds() => (transform.position, transform.position);
        internal virtual bool Ray(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The axis-aligned box around the (possibly turned) box.</summary>
        internal override (Vector3 min, Vector3 max) WorldBounds()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                var p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }

        /// <summary>Slab test in the box's own space; false when the origin is inside the box.</summary>
        internal override bool Ray(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0;
            var o = transform.InverseTransformPoint(origin) - center;
            var d = transform.InverseTransformPoint(origin + direction) - center - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmin > tmax || tmin < 0) return false;
            distance = tmin * direction.magnitude;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
        /// <summary>
        /// Unity's Collision.gameObject and transform give the other collider's attached Rigidbody
        /// object when it has one, and its own object only when it has none; this stub always gives
        /// the collider's own object.
        /// </summary>
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var dir = direction.normalized;
            foreach (var c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Ray(origin, dir, out float d) || d > maxDistance) continue;
                if (hitInfo.collider == null || d < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = d, collider = c };
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Active() =>
            Engine.LiveComponents().OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();

        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static (int, int) Layers(int a, int b) => (Math.Min(a, b), Math.Max(a, b));

        /// <summary>The layer collision matrix: colliders on two layers that ignore each other never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) => ignoredLayers.Add(Layers(layer1, layer2));

        /// <summary>Moves the bodies, then sends enter/stay/exit for the overlaps that began, kept or ended.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var rb in Engine.LiveComponents().OfType<Rigidbody>())
                if (!rb.isKinematic && rb.gameObject.activeInHierarchy) rb.transform.position += rb.velocity * dt;

            var colliders = Active();
            // The overlap test below uses these world-space axis-aligned bounds, so a turned box
            // touches anything inside its enclosing box, unlike Unity, which tests the true
            // shapes.
            var bounds = colliders.Select(c => c.WorldBounds()).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb)
                        || ignoredLayers.Contains(Layers(a.gameObject.layer, b.gameObject.layer))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool eligible = trigger ? ra != null || rb != null
                                            : (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    var (amin, amax) = bounds[i];
                    var (bmin, bmax) = bounds[j];
                    if (eligible && amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y
                        && amin.z <= bmax.z && bmin.z <= amax.z)
                    {
                        now[(a, b)] = trigger;
                        // Only a dynamic body against a collider with no Rigidbody is separated;
                        // two overlapping bodies are left inside each other, unlike Unity, which
                        // resolves contacts between bodies too.
                        if (!trigger && (ra == null) != (rb == null))
                            PushOut(ra ?? rb, ra != null ? bounds[i] : bounds[j], ra != null ? bounds[j] : bounds[i]);
                    }
                }

            var before = contacts;
            contacts = now;
            foreach (var (pair, trigger) in before)
            {
                bool gone = !now.TryGetValue(pair, out bool t) || t != trigger;
                // A pair whose collider went inactive or was destroyed is dropped without a message, as in Unity.
                if (gone && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2)) Send(pair, trigger, "Exit");
            }
            foreach (var (pair, trigger) in now)
                Send(pair, trigger, before.TryGetValue(pair, out bool t) && t == trigger ? "Stay" : "Enter");
        }

        /// <summary>
        /// As Unity's solver does, a moving body is kept out of a static collider it runs into (a
        /// wall): it goes back along the axis of least overlap to touching, so the contact stays on.
        /// </summary>
        static void PushOut(Rigidbody body, (Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            static float Depth(float amin, float amax, float bmin, float bmax) =>
                bmax - amin < amax - bmin ? bmax - amin : bmin - amax;
            float x = Depth(a.min.x, a.max.x, b.min.x, b.max.x), y = Depth(a.min.y, a.max.y, b.min.y, b.max.y),
                z = Depth(a.min.z, a.max.z, b.min.z, b.max.z);
            float ax = Math.Abs(x), ay = Math.Abs(y), az = Math.Abs(z);
            // Only the position moves; velocity is left as it was, so the body keeps pressing into
            // the wall each step, unlike Unity's solver, which takes away the speed into the
            // contact.
            body.transform.position += ax <= ay && ax <= az ? new Vector3(x, 0, 0) : ay <= az ? new Vector3(0, y, 0) : new Vector3(0, 0, z);
        }

        static void Send((Collider a, Collider b) pair, bool trigger, string phase)
        {
            SendTo(pair.a, pair.b, trigger, phase);
            SendTo(pair.b, pair.a, trigger, phase);
        }

        static void SendTo(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = trigger ? other : new Collision { collider = other };
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var g in targets)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && mb.awoken && g.activeInHierarchy)
                        Engine.Call(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}
