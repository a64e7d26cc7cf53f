/*
 * Reacts to objects entering this object's 2D trigger. On Start it finds the CloudController on
 * the object named SCRIPT and subscribes to a ColliderEventSystem on this object. Each object that
 * enters plays a sound, has its tweens killed and is destroyed. BarrIndex then rises by
 * IncreaseIndex, capped at 1, and Barr is tweened to that X scale. When that tween ends at 0.99 or
 * more, thunder-tagged objects are destroyed and CloudController's coroutines stop, and half a
 * second later all tweens are killed and die(1) is called.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour
{
    private GameObject main;
    private CloudController mainScript;

    public Transform Barr;

    public float IncreaseIndex;
    public float BarrIndex;
    // Start is called before the first frame update
    void Start()
    {
        main = GameObject.Find("SCRIPT");
        mainScript = main.GetComponent<CloudController>();
        
        gameObject.GetOrAddComponent<EduUtils.Events.ColliderEventSystem>().TriggerEntered += ShieldTriggerEntered;
    }

    void ShieldTriggerEntered(EduUtils.Events.ColliderEventSystem eventTarget, Collider2D other)
    {
        mainScript.sManager.Play(mainScript.GoodFXClip);
        DG.Tweening.ShortcutExtensions.DOKill(other.transform);
        Destroy(other.gameObject);
        Debug.Log("GOOD!");

        BarrIndex += IncreaseIndex;
        if(BarrIndex > 1.0f)
        {
            BarrIndex = 1.0f;
        }
        
        DG.Tweening.ShortcutExtensions.DOScaleX(Barr.transform, BarrIndex, 0.3f).OnComplete(CheckForEndGame);
    }

    public void CheckForEndGame()
    {
        if(Barr.transform.localScale.x >= 0.99f)
        {
            Debug.Log("END GAME GOOD!");
            GameObject[] ThunderObjects = GameObject.FindGameObjectsWithTag("thunder");
            for(int i = 0; i < ThunderObjects.Length; i++)
            {
                Destroy(ThunderObjects[i]);
            }
            mainScript.StopAllCoroutines();
            Invoke("DoEndGame", 0.5f);
        }
    }

    public void DoEndGame()
    {
        DG.Tweening.DOTween.KillAll();
        mainScript.die(1);
    }
}
