using UnityEngine;

/// <summary>
/// Class that handles the spawned numbers for the worm
/// </summary>
public class WormNumberController : MonoBehaviour
{
    /// <summary>
    /// The number used to let the worm grow as well as show
    /// </summary>
    public int number;
    /// <summary>
    /// The minimum number to spawn
    /// </summary>
    public int min = 1;
    /// <summary>
    /// The object sequence component on this gameobject to reflect number on 
    /// </summary>
    public EduUtils.Visual.ObjectSequence thisObjectSequence;
	// Use this for initialization
	void Start ()
    {
        // Choose a random number from the given min
        number = Random.Range(min, thisObjectSequence.children.Length);
        // Reflect
        thisObjectSequence.setCurrentChildIndex(number);
    }
}
