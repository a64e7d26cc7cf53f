/*
 * Moves one spawned obstacle right to x 14 over 10 seconds and then destroys it. Clicking its
 * shown child plays the bad sound and disables that child's polygon collider.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;

public class ObstacleController : MonoBehaviour
{
    ObjectSequence Target;
    MainScript main;

    void Start()
    {
        main = GameObject.Find("SCRIPT").GetComponent<MainScript>();

        this.transform.DOMoveX(14, 10f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
        Target = this.transform.gameObject.GetComponent<ObjectSequence>();
        // The handler is attached to the child shown at Start. The spawner sets that child just
        // after instantiating.
        Target.CurrentChild.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent+=DoObstacleClick;
    }

    void DoObstacleClick(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK)
        {
            main.sManager.Play(main.BadFXClip);
            Debug.Log("Bad!");
            Target.CurrentChild.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
}
