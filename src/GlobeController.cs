using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

/// <summary>
/// Class that hold a globe's logic
/// </summary>
public class GlobeController : MonoBehaviour
{
    /// <summary>
    /// The effect prefab to instantiate when AI wins this globe and send to another player \ AI globe
    /// </summary>
    public GameObject redEffectObjectPrefab;
    /// <summary>
    /// The effect prefab to instantiate when this globe is being sent to another globe from another globe
    /// </summary>
    public GameObject greenEffectObjectPrefab;
    /// <summary>
    /// The main script's instance
    /// </summary>
    public GlobeGame mainScript;
    /// <summary>
    /// The globe's object sequence
    /// </summary>
    public EduUtils.Visual.ObjectSequence globe;
    /// <summary>
    /// The number's component object sequences and gameobjects
    /// </summary>
    public EduUtils.Visual.MultiDimensionalSpriteArray[] numbers;
    /// <summary>
    /// The clickable parts gameobjects
    /// </summary>
    public GameObject[] partsToClick;
    /// <summary>
    /// The select collider gameobject
    /// </summary>
    public GameObject selectCollider;
    /// <summary>
    /// Whether this globe belongs to the player
    /// </summary>
    public bool isPlayersGlobe;
    /// <summary>
    /// The globe's number to show
    /// </summary>
    public int globeNumber;
    /// <summary>
    /// The time to wait between increases of the globe number
    /// </summary>
    public float numberIncreaseTimer = 1.0f;
    /// <summary>
    /// The time passed to use with numberTimeIncrease
    /// </summary>
    float timePassed;
    /// <summary>
    /// The amount to increse by
    /// </summary>
    public int increaseAmount = 1;

    /// <summary>
    /// Determine whether this globe can be clicked and be the select target
    /// </summary>
    [HideInInspector]
    public bool canSelectColliderClick;
    /// <summary>
    /// Is this part of the globe clickable
    /// </summary>
    [HideInInspector]
    public bool canPartClick = true;
    /// <summary>
    /// Temporary value that holds the number to send to string on any first click on a part 
    /// </summary>
    int numberToSend;

    // Use this for initialization
    void Start ()
    {
        // Reflact on number
        RefreshNumbers();

        // Enable all part colliders
        foreach (GameObject part in partsToClick)
        {
            // Each part raises PartClicked through its own MouseEventSystem; the event is added,
            // not replaced, so running Start twice would subscribe the handler twice.
            part.GetOrAddComponent<MouseEventSystem>().MouseEvent += PartClicked;
        }

        // Enable the select collider
        selectCollider.GetOrAddComponent<MouseEventSystem>().MouseEvent += SelectColliderClicked;
    }

    /// <summary>
    /// Use this to update the numbers after increses or changes
    /// </summary>
    public void RefreshNumbers()
    {
        // 3-digit number
        if (globeNumber >= 100)
        {
            // Enable third digit object if not enabled
            if (!numbers[globe.CurrentChildIndex][2].gameObject.activeSelf)
            {
                // The digit arrays are indexed by the globe's current look (CurrentChildIndex), so
                // every colour variant keeps its own digit objects and only the shown set is
                // updated.
                numbers[globe.CurrentChildIndex][2].gameObject.SetActive(true);
            }
            // Reflact third digit on number
            numbers[globe.CurrentChildIndex][2].setCurrentChildIndex(globeNumber / 100);

            // Get the last two digits
            int lastTwo = globeNumber % 100;

            // Reflact second digit on number
            numbers[globe.CurrentChildIndex][1].setCurrentChildIndex(lastTwo / 10);
            // Reflact first digit on number
            numbers[globe.CurrentChildIndex][0].setCurrentChildIndex(lastTwo % 10);
        }
        // 2-digit numnber or 1
        else
        {
            // Disable third digit object if enabled
            if (numbers[globe.CurrentChildIndex][2].gameObject.activeSelf)
            {
                // Numbers are capped at 31 elsewhere, but this branch still shows a hundreds
                // digit, e.g. 123 gives 1, 2, 3.
                numbers[globe.CurrentChildIndex][2].gameObject.SetActive(false);
            }

            // 2-digit number
            if(globeNumber >= 10)
            {
                // Enable second digit object if not enabled
                if (!numbers[globe.CurrentChildIndex][1].gameObject.activeSelf)
                {
                    numbers[globe.CurrentChildIndex][1].gameObject.SetActive(true);
                }

                // Reflact second digit on number
                numbers[globe.CurrentChildIndex][1].setCurrentChildIndex(globeNumber / 10);

                // Reflact first digit on number
                numbers[globe.CurrentChildIndex][0].setCurrentChildIndex(globeNumber % 10);
            }
            else
            {
                // Disable second digit object if enabled
                if (numbers[globe.CurrentChildIndex][1].gameObject.activeSelf)
                {
                    // Zero and negative values land here; the first digit is set straight from
                    // globeNumber with no clamping.
                    numbers[globe.CurrentChildIndex][1].gameObject.SetActive(false);
                }

                // Reflact first digit on number
                numbers[globe.CurrentChildIndex][0].setCurrentChildIndex(globeNumber);
            }
        }
    }

