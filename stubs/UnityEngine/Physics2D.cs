// Stand-in for the Unity engine (not the engine itself): plain 2D physics: velocities, box triggers, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Moves its transform by its velocity each frame (no gravity).
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    /// <summary>
    /// A 2D collider.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
    }

    /// <summary>
    /// An axis-aligned box collider: size and offset scaled by its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public Vector2 offset { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.position + Vector3.Scale(scale, offset);
                return new Bounds(center, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f));
            }
        }
    }

    /// <summary>
    /// A bit mask of layers.
    /// </summary>
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    /// <summary>
    /// What a raycast hit; true when it hit something.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>
    /// Moves bodies, sends OnTriggerEnter2D and OnTriggerExit2D, and casts rays over box colliders.
    /// </summary>
    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static BoxCollider2D[] Colliders()
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider2D>())
                .Where(c => c.enabled).ToArray();
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        internal static void Step(float deltaTime)
        {
            // Bodies move straight by velocity times deltaTime and pass through solid colliders,
            // unlike Unity, where a dynamic Rigidbody2D is stopped by non-trigger colliders.
            foreach (Rigidbody2D body in Engine.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Rigidbody2D>()).ToArray())
                body.transform.position += (Vector3)(body.velocity * deltaTime);

            BoxCollider2D[] colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // Two overlapping box colliders on different objects get enter and exit
                    // messages whenever either one is a trigger, with no Rigidbody2D needed. Unity
                    // sends trigger messages only when at least one of the pair has a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
            {
                touching.Remove(pair);
                Tell(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now.Where(p => touching.Add(p)).ToArray())
                Tell(pair, "OnTriggerEnter2D");
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            if (!pair.a.destroyed)
                pair.a.gameObject.Send(message, pair.b);
            if (!pair.b.destroyed)
                pair.b.gameObject.Send(message, pair.a);
        }

        /// <summary>
        /// The nearest box on a layer of the mask along the ray; a zero direction tests the origin point.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float t = Entry(c.bounds, origin, direction, distance);
                if (t < nearest)
                {
                    nearest = t;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static float Entry(Bounds b, Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            float enter = 0f, exit = direction == Vector2.zero ? 0f : distance;
            float[] o = { origin.x, origin.y }, d = { dir.x, dir.y }, min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (d[axis] == 0f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                        return float.MaxValue;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : float.MaxValue;
        }
    }
}
