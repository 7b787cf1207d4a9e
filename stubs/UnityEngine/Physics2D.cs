// Stand-in for the Unity engine (not the real engine): plain 2D physics (bodies moved by velocity, box triggers, point and ray queries), LayerMask, and the 3D and networking types only named in message signatures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>
        /// The collider's rectangle in world space, scaled by the transforms.
        /// </summary>
        internal Rect Box
        {
            get
            {
                // Rotation is ignored here, so the box always stays axis-aligned in world space,
                // whereas Unity's BoxCollider2D turns with its transform.
                Vector2 scale = this.transform.lossyScale;
                Vector2 size = Vector2.Scale(this.Size, scale), centre = (Vector2)this.transform.position + Vector2.Scale(this.offset, scale);
                size = new Vector2(Math.Abs(size.x), Math.Abs(size.y));
                return new Rect(centre - size / 2f, size);
            }
        }

        /// <summary>
        /// The body this collider moves with: on its object or a parent.
        /// </summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = this.transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Size => this.size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => this.collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter2D/OnTriggerExit2D to both objects of each pair
        /// of colliders that starts or stops overlapping. A pair counts when at least one is a trigger
        /// and at least one moves with a body (not the same one).
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>())
            {
                // In this stub a body moves only by its velocity, with no gravity, drag or mass,
                // unlike Unity's dynamic Rigidbody2D, which falls under gravity by default.
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            Collider2D[] colliders = EngineHost.Live<Collider2D>().Where(c => c.enabled).ToArray();
            Rect[] boxes = colliders.Select(c => c.Box).ToArray();
            Rigidbody2D[] bodies = colliders.Select(c => c.Body).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Only trigger pairs are tracked here: overlapping solid colliders are never
                    // pushed apart and get no OnCollisionEnter2D or OnCollisionExit2D, unlike in
                    // Unity.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            (Collider2D, Collider2D)[] began = now.Except(touching).ToArray(), ended = touching.Except(now).ToArray();
            touching = now;
            foreach (var (a, b) in began)
            {
                Notify(a, b, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in ended)
            {
                Notify(a, b, "OnTriggerExit2D");
            }
        }

        private static void Notify(Collider2D a, Collider2D b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self && self.gameObject.activeInHierarchy)
                {
                    foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour>())
                    {
                        if (m.awoken && m)
                        {
                            m.Send(message, other);
                        }
                    }
                }
            }
        }

        private static IEnumerable<Collider2D> Query(int layerMask) => EngineHost.Live<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => Query(layerMask).FirstOrDefault(c => c.Box.Contains(point));

        /// <summary>
        /// The nearest collider along the ray; one that holds the origin is hit at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            direction = direction.normalized;
            var nearest = new RaycastHit2D();
            foreach (Collider2D c in Query(layerMask))
            {
                Rect box = c.Box;
                float near = 0f, far = distance;
                for (int k = 0; k < 2; k++)
                {
                    float o = k == 0 ? origin.x : origin.y, d = k == 0 ? direction.x : direction.y;
                    float min = k == 0 ? box.xMin : box.yMin, max = k == 0 ? box.xMax : box.yMax;
                    if (d == 0f)
                    {
                        far = o < min || o > max ? -1f : far;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && (nearest.collider == null || near < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = c, distance = near, point = origin + direction * near };
                }
            }
            return nearest;
        }

        internal static void Reset() => touching.Clear();
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
    }

    public class Collision2D
    {
    }

    public class ControllerColliderHit
    {
    }

    public enum NetworkDisconnection
    {
    }

    public enum NetworkConnectionError
    {
    }

    public enum MasterServerEvent
    {
    }

    public struct NetworkMessageInfo
    {
    }

    public struct NetworkPlayer
    {
    }

    public class BitStream
    {
    }
}
