// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, CircleCollider2D, BoxCollider2D, Collision2D, Physics2D): plain circle/box overlaps, bounces and contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1f;
        internal bool hasTarget;
        internal Vector2 target;

        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 p)
        {
            // Here the body jumps to p at the start of the next Simulate. Unity moves the body
            // toward p during the next physics step.
            target = p;
            hasTarget = true;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D b = t.GetComponent<Rigidbody2D>();
                    if (b != null)
                        return b;
                }
                return null;
            }
        }

        internal Vector2 Center
        {
            // This is the transform position only: there is no collider offset as in Unity, and no
            // rotation is applied to any shape.
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
        }

        internal Vector2 Scale
        {
            get
            {
                float x = 1f, y = 1f;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    x *= t.localScale.x;
                    y *= t.localScale.y;
                }
                return new Vector2(Math.Abs(x), Math.Abs(y));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        const float Skin = 0.01f, MaxMove = 0.05f, MaxStep = 2f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // Host hook: the engine loop calls this each fixed step.
        public static void Simulate(float dt)
        {
            Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
            List<Collider2D> cols = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled)
                    cols.Add(c);
            Rigidbody2D[] owner = cols.ConvertAll(c => c.attachedRigidbody).ToArray();

            float fastest = 0f;
            // No gravity is applied here, unlike Unity, where dynamic bodies are pulled by
            // gravityScale times Physics2D.gravity each step.
            foreach (Rigidbody2D b in bodies)
            {
                b.velocity = b.velocity * (1f / (1f + b.drag * dt));
                // As Box2D, a body moves at most MaxStep units a step.
                if (b.velocity.magnitude * dt > MaxStep)
                    b.velocity = b.velocity * (MaxStep / (b.velocity.magnitude * dt));
                fastest = Math.Max(fastest, b.velocity.magnitude);
                if (b.hasTarget)
                {
                    b.position = b.target;
                    b.hasTarget = false;
                }
            }
            int steps = Math.Clamp((int)Math.Ceiling(fastest * dt / MaxMove), 1, 50);
            float h = dt / steps;
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int s = 0; s < steps; s++)
            {
                foreach (Rigidbody2D b in bodies)
                    b.position = b.position + b.velocity * h;
                for (int i = 0; i < cols.Count; i++)
                    for (int j = i + 1; j < cols.Count; j++)
                    {
                        Rigidbody2D ba = owner[i], bb = owner[j];
                        if (ba == bb || !Overlap(cols[i], cols[j], out Vector2 n, out float depth))
                            continue;
                        bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                        if (depth > (trigger ? 0f : -Skin))
                            now.Add((cols[i], cols[j]));
                        if (!trigger && depth > 0f)
                            Resolve(ba, bb, n, depth);
                    }
            }

            // Only Enter and Exit messages are sent. Unity also sends OnCollisionStay2D and
            // OnTriggerStay2D for pairs that are still touching.
            foreach ((Collider2D a, Collider2D b) in now)
                if (!contacts.Remove((a, b)) && !contacts.Remove((b, a)))
                    Send(a, b, "Enter");
            foreach ((Collider2D a, Collider2D b) in contacts)
                if (a != null && b != null)
                    Send(a, b, "Exit");
            contacts = now;
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase + "2D", b);
                b.gameObject.SendMessage("OnTrigger" + phase + "2D", a);
            }
            else
            {
                a.gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = b, rigidbody = b.attachedRigidbody });
                b.gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = a, rigidbody = a.attachedRigidbody });
            }
        }

        // Pushes the bodies apart along n (from a to b) and bounces them (restitution 1).
        static void Resolve(Rigidbody2D a, Rigidbody2D b, Vector2 n, float depth)
        {
            float ia = a == null ? 0f : 1f / a.mass, ib = b == null ? 0f : 1f / b.mass;
            if (ia + ib <= 0f)
                return;
            if (a != null)
                a.position = a.position - n * (depth * ia / (ia + ib));
            if (b != null)
                b.position = b.position + n * (depth * ib / (ia + ib));
            Vector2 va = a == null ? Vector2.zero : a.velocity, vb = b == null ? Vector2.zero : b.velocity;
            float vn = (vb.x - va.x) * n.x + (vb.y - va.y) * n.y;
            if (vn >= 0f)
                return;
            // This impulse reverses the approach speed along n in full. Unity bounces only by the
            // material's bounciness, which is 0 by default.
            float j = -2f * vn / (ia + ib);
            if (a != null)
                a.velocity = va - n * (j * ia);
            if (b != null)
                b.velocity = vb + n * (j * ib);
        }

        // Depth > 0 when the shapes overlap; n is the unit normal pointing from a to b.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 n, out float depth)
        {
            if (a is CircleCollider2D && b is BoxCollider2D)
            {
                bool hit = Overlap(b, a, out n, out depth);
                n = n * -1f;
                return hit;
            }
            Vector2 d = b.Center - a.Center;
            n = new Vector2(0f, 1f);
            if (a is CircleCollider2D ca)
            {
                // Only the x scale enters the radius. Unity scales a circle by the larger of the
                // absolute x and y scales.
                float r = ca.radius * ca.Scale.x + ((CircleCollider2D)b).radius * b.Scale.x;
                float len = d.magnitude;
                if (len > 1e-6f)
                    n = d * (1f / len);
                depth = r - len;
                return depth > -Skin;
            }
            BoxCollider2D box = (BoxCollider2D)a;
            float hx = box.size.x * box.Scale.x / 2f, hy = box.size.y * box.Scale.y / 2f;
            if (b is CircleCollider2D cb)
            {
                float r = cb.radius * cb.Scale.x;
                float qx = Math.Clamp(d.x, -hx, hx), qy = Math.Clamp(d.y, -hy, hy);
                if (qx == d.x && qy == d.y)
                    return Inside(hx - Math.Abs(d.x) + r, hy - Math.Abs(d.y) + r, d, out n, out depth);
                Vector2 off = new Vector2(d.x - qx, d.y - qy);
                float len = off.magnitude;
                n = off * (1f / len);
                depth = r - len;
                return depth > -Skin;
            }
            BoxCollider2D other = (BoxCollider2D)b;
            return Inside(hx + other.size.x * other.Scale.x / 2f - Math.Abs(d.x),
                hy + other.size.y * other.Scale.y / 2f - Math.Abs(d.y), d, out n, out depth);
        }

        // Overlap of boxes (or a centre inside a box) given the overlap on each axis: out along the shallower one.
        static bool Inside(float ox, float oy, Vector2 d, out Vector2 n, out float depth)
        {
            if (ox < oy)
                n = new Vector2(d.x < 0f ? -1f : 1f, 0f);
            else
                n = new Vector2(0f, d.y < 0f ? -1f : 1f);
            depth = Math.Min(ox, oy);
            return depth > -Skin;
        }
    }
}
