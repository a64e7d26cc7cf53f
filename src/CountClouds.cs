/*
 * Runs a two-question cloud arithmetic exercise. PutQ picks aNr and bNr, shows that many clouds
 * and the printed numbers, and stores resultNr: the sum in question 0 and the difference in
 * question 1. The player clicks an answer slot (A digits, B digit or result digits), which becomes
 * mathNumber and is dimmed. A digit button then fills that slot, and the eraser clears it. OK
 * compares the entered digits with the stored numbers. A wrong answer costs a life and clears the
 * slots; a right one plays an effect whose end loads the next question or ends the game.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CountClouds : MainGameScript {

    public AudioClip goodFX;
    public AudioClip clickFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffectPrefab;
    public GameObject[] aClouds;
    public GameObject[] bClouds;
    public GameObject[] questions;
    /// <summary>
    /// This is indexed by question and then by digit: element 0 is the units digit and element 1
    /// the tens digit.
    /// </summary>
    public MultiDimensionalSpriteArray[] questionANumbers;
    public ObjectSequence[] questionBNumbers;
    public GameObject[] numbersToClick;
    public ObjectSequence[] aNumbers;
    public ObjectSequence bNumber;
    public ObjectSequence[] resultNumbers;
    public GameObject[] mathSigns;
    public GameObject okButton;
    public GameObject eraserButton;
    public GameObject[] aAndBCaptions;
    public GameObject blackScreen;
    /// <summary>
    /// PutQ sets this true once a question is ready; it goes false while the success effect plays
    /// and when the last life is lost, blocking every handler.
    /// </summary>
    public bool canClick;

    private int questionIndex;
    private int aNr;
    private int bNr;
    private int resultNr;
    /// <summary>
    /// This holds the digit sequence of the selected answer slot, or null when nothing is selected.
    /// Its parent's SpriteRenderer is dimmed to alpha 0.3 while it is selected.
    /// </summary>
    private ObjectSequence mathNumber;
    /// <summary>
    /// Captured in Start so ResetNumbers can restore the units result slot for two-digit results;
    /// one-digit results move it to x 3.5 instead.
    /// </summary>
    private float result0InitalXPos;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip clickFXClip;
    private SoundClip badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        result0InitalXPos = resultNumbers[0].transform.parent.position.x;
        foreach (GameObject gO in numbersToClick)
        {
            gO.GetOrAddComponent<MouseEventSystem>().MouseEvent += NumbersToClickClicked;
        }
        foreach (ObjectSequence oSeq in aNumbers)
        {
            // Listeners sit on the slot parents, not on the digits, so a slot stays clickable
            // while its digit is hidden; handlers reach the digit through GetChild(0).
            oSeq.transform.parent.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += ANumberClicked;
        }
        bNumber.transform.parent.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += BNumberClicked;
        foreach (ObjectSequence oSeq in resultNumbers)
        {
            oSeq.transform.parent.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += ResultNumberClicked;
        }
        okButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += OkButtonClicked;
        eraserButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += EraserButtonClicked;

        //LOAD QUESTION
        PutQ();
    }

    private void OkButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            //CHECK THE RESULT
            // A shown slot left empty is an incomplete answer, whatever digit it held before.
            foreach (ObjectSequence oSeq in new ObjectSequence[] { aNumbers[0], aNumbers[1], bNumber, resultNumbers[0], resultNumbers[1] })
            {
                // A slot counts as shown when its parent is active and as filled when its digit
                // object is active.
                if (oSeq.transform.parent.gameObject.activeSelf && !oSeq.gameObject.activeSelf)
                {
                    BadResult();
                    return;
                }
            }
            int aNrResult = 0;
            // With the tens slot hidden, only the units digit counts. With tens 1 and units 3 the
            // value is 13.
            if (!aNumbers[1].transform.parent.gameObject.activeSelf)
            {
                aNrResult = aNumbers[0].CurrentChildIndex;
            }
            else {
                aNrResult = aNumbers[1].CurrentChildIndex * 10 + aNumbers[0].CurrentChildIndex;
            }
            if (aNrResult != aNr)
            {
                BadResult();
                return;
            }
            // The B answer is a single digit, matching bNr's range of at most 5.
            if (bNumber.CurrentChildIndex != bNr)
            {
                BadResult();
                return;
            }
            int resultNrResult = 0;
            if (!resultNumbers[1].transform.parent.gameObject.activeSelf)
            {
                resultNrResult = resultNumbers[0].CurrentChildIndex;
            }
            else
            {
                resultNrResult = resultNumbers[1].CurrentChildIndex * 10 + resultNumbers[0].CurrentChildIndex;
            }
            if (resultNrResult != resultNr)
            {
                BadResult();
                return;
            }
            canClick = false;
            Debug.Log("GOOD RESULT");
            sManager.Play(goodFXClip);
            // The effect's ParticleSystemDone event is what advances the game, and canClick stays
            // false until PutQ sets it again.
            Instantiate(goodEffectPrefab, Vector3.zero, Quaternion.identity).ParticleSystemDone += LoadNextQuestion;
        }
    }

    private void BadResult()
    {
        Debug.Log("BAD RESULT");
        sManager.Play(badFXClip);
        // A return of zero or less ends the game; otherwise all slots are cleared and the whole
        // answer must be entered again.
        if (lifeHUD.decreaseLifes() <= 0)
        {
            //End game BAD!
            canClick = false;
            Debug.Log("END GAME BAD!");
            die(0);
        }
        else
        {
            ResetNumbers();
        }
    }

    private void EraserButtonClicked(GameObject target, MouseEventType type)
    {
        // Erasing hides the selected digit but keeps the slot selected, so the next digit button
        // refills it straight away.
        if (mathNumber == null)
        {
            return;
        }
        if (type == MouseEventType.DOWN && canClick)
        {
            sManager.Play(clickFXClip);
            mathNumber.gameObject.SetActive(false);
        }
    }

    private void ANumberClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            // ANumberClicked, BNumberClicked and ResultNumberClicked differ only in which slots
            // they are registered on; all three pass the clicked parent and its first child's
            // sequence.
            SelectMathNumber(target, target.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>());
        }
    }

    private void BNumberClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            SelectMathNumber(target, target.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>());
        }
    }

    private void ResultNumberClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            SelectMathNumber(target, target.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>());
        }
    }

    private void SelectMathNumber(GameObject targetObject, ObjectSequence targetSequence)
    {
        sManager.Play(clickFXClip);
        // Clicking the selected slot again deselects it. Clicking another slot restores the old
        // slot's alpha and dims the new one.
        if (mathNumber != null)
        {
            ObjectSequence previous = mathNumber;
            SpriteRenderer rend = mathNumber.transform.parent.gameObject.GetComponent<SpriteRenderer>();
            rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 1f);
            mathNumber = null;
            if (previous != targetSequence)
            {
                mathNumber = targetSequence;
                rend = targetObject.GetComponent<SpriteRenderer>();
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0.3f);
            }
        }
        else
        {
            mathNumber = targetSequence;
            SpriteRenderer rend = targetObject.GetComponent<SpriteRenderer>();
            rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0.3f);
        }
    }

    private void NumbersToClickClicked(GameObject target, MouseEventType type)
    {
        if (mathNumber == null)
        {
            return;
        }
        // A digit is written only into an empty slot; a filled slot must be erased first.
        if (type == MouseEventType.DOWN && canClick && !mathNumber.gameObject.activeSelf)
        {
            // A button's position in numbersToClick is the digit it writes. Position 0 is refused
            // when the selected slot's name contains "1".
            int index = System.Array.IndexOf(numbersToClick, target);
            if (index == 0 && mathNumber.name.Contains("1"))
            {
                return;
            }
            sManager.Play(clickFXClip);
            mathNumber.setCurrentChildIndex(index);
            mathNumber.gameObject.SetActive(true);
        }
    }

    private void LoadNextQuestion(ParticleSystemEvent target)
    {
        questionIndex++;
        // There are only two questions: finishing question 1 ends the game with die(1).
        if (questionIndex >= 2)
        {
            Debug.Log("END GAME GOOD");
            die(1);
            return;
        }
        // The board changes while the black overlay is fully opaque, then the overlay fades back
        // out, so the swap is hidden.
        blackScreen.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f).OnComplete
        (
            delegate
            {
                aAndBCaptions[0].SetActive(false);
                aAndBCaptions[1].SetActive(false);
                mathSigns[0].SetActive(false);
                mathSigns[1].SetActive(true);
                PutQ();
                blackScreen.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
            }
        );
    }

    private void PutQ()
    {
        for (int i = 0; i < aClouds.Length; i++)
        {
            if (aClouds[i].activeSelf)
            {
                aClouds[i].SetActive(false);
            }
            // Every A cloud is shifted 4 units right only when question 1 is being set up.
            if (questionIndex == 1)
            {
                aClouds[i].transform.position = new Vector3(aClouds[i].transform.position.x + 4f, aClouds[i].transform.position.y, 0f);
            }
        }
        for (int i = 0; i < bClouds.Length; i++)
        {
            if (bClouds[i].activeSelf)
            {
                bClouds[i].SetActive(false);
            }
        }
        // Question 0 draws aNr from 5 to 15 and question 1 from 10 to 20. aClouds must hold at
        // least aNr entries for the loop below.
        int minANr = 5;
        int maxANr = 15;
        if (questionIndex == 0)
        {
            if (!questions[0].activeSelf)
            {
                questions[0].SetActive(true);
            }
            if (questions[1].activeSelf)
            {
                questions[1].SetActive(false);
            }
        }
        else if (questionIndex == 1)
        {
            minANr = 10;
            maxANr = 20;
            if (questions[0].activeSelf)
            {
                questions[0].SetActive(false);
            }
            if (!questions[1].activeSelf)
            {
                questions[1].SetActive(true);
            }
        }
        // The integer overload excludes the upper bound, hence the + 1 to make maxANr reachable.
        aNr = Random.Range(minANr, maxANr + 1);
        // For aNr 13, the printed tens digit is 1 and the units digit is 3, and the tens answer
        // slot is shown.
        if (aNr < 10)
        {
            if (questionANumbers[questionIndex][1].gameObject.activeSelf)
            {
                questionANumbers[questionIndex][1].gameObject.SetActive(false);
            }
            questionANumbers[questionIndex][0].setCurrentChildIndex(aNr);
            if (aNumbers[1].transform.parent.gameObject.activeSelf)
            {
                aNumbers[1].transform.parent.gameObject.SetActive(false);
            }
            aNumbers[0].setCurrentChildIndex(0);
        }
        else
        {
            if (!questionANumbers[questionIndex][1].gameObject.activeSelf)
            {
                questionANumbers[questionIndex][1].gameObject.SetActive(true);
            }
            questionANumbers[questionIndex][1].setCurrentChildIndex(aNr / 10);
            questionANumbers[questionIndex][0].setCurrentChildIndex(aNr % 10);
            if (!aNumbers[1].transform.parent.gameObject.activeSelf)
            {
                aNumbers[1].transform.parent.gameObject.SetActive(true);
            }
            aNumbers[0].setCurrentChildIndex(0);
            aNumbers[1].setCurrentChildIndex(0);
        }
        for (int i = 0; i < aNr; i++)
        {
            aClouds[i].SetActive(true);
        }
        int minBNr = 1;
        int maxBNr = 5;
        if (questionIndex == 1)
        {
            minBNr = 2;
        }
        // bNr ranges from 1 to 5 in question 0 and from 2 to 5 in question 1.
        bNr = Random.Range(minBNr, maxBNr + 1);
        questionBNumbers[questionIndex].setCurrentChildIndex(bNr);
        bNumber.setCurrentChildIndex(0);
        if (questionIndex == 0)
        {
            // Question 0 shows bNr separate B clouds. Question 1 marks the last bNr A clouds by
            // activating their first child instead.
            for (int i = 0; i < bNr; i++)
            {
                bClouds[i].SetActive(true);
            }
        }
        else
        {
            // For aNr 12 and bNr 3, i runs 11, 10, 9, so the three highest-indexed A clouds are
            // marked.
            for (int i = aNr - 1; i > aNr - 1 - bNr; i--)
            {
                aClouds[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        if (questionIndex == 0)
        {
            // For example, 8 + 4 gives 12, needing two result digits; in question 1, 10 - 5 gives
            // 5, needing one.
            resultNr = aNr + bNr;
        }
        else
        {
            resultNr = aNr - bNr;
        }
        // This runs after resultNr is set, so the result slots match the new answer's digit count.
        ResetNumbers();
        canClick = true;
    }

    private void ResetNumbers()
    {
        if (mathNumber != null)
        {
            SpriteRenderer rend = mathNumber.transform.parent.gameObject.GetComponent<SpriteRenderer>();
            rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 1f);
            mathNumber = null;
        }

        // All digits are hidden, so every shown slot starts empty and fails the OK check until it
        // is filled.
        aNumbers[0].gameObject.SetActive(false);
        aNumbers[1].gameObject.SetActive(false);
        bNumber.gameObject.SetActive(false);
        resultNumbers[0].gameObject.SetActive(false);
        resultNumbers[1].gameObject.SetActive(false);

        if (resultNr < 10)
        {
            if (resultNumbers[1].transform.parent.gameObject.activeSelf)
            {
                resultNumbers[1].transform.parent.gameObject.SetActive(false);
            }
            // A one-digit result hides the tens slot and moves the units slot to x 3.5.
            resultNumbers[0].transform.parent.position = new Vector3(3.5f, resultNumbers[0].transform.position.y, 0f);
            resultNumbers[0].setCurrentChildIndex(0);
        }
        else
        {
            if (!resultNumbers[1].transform.parent.gameObject.activeSelf)
            {
                resultNumbers[1].transform.parent.gameObject.SetActive(true);
            }
            resultNumbers[0].transform.parent.position = new Vector3(result0InitalXPos, resultNumbers[0].transform.position.y, 0f);
            resultNumbers[0].setCurrentChildIndex(0);
            resultNumbers[1].setCurrentChildIndex(0);
        }
    }

}
