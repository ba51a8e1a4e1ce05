// Stand-in for DOTween (DG.Tweening): tweens, sequences and delayed calls that advance in the
// engine stand-in's frame loop on scaled or unscaled time, interpolate, land exactly on their end
// value and then call OnComplete.
// As with DOTween's safe mode, a callback that throws is logged once and its tween ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tween
    {
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal bool independentUpdate;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal int completedLoops;
        internal bool started;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;

        internal virtual void Begin()
        {
            if (begin != null)
            {
                begin();
            }
        }

        /// <summary>Sets the value at fraction t of the way; 1 is the exact end value.</summary>
        internal virtual void Apply(float t)
        {
            if (apply != null)
            {
                apply(t);
            }
        }

        internal float Eased(float t)
        {
            return ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t);
        }

        /// <summary>Moves the tween on by dt seconds; true once it has finished.</summary>
        internal bool Advance(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0)
                {
                    return false;
                }
                dt = -delay;
                delay = 0;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                Apply(1);
                completedLoops++;
                if (loops != -1 && completedLoops >= loops)
                {
                    if (onComplete != null)
                    {
                        try
                        {
                            onComplete();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e.GetType().Name + ": " + e.Message);
                        }
                    }
                    return true;
                }
                if (duration <= 0)
                {
                    return false;
                }
                elapsed -= duration;
                // This reads the start value again, and after Apply(1) it now equals the end
                // value, so later loops of a To tween stand still; DOTween's default restart loops
                // jump back to the first start value.
                Begin();
            }
            Apply(Eased(elapsed / duration));
            return false;
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>Tweens played one after another.</summary>
    public class Sequence : Tween
    {
        List<Tween> items = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(t);
            // Only one loop of the appended tween is counted; DOTween counts all of a nested
            // tween's loops in the sequence's length.
            duration += t.duration;
            return this;
        }

        internal override void Begin()
        {
            foreach (Tween t in items)
            {
                t.started = false;
            }
        }

        internal override void Apply(float t)
        {
            float time = t * duration;
            float start = 0;
            foreach (Tween item in items)
            {
                if (time < start)
                {
                    break;
                }
                if (!item.started)
                {
                    item.started = true;
                    item.Begin();
                }
                float local = item.duration > 0 ? (time - start) / item.duration : 1;
                // Nested tweens' OnComplete callbacks never run in this stub; in DOTween each one
                // fires when its part of the sequence ends.
                item.Apply(local >= 1 ? 1 : item.Eased(local));
                start += item.duration;
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>Kills every tween.</summary>
        public static void Clear(bool destroy = false) { tweens.Clear(); }

        /// <summary>Called by the engine stand-in's frame loop.</summary>
        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tweens.Contains(tween) && tween.Advance(tween.independentUpdate ? unscaledDeltaTime : deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }

        internal static Tweener To<T>(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener tween = new Tweener { duration = duration };
            T start = default(T);
            tween.begin = () => start = getter();
            tween.apply = t => setter(t >= 1 ? end : lerp(start, end, t));
            return Add(tween);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback, independentUpdate = ignoreTimeScale });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, p => target.position = p, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, s => target.localScale = s, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.rotation, r => target.rotation = r, Quaternion.Euler(endValue), duration, Quaternion.Lerp);
        }
    }
}
