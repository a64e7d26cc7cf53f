using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

/// <summary>
/// The main gameController class that holds AI logic as well
/// </summary>
public class GlobeGame : EduUtils.Interface.MainGameScript
{
    /// <summary>
    /// The good fx sound clip
    /// </summary>
    public AudioClip goodFX;
    /// <summary>
    /// The click sound clip
    /// </summary>
    public AudioClip clickFX;
    /// <summary>
    /// Stored instance of the sound manager class
    /// </summary>
    [HideInInspector]
    public EduUtils.Sound.SoundManager sManager;
    /// <summary>
    /// Stored instance of the good FX sound
    /// </summary>
    [HideInInspector]
    public EduUtils.Sound.SoundClip goodFXClip;
    /// <summary>
    /// Stored instance of the click FX sound
    /// </summary>
    [HideInInspector]
    public EduUtils.Sound.SoundClip clickFXClip;
    /// <summary>
    /// The good effect prefab to instantiate when player won the game after enough questions asked
    /// </summary>
    public EduUtils.Visual.ParticleSystemCleaner goodEffectPrefab;
    /// <summary>
    /// The effect that is instantuated when player wins an AI globe
    /// </summary>
    public EduUtils.Visual.ParticleSystemCleaner greenSmokeEffectPrefab;
    /// <summary>
    /// The effect that is instantuated when AI wins a player globe
    /// </summary>
    public EduUtils.Visual.ParticleSystemCleaner redSmokeEffectPrefab;
    /// <summary>
    /// The negative effect instantiated to send to globes
    /// </summary>
    public GameObject redEffectObjectPrefab;
    /// <summary>
    /// The positive effect instantiated to send to globes
    /// </summary>
    public GameObject greenEffectObjectPrefab;
    /// <summary>
    /// References to all the globe controllers
    /// </summary>
    public GlobeController[] globeControllers;
    /// <summary>
    /// The AI's move each fixed amount of timer
    /// </summary>
    public float AIMoveTimer = 5.0f;
    /// <summary>
    /// The amount of questions to ask
    /// </summary>
    public int toAsk = 2;
    /// <summary>
    /// Determines whether the player can click a part or AI
    /// </summary>
    public bool canClick;
    /// <summary>
    /// Determine whether the game ended
    /// </summary>
    public bool isEnd;
    /// <summary>
    /// How many questions were asked?
    /// </summary>
    int asked;
    /// <summary>
    /// The number to send to the selected globe (if player, number of points to remove) (if AI, number of ponits to send to)
    /// </summary>
    [HideInInspector]
    public int numberToSend = -1;
    /// <summary>
    /// The globe index the instigated the process
    /// </summary>
    [HideInInspector]
    public int senderIndex = -1;
    /// <summary>
    /// The temporary value that holds the index of the globe to send points from (AI)
    /// </summary>
    int AIGlobeToAttackIndex;
    /// <summary>
    /// The temporary value that holds the number temporary to send forom an AI globe
    /// </summary>
    int amountToSendValue;

    /// <summary>
    /// The SoundManager is reset before getInstance so that clips added by an earlier game do not
    /// stay registered.
    /// </summary>
    void Start()
    {
        // Prepare the sound manager and make sure there is only one instance
        EduUtils.Sound.SoundManager.reset();
        sManager = EduUtils.Sound.SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // Invoke AIMove to repeat itself
        InvokeRepeating("AIMove", AIMoveTimer, AIMoveTimer);
    }

    /// <summary>
    /// Remove points from sender globe (point that initiated the process)
    /// </summary>
    public void RemovePoints()
    {
        // remove
        globeControllers[senderIndex].globeNumber -= numberToSend;
        // Max
        if (globeControllers[senderIndex].globeNumber > 31)
        {
            // Only the upper bound is clamped here; subtracting numberToSend can never raise the
            // value, so this branch is normally not taken.
            globeControllers[senderIndex].globeNumber = 31;
        }
        // Reflact
        globeControllers[senderIndex].RefreshNumbers();
    }

    /// <summary>
    /// Execute the AI move and decide which point to send"
    /// </summary>
    void AIMove()
    {
        // Get all AI globes only
        List<int> aiGlobeIndexes = new List<int>();
        // AI globes are collected by index so that one can be picked at random; a globe the player
        // has just won stops attacking straight away.
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (!globeControllers[i].isPlayersGlobe)
            {
                aiGlobeIndexes.Add(i);
            }
        }

