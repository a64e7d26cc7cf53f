// Replacement for DOTween Pro's DOTweenAnimation: one move of its transform, by a relative end
// value, set by its fields.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3;
        public float duration = 1f;
        public Ease easeType;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();

        Tween tween;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        /// <summary>Starts the move the first time, resumes it after DOPause.</summary>
        public void DOPlay()
        {
            if (tween == null)
                tween = transform.DOLocalMove(transform.localPosition + endValueV3, duration).SetEase(easeType).SetLoops(loops, loopType).OnComplete(onComplete.Invoke);
            tween.paused = false;
        }

        public void DOPause()
        {
            if (tween != null) tween.paused = true;
        }

        public void DOKill()
        {
            tween.Kill();
        }
    }
}
