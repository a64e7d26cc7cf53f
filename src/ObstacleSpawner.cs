/*
 * Spawns obstacle sequences in an endless coroutine, one every delay seconds, at x minX and a
 * random y, with a Randomizer picking the child shown.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class ObstacleSpawner : MonoBehaviour
{
    public ObjectSequence Obstacle;
    public float minY;
    public float maxY;
    public float minX;
    public float delay;

    Randomizer ObstacleRnd;

    void Start()
    {
        ObstacleRnd = new Randomizer(0, 2, true);
        StartCoroutine(DoSpawn());
    }

    IEnumerator DoSpawn()
    {
        while (true)
        {
            // The two-argument Vector3 leaves z at 0.
            Vector3 pos = new Vector3(minX, Random.Range(minY, maxY));

            ObjectSequence obst = Instantiate(Obstacle, pos, Quaternion.identity);
            obst.setCurrentChildIndex(ObstacleRnd.getRandom(false));
            yield return new WaitForSeconds(delay);
        }
    }
}
