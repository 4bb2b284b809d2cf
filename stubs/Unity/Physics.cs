// Stand-in for the Unity engine (UnityEngine): 2D physics as far as the game asks. Raycast hits enabled box
// colliders on active objects whose layer is in the mask, and tilemap colliders where the cell under the point
// holds a tile; a zero direction is a point test. Triggers: a collider on an object with a Rigidbody2D that
// starts to overlap a trigger collider sends OnTriggerEnter2D to both objects, once for the pair; the colliders of a
// body that is not simulated take no part.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual bool Contains(Vector2 p) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.1f, 0.1f);
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal Vector2 Half => new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) / 2f;
        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = Half;
            return Math.Abs(d.x) <= h.x + 1e-5f && Math.Abs(d.y) <= h.y + 1e-5f;
        }
        internal bool Overlaps(BoxCollider2D o)
        {
            Vector2 d = o.Center - Center, h = Half + o.Half;
            return Math.Abs(d.x) < h.x - 1e-4f && Math.Abs(d.y) < h.y - 1e-4f;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var colliders = Engine.AllComponents().OfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                .OrderBy(c => c is BoxCollider2D ? 0 : 1).ToList();
            if (colliders.Count == 0) return default;
            bool point = direction.magnitude == 0f || distance == 0f;
            float length = point ? 0f : Math.Min(distance, 1000f);
            Vector2 dir = point ? Vector2.zero : direction / direction.magnitude;
            for (float s = 0f; s <= length; s += 0.01f)
            {
                Vector2 p = origin + dir * s;
                foreach (var c in colliders)
                    if (c.Contains(p)) return new RaycastHit2D { collider = c };
                if (point) break;
            }
            return default;
        }

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void FireTriggers()
        {
            // A body that is not simulated takes its colliders out of the physics with it.
            var boxes = Engine.AllComponents().OfType<BoxCollider2D>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && c.GetComponent<Rigidbody2D>() is not { simulated: false }).ToList();
            var bodies = boxes.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in bodies)
                foreach (var b in boxes)
                    if (a != b && (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b) && !now.Contains((b, a))) now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                if (b) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
