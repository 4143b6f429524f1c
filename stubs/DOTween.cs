// Stand-in for DOTween (not the real package): scale tweens over time, with delay, start value and ease.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutExpo, OutBack }

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        Transform target;
        Vector3 from, to;
        bool fromSet, started, complete;
        float duration, delay, elapsed;
        Ease ease = Ease.OutQuad;

        internal static Tweener Scale(Transform target, float endValue, float duration)
        {
            var tween = new Tweener { target = target, to = Vector3.one * endValue, duration = duration };
            running.Add(tween);
            return tween;
        }

        public Tweener From(float fromValue)
        {
            from = Vector3.one * fromValue;
            fromSet = true;
            target.localScale = from;
            return this;
        }

        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener SetEase(Ease value) { ease = value; return this; }
        public YieldInstruction WaitForCompletion() => new YieldInstruction { done = () => complete };

        /// <summary>
        /// Tweens advance only when this is called with a time step; real DOTween updates its
        /// tweens by itself every frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (var t in running.ToArray())
            {
                t.elapsed += deltaTime;
                if (t.target == null) { running.Remove(t); continue; }
                if (t.elapsed < t.delay) continue;
                if (!t.started) { t.started = true; if (!t.fromSet) t.from = t.target.localScale; }
                float k = t.duration > 0 ? Math.Min(1, (t.elapsed - t.delay) / t.duration) : 1;
                t.target.localScale = Vector3.Lerp(t.from, t.to, t.Eased(k));
                if (k >= 1) { t.complete = true; running.Remove(t); }
            }
        }

        float Eased(float k)
        {
            const float c1 = 1.70158f;
            switch (ease)
            {
                case Ease.OutExpo: return k >= 1 ? 1 : 1 - MathF.Pow(2, -10 * k);
                case Ease.OutBack: return 1 + (c1 + 1) * MathF.Pow(k - 1, 3) + c1 * MathF.Pow(k - 1, 2);
                default: return 1 - (1 - k) * (1 - k);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) => Tweener.Scale(target, endValue, duration);
    }
}
