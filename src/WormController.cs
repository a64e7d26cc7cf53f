using UnityEngine;
using DG.Tweening;
using EduUtils.Events;

/// <summary>
/// The green worm controller
/// </summary>
public class WormController : EduUtils.Interface.MainGameScript
{
    /// <summary>
    /// The good sound clip
    /// </summary>
    public AudioClip goodFxSound;
    /// <summary>
    /// The bad sound clip
    /// </summary>
    public AudioClip badFxSound;
    /// <summary>
    /// Temporary stored instance of the SoundManager class
    /// </summary>
    EduUtils.Sound.SoundManager sManager;
    /// <summary>
    /// Temporary stored instance of the goodFx sound clip
    /// </summary>
    EduUtils.Sound.SoundClip goodFXClip;
    /// <summary>
    /// Temporary stored instance of the badFx sound clip
    /// </summary>
    EduUtils.Sound.SoundClip badFXClip;
    /// <summary>
    /// The effect that is instantinated when player hits an obstacle with a bad number. Kind like the little explosions
    /// </summary>
    public EduUtils.Visual.ParticleSystemCleaner poofEffectPrefab;
    /// <summary>
    /// A circle to spawn as a point for the worm to attach it's body on and grow
    /// </summary>
    public GameObject circlePrefab;
    /// <summary>
    /// The number used to show on mouth
    /// </summary>
    int number;
    /// <summary>
    /// The numbers object sequences on mouth
    /// </summary>
    public EduUtils.Visual.ObjectSequence[] numbers;

    /// <summary>
    /// Whether the game ended or not
    /// </summary>
    public bool isEnd;

    /// <summary>
    /// Random number used for answers
    /// </summary>
    EduUtils.GameUtil.Randomizer rndNumber;

    /// <summary>
    /// Temporary stored mouse position
    /// </summary>
    Vector3 mousePosition;
    /// <summary>
    /// The transform of the gameobject that holds this script
    /// </summary>
    Transform thisTransform;
    /// <summary>
    /// The speed of the mouse drag
    /// </summary>
    public float moveSpeed = 0.1f;

    /// <summary>
    /// The last spehere spawned by this worm to be used as a follow target for the next sphere
    /// </summary>
    Transform lastCircle;
    /// <summary>
    /// The background that slides down when player stays still (killed when player losses)
    /// </summary>
    public DOTweenAnimation bgAnimation;

    void Awake ()
    {
        thisTransform = transform;

        // Last circle is the head
        lastCircle = thisTransform;

        // Ready to trigger
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += WormController_TriggerEntered;
    }

