// Stand-in for Unity's runtime API (UnityEngine): 2D colliders, overlap queries, trigger messages and layer names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Shapes sit at transform.position + offset; scale and rotation are ignored (boxes are axis-aligned).</summary>
    public abstract class Collider2D : Behaviour
    {
        [SerializeField] Vector2 m_Offset;
        [SerializeField] bool m_IsTrigger;
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        internal override void OnAttached() => Physics2D.colliders.Add(this);
        internal Vector2 Center => (Vector2)transform.position + m_Offset;
        internal bool Live => !destroyed && enabled && gameObject.IsLive && gameObject.activeInHierarchy;

        internal abstract bool HitsCircle(Vector2 c, float r);
        internal abstract bool HitsBox(Vector2 c, Vector2 half);
        internal abstract bool Hits(Collider2D other);

        internal static bool CircleBox(Vector2 c, float r, Vector2 bc, Vector2 half)
        {
            float dx = c.x - Mathf.Clamp(c.x, bc.x - half.x, bc.x + half.x);
            float dy = c.y - Mathf.Clamp(c.y, bc.y - half.y, bc.y + half.y);
            return dx * dx + dy * dy <= r * r;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }

        internal override bool HitsCircle(Vector2 c, float r) => (Center - c).sqrMagnitude <= (r + m_Radius) * (r + m_Radius);
        internal override bool HitsBox(Vector2 c, Vector2 half) => CircleBox(Center, m_Radius, c, half);
        internal override bool Hits(Collider2D other) => other.HitsCircle(Center, m_Radius);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = new Vector2(1, 1);
        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal override bool HitsCircle(Vector2 c, float r) => CircleBox(c, r, Center, m_Size / 2);
        internal override bool HitsBox(Vector2 c, Vector2 half)
        {
            Vector2 d = Center - c, h = m_Size / 2 + half;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }
        internal override bool Hits(Collider2D other) => other.HitsBox(Center, m_Size / 2);
    }

    public static class Physics2D
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Candidates(int layerMask) =>
            colliders.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>
        /// The default mask of -1 also matches the Ignore Raycast layer, which Unity's default
        /// query mask (Physics2D.DefaultRaycastLayers) leaves out.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            Candidates(layerMask).FirstOrDefault(c => c.HitsCircle(point, radius));
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Candidates(layerMask).Where(c => c.HitsCircle(point, radius)).ToArray();
        /// <summary>The box is axis-aligned: angle is ignored.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            Candidates(layerMask).FirstOrDefault(c => c.HitsBox(point, size / 2));
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            Candidates(layerMask).Where(c => c.HitsBox(point, size / 2)).ToArray();

        /// <summary>Sends OnTriggerEnter2D to both objects when a pair with a trigger begins to overlap.</summary>
        internal static void TriggerPass()
        {
            var live = colliders.Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // Unity sends trigger messages only when one of the two objects carries a
                    // Rigidbody2D; this stub needs no body, only a trigger on either collider.
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || !a.Hits(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) begun.Add((a, b));
                }
            // Pairs that stop overlapping are simply dropped, and pairs that stay get nothing:
            // unlike Unity, this stub never sends OnTriggerStay2D or OnTriggerExit2D.
            touching = now;
            foreach (var (a, b) in begun)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (!to.Live) return;
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Engine.Call(mb, "OnTriggerEnter2D", other);
        }

        internal static void ResetPairs() => touching.Clear();
    }

    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast";
            names[4] = "Water"; names[5] = "UI"; names[6] = "Team_1"; names[7] = "Team_2";
        }

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
