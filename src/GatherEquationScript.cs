/*
 * Runs an addition quiz. PutQ draws a new sum a + b, shows both terms and the matching goat and
 * kid line images, and places a Cadru frame over the result slot to fill. Pad clicks go through
 * TypeResult, which writes one digit for a result under 10 or two digits otherwise, then calls
 * CheckResult. A correct answer clears the board and either asks again or ends the game with
 * die(1). A wrong answer costs a life, resets the slot, and ends with die(0) once lives run out.
 * canClick gates all input and is cleared during animations, and numIndex tracks which result
 * digit is next.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

public class GatherEquationScript : MainGameScript
{
    public AudioClip ClickFX;
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public LifeHUD lifeHud;
    public Transform MyEquation;
    public ParticleSystemCleaner StarsFX;
    public ObjectSequenceNumberDisplay[] Numbers;
    public ObjectSequence GoatLinesSequence;
    public ObjectSequence KidLinesSequence;
    public GameObject ReloadButton;
    public GameObject[] NumPad;
    public GameObject Cadru;

    ObjectSequence[] NumPadNumbers;
    Randomizer FirstNumberRandom;
    Randomizer SecondNumberRandom;

    int Number_1, Number_2, resultNumber;
    public float moveIndex;
    Vector3 FirstTermNumberPosition;
    Vector3 ResultTermNumberPostion;
    SpriteRenderer[] EquationSprites;
    public GameObject Goat;
    public GameObject kid;
    GameObject cadruObj;

    public bool canClick;
    [ReadOnly]
    public int Asked;
    public int ToAsk;

    SoundManager sManager;
    SoundClip clickFXClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    List<string> UsedEquations = new List<string>();
    string equation;
    int numIndex;

    void Start()
    {
        // The sound manager is reset before the three clips are registered on its "SFX" channel.
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        clickFXClip = sManager.addSound(ClickFX, "SFX");
        goodFXClip = sManager.addSound(GoodFX, "SFX");
        badFXClip = sManager.addSound(BadFX, "SFX");

        FirstNumberRandom = new Randomizer(1, 15, true);
        SecondNumberRandom = new Randomizer(1, 5, true);
        NumPadNumbers = new ObjectSequence[NumPad.Length];

        // Stores the original positions of the second digit of the first term and of the result.
        // PutQ restores them before SetPosition shifts them again, so the shifts do not accumulate
        // over questions.
        FirstTermNumberPosition = Numbers[0].numbers[1].transform.localPosition;
        ResultTermNumberPostion = Numbers[2].numbers[1].transform.localPosition;

        EquationSprites = MyEquation.GetComponentsInChildren<SpriteRenderer>();

        // Hides the equation sprites and their children at once (duration 0); PutQ fades them in.
        for (int i = 0; i < EquationSprites.Length; i++)
        {
            EquationSprites[i].DOFade(0, 0f);
            SpriteRenderer[] elem = EquationSprites[i].GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < elem.Length; j++)
            {
                elem[j].DOFade(0, 0f);
            }
        }

        // Pad key i shows digit i, so a key's index and its shown child index both equal the digit
        // it types.
        for (int i = 0; i < NumPadNumbers.Length; i++)
        {
            NumPadNumbers[i] = NumPad[i].transform.GetChild(0).GetComponent<ObjectSequence>();
            NumPadNumbers[i].setCurrentChildIndex(i);
            NumPad[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += TypeResult;
        }

        // All digit displays start at scale 0 until PutQ or typing reveals them.
        for (int i = 0; i < Numbers.Length; i++)
        {
            for (int j = 0; j < Numbers[i].numbers.Length; j++)
            {
                Numbers[i].numbers[j].transform.DOScale(0, 0f);
            }
        }
        ReloadButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoResset;
        PutQ();
        StartCoroutine(NumbersDisplay());
    }

    void DoResset(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && canClick)
        {
            sManager.Play(clickFXClip);
            // Typing restarts from the first slot: the tens digit for a two-digit result, the
            // units digit otherwise. The frame is recreated there.
            numIndex = 0;
            for (int i = 0; i < Numbers[2].numbers.Length; i++)
            {
                Numbers[2].numbers[i].transform.DOScale(0, 0f);
            }
            Destroy(cadruObj);
            if (resultNumber < 10)
            {
                cadruObj = Instantiate(Cadru, Numbers[2].numbers[1].transform.position, Quaternion.identity);
            }
            else
            {
                cadruObj = Instantiate(Cadru, Numbers[2].numbers[0].transform.position, Quaternion.identity);
            }
            cadruObj.transform.parent = MyEquation;


        }
    }

    void PutQ()
    {
        Goat.transform.parent.transform.DOMoveX(-6.4f, 0.5f);
        kid.transform.parent.transform.DOMoveX(7.67f, 0.5f);

        // Redraws until the sum is below 20, has not been asked before, and the first term is
        // larger. For example, 7 + 3 is accepted once, 3 + 7 is rejected because 3 <= 7, and a
        // second 7 + 3 is rejected because its string is already in UsedEquations.
        do
        {
            Number_1 = FirstNumberRandom.getRandom(false);
            Number_2 = SecondNumberRandom.getRandom(false);
            resultNumber = Number_1 + Number_2;
            equation = Number_1.ToString() + " + " + Number_2.ToString();

        }
        while (resultNumber >= 20 || UsedEquations.Contains(equation) || Number_1 <= Number_2);
        UsedEquations.Add(equation);
        Numbers[0].setNumber(Number_1);
        Numbers[1].setNumber(Number_2);
        Numbers[2].setNumber(resultNumber);

        // Reveals every display except the last one, the result, which stays hidden until digits
        // are typed.
        for (int i = 0; i < Numbers.Length - 1; i++)
        {
            for (int j = 0; j < Numbers[i].numbers.Length; j++)
            {
                Numbers[i].numbers[j].transform.DOScale(1, 0.3f);
            }
        }

        Numbers[0].numbers[1].transform.localPosition = FirstTermNumberPosition;
        Numbers[2].numbers[1].transform.localPosition = ResultTermNumberPostion;

        // Line images are indexed from 0, so a term of n shows child n - 1.
        GoatLinesSequence.setCurrentChildIndex(Number_1 - 1);
        KidLinesSequence.setCurrentChildIndex(Number_2 - 1);

        SetPosition();
        canClick = true;

        for (int i = 0; i < EquationSprites.Length; i++)
        {
            EquationSprites[i].DOFade(1, 0.5f);
            SpriteRenderer[] elem = EquationSprites[i].GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < elem.Length; j++)
            {
                elem[j].DOFade(1, 0.5f);
            }
        }

    }

    void SetPosition()
    {
        if (Number_1 < 10)
        {
            Numbers[0].numbers[1].transform.localPosition = new Vector3(Numbers[0].numbers[1].transform.localPosition.x - moveIndex, Numbers[0].numbers[1].transform.localPosition.y, 0f);
        }
        if (resultNumber < 10)
        {
            Numbers[2].numbers[1].transform.localPosition = new Vector3(Numbers[2].numbers[1].transform.localPosition.x - moveIndex, Numbers[2].numbers[1].transform.localPosition.y, 0f);
            cadruObj = Instantiate(Cadru, Numbers[2].numbers[1].transform.position, Quaternion.identity);
        }
        else
        {
            cadruObj = Instantiate(Cadru, Numbers[2].numbers[0].transform.position, Quaternion.identity);
        }
        cadruObj.transform.parent = MyEquation;
    }

    /// <summary>
    /// Slides the pad keys up one after another, 0.05 seconds apart, after a 0.3 second wait.
    /// </summary>
    IEnumerator NumbersDisplay()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < NumPad.Length; i++)
        {
            NumPad[i].transform.DOLocalMoveY(-5.016823f, 0.3f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.05f);
        }
    }

    void TypeResult(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && canClick)
        {
            // The clicked key's position in NumPad is the digit it types.
            int targetIndex = System.Array.IndexOf(NumPad, target);
            sManager.Play(clickFXClip);
            // Blocks input during the press animation; input comes back when the key has scaled
            // back to 1.
            canClick = false;
            target.transform.DOScale(0.85f, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                target.transform.DOScale(1, 0.2f).OnComplete(() =>
                {
                    canClick = true;
                    // For a two-digit result, the first key fills the tens slot and moves the
                    // frame to the units slot, and the second fills the units slot. For 12,
                    // pressing 1 and then 2 triggers the check once numIndex reaches 2.
                    if (resultNumber >= 10)
                    {
                        Numbers[2].numbers[numIndex].transform.DOScale(1, 0.2f);
                        Numbers[2].numbers[numIndex].setCurrentChildIndex(NumPadNumbers[targetIndex].CurrentChildIndex);

                        Destroy(cadruObj);
                        cadruObj = Instantiate(Cadru, Numbers[2].numbers[1].transform.position, Quaternion.identity);

                        numIndex++;
                        if (numIndex >= 2)
                        {
                            Destroy(cadruObj);
                            canClick = false;
                            Invoke("CheckResult", 0.5f);
                        }
                    }
                    else
                    {
                        // For a one-digit result, a single key fills the units slot and input
                        // stays blocked until CheckResult decides.
                        canClick = false;
                        Numbers[2].numbers[1].transform.DOScale(1, 0.2f);
                        Numbers[2].numbers[1].setCurrentChildIndex(NumPadNumbers[targetIndex].CurrentChildIndex);
                        Destroy(cadruObj);
                        Invoke("CheckResult", 0.5f);
                    }
                });
            });
        }
    }

    void CheckResult()
    {
        int tResult;
        if (resultNumber >= 10)
        {
            // Rebuilds the typed value from the shown child indexes, which equal the digits. Tens
            // 1 and units 4 give 14.
            tResult = Numbers[2].numbers[0].CurrentChildIndex * 10 + Numbers[2].numbers[1].CurrentChildIndex;
        }
        else
        {
            tResult = Numbers[2].numbers[1].CurrentChildIndex;
        }
        Numbers[2].currentNumber = tResult;

        if (tResult == resultNumber)
        {
            canClick = false;
            numIndex = 0;
            Debug.Log("Good!");
            sManager.Play(goodFXClip);

            // A star effect is spawned at the world origin for each correct answer.
            Instantiate(StarsFX, Vector3.zero, Quaternion.identity);

            for (int i = 0; i < Numbers[2].numbers.Length; i++)
            {
                Numbers[2].numbers[i].transform.DOScale(0, 0.2f).SetDelay(0.7f);
            }
            for (int i = 0; i < Numbers.Length - 1; i++)
            {
                for (int j = 0; j < Numbers[i].numbers.Length; j++)
                {
                    Numbers[i].numbers[j].transform.DOScale(0, 0.3f).SetDelay(0.9f);
                }
            }
            for (int i = 0; i < Goat.transform.childCount; i++)
            {
                Goat.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < kid.transform.childCount; i++)
            {
                kid.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < EquationSprites.Length; i++)
            {
                EquationSprites[i].DOFade(0, 0.5f);
                SpriteRenderer[] elem = EquationSprites[i].GetComponentsInChildren<SpriteRenderer>();
                for (int j = 0; j < elem.Length; j++)
                {
                    elem[j].DOFade(0, 0.5f);
                }
            }
            // The characters slide off-screen here, and PutQ slides them back to -6.4 and 7.67.
            Goat.transform.parent.transform.DOMoveX(-13f, 0.5f);
            kid.transform.parent.transform.DOMoveX(12f, 0.5f);
            Asked++;
            // After ToAsk correct answers the game ends 0.5 seconds later. Otherwise the next
            // question comes after 1 second, once the 0.5 second fades have finished.
            if(Asked >= ToAsk)
            {
                Invoke("DoEndGame", 0.5f);
            }
            else
            {
                Invoke("PutQ", 1f);
            }
        }
        else
        {
            // When the last life is lost, canClick stays false, since TypeResult cleared it, so no
            // further input is taken.
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(0);
            }
            else
            {
                // For a retry, the typed digits are hidden at once and the frame returns to the
                // first slot to fill.
                numIndex = 0;
                for (int i = 0; i < Numbers[2].numbers.Length; i++)
                {
                    Numbers[2].numbers[i].transform.DOScale(0, 0f);
                }
                canClick = true;
                Debug.Log("Bad!...Try again");
                if (resultNumber >= 10)
                {
                    cadruObj = Instantiate(Cadru, Numbers[2].numbers[0].transform.position, Quaternion.identity);
                }
                else
                {
                    cadruObj = Instantiate(Cadru, Numbers[2].numbers[1].transform.position, Quaternion.identity);
                }

                sManager.Play(badFXClip);
            }
        }
    }

    /// <summary>
    /// Reached through Invoke by name from CheckResult; die(1) is the good ending, and die(0)
    /// elsewhere is the bad one.
    /// </summary>
    void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");
        die(1);
    }
}
