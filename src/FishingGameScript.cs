/*
 * Runs a place-value fishing round. The pelican shows a number from 11 to 31, never 20 or 30. Fish
 * picked by GetGoodFishsRnd get 10, 20, 30 and the number's unit digit, and the other fish get
 * single digits. After two fish are clicked, DoCheck builds an "X + Y" string with the larger
 * value first and compares it with the string built from the pelican's number. MyEquation holds
 * the target at index 0 and the guess at index 1, and canClick blocks input while animations and
 * checks run. A correct pair leads to PutQ or the end of the game, and a wrong pair costs a life.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FishingGameScript : MainGameScript
{
    #region Audio Clip Region

    public AudioClip GoodFX;

    public AudioClip BadFX;

    public AudioClip ClickFX;

    #endregion
    /// <summary>
    /// Because this is a struct, the default Equals compares the eq strings by value, which is how
    /// DoCheck matches two equations built separately.
    /// </summary>
    public struct Equation
    {
        public String eq;
    }

    public LifeHUD lifeHud;
    
    public ObjectSequenceNumberDisplay[] FishNumbers;
    public ObjectSequenceNumberDisplay PelicanNumber;
    private Randomizer PelicanNumberRnd;

    public ObjectSequence[] FishSequence;
    public ParticleSystemCleaner StarsFX;

    private Randomizer GetGoodFishsRnd;
    private Randomizer BadFishNumberRnd;
    
    private int goodFishIndex;
    private int pelicanNumberIndex;
    private int badFishNumberIndex;
    private GameObject[] FishObjects;
    private int UnitIndex;
    private ObjectSequence thisOverTarget;
    
    public ObjectSequence OverTarget;

    public ObjectSequence PelicanHead;

    public Transform JumpPosition;

    public GameObject WhiteBG;

    //Clicked Fish
    private List<ObjectSequence> SelectedFishs = new List<ObjectSequence>();
    private List<ObjectSequenceNumberDisplay> SelectedFishNumbers = new List<ObjectSequenceNumberDisplay>();
    /// <summary>
    /// A value of -1 means no fish is held as the last click; clicking the same fish twice in a row
    /// cancels the selection.
    /// </summary>
    private int lastTargetIndex = -1;
    /// <summary>
    /// Counts the fish selected in the current attempt; DoCheck is scheduled when it reaches 2.
    /// </summary>
    private int maxIndex;

    private List<GameObject> ClickedFish = new List<GameObject>();

    /// <summary>
    /// The number of fish PutQ's first loop fills: earlier passes give multiples of ten and the
    /// last pass gives the unit digit.
    /// </summary>
    private int goodIndexFish = 4;

    //SoundManager
    private SoundManager sManager;
    private SoundClip GoodFXClip;
    private SoundClip BadFXClip;
    private SoundClip ClickFXClip;

    public bool canClick = true;
    /// <summary>
    /// Fish indices that PutQ's first loop fills this round; the filler loop skips them, and they
    /// are cleared after a correct answer.
    /// </summary>
    private List<int> UsedPositions = new List<int>();
    private List<int> MyNumbers = new List<int>();
    
    private Vector3[] FishInitPositions;

    [ReadOnly] public int Asked = 0;
    public int ToAsk;

    //Jump Motion
    public float jPower;
    public float jDuration;

    private int a;
    private int b;
    
    private Randomizer numbRnd;

    //Equation
    private List<Equation> MyEquation = new List<Equation>();
    
    

    
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        
        // Saved so PutQ can put back fish that jumped to JumpPosition in an earlier round.
        FishInitPositions = new Vector3[FishSequence.Length];
        for (int i = 0; i < FishSequence.Length; i++)
        {
            FishInitPositions[i] = FishSequence[i].transform.position;
        }

        GetGoodFishsRnd = new Randomizer(0,FishSequence.Length - 1,true);
        PelicanNumberRnd = new Randomizer(11,31,true);
        numbRnd = new Randomizer(1,9,true);
        FishObjects = new GameObject[FishSequence.Length];
        PutQ();
    }

    private void PutQ()
    {

        MyNumbers.Clear();
        MyEquation.Clear();


        // Skipping 20 and 30 means the pelican number always has a nonzero unit part, so every
        // answer needs a unit-digit fish.
        do
        {
            pelicanNumberIndex = PelicanNumberRnd.getRandom(false);
        } while (pelicanNumberIndex == 20 || pelicanNumberIndex == 30);
        PelicanNumber.setNumber(pelicanNumberIndex);
        // The second digit display's child index is taken as the unit part: for 27, if that index
        // is 7, a is 20 and the target string is "20 + 7".
        UnitIndex = PelicanNumber.numbers[1].CurrentChildIndex;
        a = PelicanNumber.currentNumber - UnitIndex;
        GetEquation(a, UnitIndex);

        // The index is redrawn on each pass: passes 1 to 3 give 10, 20 and 30 with child 0, and
        // pass 4 gives the unit digit with child 2.
        for (int i = 1; i <= goodIndexFish; i++)
        {
            goodFishIndex = GetGoodFishsRnd.getRandom(false);
            if (i >= goodIndexFish)
            {
                FishNumbers[goodFishIndex].setNumber(UnitIndex);
                FishSequence[goodFishIndex].setCurrentChildIndex(2);
                MyNumbers.Add(UnitIndex);
            }
            else
            {
                FishNumbers[goodFishIndex].setNumber(i * 10);
                FishSequence[goodFishIndex].setCurrentChildIndex(0);
                MyNumbers.Add(i * 10);
            }
            UsedPositions.Add(goodFishIndex);
        }

        int RndFirstNumb = 0;
        for (int i = 0; i < FishSequence.Length; i++)
        {
            FishNumbers[i].transform.DOScale(1f, 0f);
            FishSequence[i].transform.position = FishInitPositions[i];
            if (!UsedPositions.Contains(i))
            {

                // Fillers are redrawn until they differ from the unit digit, so no filler holds
                // the unit digit.
                do
                {
                    RndFirstNumb = numbRnd.getRandom(false);
                } while (RndFirstNumb == UnitIndex);
                FishNumbers[i].setNumber(RndFirstNumb);
                FishSequence[i].setCurrentChildIndex(2);
            }
            // This is read after the child index is set, so the click handler attaches to the
            // child that is showing; FishObjects keeps FishNumbers' order so DoFishClick can map a
            // click back to its number.
            FishObjects[i] = FishSequence[i].CurrentChild.gameObject;
        }
        canClick = true;
        ClickedFish.Clear();
        foreach (GameObject go in FishObjects)
        {
            // A correct answer destroys these components in DoCheck, so each round adds new ones
            // here.
            go.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoFishClick;
        }
        
        // Fades out the white cover that DoCheck faded in before calling PutQ.
        WhiteBG.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).OnComplete(() =>
        {
            canClick = true;
            PelicanHead.setCurrentChildIndex(0);
        });
    }

    private Equation GetEquation(int a, int b)
    {
        Equation eq;
        eq = new Equation
        {
            eq = a + " + " + b
        };
        MyEquation.Add(eq);
        return eq;
    }

    private void DoFishClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            int targetIndex = Array.IndexOf(FishObjects, target);
            sManager.Play(ClickFXClip);
            // A second click on the same fish removes its marker and resets the whole selection.
            if (targetIndex == lastTargetIndex)
            {
                Destroy(thisOverTarget.gameObject);
                lastTargetIndex = -1;
                maxIndex = 0;
                ClickedFish.Clear();
                SelectedFishNumbers.Clear();
                SelectedFishs.Clear();
            }
            else
            {
                Vector3 pos = new Vector3(FishObjects[targetIndex].transform.position.x - .1f, FishObjects[targetIndex].transform.position.y - .1f, 0f);
                thisOverTarget = Instantiate(OverTarget, pos, Quaternion.identity);
                ObjectSequence thisFish = FishObjects[targetIndex].transform.parent.GetComponent<ObjectSequence>();
                SelectedFishs.Add(thisOverTarget);
                ClickedFish.Add(target);
                SelectedFishNumbers.Add(FishNumbers[targetIndex]);
                // Child 0 is the look PutQ gives to fish carrying multiples of ten, so the marker
                // frame tells tens fish apart from digit fish.
                if (thisFish.CurrentChildIndex == 0)
                {
                    thisOverTarget.setCurrentChildIndex(0);
                }
                else
                {
                    thisOverTarget.setCurrentChildIndex(1);
                }
                maxIndex++;

                // Input is locked at the second pick, and the check runs one second later so the
                // marker stays visible.
                if (maxIndex >= 2)
                {
                    canClick = false;
                    Invoke(nameof(DoCheck),1f);
                }
                lastTargetIndex = targetIndex;
            }
        }
    }

    private void DoCheck()
    {
        canClick = false;
        foreach (ObjectSequence os in SelectedFishs)
        {
            Destroy(os.gameObject);
        }
        SelectedFishs.Clear();
        maxIndex = 0;

        int MaxNumb;
        int LowNumb;

        // The larger value always goes first, so picking 7 then 20 and picking 20 then 7 both
        // build "20 + 7".
        if (SelectedFishNumbers[0].currentNumber > SelectedFishNumbers[1].currentNumber)
        {
            MaxNumb = SelectedFishNumbers[0].currentNumber;
            LowNumb = SelectedFishNumbers[1].currentNumber;
        }
        else
        {
            MaxNumb = SelectedFishNumbers[1].currentNumber;
            LowNumb = SelectedFishNumbers[0].currentNumber;
        }

        GetEquation(MaxNumb, LowNumb);

        lastTargetIndex = -1;
        
        
        // With a target of "20 + 7", the fish 20 and 7 match; 10 and 7 build "10 + 7" and fail.
        if (MyEquation[0].Equals(MyEquation[1]))
        {
            sManager.Play(GoodFXClip);
            Instantiate(StarsFX, Vector3.zero, Quaternion.identity);
            for (int i = 0; i < ClickedFish.Count; i++)
            {
                ObjectSequence clickfish = ClickedFish[i].transform.parent.GetComponent<ObjectSequence>();
                // Caught fish change from child 0 to 1, or from any other child to 3; the head
                // changes when each jump finishes.
                if (clickfish.CurrentChildIndex == 0)
                {
                    clickfish.setCurrentChildIndex(1);
                }
                else
                {
                    clickfish.setCurrentChildIndex(3);
                }
                
                clickfish.transform.DOJump(JumpPosition.position,jPower,0,jDuration).SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    PelicanHead.setCurrentChildIndex(1);
                });
            }

            lastTargetIndex = -1;
            Asked ++;
            for (int i = 0; i < FishNumbers.Length; i++)
            {
                // Removing the handlers keeps fish from being clicked during the transition; PutQ
                // adds them again.
                Destroy(FishObjects[i].GetComponent<MouseEventSystem>());
                FishNumbers[i].transform.DOScale(0, 0.5f);
                FishNumbers[i].setNumber(0);
            }
            UsedPositions.Clear();
            if (Asked >= ToAsk)
            {
                Invoke(nameof(DoEndGame),1f);
            }
            else
            {
                // The delay lets the jump finish before the white cover fades in and PutQ sets up
                // the next round.
                WhiteBG.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f).SetDelay(jDuration + 1f).OnComplete(PutQ);
            }
        }
        else
        {
            sManager.Play(BadFXClip);
            ClickedFish.Clear();
            PelicanHead.setCurrentChildIndex(2);
            // Dropping the guess lets the next DoCheck append its equation at index 1 again, with
            // the target still at index 0.
            MyEquation.RemoveAt(1); 
            Debug.Log("Bad selection!!!...Try again!");
            // On the last life the method returns before SelectedFishNumbers is cleared, because
            // die ends the game.
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(0);
                return;
            }
            else
            {
                StartCoroutine(HeadAnim());
            }
        }
        SelectedFishNumbers.Clear();
    }

    /// <summary>
    /// Clicks stay locked for 1.5 seconds after a wrong pair while the pelican shows its reaction.
    /// </summary>
    private IEnumerator HeadAnim()
    {
        yield return new WaitForSeconds(1.5f);
        PelicanHead.setCurrentChildIndex(0);
        canClick = true;
    }

    private void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");
        die(1);
    }
}
