/*
 * Runs a subtraction quiz in which the player clicks the tree showing the difference. PutQ clears
 * the shovels, draws an accepted, unused equation into the layout chosen by equationIndex, and
 * writes candidate answers on the trees. It then starts ShovelsDisplay, which shows the first
 * number as shovels, marks the subtracted ones and then allows clicks. DoAnswerClick hands the
 * clicked tree to SetResult. A right answer animates the tree away and schedules PutQ or the end;
 * a wrong answer costs a life. Three one-subtraction rounds are followed by three two-subtraction
 * rounds.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MathTreesCalculation : MainGameScript {

    /// <summary>
    /// Default struct equality compares this text, so List.Contains detects a repeated equation.
    /// </summary>
    public struct MyEquations {
        public string eqString;
    }

    public AudioClip ClickFX, GoodFX, BadFX;

    /// <summary>
    /// 0 means "a - b" and any other value means "a - b - c". The default of 0 starts with the
    /// one-subtraction form; after the third answer it becomes 1.
    /// </summary>
    public int equationIndex = 0;
    public LifeHUD lifeHud;
    public ObjectSequence Equation;
    /// <summary>
    /// Shovels shown in ShovelsDisplay. Child 0 marks a shovel taken by the second number and child
    /// 1 one taken by the third, so there must be at least as many shovels as the largest first
    /// number.
    /// </summary>
    public GameObject[] Shovels;
    public ParticleSystemCleaner StarsFX;
    /// <summary>
    /// Number displays on the trees. Each one's parent carries the tree sprite that fades and
    /// moves, and its own collider takes the clicks.
    /// </summary>
    public ObjectSequenceNumberDisplay[] ResultNumberSequence;
    /// <summary>
    /// One-subtraction slots: 0 and 1 hold the operands and 2 holds the answer.
    /// </summary>
    public ObjectSequenceNumberDisplay[] SimpleCalculation;
    /// <summary>
    /// Two-subtraction slots: 0 to 2 hold the operands and 3 holds the answer.
    /// </summary>
    public ObjectSequenceNumberDisplay[] MultipleCalculation;
    /// <summary>
    /// Same objects as ResultNumberSequence in the same order, so a click's index also indexes
    /// ResultNumberSequence.
    /// </summary>
    GameObject[] TreesNumbers;
    /// <summary>
    /// Point the right tree moves to while it fades.
    /// </summary>
    public Transform Pos;

    /// <summary>
    /// CalcRnd draws the first operand, unitRnd draws every later one, and GoodTreeCalcRnd picks
    /// which candidate answer each tree shows.
    /// </summary>
    private Randomizer CalcRnd;
    private Randomizer unitRnd;
    private Randomizer GoodTreeCalcRnd;

    private int Number;
    /// <summary>
    /// Counts right answers: at 3 the game switches to two subtractions and at 6 it ends.
    /// </summary>
    private int calculatedEquationsIndex;

    /// <summary>
    /// Difference of the current equation, set by GetResult and compared with the clicked tree's
    /// number.
    /// </summary>
    private int Result;
    /// <summary>
    /// Start position of the tree being animated away, restored when its move ends. Clicks stay
    /// blocked from a right answer until the next ShovelsDisplay finishes, so only one tree uses
    /// this field at a time.
    /// </summary>
    private Vector3 ClickedTreeInitPosition;

    public bool canClick = true;

    private List<MyEquations> CalculatedEquations = new List<MyEquations>();

    // ---- Sound Management ----
    SoundManager sManager;
    SoundClip ClickFXClip, GoodFXClip, BadFXClip;

    /// <summary>
    /// Last equation built by GetResult. PutQ checks it against CalculatedEquations and stores it
    /// once accepted.
    /// </summary>
    MyEquations drawnEquation;

    void Start() {

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");

        CalcRnd = new Randomizer(1, 10, true); // I don't want an equation with result 0
        unitRnd = new Randomizer(1, 9, true); 

        // The range is built from the tree count and indexes the three-entry candidate list in
        // PutQ.
        GoodTreeCalcRnd = new Randomizer(0, ResultNumberSequence.Length - 1, true);

        TreesNumbers = new GameObject[ResultNumberSequence.Length];

        for (int i = 0; i < TreesNumbers.Length; i++) {

            TreesNumbers[i] = ResultNumberSequence[i].gameObject;
        }

        foreach (GameObject target in TreesNumbers) {
            target.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoAnswerClick;
        }

        PutQ();
    }

    void PutQ() {

        // Shows the layout for the current form before the numbers are drawn.
        Equation.setCurrentChildIndex(equationIndex);

        // Clears the shovels and markers from the previous round.
        Hide();

        if (equationIndex == 0) {

            // Redraws until GetResult accepts the values and the text is new. For example, 7 - 3 =
            // 4 is kept, while 3 - 7 is dropped for a difference below 1 and a second number above
            // 5.
            do {
                DoCalculation(SimpleCalculation);
            } while (GetResult() || CalculatedEquations.Contains(drawnEquation)); // We don't allow eqs that have already been put up or have results < 1


            CalculatedEquations.Add(drawnEquation);

            SimpleCalculation[2].numbers[0].transform.DOScale(0, 0); // Actually we don't need result animation behind shovels

            StartCoroutine(ShovelsDisplay());

        } else {

            // In this form, 9 - 2 - 3 = 4 is kept and 5 - 4 - 3 = -2 is redrawn; only the second
            // number is capped at 5.
            do {
                DoCalculation(MultipleCalculation);
            } while (GetResult() || CalculatedEquations.Contains(drawnEquation));


            CalculatedEquations.Add(drawnEquation);

            MultipleCalculation[3].numbers[0].transform.DOScale(0, 0); // Actually we don't need result animation behind shovels

            StartCoroutine(ShovelsDisplay());
        }

        // Candidates are the answer, one above, and one below unless that would be zero, in which
        // case two above is used. Accepted differences are at least 1, so the first branch means 1
        // and gives {2, 3, 1}; a difference of 4 gives {5, 3, 4}.
        int[] results = (Result <= 1) ? new int[] { Result + 1, Result + 2, Result } : new int[] { Result + 1, Result - 1, Result };

        // Just actually display the trees and their numbers

        for (int i = 0; i < ResultNumberSequence.Length; i++) {

            // Each tree shows the entry chosen through GoodTreeCalcRnd, so which tree holds the
            // right answer depends on that draw.
            int random = GoodTreeCalcRnd.getRandom();

            // Fades back in trees hidden by an earlier right answer; the collider line below
            // reopens trees disabled after wrong answers.
            ResultNumberSequence[i].transform.parent.GetComponent<SpriteRenderer>().DOFade(1, 0.1f);

            ResultNumberSequence[i].transform.DOScale(1, 0.1f);
            ResultNumberSequence[i].setNumber(results[random]);
            ResultNumberSequence[i].transform.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Waits half a second, then shows the first operand as shovels 0.1 s apart and marks the
    /// subtracted ones. For 9 - 2 - 3, shovels 0 to 8 appear, 0 and 1 get child 0, and 2 to 4 get
    /// child 1, leaving four unmarked as the answer.
    /// </summary>
    IEnumerator ShovelsDisplay() {

        yield return new WaitForSeconds(0.5f);

        // The easiest way to put the shovels? I think so
        if (equationIndex == 0) {

            int shovelsToDisappear = SimpleCalculation[1].currentNumber;

            for (int i = 0; i < SimpleCalculation[0].currentNumber; i++) {

                Shovels[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < shovelsToDisappear; i++) {

                Shovels[i].transform.GetChild(0).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }

        } else {

            int firstN = MultipleCalculation[0].currentNumber;
            int secondN = MultipleCalculation[1].currentNumber;
            int thirdN = MultipleCalculation[2].currentNumber;

            for (int i = 0; i < firstN; i++) {

                Shovels[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < secondN; i++) {

                Shovels[i].transform.GetChild(0).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }

            // Third-number markers start right after the second number's, so the two groups never
            // overlap.
            for (int i = secondN; i < secondN + thirdN; i++) {

                Shovels[i].transform.GetChild(1).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }

        yield return new WaitForSeconds(0.3f);
        // Clicks open only after every shovel is shown.
        canClick = true;
    }

    /// <summary>
    /// Deactivates every shovel and each of its children.
    /// </summary>
    void Hide() {

        for (int i = 0; i < Shovels.Length; i++) {
            Shovels[i].gameObject.SetActive(false);

            for (int j = 0; j < Shovels[i].transform.childCount; j++) {

                Shovels[i].transform.GetChild(j).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills every slot except the last, which holds the answer: slot 0 from CalcRnd, the others
    /// from unitRnd.
    /// </summary>
    void DoCalculation(ObjectSequenceNumberDisplay[] ThisCalc) {
        
    ///  ---- Actually show the Equation ----

        for (int i = 0; i < ThisCalc.Length - 1; i++) {

            if (i == 0) {

                Number = CalcRnd.getRandom();
            } else {

                Number = unitRnd.getRandom();
            }

            ThisCalc[i].setNumber(Number);
        }

        // This call also fills drawnEquation and Result, which the caller's while condition then
        // checks again.
        GetResult();
    }

    /// <summary>
    /// Works from the slots of the form chosen by equationIndex, not from the array given to
    /// DoCalculation. It returns true when the draw must be rejected: a difference of 0 or less, or
    /// a second number above 5.
    /// </summary>
    bool GetResult() {

        // Settings result
        if (equationIndex == 0) {

            int firstN, secondN;
            firstN = SimpleCalculation[0].currentNumber;
            secondN = SimpleCalculation[1].currentNumber;
            Result = firstN - secondN;
            string eqString = firstN.ToString() + " - " + secondN.ToString();
            drawnEquation = new MyEquations {
                eqString = eqString
            };

            return (Result <= 0 || secondN > 5);
            
        } else {

            int firstN, secondN, thirdN;
            firstN = MultipleCalculation[0].currentNumber;
            secondN = MultipleCalculation[1].currentNumber;
            thirdN = MultipleCalculation[2].currentNumber;
            Result = firstN - secondN - thirdN;
            string eqString = firstN.ToString() + " - " + secondN.ToString() + " - " + thirdN.ToString();

            drawnEquation = new MyEquations {
                eqString = eqString
            };
            return (Result <= 0 || secondN > 5);
        }
    }

    void DoAnswerClick(GameObject target, MouseEventType type) {

        if (type == MouseEventType.DOWN && canClick) {

            // The position in TreesNumbers is the tree index that SetResult uses.
            int targetIndex = Array.IndexOf(TreesNumbers, target);
            sManager.Play(ClickFXClip);
            // Stays false until ResetNumber after a wrong answer, or until the next round's
            // ShovelsDisplay after a right one.
            canClick = false;

            target.transform.DOScale(0.9f, 0.1f).OnComplete(() => {
                target.transform.DOScale(1, 0.1f).OnComplete(() => {

                    // The answer slot is 2 in the one-subtraction layout and 3 in the
                    // two-subtraction layout.
                    if (equationIndex == 0) {

                        SetResult(targetIndex, 2, SimpleCalculation);

                    } else {

                        SetResult(targetIndex, 3, MultipleCalculation);
                    }
                });
            });
        }
    }

    /// <summary>
    /// Writes the clicked tree's number into the answer slot whether or not it is right, then
    /// compares it with Result.
    /// </summary>
    void SetResult(int tIndex, int currIndex, ObjectSequenceNumberDisplay[] arr) {

        int TreeRes = ResultNumberSequence[tIndex].currentNumber;
        arr[currIndex].setNumber(TreeRes); // Put the result in textMesh, with an animation and all

        if(TreeRes == Result) {

            Debug.Log("Good!");

            // Shows the written answer, then hides the tree's number at once.
            arr[currIndex].numbers[0].transform.DOScale(1, 0.3f).OnComplete(() => {

                // Empty the clicked tree
                ResultNumberSequence[tIndex].transform.DOScale(0, 0).OnComplete(() => {

                    ClickedTreeInitPosition = ResultNumberSequence[tIndex].transform.parent.transform.position;

                    // The tree fades over 1 s while moving to Pos, then jumps back to its start;
                    // it stays invisible there until PutQ fades it in.
                    ResultNumberSequence[tIndex].transform.parent.GetComponent<SpriteRenderer>().DOFade(0, 1).SetDelay(0.1f);

                    ResultNumberSequence[tIndex].transform.parent.transform.DOMove(Pos.position, 1, false).SetDelay(0.15f).OnComplete(() => {

                        // Tish helps too to show the child go to the Pos, then get back to reset it's position.
                        ResultNumberSequence[tIndex].transform.parent.transform.position = ClickedTreeInitPosition;

                        // ---- SFX ----
                        sManager.Play(GoodFXClip);
                        // Instantiate the stars animation
                        Instantiate(StarsFX, Vector3.zero, Quaternion.identity);

                        // Check the current "sub-equation set"
                        calculatedEquationsIndex++;

                        // Go to the next equation type
                        if (calculatedEquationsIndex == 3) {
                            // Happens only on reaching exactly 3, so equationIndex goes from 0 to
                            // 1 once.
                            equationIndex++;
                        }

                        // Finish the entire game
                        if (calculatedEquationsIndex >= 6) {
                            // Scheduled by method name one second later, like PutQ below.
                            Invoke("DoEndGame", 1);

                        } else {
                            // Or choose another equation to focus on 
                            Invoke("PutQ", 1);
                        }
                    });
                });
            });

        } else {

            // ---- SFX & HUD ----
            sManager.Play(BadFXClip);

            // When the returned life count is zero or less, all tweens are killed so no pending
            // callback starts another round, and die(0) ends the game as lost.
            if (lifeHud.decreaseLifes() <= 0) {
                Debug.Log("END BAD!");
                DOTween.KillAll();
                die(0);
            } else {

                ResetNumber(currIndex, arr);
                // The wrong tree stays visible but can't be clicked again this round.
                ResultNumberSequence[tIndex].gameObject.GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Hides the wrong number in the answer slot after a one-second pause, then reopens clicks.
    /// </summary>
    void ResetNumber(int currIndex, ObjectSequenceNumberDisplay[] arr) {

        arr[currIndex].numbers[0].transform.DOScale(0, 0.2f).SetDelay(1).OnComplete(() => {
            canClick = true;
            Debug.Log("Bad!");
        });
    }

    /// <summary>
    /// Reached through the delayed Invoke in SetResult; die(1) ends the game as won.
    /// </summary>
    void DoEndGame() {

        Debug.Log("END GAME GOOD!");

        die(1);
    }
}
