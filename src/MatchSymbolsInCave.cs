/*
 * Builds a matching game of rocks that hide symbols. PutQ creates rocksToInstantiate pairs of
 * rocks at spaced random spots; both rocks of a pair share a rock look and a symbol, and each
 * symbol is parented to its rock's visible child. The first click highlights a rock, and the
 * second compares the two symbols found by GetSymbolIndex. A match destroys both clicked children
 * and removes their rocks from the list; once the list is empty, a final effect ends with die(1).
 * A mismatch costs a life and may end the game with die(0).
 */
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;


public class MatchSymbolsInCave : MainGameScript {

    public AudioClip goodFX;
    public AudioClip clickFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;
    public int rocksToInstantiate = 25;
    public GameObject symbolPrefab;
    public GameObject rockPrefab;
    public ParticleSystemCleaner matchEffectPrefab;
    public ParticleSystemCleaner goodEffectPrefab;
    public bool canClick;

    private Randomizer rndRock;
    private Randomizer rndSymbol;

    private List<GameObject> rocks;
    private GameObject firstRockClicked;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip clickFXClip;
    private SoundClip badFXClip;

    public void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        PutQ();
    }

    private void PutQ()
    {
        rocks = new List<GameObject>();
        rndRock = new Randomizer(0, 1, false);
        rndSymbol = new Randomizer(0, 15, false);
        for (int i = 0; i < rocksToInstantiate; i++)
        {
            Vector3 rockPos = GetRockCoords();
            GameObject rock = Instantiate(rockPrefab, rockPos, Quaternion.identity);
            ObjectSequence rockSequence = rock.GetComponent<ObjectSequence>();
            // When a randomizer reports no numbers left, it is reset before drawing, so any number
            // of pairs can keep drawing.
            if (!rndRock.randomRule.hasNumbersLeft())
            {
                rndRock.randomRule.Reset();
            }
            rockSequence.setCurrentChildIndex(rndRock.getRandom(false));
            GameObject symbol = Instantiate(symbolPrefab, rockPos, Quaternion.identity);
            // Parenting the symbol to the visible child lets GetSymbolIndex find it under the
            // clicked object. Destroying that child also removes the symbol.
            symbol.transform.parent = rockSequence.CurrentChild.transform;
            ObjectSequence symbolSequence = symbol.GetComponent<ObjectSequence>();
            // The listener sits on the child, so RockClicked receives the child. The rocks list
            // holds the parent, which is why removal uses transform.parent.
            rockSequence.CurrentChild.GetOrAddComponent<MouseEventSystem>().MouseEvent += RockClicked;
            if (!rndSymbol.randomRule.hasNumbersLeft())
            {
                rndSymbol.randomRule.Reset();
            }
            symbolSequence.setCurrentChildIndex(rndSymbol.getRandom(false));
            rocks.Add(rock);

            Vector3 rockPos2 = GetRockCoords();
            GameObject rock2 = Instantiate(rockPrefab, rockPos2, Quaternion.identity);
            ObjectSequence rockSequence2 = rock2.GetComponent<ObjectSequence>();
            // The second rock copies the first rock's look and symbol index, which is what makes
            // the two a pair.
            rockSequence2.setCurrentChildIndex(rockSequence.CurrentChildIndex);
            GameObject symbol2 = Instantiate(symbolPrefab, rockPos2, Quaternion.identity);
            symbol2.transform.parent = rockSequence2.CurrentChild.transform;
            ObjectSequence symbolSequence2 = symbol2.GetComponent<ObjectSequence>();
            rockSequence2.CurrentChild.GetOrAddComponent<MouseEventSystem>().MouseEvent += RockClicked;
            symbolSequence2.setCurrentChildIndex(symbolSequence.CurrentChildIndex);
            rocks.Add(rock2);
        }
        canClick = true;
    }

    private Vector3 GetRockCoords()
    {
        Vector3 randomPosition = Vector3.zero;
        bool recalculate;
        do
        {
            // Positions are redrawn until none lies within sqrt(3.3), about 1.82 units, of a rock
            // already in the list. The loop has no attempt limit.
            randomPosition = new Vector3(Random.Range(-6.44f, 6.74f), Random.Range(6.8f, 30f), 0f);
            recalculate = false;
            foreach (GameObject rock in rocks)
            {
                Vector3 diff = rock.transform.position - randomPosition;
                float sqrLen = diff.sqrMagnitude;
                // Comparing squared lengths skips the square root; 3.3 is a squared distance.
                if (sqrLen < 3.3f)
                {
                    recalculate = true;
                    break;
                }
            }
        } while (recalculate);
        return randomPosition;
    }

    private void RockClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            if (firstRockClicked == null)
            {
                sManager.Play(clickFXClip);
                firstRockClicked = target;
                target.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 0.95686275f);
            }
            else
            {
                // Clicking the highlighted rock a second time just deselects it, with no life
                // lost.
                if (target != firstRockClicked)
                {
                    int fSymbolIndex = GetSymbolIndex(firstRockClicked.transform);
                    int sSymbolInedx = GetSymbolIndex(target.transform);
                    // A value of -1 means no direct child with "symbols" in its name was found,
                    // and it never counts as a match.
                    if ((fSymbolIndex != -1 &&
                        sSymbolInedx != -1) &&
                        (fSymbolIndex == sSymbolInedx))
                    {
                        Debug.Log("GOOD CLICK");
                        sManager.Play(goodFXClip);
                        Instantiate(matchEffectPrefab, firstRockClicked.transform.position, Quaternion.identity);
                        rocks.Remove(firstRockClicked.transform.parent.gameObject);
                        Destroy(firstRockClicked);
                        Instantiate(matchEffectPrefab, target.transform.position, Quaternion.identity);
                        rocks.Remove(target.transform.parent.gameObject);
                        Destroy(target);
                        // Each match removes two entries, so the count reaches zero only after
                        // every pair is found.
                        if (rocks.Count == 0)
                        {
                            Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
                        }
                    }
                    else
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        if (lifeHUD.decreaseLifes() <= 0)
                        {
                            //End game BAD!
                            canClick = false;
                            Debug.Log("END GAME BAD!");
                            die(0);
                            // This returns before the selection is cleared below; canClick being
                            // false already blocks further clicks.
                            return;
                        }
                        else
                        {
                            firstRockClicked.GetComponent<SpriteRenderer>().color = Color.white;
                        }
                    }
                }
                firstRockClicked = null;
                // Destroy takes effect at the end of the frame, so a just-matched target can still
                // be recoloured here.
                target.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    private int GetSymbolIndex(Transform target)
    {
        int index = -1;
        // Only direct children are searched.
        foreach (Transform t in target)
        {
            if (t.name.Contains("symbols"))
            {
                index = t.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex;
                break;
            }
        }
        return index;
    }

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD");
        canClick = false;
        die(1);
    }

}
