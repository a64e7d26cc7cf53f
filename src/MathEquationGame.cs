/*
 * Runs an addition quiz in which each round draws addends whose sum is below 10, shows them as
 * digits and as tree groups, and waits for a click on the button holding the sum. Start registers
 * sounds, labels each button with its index and hooks DoClick to every button, then sets up the
 * first round. A right click shows the sum, and Check then schedules the next round by method name
 * or ends the game once Asked reaches ToAsk. A wrong click costs a life and disables that button.
 * The first four rounds use two addends and later rounds use three.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using EduUtils.Sound;
using System.Collections.Generic;

public class MathEquationGame : MainGameScript {

    // ---- SFX ----
    public AudioClip ClickFX, GoodFX, BadFX;

    public LifeHUD lifeHud;
    public ObjectSequence MyEquation;
    public ParticleSystemCleaner StarsFX;
    public ObjectSequence LeftTreesSequence;
    public ObjectSequence RightTreesSequence;
    public ObjectSequence CenterTreesSequence;

    /// <summary>
    /// Answer buttons. Start gives button i the number i, so a button's index is also the value it
    /// answers with.
    /// </summary>
    public GameObject[] Numbers;
    private ObjectSequenceNumberDisplay[] NumbersSequence;
    /// <summary>
    /// Two-addend slots: 0 and 1 hold the addends and 2 holds the sum, which stays hidden until
    /// answered.
    /// </summary>
    public ObjectSequenceNumberDisplay[] EquationSequence;
    /// <summary>
    /// Three-addend slots: 0 to 2 hold the addends and 3 holds the sum.
    /// </summary>
    public ObjectSequenceNumberDisplay[] MultipleEquationSequence;

    private Randomizer FirstNumRnd;
    private Randomizer SecondNumRnd;

    private int eq_Result, number_1, number_2, number_3;

    /// <summary>
    /// Gates DoClick. It is cleared on each accepted click and set again when a round is ready or
    /// after a wrong answer.
    /// </summary>
    public bool canClick = false;
    /// <summary>
    /// Starts at -1, so the first SetEquation call raises it to 0; the fifth call reaches 4 and
    /// switches to three addends.
    /// </summary>
    private int resolvedEquations = -1;

    /// <summary>
    /// Child index of MyEquation. It is raised only on the call that switches to three addends,
    /// because later rounds go straight to SetMultipleEquation.
    /// </summary>
    private int eqIndex;
    private bool setMultiple;

    /// <summary>
    /// Counts right answers. With the default ToAsk of 6, a game is four two-addend rounds followed
    /// by two three-addend rounds.
    /// </summary>
    [ReadOnly] public int Asked = 0;
    public int ToAsk = 6;

    /// <summary>
    /// Default struct equality compares this string, so List.Contains finds a repeat of the same
    /// addends in the same order.
    /// </summary>
    private struct Equation {
        public string equation;
    }

    private List<Equation> UsedEquations = new List<Equation>();

    // ---- Sound Management ----
    SoundManager sManager;
    SoundClip ClickFXClip, GoodFXClip, BadFXClip;

    /// <summary>
    /// Limits the layout change in SetMultipleEquation to its first call.
    /// </summary>
    private bool setOnce = true;

    void Start() {

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");


        NumbersSequence = new ObjectSequenceNumberDisplay[Numbers.Length];

        for (int i = 0; i < Numbers.Length; i++) {

            NumbersSequence[i] = Numbers[i].GetComponent<ObjectSequenceNumberDisplay>();
        }

        for (int i = 0; i < NumbersSequence.Length; i++) {
            NumbersSequence[i].setNumber(i);
        }

        FirstNumRnd = new Randomizer(1, 9, true);
        SecondNumRnd = new Randomizer(2, 5, true);


        foreach (GameObject target in Numbers) {
            // Every button reports to DoClick, which finds the clicked button by its position in
            // Numbers.
            target.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoClick;
        }

        // The buttons slide in on a coroutine while the first round is set up at once.
        StartCoroutine(NumberDisplay());
        SetEquation();
    }

    private void SetEquation() {

        resolvedEquations++;
        if (resolvedEquations >= 4) {
            setMultiple = true;
        }

        if (setMultiple) {
            eqIndex++;
            SetMultipleEquation();
        } else {
            MyEquation.setCurrentChildIndex(eqIndex);
            // Slides the equation panel to display height; Check moves it down to -3 before the
            // next round.
            MyEquation.transform.DOMoveY(-0.2604781f, 0.5f, false).SetEase(Ease.OutBack);

            Equation newEquation;

            // Redraws until the sum is below 10 and the text is unused. For example, 6 + 5 = 11 is
            // drawn again. Slots are set on every try, so only the accepted pair stays shown.
            do {
                number_1 = FirstNumRnd.getRandom();
                number_2 = SecondNumRnd.getRandom();

                EquationSequence[0].setNumber(number_1);
                EquationSequence[1].setNumber(number_2);
                eq_Result = number_1 + number_2;

                newEquation = new Equation {
                    equation = number_1 + " + " + number_2
                };

            } while (eq_Result >= 10 || UsedEquations.Contains(newEquation));

            UsedEquations.Add(newEquation);

            // Hides the sum slot instantly; a right answer writes the sum and scales the slot back
            // to 1.
            EquationSequence[2].numbers[0].transform.DOScale(0, 0).SetEase(Ease.OutBounce);
            // Tree groups use zero-based child indexes, so an addend of 3 shows child 2.
            LeftTreesSequence.setCurrentChildIndex(number_1 - 1);
            RightTreesSequence.setCurrentChildIndex(number_2 - 1);

            Debug.Log("Equation : " + number_1 + " + " + number_2 + " = " + eq_Result);

            // Re-enables every button, including those disabled after wrong answers.
            for (int i = 0; i < Numbers.Length; i++) {

                Numbers[i].GetComponent<BoxCollider2D>().enabled = true;
            }

            canClick = true;
        }
    }

    private void SetMultipleEquation() {

        MyEquation.setCurrentChildIndex(eqIndex);

        // The first time only, this activates the middle tree group and spreads the outer groups
        // 1.3 units left and 2 units right.
        if (setOnce) {
            setOnce = false;
            CenterTreesSequence.gameObject.SetActive(true);
            LeftTreesSequence.transform.position = new Vector3(LeftTreesSequence.transform.position.x - 1.3f, LeftTreesSequence.transform.position.y, 0);
            RightTreesSequence.transform.position = new Vector3(RightTreesSequence.transform.position.x + 2, RightTreesSequence.transform.position.y, 0);
        }

        MyEquation.transform.DOMoveY(-0.2604781f, 0.5f).SetEase(Ease.OutBack);

        Equation newEquation;

            // Same rejection loop, with the middle addend taken from SecondNumRnd. For example, 4
            // + 3 + 5 = 12 is redrawn, while 2 + 3 + 1 = 6 is kept.
            do {

                number_1 = FirstNumRnd.getRandom();
                number_2 = SecondNumRnd.getRandom();
                number_3 = FirstNumRnd.getRandom();

                MultipleEquationSequence[0].setNumber(number_1);
                MultipleEquationSequence[1].setNumber(number_2);
                MultipleEquationSequence[2].setNumber(number_3);

                eq_Result = number_1 + number_2 + number_3;

                newEquation = new Equation {
                    equation = number_1 + " + " + number_2 + " + " + number_3
                };

            } while (eq_Result >= 10 || UsedEquations.Contains(newEquation));

            UsedEquations.Add(newEquation);

        MultipleEquationSequence[3].numbers[0].transform.DOScale(0, 0).SetEase(Ease.OutBounce);

        Debug.Log("Equation : " + number_1 + " + " + number_2 + " + " + number_3 + " = " + eq_Result);

        for (int i = 0; i < Numbers.Length; i++) {
            Numbers[i].GetComponent<BoxCollider2D>().enabled = true;
        }

        // Left, center and right groups each show their addend minus one as child index.
        LeftTreesSequence.setCurrentChildIndex(number_1 - 1);
        CenterTreesSequence.setCurrentChildIndex(number_2 - 1);
        RightTreesSequence.setCurrentChildIndex(number_3 - 1);

        canClick = true;
    }

    /// <summary>
    /// Slides each button down 0.1 s apart, then allows clicks.
    /// </summary>
    IEnumerator NumberDisplay() {

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < Numbers.Length; i++) {

            Numbers[i].transform.DOMoveY(-4.099522f, 0.5f, false).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);
        canClick = true;
    }

    private void DoClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.DOWN && canClick) {

            int targetIndex = Array.IndexOf(Numbers, target);

            // Blocks further clicks while the press animation and the judging run.
            canClick = false;

            // --- Click FX ---
            sManager.Play(ClickFXClip);

            // Scale to X and back
            target.transform.DOScale(0.85f, 0.2f).SetEase(Ease.OutBack).OnComplete(() => {
                // The answer is judged only after the button shrinks to 0.85 and returns to 1,
                // about 0.4 s in all.
                target.transform.DOScale(1f, 0.2f).OnComplete(() => {

                    ObjectSequenceNumberDisplay script = Numbers[targetIndex].GetComponent<ObjectSequenceNumberDisplay>();

                    // Because button i shows i, only button eq_Result is right.
                    if (script.currentNumber == eq_Result) {

                        Debug.Log("Good!");
                        // Instantiate the stars animation
                        Instantiate(StarsFX, Vector3.zero, Quaternion.identity);

                        // Counted before the result animation, so Check sees the new total.
                        Asked++;

                        // ---- SFX & HUD ----
                        sManager.Play(GoodFXClip);

                        if (!setMultiple) {
                            EquationSequence[2].setNumber(eq_Result); // result textMesh

                            EquationSequence[2].numbers[0].transform.DOScale(1, 0.3f).SetEase(Ease.OutBounce).OnComplete(() => { // result Scale behind animation
                                Check("SetEquation");
                            });
                        } else {
                            MultipleEquationSequence[3].setNumber(eq_Result); // result textMesh

                            MultipleEquationSequence[3].numbers[0].transform.DOScale(1, 0.3f).SetEase(Ease.OutBounce).OnComplete(() => { // result Scale behind animation
                                Check("SetMultipleEquation");
                            });
                        }

                    }
                    else {

                        Debug.Log("Bad!");

                        // A wrong pick reopens clicking at once, but this button stays disabled
                        // until the next round.
                        canClick = true;

                        target.GetComponent<BoxCollider2D>().enabled = false;

                        // ---- SFX & HUD ----
                        sManager.Play(BadFXClip);

                        // When the returned life count is zero or less, all tweens are killed so
                        // no pending callback runs, and die(0) ends the game as lost.
                        if (lifeHud.decreaseLifes() <= 0) {
                            Debug.Log("END GAME BAD!");
                            DOTween.KillAll();
                            die(0);
                        }
                    }
                });
            });
        }
    }

    /// <summary>
    /// Takes a method name because Invoke calls by name after the one-second delay; the panel
    /// slides out during the wait.
    /// </summary>
    void Check(string method) {
        if (Asked >= ToAsk) {
            Invoke("DoEndGame", 1);
        } else {

            MyEquation.transform.DOMoveY(-3f, 0.5f).SetEase(Ease.InOutBack);
            Invoke(method, 1);
        }
    }

    /// <summary>
    /// Target of the delayed Invoke in Check; die(1) ends the game as won.
    /// </summary>
    void DoEndGame() {
        Debug.Log("END GAME GOOD!");
        die(1);
    }
}
