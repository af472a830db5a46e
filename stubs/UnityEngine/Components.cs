// Stand-in for the game engine's built-in components (UnityEngine, UnityEngine.UI,
// UnityEngine.Events): renderers without drawing, a camera, 2D colliders and rigidbodies, buttons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public string sortingLayerName { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Camera : Component
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    // Colliders follow their transform: bounds are computed when read. The engine sends
    // OnCollisionEnter2D and OnTriggerEnter2D with the other Collider2D as the argument.
    public abstract class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
        internal bool Moving { get { Rigidbody2D body = GetComponent<Rigidbody2D>(); return body != null && !body.isKinematic; } }
        internal virtual bool Contains(Vector3 point) { return bounds.Contains(point); }

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b)
                return Vector3.Distance(new Vector3(a.bounds.center.x, a.bounds.center.y, 0), new Vector3(b.bounds.center.x, b.bounds.center.y, 0)) < (a.bounds.size.x + b.bounds.size.x) / 2;
            return bounds.Intersects(other.bounds);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        public override Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0)); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Bounds(transform.position, new Vector3(d, d, 0));
            }
        }

        internal override bool Contains(Vector3 point)
        {
            Vector3 c = bounds.center;
            return Vector3.Distance(new Vector3(point.x, point.y, 0), new Vector3(c.x, c.y, 0)) <= bounds.size.x / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
    }

    namespace Events
    {
        public delegate void UnityAction();
        public delegate void UnityAction<T0>(T0 arg0);

        public class UnityEvent
        {
            readonly List<UnityAction> listeners = new List<UnityAction>();
            public void AddListener(UnityAction call) { listeners.Add(call); }
            public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
        }
    }

    namespace UI
    {
        public class Button : MonoBehaviour
        {
            public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
        }
    }
}
