// Stand-in for the engine's 2D physics, not a physics engine: bodies fall and move, boxes push
// bodies out and report contacts, only as far as the scripts, the example and the tests need.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of size centred on its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>
    /// The other side of a contact.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Colliders().Where(c =>
        {
            Vector3 d = c.transform.position - point;
            float dx = Math.Max(0, Math.Abs(d.x) - c.size.x / 2), dy = Math.Max(0, Math.Abs(d.y) - c.size.y / 2);
            return (layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
        }).ToArray();

        static List<BoxCollider2D> Colliders() => Engine.Live<BoxCollider2D>().Where(c => c.enabled).ToList();

        // How far apart two boxes are along each axis; both negative while they overlap.
        static Vector2 Gap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return new Vector2(Math.Abs(d.x) - (a.size.x + b.size.x) / 2, Math.Abs(d.y) - (a.size.y + b.size.y) / 2);
        }

        /// <summary>
        /// Moves the bodies, sends the contacts that began or ended to both sides, then pushes the
        /// bodies out of solid boxes along the shallower axis. A resting body sinks a little each
        /// frame, so it keeps touching what it rests on.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            var colliders = Colliders();
            var bodies = Engine.Live<Rigidbody2D>();
            foreach (var body in bodies)
            {
                body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
                body.transform.position += body.velocity * deltaTime;
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    var gap = Gap(a, b);
                    if (a.gameObject != b.gameObject && !ignored.Contains((a, b)) && gap.x < 0 && gap.y < 0
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var body in bodies)
            {
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || !own.enabled || own.isTrigger) continue;
                foreach (var other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject && !ignored.Contains((own, c))))
                {
                    var gap = Gap(own, other);
                    if (gap.x >= 0 || gap.y >= 0) continue;
                    Vector3 d = own.transform.position - other.transform.position;
                    if (gap.y >= gap.x)
                    {
                        body.transform.position += new Vector3(0, -Math.Sign(d.y) * gap.y);
                        if (body.velocity.y * d.y < 0) body.velocity.y = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(-Math.Sign(d.x) * gap.x, 0);
                        if (body.velocity.x * d.x < 0) body.velocity.x = 0;
                    }
                }
            }
            foreach (var pair in now.Except(contacts)) Send(pair, "Enter");
            foreach (var pair in contacts.Except(now)) Send(pair, "Exit");
            contacts = now;
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? (object)other : new Collision2D { gameObject = other.gameObject });
            }
        }

        internal static void Clear()
        {
            ignored.Clear();
            contacts.Clear();
        }
    }
}
