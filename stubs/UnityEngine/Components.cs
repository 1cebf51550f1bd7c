// Stand-in for the Unity engine: physics 2D, rendering, animation and sound components, with no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Components here keep plain state: nothing moves bodies, draws, animates or plays sound, and
    /// Physics2D.BoxCast tests the swept box against each enabled BoxCollider2D as an overlap of
    /// rectangles.
    /// </summary>
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;

        // A force of one physics step on a body of mass 1.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // Hits the first enabled BoxCollider2D, on a layer of the mask, inside the box swept along the direction.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 end = origin + direction.normalized * distance, half = size * 0.5f;
            foreach (var box in Host.world.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList())
            {
                var bounds = box.bounds;
                Vector2 low = bounds.center - bounds.size * 0.5f, high = bounds.center + bounds.size * 0.5f;
                // Unity's BoxCast honours the angle and returns the nearest hit along the
                // direction; this one ignores the angle and returns the first overlapping box in
                // world order.
                if (box.isActiveAndEnabled && (layerMask & 1 << box.gameObject.layer) != 0
                    && low.x < Math.Max(origin.x, end.x) + half.x && high.x > Math.Min(origin.x, end.x) - half.x
                    && low.y < Math.Max(origin.y, end.y) + half.y && high.y > Math.Min(origin.y, end.y) - half.y)
                    return new RaycastHit2D { collider = box };
            }
            return default;
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? value : 0;
        // No state machine consumes a trigger: it stays set.
        public void SetTrigger(string name) => parameters[name] = 1;
        public bool GetBool(string name) => GetInteger(name) != 0;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Renderer { }
}
