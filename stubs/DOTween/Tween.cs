// Replacement for DOTween: tweens, their settings, eases and loops.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only these five eases; DOTween's Ease has many more, such as InSine and
    /// OutQuad.
    /// </summary>
    public enum Ease { Unset, Linear, OutBack, InOutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { FastBeyond360 }

    /// <summary>Moves one value of its target from the value at its start (after the delay) to
    /// its end, frame by frame. An unset ease eases out.</summary>
    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal bool killed;
        internal bool paused;
        Func<Action<float>> startup;
        Action<float> apply;
        float delay;
        float elapsed;
        Ease ease;
        int loops = 1;
        LoopType loopType;
        TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

        public Tween SetDelay(float delay) { this.delay = delay; return this; }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>A tween whose target was destroyed is killed without its callbacks.</summary>
        internal void Update(float dt)
        {
            if (killed || paused) return;
            if (!target)
            {
                killed = true;
                return;
            }
            elapsed += dt;
            if (elapsed < delay) return;
            if (apply == null) apply = startup();
            float t = elapsed - delay;
            bool done = loops >= 0 && t >= duration * Math.Max(loops, 1) - 1e-4f;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(t / duration);
            float fraction = done ? 1f : (t - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            apply(Evaluate(fraction));
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    if (t < 0.5f) return 2 * t * 2 * t * ((s2 + 1) * 2 * t - s2) / 2;
                    float u = 2 * t - 2;
                    return (u * u * ((s2 + 1) * u + s2) + 2) / 2;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is, without its callbacks; a null tween is ignored.</summary>
        public static void Kill(this Tween tween)
        {
            // This stub's Kill takes no argument; DOTween's Kill takes an optional complete flag
            // that, when true, first jumps the tween to its end.
            if (tween != null) tween.killed = true;
        }
    }
}
