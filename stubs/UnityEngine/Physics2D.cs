// Stand-in for the Unity engine: a plain 2D physics of circle colliders, with gravity, forces and
// the first-touch collision message. Bodies pass through each other; nothing bounces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        internal Vector2 force;

        /// <summary>
        /// Applied over the next physics step, with a mass of 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>
        /// Every collider that overlaps the circle at origin; the direction is not swept.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            return Colliders()
                .Where(collider => ((Vector3)origin - collider.transform.position).magnitude <= radius + collider.radius)
                .Select(collider => new RaycastHit2D { transform = collider.transform })
                .ToArray();
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Engine.Live().OfType<Rigidbody2D>())
            {
                // A kinematic body here stays put and its velocity goes unused. Unity differs: a
                // kinematic Rigidbody2D still moves by its velocity and only ignores gravity and
                // forces.
                if (!body.isKinematic)
                {
                    body.velocity += (gravity + body.force) * dt;
                    body.transform.position += (Vector3)body.velocity * dt;
                }
                body.force = Vector2.zero;
            }
            // Triggers are dropped from the pairs, so this stub sends no trigger message at all.
            // Unity differs: it sends OnTriggerEnter2D when a trigger collider is first touched.
            List<CircleCollider2D> solid = Colliders().Where(collider => !collider.isTrigger).ToList();
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < solid.Count; i++)
            {
                for (int j = i + 1; j < solid.Count; j++)
                {
                    CircleCollider2D a = solid[i];
                    CircleCollider2D b = solid[j];
                    bool close = (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius;
                    if (close && (Moves(a) || Moves(b)) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
            touching = now;
        }

        private static List<CircleCollider2D> Colliders()
        {
            return Engine.Live().OfType<CircleCollider2D>().ToList();
        }

        private static bool Moves(CircleCollider2D collider)
        {
            Rigidbody2D body = collider.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        private static void Touch(CircleCollider2D self, CircleCollider2D other)
        {
            foreach (Component component in self.gameObject.components.ToList())
            {
                Engine.Send(component, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }
    }
}
