/*
 * While canFollow is set, moves this object every frame to the mouse's world position at z 10.
 */
using UnityEngine;

public class CamController : MonoBehaviour
{
    public bool canFollow;

    void Update()
    {
        if (canFollow)
        {
            Vector3 tPositionNext = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tPositionNext.z = 10;

            this.transform.position = tPositionNext;
        }
    }
}
