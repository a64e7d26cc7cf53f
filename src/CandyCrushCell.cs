/*
 * Holds one grid slot that can carry a candy. AddCandy reparents a candy to the cell and either
 * tweens it to the cell's center, raising AnimationDone when it lands, or places it there at once.
 * isReady reports whether the slot is idle: empty, or holding a candy that is not exploding and is
 * no longer off center. The cell's grid position comes from its parent CandyCrushGrid, in the
 * editor at start when unset, or whenever ReCalcPosition is ticked.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
public class CandyCrushCell : MonoBehaviour {
    public GridPoint position;
    /// <summary>
    /// Setting this in the inspector makes the next Update recompute position and clear the flag;
    /// the class also runs in edit mode.
    /// </summary>
    public bool ReCalcPosition = false;
    public event UnityAction<CandyCrushCell> AnimationDone;
    public CandyCrushElement currentCandy;

    public bool HasCandy {
        get {
            return currentCandy != null;
        }
    }

    public bool isReady {
        get {
            //empty cell is always ready
            if (!HasCandy) return true;
            //if we have a candy check if it has finished exploding
            if (currentCandy.isExploding) return false;
            //also check if candy is done falling
            return currentCandy.transform.localPosition == Vector3.zero;
        }
    }

    private void Start() {
        if (Application.isEditor && position == null) {
            calculatePosition();
        }
    }

    private void calculatePosition() {
        position = gameObject.GetComponentInParent<CandyCrushGrid>().getPositionOfDirectChild(this);
    }

    public void AddCandy(CandyCrushElement candy, bool animated = true) {
        currentCandy = candy;
        currentCandy.transform.parent = transform;
        if (animated) {
            // candyFallSpeed serves as the tween duration in seconds, and the move is linear.
            currentCandy.transform.DOLocalMove(Vector3.zero, CandyCrushConfig.getInstance().candyFallSpeed).SetEase(Ease.Linear).OnComplete(() => {
                if (AnimationDone != null) {
                    AnimationDone(this);
                }
            });
        } else {
            // The unanimated path places the candy at once and raises no AnimationDone.
            currentCandy.transform.localPosition = Vector3.zero;
        }
    }

    private void Update() {
        if (ReCalcPosition) {
            ReCalcPosition = false;
            calculatePosition();
        }
    }

    public override string ToString() {
        if (HasCandy) {
            return name + " Candy:" + currentCandy.ToString();
        } else {
            return name + " Candy: null";
        }
    }

    /// <summary>
    /// Expects a candy to be present. It stops the candy's selection animation and drops the
    /// reference, without destroying or moving the candy object.
    /// </summary>
    public void RemoveCandy() {
        currentCandy.UnSelect();
        currentCandy = null;
    }
}
