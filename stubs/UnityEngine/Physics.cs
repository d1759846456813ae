// Stand-in for the Unity engine, which cannot be had here: plain 2D physics. Bodies move by their
// velocity with gravity and land on colliders without a body; overlaps that begin send enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>An impulse: the force divided by the mass is added to the velocity.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => new Vector2(0, 0);
        internal Rigidbody2D body => GetComponent<Rigidbody2D>();
        public Bounds bounds => new Bounds(transform.position, Size);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size => size;
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) => gameObject = other;
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };

        /// <summary>Each new name gets its own index.</summary>
        public static int NameToLayer(string layerName) =>
            layers.TryGetValue(layerName, out int layer) ? layer : layers[layerName] = layers.Count;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Distance(c.bounds, point) <= radius).ToArray();

        static float Distance(Bounds b, Vector2 p)
        {
            float dx = Math.Max(Math.Max(b.min.x - p.x, p.x - b.max.x), 0);
            float dy = Math.Max(Math.Max(b.min.y - p.y, p.y - b.max.y), 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        static bool Overlap(Bounds a, Bounds b, float touch) =>
            a.min.x < b.max.x + touch && b.min.x < a.max.x + touch && a.min.y < b.max.y + touch && b.min.y < a.max.y + touch;

        /// <summary>One step: move the bodies, set the ones that sink into a collider without a body back on top of it
        /// (they stop there), then send OnTriggerEnter2D or OnCollisionEnter2D for each overlap that began.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Collider2D moving in colliders.Where(c => c.body != null && !c.isTrigger))
            {
                foreach (Collider2D ground in colliders.Where(c => c.body == null && !c.isTrigger && Overlap(moving.bounds, c.bounds, 0)))
                {
                    // An overlap is resolved only by lifting the body onto the top of the ground,
                    // whichever side it came from, whereas Unity pushes bodies apart along the
                    // shortest way out.
                    moving.transform.position += new Vector3(0, ground.bounds.max.y - moving.bounds.min.y, 0);
                    moving.body.velocity = new Vector2(0, Math.Max(moving.body.velocity.y, 0));
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.body != null || b.body != null) && Overlap(a.bounds, b.bounds, 0.0001f))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Hit(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D(b.gameObject));
                Hit(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D(a.gameObject));
            }
            // Pairs that stop touching just drop out of the set; no OnTriggerExit2D or
            // OnCollisionExit2D is sent, as Unity would send.
            touching = now;
        }

        static void Hit(GameObject go, string message, object other)
        {
            foreach (Behaviour script in go.components.OfType<Behaviour>().ToList())
            {
                // Disabled scripts get nothing here, while Unity also sends trigger and collision
                // messages to disabled MonoBehaviours.
                if (go.activeInHierarchy && script.enabled)
                {
                    Engine.Send(script, message, other);
                }
            }
        }
    }
}