        // If there are more than 0 AI globes, do the AI logic
        if (aiGlobeIndexes.Count > 0)
        {
            // Randomize a globe to send from
            AIGlobeToAttackIndex = aiGlobeIndexes[Random.Range(0, aiGlobeIndexes.Count)];

            // Trying the rounde down half of the globe's current number to be stable than round up
            amountToSendValue = Mathf.FloorToInt(globeControllers[AIGlobeToAttackIndex].globeNumber * 0.5f);

            // If there is nothing to send, don't do this move
            if (amountToSendValue <= 0)
            {
                // A globe with 1 gives a floor of 0 and skips this turn, so an AI globe is never
                // drained below 1 by its own attack.
                return;
            }
            // Less the resource globe
            globeControllers[AIGlobeToAttackIndex].globeNumber -= amountToSendValue;
            // Points leave the AI globe now; the target only changes when the effect arrives, two
            // seconds later.
            globeControllers[AIGlobeToAttackIndex].RefreshNumbers();

            // Determine the other globe
            int otherGlobeIndex = 1;
            // Needs at least two globes, or this loop never ends. The target can be any globe,
            // including another AI globe, which is then reinforced.
            do
            {
                // Make sure to not roll the same globe to send from
                otherGlobeIndex = Random.Range(0, globeControllers.Length);
            } while (otherGlobeIndex == AIGlobeToAttackIndex);

            // Instantiate the red effect at resouce globe's position
            GameObject redEffect = Instantiate<GameObject>(redEffectObjectPrefab, globeControllers[AIGlobeToAttackIndex].transform.position, Quaternion.identity);
            // Move and do not forget to watch the target
            redEffect.transform.LookAt2D(globeControllers[otherGlobeIndex].transform.position);
            // The target index is captured in the lambda, but amountToSendValue is a field, so if
            // another AIMove runs before this tween ends, the later amount is applied.
            redEffect.transform.DOMove(globeControllers[otherGlobeIndex].transform.position, 2.0f, false).SetEase(Ease.Linear).OnComplete(()=> 
            {
                // The effect is destroyed when it arrives even if the game ended while it was
                // flying.
                EffectMoveDone(redEffect, otherGlobeIndex);
            });
        }
    }

    /// <summary>
    /// Called when the sent effect finishes animation
    /// </summary>
    /// <param name="redEffect">The instantiated sent effect</param>
    private void EffectMoveDone(GameObject redEffect, int otherGlobeIndex)
    {
        // Destroy effect
        Destroy(redEffect);

        // Game ended
        if (isEnd)
        {
            // The sent amount is dropped once the game has ended, since the source globe was
            // already reduced.
            return;
        }

        // If the globe is the player's
        if (globeControllers[otherGlobeIndex].isPlayersGlobe)
        {
            // Less the amount of sent points
            globeControllers[otherGlobeIndex].globeNumber -= amountToSendValue;
            // If the effect of the points sent made the globe number negative, the palyer lost the globe
            if (globeControllers[otherGlobeIndex].globeNumber <= 0)
            {
                // Child 1 is the AI's look; it is set before RefreshNumbers so the digits are
                // drawn on the AI variant.
                globeControllers[otherGlobeIndex].globe.setCurrentChildIndex(1);
                // AI won the globe from player
                Instantiate<EduUtils.Visual.ParticleSystemCleaner>(redSmokeEffectPrefab, globeControllers[otherGlobeIndex].transform.position, Quaternion.identity);

                // Globe is no longer the player's
                globeControllers[otherGlobeIndex].isPlayersGlobe = false;
                // Reverse number
                globeControllers[otherGlobeIndex].globeNumber *= -1;
                // Max 31
                if (globeControllers[otherGlobeIndex].globeNumber > 31)
                {
                    // Sign flip as on the player's side: player 2 hit by 6 becomes an AI globe
                    // with 4.
                    globeControllers[otherGlobeIndex].globeNumber = 31;
                }
                globeControllers[otherGlobeIndex].RefreshNumbers();

                // Has player lost the game?
                if (CheckForLosing())
                {
                    // The last redraw is skipped on loss; the globe was already redrawn just
                    // above.
                    return;
                }
            }
        }
        // If the globe is AI's
        else
        {
            // Increase by the amount sent
            globeControllers[otherGlobeIndex].globeNumber += amountToSendValue;
            // Max 31
            if (globeControllers[otherGlobeIndex].globeNumber > 31)
            {
                // AI reinforcement is also capped at 31.
                globeControllers[otherGlobeIndex].globeNumber = 31;
            }
        }
        // Reflact
        globeControllers[otherGlobeIndex].RefreshNumbers();
    }

    /// <summary>
    /// Enable all select colliders and make it ready for clicking
    /// </summary>
    /// <param name="senderInd">The globe's index that sent the original poitns</param>
    /// <param name="numberReceived">The amount to be sent</param>
    public void EnableSelectColliders(int senderInd, int numberReceived)
    {
        // Every globe, the sender included, gets its select collider on; SelectColliderClicked
        // ignores clicks that point back to the sender.
        senderIndex = senderInd;
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (!globeControllers[i].selectCollider.activeSelf)
            {
                // Parts on other globes are hidden so their colliders cannot take the click meant
                // for the select collider.
                globeControllers[i].selectCollider.SetActive(true);
            }

            // If the globe isn't the sender's
            if (i != senderIndex)
            {
                // Disable parts
                foreach (GameObject part in globeControllers[i].partsToClick)
                {
                    if (part.activeSelf)
                    {
                        part.SetActive(false);
                    }
                }
            }

            // Enable the possible click on globes to send to as well as dsiable from not to click
            globeControllers[i].canSelectColliderClick = true;
            // canPartClick is false on every globe, the sender too, so no second send can start
            // until DisableSelectColliders runs.
            globeControllers[i].canPartClick = false;
        }
        // Stored last; RemovePoints and DisableSelectColliders both read this value.
        numberToSend = numberReceived;
    }

    /// <summary>
    /// Disable all the select colliders and get the number to send from sender
    /// </summary>
    /// <returns>-1 when something is wrong, and the number when the operation succeeded</returns>
    public int DisableSelectColliders()
    {
        // Something is wrong (the global variable holds negative value)
        if (numberToSend < 0)
        {
            // -1 means no send is pending; the value is consumed once and then reset below.
            return -1;
        }

        // Disable all colliders
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (globeControllers[i].selectCollider.activeSelf)
            {
                globeControllers[i].selectCollider.SetActive(false);
            }

            foreach (GameObject part in globeControllers[i].partsToClick)
            {
                if (!part.activeSelf)
                {
                    // Hidden parts on the other globes are shown again, undoing
                    // EnableSelectColliders.
                    part.SetActive(true);
                }
                // Disable mark
                if (part.GetComponent<SpriteRenderer>().enabled)
                {
                    part.GetComponent<SpriteRenderer>().enabled = false;
                    // Clears the mark on the part and on its first child, as set in PartClicked.
                    part.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            
            globeControllers[i].canSelectColliderClick = false;
            globeControllers[i].canPartClick = true;
        }
        int selected = numberToSend;
        // Reset so a second arrival without a new click gets -1 instead of the same amount again.
        numberToSend = -1;
        return selected;
    }

    /// <summary>
    /// Check for win
    /// </summary>
    /// <returns>Whether player won the game or not</returns>
    public bool CheckForWin()
    {
        // An empty globe array counts as a win.
        bool win = true;
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (!globeControllers[i].isPlayersGlobe)
            {
                win = false;
                break;
            }
        }
        // Player won
        if (win)
        {
            // isEnd stops globe growth and cancels effects still in flight.
            isEnd = true;
            // Make sure the user can no longer select globe stuff
            canClick = false;
            // Stop AI Timer
            CancelInvoke();
            // Play good effect
            Instantiate<EduUtils.Visual.ParticleSystemCleaner>(goodEffectPrefab, Vector3.zero, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
        }
        // The caller only restores canClick when this returns false.
        return win;
    }

    /// <summary>
    /// Called when good effect particle system finishes playing
    /// </summary>
    /// <param name="target"></param>
    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // Add 1 question to the question count to see whether the game should reset or actually send a good event
        asked++;
        // One round is counted each time the win effect finishes; toAsk = 2 means two full wins
        // before die(1).
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");

            // Send the good event
            die(1);

            // Stop here
            return;
        }
        // Reset
        globeControllers[0].globe.setCurrentChildIndex(0);
        // Round reset: globe 0 always goes back to the player and all the others to the AI, each
        // with 1 point.
        globeControllers[0].globeNumber = 1;
        globeControllers[0].isPlayersGlobe = true;
        globeControllers[0].RefreshNumbers();

        // Starts at 1 because index 0 was reset above as the player's globe.
        for (int i = 1;  i < globeControllers.Length; i++)
        {
            globeControllers[i].globe.setCurrentChildIndex(1);
            globeControllers[i].globeNumber = 1;
            globeControllers[i].isPlayersGlobe = false;
            globeControllers[i].RefreshNumbers();
        }
        // Make sure the user can select globes
        canClick = true;
        // isEnd is cleared last, after every globe has been reset, so Update growth does not act
        // on half-reset state.
        isEnd = false;

        // AI Moves again
        InvokeRepeating("AIMove", AIMoveTimer, AIMoveTimer);
    }

    /// <summary>
    /// Check whether the player lost the game
    /// </summary>
    /// <returns>Whether player lost the game or not</returns>
    public bool CheckForLosing()
    {
        // Player lost
        bool lost = true;
        // The player loses only when no globe is theirs; with an empty array this also reports a
        // loss.
        for (int i = 0; i < globeControllers.Length; i++)
        {
            if (globeControllers[i].isPlayersGlobe)
            {
                lost = false;
                break;
            }
        }
        if (lost)
        {
            isEnd = true;
            // Make sure the user can no longer select
            canClick = false;
            // Stop the AI
            CancelInvoke();
            // If the AI doesn't send another point to do the switching above, wait until the time passed and execute bad event
            Invoke("EndGameBad", 2);
        }
        // die(0) runs two seconds later through EndGameBad so the red smoke can play first.
        return lost;
    }

    /// <summary>
    /// Send the bad event
    /// </summary>
    public void EndGameBad()
    {
        Debug.Log("END GAME BAD");
        // 0 reports a loss and 1 a win, as used in both games.
        die(0);
    }
}
