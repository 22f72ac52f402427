// Stand-in for the Unity engine: a small 2D physics step. Bodies move by their velocity and
// gravity; a body's solid collider that comes down onto a solid collider without a body rests on
// it (OnCollisionEnter2D to both, once a contact); colliders that begin to overlap, one of them a
// trigger, both get OnTriggerEnter2D. Box sizes follow the transform's scale.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force)
        {
            // Adds force times deltaTime straight to velocity, as if mass were 1, while Unity's
            // default force mode divides by the body's mass.
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The collider's extent in its object's space.</summary>
        internal abstract Rect Local { get; }

        internal Rigidbody2D Body
        {
            get
            {
                Rigidbody2D body = null;
                for (Transform t = transform; body == null && t != null; t = t.parent)
                    body = t.GetComponent<Rigidbody2D>();
                return body;
            }
        }

        internal Rect World()
        {
            Rect local = Local;
            Vector3 scale = transform.lossyScale, position = transform.position;
            float x1 = position.x + local.x * scale.x, x2 = position.x + (local.x + local.width) * scale.x;
            float y1 = position.y + local.y * scale.y, y2 = position.y + (local.y + local.height) * scale.y;
            return new Rect(System.Math.Min(x1, x2), System.Math.Min(y1, y2), System.Math.Abs(x2 - x1), System.Math.Abs(y2 - y1));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Rect Local
        {
            get { return new Rect(offset.x - size.x / 2, offset.y - size.y / 2, size.x, size.y); }
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal override Rect Local
        {
            get
            {
                float x = points.Min(p => p.x), y = points.Min(p => p.y);
                return new Rect(offset.x + x, offset.y + y, points.Max(p => p.x) - x, points.Max(p => p.y) - y);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    static class Physics2D
    {
        const float CONTACT = 0.001f;
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> _overlaps = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<GameObject> active = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            List<Collider2D> colliders = active.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.Body);
            List<Collider2D> ground = colliders.Where(c => !c.isTrigger && bodies[c] == null).ToList();
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

            foreach (Rigidbody2D body in active.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y + body.gravityScale * -9.81f * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
                // A body collides only with colliders that have no body, so two bodies pass
                // through each other, unlike Unity, where they collide.
                foreach (Collider2D own in colliders.Where(c => !c.isTrigger && c.gameObject == body.gameObject))
                    foreach (Collider2D other in ground)
                    {
                        Rect a = own.World(), b = other.World();
                        float top = b.y + b.height, fall = body.velocity.y * dt;
                        bool across = a.x < b.x + b.width && b.x < a.x + a.width;
                        // Rests on it when its bottom reached the top this step, coming down.
                        if (across && body.velocity.y <= 0 && a.y <= top + CONTACT && a.y - fall >= top - CONTACT)
                        {
                            body.transform.position += new Vector3(0, top - a.y, 0);
                            body.velocity = new Vector2(body.velocity.x, 0);
                            contacts.Add((own, other));
                        }
                    }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(c => !_contacts.Contains(c)))
            {
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
            }
            _contacts = contacts;

            List<(Collider2D collider, Rect rect, Rigidbody2D body)> placed = colliders.Select(c => (c, c.World(), bodies[c])).ToList();
            HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < placed.Count; i++)
                for (int j = i + 1; j < placed.Count; j++)
                {
                    Collider2D a = placed[i].collider, b = placed[j].collider;
                    // Trigger messages go out even when neither collider has a body, unlike Unity,
                    // which needs a Rigidbody2D on one of them.
                    if ((a.isTrigger || b.isTrigger) && (placed[i].body == null || placed[i].body != placed[j].body) && placed[i].rect.Overlaps(placed[j].rect))
                        overlaps.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in overlaps.Where(o => !_overlaps.Contains(o)))
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            _overlaps = overlaps;
        }
    }
}
