/*
 * Attached to a cloud, this reacts when a 2D trigger collider enters it. The collider is ignored
 * if it is tagged closeButton or if an object named "Toon Bzz 01 PS(Clone)" exists in the scene.
 * Otherwise it plays a random thunder clip through the CloudController on the "SCRIPT" object,
 * spawns a particle effect and a bolt at the collider, and moves the bolt to (0,-5,0) over one
 * second. When the bolt arrives it takes a life from that controller's LifeHUD. At zero lives it
 * ends the game; otherwise it swaps the pelican's head for 0.6 seconds and re-arms the cloud.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;


public class CloudCollision : MonoBehaviour {
    public GameObject ThunderEffect;
    private GameObject Pelican;
    private ObjectSequence PelicanHeadSequence;
    public ParticleSystemCleaner CloudThunder;
    private GameObject main;
    private CloudController mainScript;
    public Transform gPosition;
    public float volumeIndex;
    /// <summary>
    /// This is cleared on the first accepted hit and set again only when a bolt lands without
    /// ending the game, so one cloud has at most one bolt in flight.
    /// </summary>
    private bool canCollide = true;

    void Start()
    {
        main = GameObject.Find("SCRIPT");
        Pelican = GameObject.Find("Pelican");
        PelicanHeadSequence = Pelican.GetComponent<ObjectSequence>();
        mainScript = main.GetComponent<CloudController>();
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += DoCollision;
    }

    private void DoCollision(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (canCollide)
        {
            if (other.tag == "closeButton")
            {
                return;
            }
            if (GameObject.Find("Toon Bzz 01 PS(Clone)") != null)
            {
                return;
            }
            canCollide = false;
            // The index is drawn from ThunderFX.Length but used on ThunderFXClip; this works
            // because CloudController builds the two arrays with the same length and order.
            int aRandom = Random.Range(0, mainScript.ThunderFX.Length);
            mainScript.sManager.Play(mainScript.ThunderFXClip[aRandom]);
            mainScript.ThunderFXClip[aRandom].RelativeVolume = volumeIndex;
            Instantiate(CloudThunder, other.transform.position, Quaternion.identity);
            GameObject Thunder = Instantiate(ThunderEffect, other.transform.position, Quaternion.identity);
            // The bolt faces its target before it moves, so it travels along the direction it
            // points.
            Thunder.transform.LookAt2D(new Vector3(0, -5, 0));
            Thunder.transform.DOMove(new Vector3(0, -5, 0), 1, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                Debug.Log("Bad!");

                if (mainScript.lifeHud.decreaseLifes() <= 0)
                {
                    //End game BAD!
                    Debug.Log("END GAME BAD!");
                    // This stops every running tween in the scene, including the other clouds'
                    // movement, before the controller's die(0) runs.
                    DOTween.KillAll();
                    mainScript.die(0);
                    mainScript.StopAllCoroutines();
                }
                else
                {
                    PelicanHeadSequence.setCurrentChildIndex(1);
                    mainScript.sManager.Play(mainScript.BadFXClip);
                    Destroy(Thunder);
                    canCollide = true;
                    // Head child 1 stays shown for 0.6 seconds, then ResetHead puts child 0 back.
                    StartCoroutine(ResetHead());
                }
            });
        }
    }

    IEnumerator ResetHead()
    {
        yield return new WaitForSeconds(0.6f);
        PelicanHeadSequence.setCurrentChildIndex(0);
    }
}
