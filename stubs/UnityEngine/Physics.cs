// Stand-in for Unity: colliders, the camera, the pointer and the 2D raycast.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Vector2 Center => transform.position;
        internal Vector2 Scale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal virtual Vector2 HalfSize => new Vector2(Scale.x / 2, Scale.y / 2);
        internal virtual float Radius => -1;

        internal bool Contains(Vector2 p)
        {
            Vector2 d = p - Center;
            if (Radius >= 0) return d.magnitude <= Radius;
            return Math.Abs(d.x) <= HalfSize.x && Math.Abs(d.y) <= HalfSize.y;
        }

        /// <summary>Two circles overlap by their radii; anything else by its box in world space.</summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector2 d = other.Center - Center;
            if (Radius >= 0 && other.Radius >= 0) return d.magnitude < Radius + other.Radius;
            return Math.Abs(d.x) < HalfSize.x + other.HalfSize.x && Math.Abs(d.y) < HalfSize.y + other.HalfSize.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize => new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius => radius * Math.Max(Scale.x, Scale.y);
        internal override Vector2 HalfSize => new Vector2(Radius, Radius);
    }

    /// <summary>Its shape is a unit box under the transform's scale.</summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The callers cast with a zero 2D direction: the collider under the origin point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return new RaycastHit2D { collider = Scene.ColliderAt(origin) };
        }
    }

    /// <summary>An orthographic camera at z = -10: 100 pixels a world unit, (0, 0) at the centre of
    /// a 1920 x 1080 screen.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 960) / 100, (p.y - 540) / 100, -10 + p.z);

        internal Vector3 WorldToScreenPoint(Vector3 w) => new Vector3(w.x * 100 + 960, w.y * 100 + 540, 0);

        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p), direction = Vector3.forward };
    }

    public static class Input
    {
        internal static bool down, up, pendingDown, pendingUp;

        public static Vector3 mousePosition { get; internal set; } = new Vector3(960, 540, 0);

        /// <summary>True in the frame the pointer was pressed.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }
}
