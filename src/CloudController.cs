/*
 * Resets the shared SoundManager and registers the thunder, good and bad clips under "SFX". It
 * keeps the returned SoundClip handles public so CloudCollision can play them. It then loops
 * forever, spawning a cloud every waitTime seconds. Each cloud starts at x -12 or 12 and a random
 * height between minY and maxY, moves linearly to the opposite edge, and is destroyed when it
 * arrives.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using System.Collections;
using UnityEngine;

public class CloudController : MainGameScript {
    public LifeHUD lifeHud;
    public AudioClip[] ThunderFX;
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public GameObject Cloud;
    public float xPos;
    public float maxY, minY;
    public float waitTime;

    [HideInInspector]
    public SoundManager sManager;
    [HideInInspector]
    public SoundClip[] ThunderFXClip;
    [HideInInspector]
    public SoundClip GoodFXClip;
    [HideInInspector]
    public SoundClip BadFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        // The handles are filled in the same order as ThunderFX, so an index into one array also
        // picks the matching clip in the other.
        ThunderFXClip = new SoundClip[ThunderFX.Length];
        for (int i = 0; i < ThunderFX.Length; i++)
        {
            ThunderFXClip[i] = sManager.addSound(ThunderFX[i], "SFX");
        }
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        //FIRST CLOUD!
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true) {
            // The integer upper bound is exclusive, so this yields 0 or 1: 0 starts the cloud at
            // the left edge heading right.
            int randomLeftRight = Random.Range(0, 2);
            xPos = randomLeftRight == 0 ? -12f : 12f;
            Vector3 pos = new Vector3(xPos, Random.Range(minY, maxY), 0f);
            var cloud = Instantiate(Cloud, pos, Quaternion.identity);
            if (xPos < 0)
            {
                // The integer overload gives a duration of 10 to 19 whole seconds, so clouds cross
                // at different speeds.
                cloud.transform.DOMoveX(12, Random.Range(10, 20), false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Destroy(cloud.gameObject);
                });
            }
            else
            {
                cloud.transform.DOMoveX(-12, Random.Range(10, 20), false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Destroy(cloud.gameObject);
                });
            }
            // A new cloud spawns each waitTime regardless of how many are still on screen.
            yield return new WaitForSeconds(waitTime);
        }
    }
}