    private void Start()
    {
        EduUtils.Sound.SoundManager.reset();
        sManager = EduUtils.Sound.SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFxSound, "SFX");
        badFXClip = sManager.addSound(badFxSound, "SFX");
    }

    /// <summary>
    /// called when worm's head trigger entered another collider
    /// </summary>
    /// <param name="eventTarget">The sytem that registered the trigger event</param>
    /// <param name="other">The collider that triggered entered with the event system</param>
    private void WormController_TriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // If the player hits an obstacle
        if (other.tag == "obstacle")
        {
            // Play bad sound
            sManager.Play(badFXClip);
            // Obstacles and numbers are told apart only by their tag strings, "obstacle" and
            // "number".
            Debug.Log("BAD OBSTACLE HIT");
            
            // Spawn an effect
            Instantiate<EduUtils.Visual.ParticleSystemCleaner>(poofEffectPrefab, other.transform.position, Quaternion.identity);
            
            WormObstacleController obstalceController = other.gameObject.GetComponent<WormObstacleController>();
            int minus = obstalceController.number;
            // If number is greater than user's number, the user's number will be 0 and the body will splode
            if (number < obstalceController.number)
            {
                // Only as many segments as the worm has are removed: worm 3 hitting obstacle 7
                // removes 3 and leaves 0.
                minus = number;
                number = 0;
            }
            // Else, just less the obstacle's number and kill enough parts
            else
            {
                number -=  obstalceController.number;
            }
            
            // Reflact number
            UpdateNumber();
            

            // One segment per point, so the segment count stays equal to number and the loop never
            // reaches the head.
            for (int i = 0; i < minus; i++)
            {
                // Kill last circle
                TailController circleController = lastCircle.gameObject.GetComponent<TailController>();
                // Walks back up the chain; after the last segment is removed lastCircle is the
                // head again.
                lastCircle = circleController.followTarget;
                Destroy(circleController.gameObject);
            }

            // Kill obstacle anyway
            Destroy(other.gameObject);

            // If number is zero, make user lose the game
            if (number == 0)
            {
                // isEnd stops movement in Update before die(0) reports the loss.
                isEnd = true;

                // When backgorund is sliding down on long stay, kill it when player loses
                bgAnimation.DOKill();

                Debug.Log("END GAME BAD");
                die(0);    
            }            
        }
        // If the player hits a number
        else if (other.tag == "number")
        {
            // Play good sound
            sManager.Play(goodFXClip);

            WormNumberController numberController = other.gameObject.GetComponent<WormNumberController>();
            int remaining = numberController.number;
            // Increase by number spwan
            number += numberController.number;

            // If number is greater than max, get the different respectively and spawn only that amount to get back to 31 points
            if (number > 31)
            {
                // Only the part that fits under 31 becomes segments: at 28 eating 6, remaining is
                // 6 - (34 - 31) = 3.
                remaining = numberController.number - (number - 31);
                number = 31;
            }

            // Reflact number
            UpdateNumber();

            // Each new segment follows the previous lastCircle, forming a chain back to the head.
            for (int i = 0; i < remaining; i++)
            {
                // Spawn a circle above the last spawned
                Vector3 spawnPosition = new Vector3(lastCircle.position.x - 1.0f, lastCircle.position.y, 0);
                // It starts 1 unit to the left; TailController then pulls it to followDistance
                // from its target.
                GameObject circle = Instantiate<GameObject>(circlePrefab, spawnPosition, Quaternion.identity);

                // Follow the last circle and change the current one to be used as the next amount circle (tail)
                TailController circleController = circle.GetComponent<TailController>();
                circleController.followTarget = lastCircle;
                lastCircle = circle.transform;
            }
            // Kill number
            Destroy(other.gameObject);   
        }
    }

    /// <summary>
    /// Use this to update the number on mouth
    /// </summary>
    void UpdateNumber()
    {
        // 2-digit number vs 1
        if (number < 10)
        {
            if (numbers[1].gameObject.activeSelf)
            {
                numbers[1].gameObject.SetActive(false);
            }
            // Positions are compared exactly as floats; this only works because the same constants
            // are written back below.
            if(numbers[0].transform.localPosition.x != -0.05f)
            {
                numbers[0].transform.localPosition = new Vector3(-0.05f, numbers[0].transform.localPosition.y, 0);
            }

            // Reflect number
            numbers[0].setCurrentChildIndex(number);
        }
        else
        {
            // Second digit object is not enabled but enabled by default
            if (!numbers[1].gameObject.activeSelf)
            {
                // Two digits need the tens object visible and the units digit moved to the right.
                numbers[1].gameObject.SetActive(true);
            }
            if (numbers[0].transform.localPosition.x != 0.095f)
            {
                numbers[0].transform.localPosition = new Vector3(0.095f, numbers[0].transform.localPosition.y, 0);
            }

            // Reflect second digit
            numbers[1].setCurrentChildIndex(number / 10);

            // Reflect first digit
            numbers[0].setCurrentChildIndex(number % 10);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        // Don't do the following things when game ended
        if (isEnd)
        {
            return;
        }

        // Grab mouse position and convert it to a world one even though we know it's going to be the same
        mousePosition = Input.mousePosition;
        // With a perspective camera this z would give the camera's own position; z is zeroed next
        // to keep the worm on the 2D plane.
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        mousePosition.z = 0;

        // Move towards mouse position with a given speed
        thisTransform.position = Vector2.MoveTowards(thisTransform.position, mousePosition, moveSpeed);

        // Look towards target
        thisTransform.LookAt2D(mousePosition);

        // Do the following to limit player movement from going out of screen
        if (thisTransform.position.y < -5)
        {
            // Only y is clamped to ±5; x is kept only by MoveTowards following the mouse.
            thisTransform.position = new Vector3(thisTransform.position.x, -5f, 0);
        }
        if (thisTransform.position.y > 5)
        {
            thisTransform.position = new Vector3(thisTransform.position.x, 5f, 0);
        }
    }

    /// <summary>
    /// If stayed long enough, the player will win the game, tweener handles this
    /// </summary>
    public void EndGame()
    {
        // Meant to be called by a tween event; isEnd is set before die(1), as in the loss path.
        sManager.Play(goodFXClip);
        isEnd = true;

        // When backgorund is sliding down when the player wins, kill it when player wins
        bgAnimation.DOKill();

        Debug.Log("END GAME GOOD");
        die(1);
    }
}
