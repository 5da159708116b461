// Stand-in for Unity's physics: box colliders from the transform's position and scale, trigger
// messages for overlapping pairs, raycasts against them, and rigidbodies moved by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal Vector3 min => transform.position - Half;
        internal Vector3 max => transform.position + Half;
        Vector3 Half => new Vector3(Math.Abs(transform.size.x), Math.Abs(transform.size.y), Math.Abs(transform.size.z)) / 2;
    }

    public class Collider2D : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A force over one physics step, on a mass of 1.
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        // Moves rigidbodies, then sends Enter, Stay and Exit to both objects of each pair that
        // overlaps and has a trigger (the 2D messages for 2D colliders).
        internal static void Simulate()
        {
            foreach (var body in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b).ToList())
            {
                // Bodies move by their velocity alone, with no gravity or collision response,
                // whereas Unity's rigidbodies fall under gravity by default.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = GameObject.all.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // No Rigidbody is needed here, whereas Unity sends trigger messages only when
                    // at least one of the two objects has a rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a is Collider2D == b is Collider2D && Overlap(a, b, !(a is Collider2D))) now.Add((a, b));
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToList()) Message(pair, "Exit");
            touching = now;
        }

        static bool Overlap(Collider a, Collider b, bool useZ)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && (!useZ || amin.z <= bmax.z && bmin.z <= amax.z);
        }

        static void Message((Collider a, Collider b) pair, string phase)
        {
            string name = "OnTrigger" + phase + (pair.a is Collider2D ? "2D" : "");
            Engine.Send(pair.a.gameObject, name, pair.b);
            Engine.Send(pair.b.gameObject, name, pair.a);
        }

        /// <summary>The nearest enabled collider on an active object whose layer is in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (var c in GameObject.all.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live && !(c is Collider2D) && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    // A ray that starts inside a box keeps near at 0 and hits it at distance 0,
                    // whereas Unity's Raycast ignores colliders that contain the origin.
                    if (Math.Abs(dir[k]) < 1e-8f)
                    {
                        if (o[k] < lo[k] || o[k] > hi[k]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
