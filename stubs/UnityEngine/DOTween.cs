// Stand-in for DOTween (DG.Tweening): tweens run by the engine loop on scaled time, with eases, delay, loops and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InCirc, OutCirc, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal Func<Action<float>> setup;
        internal Action<float> apply;
        internal float duration, delay, position;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        public Tweener SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public bool IsPlaying() { return active; }

        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            if (complete)
            {
                Apply(1f, loops < 0 ? 0 : loops - 1);
                Finish();
            }
            active = false;
        }

        void Apply(float t, int loopIndex)
        {
            if (apply == null)
                apply = setup();
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
                t = 1f - t;
            apply(Evaluate(ease, t));
        }

        void Finish()
        {
            active = false;
            // As DOTween's safe mode: a failing callback is logged and the other tweens go on.
            try
            {
                if (onComplete != null)
                    onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal void Update(float dt)
        {
            delay -= dt;
            if (delay > 0f)
                return;
            position += -delay;
            delay = 0f;
            while (position >= duration)
            {
                if (duration <= 0f || loops >= 0 && loop + 1 >= Math.Max(loops, 1))
                {
                    Apply(1f, loop);
                    Finish();
                    return;
                }
                position -= duration;
                loop++;
            }
            Apply(position / duration, loop);
        }

        static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
                case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return t * (2f - t);
            }
        }
    }

    public static class DOTween
    {
        static List<Tweener> tweens = new List<Tweener>();

        // Host hook: the engine loop calls this once a frame after coroutines.
        public static void ManualUpdate(float scaledDt, float unscaledDt)
        {
            // unscaledDt is ignored in this stub, and every tween moves on scaled time, unlike
            // DOTween, which advances tweens set to independent update with the unscaled delta.
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.active && t.target == null)
                    t.active = false;
                if (t.active)
                    t.Update(scaledDt);
            }
            tweens.RemoveAll(t => !t.active);
        }

        public static int KillAll(bool complete = false)
        {
            int n = tweens.Count;
            foreach (Tweener t in tweens.ToArray())
                t.Kill(complete);
            tweens.Clear();
            return n;
        }

        internal static T Add<T>(T t, UnityEngine.Object target, float duration, Func<Action<float>> setup) where T : Tweener
        {
            t.target = target;
            t.duration = duration;
            t.setup = setup;
            tweens.Add(t);
            return t;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            return Add(new Tweener(), target, duration, setup);
        }

        internal static Action<float> Fade(Func<Color> get, Action<Color> set, float end)
        {
            float a = get().a;
            return e =>
            {
                Color c = get();
                c.a = a + (end - a) * e;
                set(c);
            };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.To(t, duration, () =>
            {
                Vector3 a = t.localScale;
                return e => t.localScale = a + (end - a) * e;
            });
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            return DOTween.To(t, duration, () =>
            {
                float a = t.localScale.y;
                return e =>
                {
                    Vector3 s = t.localScale;
                    s.y = a + (end - a) * e;
                    t.localScale = s;
                };
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, where true rounds the tweened values
        /// to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () =>
            {
                Vector3 a = t.localPosition;
                return e => t.localPosition = a + (end - a) * e;
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, where true rounds the tweened value to
        /// a whole number.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.To(t, duration, () =>
            {
                float a = t.localPosition.y;
                return e =>
                {
                    Vector3 p = t.localPosition;
                    p.y = a + (end - a) * e;
                    t.localPosition = p;
                };
            });
        }

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            return DOTween.To(g, duration, () => DOTween.Fade(() => g.color, c => g.color = c, end));
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            return DOTween.To(r, duration, () => DOTween.Fade(() => r.color, c => r.color = c, end));
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return DOTween.To(g, duration, () =>
            {
                float a = g.alpha;
                return e => g.alpha = a + (end - a) * e;
            });
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            return DOTween.To(g, duration, () =>
            {
                Color a = g.color;
                return e => g.color = new Color(a.r + (end.r - a.r) * e, a.g + (end.g - a.g) * e,
                    a.b + (end.b - a.b) * e, a.a + (end.a - a.a) * e);
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween, where true rounds the slider value to
        /// a whole number.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider s, float end, float duration, bool snapping = false)
        {
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(), s, duration, () =>
            {
                float a = s.value;
                return e => s.value = a + (end - a) * e;
            });
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
