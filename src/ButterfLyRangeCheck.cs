/*
 * Listens on its own trigger collider for the first collider tagged "cat", then unsubscribes,
 * tells the linked ButterflyController to flee from the cat's x position and destroys its own
 * GameObject.
 */
using UnityEngine;
using EduUtils.Events;

public class ButterfLyRangeCheck : MonoBehaviour {

    public ButterflyController butterflyController;

	// Use this for initialization
	void Start () {
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += ButterflyTriggerEntered;
	}

    void ButterflyTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "cat")
        {
            eventTarget.TriggerEntered -= ButterflyTriggerEntered;
            butterflyController.ScareButterfly(other.transform.position.x);
            Destroy(gameObject);
        }
    }
}
