/*
 * A candy piece that can explode and show selection. Explode hides the sprite and spawns the
 * effect prefab; after explosionLength seconds it removes the effect, clears isExploding and
 * raises ExplosionDone. Select loops the scale toward selectedScale and back until UnSelect stops
 * it and restores the scale saved in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CandyCrushElement : MonoBehaviour {
    public bool matchable = false;
    public bool movable = false;
    public int type = 0;
    [ReadOnly]
    public bool isExploding = false;
    public SpriteRenderer sRenderer;
    public GameObject explodeEffectPrefab;
    DG.Tweening.Tween tween;
    private Vector3 originalScale;
    public event UnityAction<CandyCrushElement> ExplosionDone;

    private void Awake() {
        originalScale = transform.localScale;
    }

    public override string ToString() {

        return "Type=" + type;
    }

    public virtual void Explode() {

        // A second call while exploding does nothing, so the effect and the event happen once per
        // explosion.
        if (isExploding) return;

        sRenderer.enabled = false;
        GameObject explosion = Instantiate(explodeEffectPrefab, transform.position, Quaternion.identity);
        StartCoroutine(delayDoneEvent(explosion));
        // StartCoroutine runs only up to the first yield, the wait, so this flag is set before the
        // coroutine clears it.
        isExploding = true;
    }

    System.Collections.IEnumerator delayDoneEvent(GameObject explosion) {
        yield return new WaitForSeconds(CandyCrushConfig.getInstance().explosionLength);
        Destroy(explosion);
        isExploding = false;
        if (ExplosionDone != null) {
            ExplosionDone(this);
        }
    }

    public virtual void Select() {
        tween = transform.DOScale(CandyCrushConfig.getInstance().selectedScale, CandyCrushConfig.getInstance().selectedAnimLength).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }

    public virtual void UnSelect() {
        tween.Kill();
        transform.localScale = originalScale;
    }
}
