// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned boxes without rotation. Dynamic bodies fall and move
// by their velocity in scaled time and stop against solid colliders; kinematic and static bodies stay where they
// are put. When a contact begins, both objects get OnCollisionEnter2D, or OnTriggerEnter2D for a trigger.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D type;
        public Vector2 velocity;
        public float gravityScale = 1;

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set { type = value; if (value == RigidbodyType2D.Static) velocity = Vector2.zero; }
        }
        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 Size { get; }

        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        internal Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Size.x * Mathf.Abs(s.x) / 2, Size.y * Mathf.Abs(s.y) / 2); }
        }
        /// <summary>
        /// Only a Rigidbody2D on the collider's own object counts here, while Unity also attaches a
        /// collider to a Rigidbody2D on a parent; without one, the collider is treated as static.
        /// </summary>
        internal RigidbodyType2D Body { get { Rigidbody2D rb = GetComponent<Rigidbody2D>(); return rb == null ? RigidbodyType2D.Static : rb.bodyType; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.01f;

        static List<Collider2D> Colliders()
        {
            return Host.Active<Collider2D>().Where(c => c.enabled).ToList();
        }

        static bool Overlap(Vector2 ca, Vector2 ha, Vector2 cb, Vector2 hb, float margin)
        {
            return Mathf.Abs(ca.x - cb.x) < ha.x + hb.x + margin && Mathf.Abs(ca.y - cb.y) < ha.y + hb.y + margin;
        }

        /// <summary>The colliders whose boxes overlap the given box.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            // The angle argument is ignored here, while Unity rotates the query box by it.
            return Colliders().Where(c => Overlap(point, size * 0.5f, c.Center, c.Half, 0)).ToArray();
        }

        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(b => b != null && b.bodyType == RigidbodyType2D.Dynamic).Distinct().ToList())
            {
                body.velocity += gravity * (body.gravityScale * dt);
                Collider2D[] own = body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToArray();
                Vector2 move = body.velocity * dt;
                for (int axis = 0; axis < 2; axis++)
                {
                    float moved = axis == 0 ? move.x : move.y;
                    if (moved == 0) continue;
                    Vector3 p = body.transform.position;
                    body.transform.position = axis == 0 ? new Vector3(p.x + move.x, p.y, p.z) : new Vector3(p.x, p.y + move.y, p.z);
                    foreach (Collider2D mine in own)
                        foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                            if (Overlap(mine.Center, mine.Half, other.Center, other.Half, -0.0001f))
                                PushBack(body, mine, other, axis, moved);
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool moving = trigger ? a.Body != RigidbodyType2D.Static || b.Body != RigidbodyType2D.Static
                        : a.Body == RigidbodyType2D.Dynamic || b.Body == RigidbodyType2D.Dynamic;
                    if (a.gameObject == b.gameObject || !moving || !Overlap(a.Center, a.Half, b.Center, b.Half, trigger ? 0 : Skin)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) begun.Add((a, b));
                }
            contacts.Clear();
            contacts.UnionWith(now);
            // Only Enter messages are sent here; Unity also sends Stay and Exit messages for
            // collisions and triggers.
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!a.destroyed) a.gameObject.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)b : new Collision2D { gameObject = b.gameObject });
                if (!b.destroyed) b.gameObject.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)a : new Collision2D { gameObject = a.gameObject });
            }
        }

        static void PushBack(Rigidbody2D body, Collider2D mine, Collider2D other, int axis, float moved)
        {
            Vector3 p = body.transform.position;
            Vector2 c = mine.Center, h = mine.Half, oc = other.Center, oh = other.Half;
            if (axis == 0)
            {
                float x = moved > 0 ? oc.x - oh.x - h.x : oc.x + oh.x + h.x;
                body.transform.position = new Vector3(p.x + x - c.x, p.y, p.z);
                body.velocity = new Vector2(0, body.velocity.y);
            }
            else
            {
                float y = moved > 0 ? oc.y - oh.y - h.y : oc.y + oh.y + h.y;
                body.transform.position = new Vector3(p.x, p.y + y - c.y, p.z);
                body.velocity = new Vector2(body.velocity.x, 0);
            }
        }
    }
}
