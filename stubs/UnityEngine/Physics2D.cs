// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned box colliders, rigidbodies moved by
// their velocity (no gravity, no solid contacts: the game blocks moves with raycasts), raycasts
// and the trigger messages the engine loop sends (Engine.cs).
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string name) { return Array.IndexOf(Layers, name); }
        /// <summary>
        /// Unity skips a name that is not a layer, but here it adds 1 &lt;&lt; -1, and a repeated
        /// name is summed twice rather than set once.
        /// </summary>
        public static int GetMask(params string[] names) { return names.Sum(n => 1 << NameToLayer(n)); }
        /// <summary>The project's layer names (Unity's tag manager); the start fills them.</summary>
        public static string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal Vector2 Min { get { return Center - Half; } }
        internal Vector2 Max { get { return Center + Half; } }
        Vector2 Center { get { return (Vector2)transform.position + offset; } }
        Vector2 Half { get { return new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) / 2f; } }
        internal bool Overlaps(Collider2D o)
        {
            const float e = 0.01f;
            return Min.x < o.Max.x - e && o.Min.x < Max.x - e && Min.y < o.Max.y - e && o.Min.y < Max.y - e;
        }
        internal bool Contains(Vector2 p) { return p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y; }
    }
    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Mass plays no part: Unity divides the force by the body's mass in both modes, while
            // this stub adds the force (or force times deltaTime) to the velocity as it is.
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        public static bool queriesStartInColliders = true;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            var d = direction.normalized;
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (c.Contains(origin))
                {
                    if (!queriesStartInColliders) continue;
                    t = 0;
                }
                else if (!Slab(origin, d, c.Min, c.Max, out t)) continue;
                if (t <= distance && t < best.distance)
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + d * t };
            }
            return best.collider == null ? default : best;
        }
        static bool Slab(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float t)
        {
            float t0 = 0, t1 = float.PositiveInfinity;
            t = 0;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Math.Abs(di) < 1e-8f) { if (oi <= lo || oi >= hi) return false; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di;
                if (a > b) (a, b) = (b, a);
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }
    }
}
