/*
 * Each frame this forces the world rotation to identity, keeping the object upright under rotating
 * parents.
 */
using UnityEngine;

public class SymbolController : MonoBehaviour {
    void Update()
    {
        if (transform.rotation != Quaternion.identity)
        {
            transform.rotation = Quaternion.identity;
        }
    }
}
