using UnityEngine;

/// <summary>
/// Class that handles worm obstacle generation \ number assignment
/// </summary>
public class WormObstacleController : MonoBehaviour
{
    /// <summary>
    /// The number that represents bad
    /// </summary>
    public int number;
    /// <summary>
    /// The object sequence component on this gameobject to reflect number on 
    /// </summary>
    public EduUtils.Visual.ObjectSequence thisObjectSequence;
    /// <summary>
    /// The two digits object sequences component on this gameobject to reflect number on 
    /// </summary>
    public EduUtils.Visual.ObjectSequence[] numberObjectSequences;
	// Use this for initialization
	void Start ()
    {
        // Boundind
        if(number < 1)
        {
            // Obstacle numbers are clamped to 1..31 so they stay within the worm's range and the
            // two-digit display.
            number = 1;
        }
        if (number > 31)
        {
            // A value of 10 or more needs the tens digit object to be active already, because this
            // branch never turns it on.
            number = 31;
        }

        // 1-digit
        if(number < 10)
        {
            // Disable second digit for not showing
            numberObjectSequences[1].gameObject.SetActive(false);

            // Reflact first digit on number
            numberObjectSequences[0].setCurrentChildIndex(number);

            // Move first object gameobject to 0,0,0
            numberObjectSequences[0].transform.localPosition = Vector3.zero;
        }
        else
        {
            // Reflact second digit on number
            numberObjectSequences[1].setCurrentChildIndex(number / 10);

            // Reflact first digit on number
            numberObjectSequences[0].setCurrentChildIndex(number % 10);
        }
	}
}
