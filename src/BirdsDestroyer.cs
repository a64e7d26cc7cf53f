/*
 * Moves one spawned bird object across the screen, reacts to clicks on it and removes it once it
 * leaves the play area. Start chooses a direction from the spawn position and subscribes the click
 * handler. A click reads which child of the object's ObjectSequence is shown. A "bird" child
 * counts a photograph; any other child costs a life. Score, lives, sounds, the bar and the
 * canClick gate all live on the shared MainScript found by name.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening.Core;

public class BirdsDestroyer : MonoBehaviour
{
    MainScript main;
    GameObject Cam;

    void Start()
    {
        main = GameObject.Find("SCRIPT").GetComponent<MainScript>();
        Cam = GameObject.Find("aparat_cadru");

        // A spawn x in [-12, -11] flies right to 13, one in [11, 12] flies left to -13, and any
        // other spawn rises to y 8, each over 6 seconds.
        if (this.transform.position.x >= -12f && this.transform.position.x <= -11f)
        {
            this.transform.DOMoveX(13f, 6f).SetEase(Ease.Linear);
        }
        else
            if (this.transform.position.x <= 12f && this.transform.position.x >= 11f)
        {
            this.transform.DOMoveX(-13f, 6f).SetEase(Ease.Linear);
        }
        else
        {
            this.transform.DOMoveY(8f, 6f).SetEase(Ease.Linear);
        }
        // Wobble lasts 7 seconds (strength 45, vibrato 5, randomness 90, fading out), slightly
        // longer than the movement tween.
        this.transform.DOShakeRotation(7f, 45f, 5, 90, true);
        this.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoBirdClick;
    }

    void DoBirdClick(GameObject target, EduUtils.Events.MouseEventType type)
    {
        // canClick is cleared when the game ends, which stops clicks on birds that are still
        // flying.
        if (type == EduUtils.Events.MouseEventType.CLICK && main.canClick)
        {
            ObjectSequence tSequence = target.GetComponent<ObjectSequence>();
            // A child named "bird" is a target to photograph; any other child is a target to
            // avoid. The collider is turned off so the same object cannot be penalised twice.
            if (!tSequence.CurrentChild.name.Contains("bird"))
            {
                Debug.Log("Bad!");
                main.sManager.Play(main.BadFXClip);
                target.GetComponent<BoxCollider2D>().enabled = false;
                if (main.lifeHud.decreaseLifes() <= 0)
                {
                    Debug.Log("END GAME BAD!");
                    main.canClick = false;
                    main.die(0); //zero is Bad!
                }
                return;
            }
            else
            {
                Debug.Log("Good!");
                // Kills this bird's move and shake tweens so it stays in place while the photo
                // effect plays.
                this.transform.DOKill();

                // The bar takes the current scaleIndex before it grows. With scaleIndex 0.1 and
                // increaseIndex 0.1, the first photo scales it to 0.1 and the second to 0.2.
                main.Barr.transform.DOScaleX(main.scaleIndex, 0.3f);

                main.scaleIndex += main.increaseIndex;

                // Following is paused while the camera pulses to 1.2 and back, and is restored
                // when the scale returns to 1.
                Cam.GetComponent<CamController>().canFollow = false;

                target.GetComponent<BoxCollider2D>().enabled = false;
                main.sManager.Play(main.CameraFXClip);
                Cam.transform.DOScale(1.2f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Cam.transform.DOScale(1, 0.2f).OnComplete(() =>
                    {
                        Cam.GetComponent<CamController>().canFollow = true;
                    });

                    // The count rises when the zoom-in ends, but the win check waits until the
                    // jump finishes and the object is destroyed.
                    main.PhotographedBirds++;
                    target.transform.DOJump(new Vector3(0, -6, 0), 4, 1, 1.3f).SetDelay(0.2f).OnComplete(() =>
                    {
                        Destroy(target);

                        if (main.PhotographedBirds >= main.ToPhotographed)
                        {
                            Debug.Log("END GAME GOOD!");
                            // Stopping every tween also halts all other birds and obstacles in
                            // place once the game is won.
                            DOTween.KillAll();
                            main.canClick = false;

                            main.GetComponent<BirdsSpawner>().StopAllCoroutines();
                            // Covers every BirdsSpawner on the main object; the first one was
                            // already stopped just above.
                            BirdsSpawner[] tBirds = main.GetComponents<BirdsSpawner>();
                            for (int i = 0; i < tBirds.Length; i++)
                            {
                                tBirds[i].StopAllCoroutines();
                            }
                            main.GetComponent<ObstacleSpawner>().StopAllCoroutines();
                            main.die(1);
                        }
                    });
                    tSequence.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).SetDelay(0.2f);
                });

            }
        }
    }

    void Update()
    {
        // Destroys the bird once it rises to y 7 or passes x ±12. The -12 and 12 edges themselves
        // are still inside, so edge spawns survive their first frame.
        if (this.transform.position.y >= 7f || (this.transform.position.x < -12 || this.transform.position.x > 12f))
        {
            this.transform.DOKill();
            Destroy(this.gameObject);
        }
    }
}
