/*
 * Moves a butterfly back and forth along the x axis with DOTween, and each linear move starts the
 * next one when it completes, so the butterfly keeps wandering until its tween is killed.
 * ScareButterfly cancels the current move, turns the sprite toward the cat, plays the scared
 * animation, rebuilds the time calculator with a new speed and, after a one-second coroutine
 * pause, sends the butterfly to a point on the far side of the cat.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;
using EduUtils.Visual;

public class ButterflyController : MonoBehaviour {

    public float minX = -16.0f;
    public float maxX = 19.0f;
    public float timeCalcSpeed = 0.5f;

    Transform thisTransform;
    SpriteRenderer thisRenderer;
    Animator thisAnimator;
    TimeCalculator timeCalc;

	// Use this for initialization
	void Start () {
        thisTransform = transform;
        thisRenderer = gameObject.GetComponent<SpriteRenderer>();
        thisAnimator = gameObject.GetComponent<Animator>();
        timeCalc = new TimeCalculator(1, timeCalcSpeed);
        MoveButterfly();
    }

    public void ScareButterfly(float catX) {
        thisTransform.DOKill();
        // Uses the same flipX rule as MoveButterfly, where false means facing increasing x, so the
        // sprite turns to face the cat.
        if(thisTransform.position.x < catX){
            if (thisRenderer.flipX)
            {
                thisRenderer.flipX = false;
            }
        } else {
            if (!thisRenderer.flipX)
            {
                thisRenderer.flipX = true;
            }
        }
        thisAnimator.Play("speriat_fluture");
        // The rebuilt calculator is kept for every later move, not only for the escape.
        timeCalcSpeed = 0.4f;
        timeCalc = new TimeCalculator(1, timeCalcSpeed);
        StartCoroutine(WaitInShock(catX));
    }

    IEnumerator WaitInShock(float catX) {
        yield return new WaitForSeconds(1.0f);
        MoveButterfly(catX);
    }

    public void MoveButterfly(float catX = 0.0f) {
        float x;
        // A catX of 0 means there is no cat, so the target is anywhere in [minX, maxX].
        if (catX == 0.0f)
        {
            x = Random.Range(minX, maxX);
        } else {
            // Flees away from the cat by at least one unit: with the butterfly at x = 2 and the
            // cat at 5, the target is drawn from [minX, 4].
            if(thisTransform.position.x < catX){
                x = Random.Range(minX, catX -1 );
            } else {
                x = Random.Range(catX + 1, maxX);
            }
        }
        
        if (x > thisTransform.position.x)
        {
            if (thisRenderer.flipX)
            {
                thisRenderer.flipX = false;
            }
        }
        else
        {
            if (!thisRenderer.flipX)
            {
                thisRenderer.flipX = true;
            }
        }

        
        // The calculator's time is scaled by a random 0.8 to 1.2 factor so that butterflies do not
        // move in lockstep.
        float time = timeCalc.calcTime(thisTransform.position, new Vector3(x, thisTransform.position.y, 0));

        thisTransform.DOMoveX(x, time * Random.Range(0.8f, 1.2f)).SetEase(Ease.Linear).OnComplete(() => {
            // Called with no argument, so after an escape the butterfly returns to random
            // wandering.
            MoveButterfly();
        });
    }

}
