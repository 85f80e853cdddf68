// Stands in for the Unity engine's 2D physics: it keeps bodies and colliders, moves nothing by
// itself (no gravity, no collisions) and finds box colliders near a point. Not a rebuild.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Forces are summed and turned into velocity after each FixedUpdate (mass 1).</summary>
    public class Rigidbody2D : Component
    {
        internal Vector2 force;

        public Vector2 velocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force) => this.force += force;

        public override string ToString() => $"velocity {velocity}, gravityScale {gravityScale}";
    }

    public class Collider2D : Behaviour
    {
        public override string ToString() => enabled ? "enabled" : "disabled";
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>What a collision message tells of the other side.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics2D
    {
        /// <summary>An enabled box collider on a layer in the mask whose box comes within radius of the point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Host.Active().Where(o => ((1 << o.layer) & layerMask) != 0)
                .SelectMany(o => o.GetComponents<BoxCollider2D>())
                .FirstOrDefault(box =>
                {
                    Vector3 centre = box.transform.position;
                    float dx = Math.Max(Math.Abs(point.x - centre.x) - box.size.x / 2, 0);
                    float dy = Math.Max(Math.Abs(point.y - centre.y) - box.size.y / 2, 0);
                    return box.enabled && dx * dx + dy * dy <= radius * radius;
                });
        }
    }
}
