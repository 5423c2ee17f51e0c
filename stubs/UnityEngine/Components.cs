// Stand-in for the Unity engine's components (renderers, colliders, camera, audio, particles,
// canvas): they hold what the game sets and compute world bounds from the transform; nothing is
// drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;

        public Bounds bounds => Collider2D.WorldBounds(transform, new Vector2(), sprite is null ? new Vector2() : (Vector2)sprite.bounds.size);
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public bool useWorldSpace = true;
        public Material material;
        public Gradient colorGradient = new Gradient();
        public float startWidth = 1, endWidth = 1;

        /// <summary>
        /// The new array's length becomes the number of positions here, while Unity's SetPositions
        /// keeps positionCount and sets only that many points.
        /// </summary>
        public void SetPositions(Vector3[] newPositions) => positions = (Vector3[])newPositions.Clone();
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public abstract Bounds bounds { get; }
        public abstract bool OverlapPoint(Vector2 point);

        /// <summary>
        /// The world box around a local box of the given centre and size.
        /// </summary>
        internal static Bounds WorldBounds(Transform transform, Vector2 center, Vector2 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue);
            for (int corner = 0; corner < 4; corner++)
            {
                var local = new Vector3(center.x + size.x * ((corner & 1) - 0.5f), center.y + size.y * ((corner >> 1) - 0.5f));
                var world = transform.TransformPoint(local);
                min = new Vector3(Math.Min(min.x, world.x), Math.Min(min.y, world.y), world.z);
                max = new Vector3(Math.Max(max.x, world.x), Math.Max(max.y, world.y), world.z);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => WorldBounds(transform, offset, size);

        public override bool OverlapPoint(Vector2 point)
        {
            var local = transform.InverseTransformPoint(point) - (Vector3)offset;
            return Math.Abs(local.x) <= size.x / 2 && Math.Abs(local.y) <= size.y / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        Vector3 center => transform.TransformPoint(offset);

        public override Bounds bounds => new Bounds(center, new Vector3(2 * worldRadius, 2 * worldRadius));

        public override bool OverlapPoint(Vector2 point) => ((Vector3)(point - (Vector2)center)).magnitude <= worldRadius;
    }

    /// <summary>
    /// Maps world to screen one to one.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Camera.main here is the first enabled, live Camera ever made, with no tag check, whereas
        /// Unity's Camera.main requires the MainCamera tag.
        /// </summary>
        public static Camera main => (Camera)Engine.behaviours.Find(b => b is Camera && b.enabled && !b.destroyed && Engine.IsLive(b.gameObject));

        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Nothing is heard: the clip's name goes to the start's output.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Engine.output("Sound: " + clip.name);
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule();

        /// <summary>
        /// MainModule is a class here but a struct in Unity, and values set on it are only stored;
        /// no particles are emitted.
        /// </summary>
        public class MainModule
        {
            public float duration;
            public MinMaxCurve startLifetime;
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
