// Stand-in for the Unity engine, written from the game's calls so that its scripts run without Unity:
// the built-in components and assets. Nothing is drawn and no sound plays; their state can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Animator : Component
    {
        public float speed = 1;
        /// <summary>The state played last.</summary>
        public string state { get; private set; }
        /// <summary>
        /// Play only records the name in this stub; Unity's Animator also plays that state, and it
        /// has no public state property, which this stub adds so Host can print it.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        float rate = 10, lifetime = 5;
        Color color = Color.white;

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value.constant; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.color; set => system.color = value.color; }
            public MinMaxCurve startLifetime { get => system.lifetime; set => system.lifetime = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        /// <summary>The colliders on active objects whose box overlaps the given one; nothing in the game is rotated, so angle is not used.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            List<Collider2D> hits = new List<Collider2D>();
            // Only BoxCollider2D is tested here and box rotation is ignored; Unity's OverlapBoxAll
            // returns every overlapping 2D collider shape.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                Vector2 center = box.transform.TransformPoint(box.offset);
                Vector3 scale = box.transform.localScale;
                if (Math.Abs(center.x - point.x) * 2 < box.size.x * Math.Abs(scale.x) + size.x
                    && Math.Abs(center.y - point.y) * 2 < box.size.y * Math.Abs(scale.y) + size.y)
                    hits.Add(box);
            }
            return hits.ToArray();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool raycastTarget = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : Object { }

    public class Volume : Component
    {
        public VolumeProfile profile;
    }
}
