using UnityEngine;

/// <summary>
/// Class that is a simple follower
/// </summary>
public class TailController : MonoBehaviour
{
    /// <summary>
    /// The vectro to follow by
    /// </summary>
    Vector3 toFollow;
    /// <summary>
    /// The transform of the gameobject that holds this component
    /// </summary>
    Transform thisTransform;
    /// <summary>
    /// The following distance
    /// </summary>
    public float followDistance = 0.75f;
    /// <summary>
    /// The target to follow
    /// </summary>
    public Transform followTarget;

    /// <summary>
    /// The transform is cached in Start, so Update runs only after Start has set it.
    /// </summary>
    void Start()
    {
        // followTarget must be set right after Instantiate; WormController sets it in the same
        // frame.
        thisTransform = transform;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Move by target position minus this gameobject's position to get an overall vector
        toFollow = followTarget.position - thisTransform.position;

        // The transform moves
        thisTransform.position = followTarget.position - toFollow.normalized * followDistance;
    }
}
