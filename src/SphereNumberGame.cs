/*
 * Runs a pick-the-largest game. Each round gives each number display a value from 10 to 30 that no
 * earlier draw used, shows a random animal and raises the spheres one after another before input
 * opens. DoSphereClick compares the clicked sphere's number with maxIndex, which is the round's
 * maximum. A hit flies the sphere to point, spawns its glow and, after the animal fades, schedules
 * PutQ or DoEndGame; a miss disables that sphere's collider and costs a life. SphereSequence,
 * Numbers, SphereInitPostions and Glow are indexed in parallel, and CanClick stays false from a
 * click until SphereDisplay ends or a miss reopens input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface;
using Random = UnityEngine.Random;

public class SphereNumberGame : MainGameScript {

    #region Audio Region

    public AudioClip ClickFX;

    public AudioClip GoodFX;

    public AudioClip BadFX;


    #endregion

    public LifeHUD lifeHud;
    
    public ObjectSequence ElinaHead;
    
    public ObjectSequence[] SphereSequence;
    public ObjectSequenceNumberDisplay[] Numbers;

    public ParticleSystemCleaner StarsFX;
    
    //Animal
    public ObjectSequence AnimalSequence;
    private Randomizer AnimalRnd;
    private int animalIndex;
    
    //Firework
    public Transform point;
    public GameObject[] Glow;

    //Number
    private Randomizer NumberRandom;
    private int NumberIndex;
    private int maxIndex;

    //Ease
    public Ease easyStyle;

    #region Position Region

    public float Yvalue;
    private Vector3[] SphereInitPostions;

    #endregion

    //SoundManager
    private SoundManager sManager;
    private SoundClip GoodFXClip;
    private SoundClip BadFXClip;
    private SoundClip ClickFXClip;

    //Question
    [ReadOnly]
    public int Asked = 0;
    public int ToAsk;
    public bool CanClick = false;
    
    /// <summary>
    /// This list is never cleared, so a value drawn in one round is excluded from every later round
    /// as well.
    /// </summary>
    private List<Number> UsedNumbers = new List<Number>();
    public struct Number
    {
        public int number;
    }

    private List<int> MyNumbers = new List<int>();
    
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        
        // Handlers are attached once here, unlike the per-round setup in PutQ.
        AnimalRnd = new Randomizer(0,AnimalSequence.children.Length - 1,true);
        NumberRandom= new Randomizer(10, 30, true);

        foreach (ObjectSequence seq in SphereSequence)
        {
            seq.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += DoSphereClick;
        }
        SphereInitPostions = new Vector3[SphereSequence.Length];
        for (int i = 0; i < SphereSequence.Length; i++)
        {
            // Parent positions are stored because moves, scales and the rise in SphereDisplay all
            // act on the parent.
            SphereInitPostions[i] = SphereSequence[i].transform.parent.transform.position;
        }
        PutQ();
    }

    private void PutQ()
    {
        MyNumbers.Clear();
        for (int i = 0; i < Numbers.Length; i++)
        {
            Numbers[i].gameObject.SetActive(true);
            Number thisNumber;
            // The draw repeats until Contains, using struct value equality on the int, finds no
            // earlier use.
            do
            {
               NumberIndex = NumberRandom.getRandom(false);
               thisNumber = new Number
               {
                   number = NumberIndex
               };
            } 
            while (UsedNumbers.Contains(thisNumber));
            UsedNumbers.Add(thisNumber);
            MyNumbers.Add(NumberIndex);
            Numbers[i].setNumber(NumberIndex);
            // Turns the collider back on, since a wrong click in an earlier round may have
            // disabled it.
            SphereSequence[i].GetComponent<CircleCollider2D>().enabled = true;
            SphereSequence[i].CurrentChild.GetComponent<SpriteRenderer>().DOFade(1f, 0f);
            SphereSequence[i].transform.parent.transform.position = SphereInitPostions[i];
            SphereSequence[i].transform.parent.transform.DOScale(1f, 0f);
        }
        //Asking
        maxIndex = MyNumbers.Max();
        //Animal
        animalIndex = AnimalRnd.getRandom(false);
        AnimalSequence.setCurrentChildIndex(animalIndex);
        AnimalSequence.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
        
        // maxIndex is the value the player must click; with 12, 27 and 19 shown, it is 27.
        Debug.Log(" Asking for "+ maxIndex);
        StartCoroutine(SphereDisplay());
        
    }

    private IEnumerator SphereDisplay()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < SphereSequence.Length; i++)
        {
            // The rise starts from the position PutQ just reset, so each round lifts by Yvalue and
            // the height does not build up.
            SphereSequence[i].transform.parent.transform.DOMove(new Vector3(SphereSequence[i].transform.parent.transform.position.x,
                SphereSequence[i].transform.parent.transform.position.y +Yvalue,0f), 1f);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.8f);
        // About 0.3 + 0.2 per sphere + 0.8 seconds pass before clicks are accepted.
        CanClick = true;
    }

    private void DoSphereClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && CanClick)
        {
            int targetIndex = Array.IndexOf(SphereSequence, target);
            int thisNumber = Numbers[targetIndex].currentNumber;
            sManager.Play(ClickFXClip);
            // Input is locked before the squash tween, so a second click can't start during the
            // check.
            CanClick = false;
            target.transform.parent.transform.DOScale(.85f, .2f).SetEase(easyStyle).OnComplete(() =>
            {
                target.transform.parent.transform.DOScale(1f, .1f).SetEase(easyStyle).SetDelay(.05f);
                if (thisNumber == maxIndex)
                {
                    Asked++;
                    Debug.Log("Good!");
                    Instantiate(StarsFX, target.transform.position, Quaternion.identity);
                    ElinaHead.setCurrentChildIndex(1);
                    sManager.Play(GoodFXClip);
                    for (int i = 0; i < SphereSequence.Length; i++)
                    {
                        if (i != targetIndex)
                        {
                            // The other spheres shrink away, leaving only the chosen one to fly to
                            // point.
                            SphereSequence[i].transform.parent.transform.DOScale(0f, 0.2f);
                        }
                    }
                    target.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
                    Numbers[targetIndex].gameObject.SetActive(false);
                    target.transform.parent.transform.DOMove(point.position, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        // The glow prefab is picked by the sphere's index, so Glow needs at least
                        // as many entries as SphereSequence.
                        GameObject g = Instantiate(Glow[targetIndex], point.position, Quaternion.identity);
                        StartCoroutine(FadewGlow(g));
                        AnimalSequence.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).SetDelay(1.5f).OnComplete(
                            () =>
                            {
                                // Runs only after the move and the animal fade; CanClick stays
                                // false until the next SphereDisplay.
                                if (Asked>=ToAsk)
                                {
                                    Invoke(nameof(DoEndGame),1.5f);
                                }
                                else
                                {
                                    Invoke(nameof(PutQ),1.5f);
                                }
                            });
                    });
                }
                else
                {
                    sManager.Play(BadFXClip);
                    Debug.Log("Bad!");
                    // A miss reopens input at once, and the disabled collider keeps that same
                    // sphere from being clicked again.
                    CanClick = true;
                    ElinaHead.setCurrentChildIndex(2);
                    target.GetComponent<CircleCollider2D>().enabled = false;
                    if (lifeHud.decreaseLifes() <= 0)
                    {
                        Debug.Log("END GAME BAD!");
                        // All tweens are stopped before die, so pending callbacks such as the
                        // scale-back can't run afterwards.
                        DOTween.KillAll();
                        die(0);
                        return;
                    }
                }
                // Both a hit and a miss that keeps lives reset the head one second later.
                StartCoroutine(ResetFelinaHead());
            });
            
        }
    }
    IEnumerator FadewGlow(GameObject glow)
    {
        yield return new WaitForSeconds(.3f);
        var main = glow.GetComponent<ParticleSystem>().main;
        // Start size drops from 20 to 0 in 21 steps of 0.05 seconds, about 1.05 seconds, before
        // the glow is destroyed.
        for (int i = 20; i >= 0; i--)
        {
            main.startSize = i;
            yield return new WaitForSeconds(.05f);
        }
        Destroy(glow);
    }
    
    
    IEnumerator ResetFelinaHead()
    {
        yield return new WaitForSeconds(1f);
        ElinaHead.setCurrentChildIndex(0);
    }

    private void DoEndGame()
    {
        Debug.Log("EDN GAME GOOD!");
        die(1);
    }
}