    /// <summary>
    /// Called when select collider is clicked
    /// </summary>
    /// <param name="target">The gameobject that was affected by the click (usually the gameobject that has the eventsystem)</param>
    /// <param name="type">The mouse event type performed (Up,Down,Moved)</param>
    private void SelectColliderClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.UP && mainScript.canClick && canSelectColliderClick)
        {
            // The globe's index comes from the parent object's name after the first underscore, so
            // select colliders must sit under objects named like "Globe_3"; any other name makes
            // int.Parse throw.
            int toSend = int.Parse(target.transform.parent.name.Split(new char[] { '_' })[1]);

            // Because select collider is enabled on next globe after the clicked globe, make sure to not send it back to original globe
            if (toSend != mainScript.senderIndex)
            {
                // Remove the points from sender
                mainScript.RemovePoints();

                // Instantiate the green effect
                GameObject greenEffect = Instantiate(greenEffectObjectPrefab, mainScript.globeControllers[mainScript.senderIndex].transform.position, Quaternion.identity);
                // The effect faces this globe's position but moves to the clicked target's
                // position; both are the same only when the select collider sits at the globe's
                // centre.
                greenEffect.transform.LookAt2D(transform.position);

                // Transform the green effect to the clicked globe position
                greenEffect.transform.DOMove(target.transform.position, 2.0f, false).SetEase(Ease.Linear).OnComplete(()=> 
                {
                    // Points are taken from the sender at once, but the receiver is only credited
                    // here, two seconds later, once the tween finishes.
                    EffectMoveDone(greenEffect);
                });

                // Prevent from clicking on other parts
                mainScript.canClick = false;
            }
        }
    }

    /// <summary>
    /// Called when the sent effect finishes animation
    /// </summary>
    /// <param name="greenEffect">The instantiated sent effect</param>
    private void EffectMoveDone(GameObject greenEffect)
    {
        // Destroy effect
        Destroy(greenEffect);

        // Game ended
        if (mainScript.isEnd)
        {
            // If the game ended while the effect was flying, the sent points are lost and the
            // select colliders are left as they were.
            return;
        }

        // Disable all the select colliders and get the sent amount from click on the part
        int toRemove = mainScript.DisableSelectColliders();

        // Something is wrong
        if (toRemove < 0)
        {
            // DisableSelectColliders returns -1 when no send is pending, e.g. a second effect
            // arriving after the first one already consumed numberToSend.
            return;
        }

        // Is the globe is the player's

        if (isPlayersGlobe)
        {
            // Increase by sent amount
            globeNumber += toRemove;

            // Max 31
            if (globeNumber > 31)
            {
                // Globe values never go above 31 anywhere in either game.
                globeNumber = 31;
            }
            RefreshNumbers();

            // Enable clicking
            mainScript.canClick = true;
        }
        // Globe is AI's
        else
        {
            
            // Decrease by sent amount
            globeNumber -= toRemove;
            // If number is negative, the player won the globe
            if (globeNumber <= 0)
            {
                // Child 0 is the player's globe look and child 1 the AI's, matching the reset in
                // GlobeGame.GoodEffectDone.
                globe.setCurrentChildIndex(0);

                // Play good sound
                mainScript.sManager.Play(mainScript.goodFXClip);

                // Some green smoke when player wins the globe
                Instantiate<EduUtils.Visual.ParticleSystemCleaner>(mainScript.greenSmokeEffectPrefab, transform.position, Quaternion.identity).ParticleSystemDone += GreenSmokeEffectDone;

                // Globe is player's now
                isPlayersGlobe = true;

                // Reverse number to positive
                globeNumber *= -1;

                // Max 31
                if (globeNumber > 31)
                {
                    // Flipping the sign turns the overshoot into the new owner's value: AI 5 hit
                    // by 8 gives -3, so the player gets 3; exactly 0 gives 0.
                    globeNumber = 31;
                }                
            }
            // Refect number
            RefreshNumbers();

            // Check for win and if not, do nothing
            if (!mainScript.CheckForWin())
            {
                // Let player click if the game didn't end
                mainScript.canClick = true;
            }
        }
    }

    /// <summary>
    /// Called after green smoke effect finishes if player won the globe from AI
    /// </summary>
    /// <param name="target">The gameobject of the effect</param>
    private void GreenSmokeEffectDone(ParticleSystemEvent target)
    {
        // Redrawn after the smoke because the digits shown depend on the globe's current look,
        // which changed when the globe was won.
        RefreshNumbers();
    }

    /// <summary>
    /// Called when a part is clicked
    /// </summary>
    /// <param name="target">The gameobject that was affected by the click (usually the gameobject that has the eventsystem)</param>
    /// <param name="type">The mouse event type performed (Up,Down,Moved)</param>
    void PartClicked(GameObject target, MouseEventType type)
    {
        // Only Up events count, so pressing and dragging off the part sends nothing.
        if (type == MouseEventType.UP && isPlayersGlobe && mainScript.canClick && canPartClick)
        {
            // Enable the marking on clicked part
            target.GetComponent<SpriteRenderer>().enabled = true;
            // The part's mark uses its own renderer and that of its first child;
            // DisableSelectColliders clears both together.
            target.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;

            // Globes around will send half (rounded up) of the player's current number
            numberToSend = 0;
            // Half rounded up: 7 sends 4 and keeps 3, and 1 sends 1 and leaves the globe at 0.
            numberToSend = Mathf.CeilToInt(globeNumber * 0.5f);

            // Play Click sound
            mainScript.sManager.Play(mainScript.clickFXClip);

            // Enable the colliders on other globes around
            mainScript.EnableSelectColliders(int.Parse(transform.name.Split(new char[] { '_' })[1]), numberToSend);
        }
    }

    /// <summary>
    /// Every globe, the player's and the AI's alike, grows by increaseAmount every
    /// numberIncreaseTimer seconds up to 31.
    /// </summary>
    void Update()
    {
        // Game ended
        if (mainScript.isEnd)
        {
            // Growth stops once the game ends and starts again after a reset clears isEnd.
            return;
        }

        // Keep the timer to increase the globe number
        timePassed += Time.deltaTime;

        // When timePassed is more than timer
        if(timePassed >= numberIncreaseTimer)
        {
            // Reset to zero rather than subtracting the interval, so time beyond the interval is
            // dropped and growth can lag slightly at low frame rates.
            timePassed = 0.0f;
            // Increase by 1
            globeNumber += increaseAmount;
            // Max 31
            if (globeNumber > 31)
            {
                // Same 31 cap as everywhere else.
                globeNumber = 31;
            }
            // Reflact
            RefreshNumbers();
        }
    }
}
