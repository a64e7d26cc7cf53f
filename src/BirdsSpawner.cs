/*
 * Spawns bird sequences in an endless coroutine, one every delay seconds, and picks which child
 * each one shows using a Randomizer.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.GameUtil;

public class BirdsSpawner : MonoBehaviour
{
    public ObjectSequence Birds;
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    public float delay;

    Randomizer BirdRnd;
    public bool FlyOn_X;

    void Start()
    {
        BirdRnd = new Randomizer(0, 4, true);
        StartCoroutine(DoSpawn());
    }

    public IEnumerator DoSpawn()
    {
        // Runs until the coroutine is stopped, which BirdsDestroyer does on a win.
        while (true)
        {
            Vector3 pos;
            if (FlyOn_X)
            {
                // The integer Random.Range excludes its upper bound, so ind is 0 or 1, choosing
                // the left (minX) or right (maxX) edge.
                int ind = Random.Range(0, 2);
                if (ind == 0)
                {
                    pos = new Vector3(minX, Random.Range(minY, maxY), 0);
                }
                else
                {
                    pos = new Vector3(maxX, Random.Range(minY, maxY), 0);
                }
            }
            else
            {
                // Without FlyOn_X, birds start on the minY row at a random x; BirdsDestroyer then
                // sends these upward.
                pos = new Vector3(Random.Range(minX, maxX), minY);
            }

            ObjectSequence bird = Instantiate(Birds, pos, Quaternion.identity);
            bird.setCurrentChildIndex(BirdRnd.getRandom(false));
            yield return new WaitForSeconds(delay);
        }
    }
}
