// Stand-in for DOTween, written from the game's calls so that its scripts run without Unity: scale
// tweens that move linearly to their end value, run by the engine's frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal static readonly List<Tweener> all = new List<Tweener>();
        readonly Transform target;
        readonly int axis;
        readonly float from, to, duration;
        float elapsed;
        bool unscaled;

        internal Tweener(Transform target, int axis, float to, float duration)
        {
            this.target = target;
            this.axis = axis;
            this.to = to;
            this.duration = duration;
            from = axis == 0 ? target.localScale.x : target.localScale.y;
            all.Add(this);
        }

        /// <summary>true: runs on unscaled time.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        internal static void Step(float dt)
        {
            foreach (Tweener t in all.ToArray())
            {
                t.elapsed += t.unscaled ? dt : dt * Time.timeScale;
                // Progress is linear in this stub; DOTween itself eases with OutQuad unless told
                // otherwise.
                float done = t.duration > 0 ? Math.Min(1, t.elapsed / t.duration) : 1;
                Vector3 scale = t.target.localScale;
                if (t.axis == 0)
                    scale.x = t.from + (t.to - t.from) * done;
                else
                    scale.y = t.from + (t.to - t.from) * done;
                t.target.localScale = scale;
                if (done >= 1 || t.target.destroyed)
                    all.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => new Tweener(target, 0, endValue, duration);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => new Tweener(target, 1, endValue, duration);
    }
}
