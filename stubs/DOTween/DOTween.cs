// Replacement for DOTween: the shortcut methods on Transform and SpriteRenderer, DOTween.KillAll,
// and the hidden component that runs the tweens every frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// Marks every tween killed and returns nothing; DOTween's KillAll returns the number of
        /// tweens it killed.
        /// </summary>
        public static void KillAll()
        {
            foreach (Tween t in TweenRunner.Tweens) t.killed = true;
        }

        internal static Tween Run(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            Tween tween = new Tween(target, duration, startup);
            TweenRunner.Tweens.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here, as in the other shortcuts that take it; in
            // DOTween, true snaps the tweened values to whole numbers.
            return DOTween.Run(t, duration, () => { Vector3 s = t.position; return e => t.position = Vector3.LerpUnclamped(s, end, e); });
        }

        public static Tween DOMoveX(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Run(t, duration, () => { float s = t.position.x; return e => t.position = new Vector3(s + (end - s) * e, t.position.y, t.position.z); });
        }

        public static Tween DOMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Run(t, duration, () => { float s = t.position.y; return e => t.position = new Vector3(t.position.x, s + (end - s) * e, t.position.z); });
        }

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.Run(t, duration, () => { Vector3 s = t.localPosition; return e => t.localPosition = Vector3.LerpUnclamped(s, end, e); });
        }

        public static Tween DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
        {
            return DOTween.Run(t, duration, () => { float s = t.localPosition.y; return e => t.localPosition = new Vector3(t.localPosition.x, s + (end - s) * e, t.localPosition.z); });
        }

        public static Tween DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(Vector3.one * end, duration);
        }

        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return DOTween.Run(t, duration, () => { Vector3 s = t.localScale; return e => t.localScale = Vector3.LerpUnclamped(s, end, e); });
        }

        public static Tween DOScaleX(this Transform t, float end, float duration)
        {
            return DOTween.Run(t, duration, () => { float s = t.localScale.x; return e => t.localScale = new Vector3(s + (end - s) * e, t.localScale.y, t.localScale.z); });
        }

        /// <summary>Turns about z from the current angle to end.z, beyond 360 degrees if need be.</summary>
        public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode)
        {
            // Only end.z is used and mode is ignored; DOTween rotates on all three axes.
            return DOTween.Run(t, duration, () => { float s = t.rotation.eulerAngles.z; return e => t.rotation = Quaternion.Euler(0, 0, s + (end.z - s) * e); });
        }

        /// <summary>Moves to end while hopping numJumps times (at least once) power units high.</summary>
        public static Tween DOJump(this Transform t, Vector3 end, float power, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(numJumps, 1);
            return DOTween.Run(t, duration, () =>
            {
                Vector3 s = t.position;
                return e => t.position = Vector3.LerpUnclamped(s, end, e) + new Vector3(0, power * Math.Abs((float)Math.Sin(Math.PI * jumps * e)), 0);
            });
        }

        /// <summary>Rocks the transform about z, vibrato times, strength degrees at most, and back.</summary>
        public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            return DOTween.Run(t, duration, () =>
            {
                Quaternion s = t.localRotation;
                // randomness is ignored and the shake is a regular sine about z only; DOTween's
                // shake is random and, given a float strength, covers all three axes.
                return e => t.localRotation = s * Quaternion.Euler(0, 0, strength * (fadeOut ? 1 - e : 1) * (float)Math.Sin(2 * Math.PI * vibrato * e));
            }).SetEase(Ease.Linear);
        }

        public static Tween DOFade(this SpriteRenderer r, float end, float duration)
        {
            return DOTween.Run(r, duration, () =>
            {
                float s = r.color.a;
                return e => r.color = new Color(r.color.r, r.color.g, r.color.b, s + (end - s) * e);
            });
        }

        /// <summary>Kills the tweens of the transform without their callbacks.</summary>
        public static void DOKill(this Transform t)
        {
            foreach (Tween tween in TweenRunner.Tweens)
                if (ReferenceEquals(tween.target, t)) tween.killed = true;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden component that moves every live tween each frame; a new scene gets a
    /// new one, with no tweens.</summary>
    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static List<Tween> Tweens
        {
            get
            {
                if (!instance) instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                return instance.tweens;
            }
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray()) t.Update(Time.deltaTime);
            tweens.RemoveAll(t => t.killed);
        }
    }
}
