/*
 * Runs a round-based placement game: the player clicks a wind to select it, clicks a spot to make
 * it jump there, then presses a check button. On the randomly chosen map, each wind that is not
 * within distance of any point adds 50 to the round total. SetScalingBarValue turns that total
 * into growth of a bar that builds up over several rounds. After each round a stars effect plays.
 * DoEnd then either resets the winds and loads another map, or ends the game once ToAsk rounds are
 * done or the bar is nearly full, calling die(1) for a full bar and die(0) otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;

public class WindController : MainGameScript
{
    public AudioClip ClickFX;
    public AudioClip GoodFX;

    /// <summary>
    /// Gates both wind selection and the check button; it is cleared while a jump tween runs, while
    /// a round is scored, and when the game ends.
    /// </summary>
    public bool canClick = true;

    /// <summary>
    /// DoCheck reads indexes 0 to 2 directly, so at least three winds are needed; each one also
    /// needs a WindsPercentageCalculator and a DOTweenAnimation on its second child.
    /// </summary>
    public GameObject[] Winds;

    public GameObject BlackGB;

    //The stars FX after winning
    public ParticleSystemCleaner StarsFX;
    //The effect when a wind is selected
    public GameObject Border;
    /// <summary>
    /// DoStart gives MapSequence and PointsSequence the same index, so their children must be in
    /// matching order.
    /// </summary>
    public ObjectSequence MapSequence;
    public ObjectSequence PointsSequence;

    private Randomizer MapRandom;
    public int mapIndex;

    public GameObject WindEffect;

    public GameObject CheckButton;

    Transform[] Points;

    //The thing that increases his size when the game is completed
    public Transform barr;

    private int targetIndex;
    private bool wasClicked;

    /// <summary>
    /// Captured in Start before anything moves; used to tell whether a wind has been placed and to
    /// put the winds back between rounds.
    /// </summary>
    Vector3[] WindsStartPositions;
    Vector3 mPosition;

    float scaleIndex;

    //The max distance between the wind mouth and the wind area
    public float distance;

    /// <summary>
    /// Indexes of winds lying within distance of at least one point; a wind near two points appears
    /// twice, which Contains tolerates.
    /// </summary>
    private List<int> ZeroWindsCollected = new List<int>();

    [ReadOnly]
    public int Asked;
    public int ToAsk;

    private GameObject ThisBorder;

    private EduUtils.Sound.SoundManager sManager;
    private EduUtils.Sound.SoundClip ClickFXClip;
    private EduUtils.Sound.SoundClip GoodFXClip;

    public float moveIndex;

    /// <summary>
    /// Set once Update sees the bar at full scale and never cleared, so that path calls GetResult
    /// at most once per scene.
    /// </summary>
    private bool stop;
    // Start is called before the first frame update
    void Start()
    {
        EduUtils.Sound.SoundManager.reset();
        sManager = SoundManager.getInstance();
        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        GoodFXClip = sManager.addSound(GoodFX, "SFX");

        MapRandom = new Randomizer(0, 3, true);

        WindsStartPositions = new Vector3[Winds.Length];

        for(int i = 0; i < Winds.Length; i++)
        {
            WindsStartPositions[i] = Winds[i].transform.position;
        }
        
        foreach(GameObject wind in Winds)
        {
            wind.GetOrAddComponent<MouseEventSystem>().MouseEvent +=  WindEventSystem;
        }

        CheckButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoCheck;

        DoStart();
        
    }

    void DoStart()
    {
        // Fades the black cover out; DoEnd fades it in before scheduling this method, which hides
        // the map switch.
        BlackGB.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);

        mapIndex = MapRandom.getRandom();
        MapSequence.setCurrentChildIndex(mapIndex);

        PointsSequence.setCurrentChildIndex(mapIndex);
        Points = new Transform[PointsSequence.CurrentChild.transform.childCount];

        for(int i = 0; i < PointsSequence.CurrentChild.transform.childCount; i++)
        {
            Points[i] = PointsSequence.CurrentChild.transform.GetChild(i);
        }

        canClick = true;
    }

    void DoCheck(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && canClick)
        {
            sManager.Play(ClickFXClip);

            // Scoring only starts once the first three winds have all left their start positions;
            // Unity's Vector3 inequality ignores tiny float differences.
            if (Winds[0].transform.position != WindsStartPositions[0] && Winds[1].transform.position != WindsStartPositions[1] && Winds[2].transform.position != WindsStartPositions[2])
        {
                
                canClick = false;
                Destroy(ThisBorder);

                wasClicked = false;
                CheckPositions();
            }
        }
    }
    void WindEventSystem(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && canClick)
        {
            targetIndex = System.Array.IndexOf(Winds, target);
            sManager.Play(ClickFXClip);
            Vector3 borderPosition = new Vector3(target.transform.position.x, target.transform.position.y + moveIndex, 0.0f);

            if(ThisBorder == null)
            {
                ThisBorder = Instantiate(Border, borderPosition, Quaternion.identity);
            }
            
            wasClicked  = true;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CastRay();
        }

        // A bar at full scale ends the round here, because the completion handler in
        // SetScalingBarValue only covers scales below 0.99; killing the tween first stops that
        // completion callback from running, so GetResult is not called twice.
        if(barr.transform.localScale.x >= 1.0f && !stop)
        {
            ShortcutExtensions.DOKill(barr.transform);
            stop = true;
            GetResult();
        }
        
        
    }

    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        if(hit && hit.collider.gameObject.tag == "wall")
        {
            return;
        }
        
        mPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mPosition.z = 0.0f;

        if(mPosition.y > 4.0f || mPosition.x >= 6.5f) { return; }
 
        if(wasClicked)
        {
            Destroy(ThisBorder);
            // Clicks stay blocked until the jump completes, so no other wind can be launched
            // mid-flight; the wind makes one jump of height 2.5 over 0.5 seconds.
            canClick = false;
            wasClicked = false;
            sManager.Play(ClickFXClip);
            ShortcutExtensions.DOJump(Winds[targetIndex].transform, mPosition, 2.5f, 1, 0.5f).OnComplete( () => { canClick = true; } );
        }
    }

    void CheckPositions()
    {

        for(int i = 0; i < Winds.Length; i++)
        {
            DOTweenAnimation jump = Winds[i].transform.GetChild(1).GetComponent<DOTweenAnimation>();
            jump.DOPlay();
        }

        WindEffect.SetActive(true);
        //After the check, we get the percentage of each wind
        GetPercentageOfEachWind();

    }

    void GetPercentageOfEachWind()
    {
        ZeroWindsCollected.Clear();

        int overallPercentage = 0;
        float windDistance = 0;

        for(int i = 0; i < Winds.Length; i++)
        {

            for(int j = 0; j < Points.Length; j++)
            {
                windDistance = Vector3.Distance(Winds[i].transform.position, Points[j].transform.position);
                // windDistance is a distance in world units, never negative, so the >= 0 test
                // always holds.
                if(windDistance <= distance && windDistance >= 0.0f)
                {
                    ZeroWindsCollected.Add(i);
                }
            }
        }

        // With three winds, one of them within distance of a point and percentages at 0 as DoEnd
        // leaves them, the other two add 50 each, so the total is 100.
        for(int i = 0; i < Winds.Length; i++)
        {
            if(!ZeroWindsCollected.Contains(i))
            {
                WindsPercentageCalculator percentageC = Winds[i].GetComponent<WindsPercentageCalculator>();

                // The percentage is added to, not set, so any value it held before scoring counts;
                // DoEnd resets it to 0 after each round.
                percentageC.percentage += 50;

                overallPercentage += percentageC.percentage;

            }
        }

        //Set the percent of the things you have
        Debug.Log(overallPercentage);

        SetScalingBarValue(overallPercentage);
    }

    /// <summary>
    /// Fills the status bar
    /// </summary>
    /// <param name="thisPercent"></param>
    void SetScalingBarValue(int thisPercent)
    {
        // On the first round (Asked 0) the value is set, and on later rounds it is added. A score
        // of 100 followed by 150 gives 0.4 + 0.6 = 1.0. Totals not listed, such as 0, leave
        // scaleIndex unchanged.
        switch(thisPercent)
        {
            case 25:
                if(Asked >= 1)
                {
                    scaleIndex += 0.1f;
                }
                else
                {
                    scaleIndex = 0.1f;
                }
                
                break;

            case 50:
                if (Asked >= 1)
                {
                    scaleIndex += 0.2f;
                }
                else
                {
                    scaleIndex = 0.2f;
                }
                
                break;

            case 75:
                if (Asked >= 1)
                {
                    scaleIndex += 0.3f;
                }
                else
                {
                    scaleIndex = 0.3f;
                }
                
                break;

            case 100:
                if (Asked >= 1)
                {
                    scaleIndex += 0.4f;
                }
                else
                {
                    scaleIndex = 0.4f;
                }
                
                break;

            case 125:
                if (Asked >= 1)
                {
                    scaleIndex += 0.5f;
                }
                else
                {
                    scaleIndex = 0.5f;
                }
                
                break;

            case 150:
                if (Asked >= 1)
                {
                    scaleIndex += 0.6f;
                }
                else
                {
                    scaleIndex = 0.6f;
                }
                break;
        }

        // After a one-second delay the bar scales over six seconds; if the final scale is under
        // 0.99, GetResult is triggered here.
        barr.transform.DOScaleX(scaleIndex, 6.0f).SetDelay(1.0f).OnComplete(() => 
        {
            if (barr.transform.localScale.x < 0.99f)
            {
                GetResult();
            }
        });
    }

    void GetResult()
    {
        sManager.Play(GoodFXClip);

        // DoEnd runs when the spawned stars effect reports it is done, so the next round waits for
        // the effect to finish.
        Instantiate(StarsFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += DoEnd;
    }

    void DoEnd(EduUtils.Events.ParticleSystemEvent target)
    {
        // Asked counts finished rounds; the game ends after ToAsk rounds, or as soon as the bar is
        // at 0.99 or more.
        Asked++;
        if (Asked >= ToAsk || CheckBarrIndex())
        {
            Debug.Log("END GAME!");
            canClick = false;
            // Invoke finds DoEndGame by name, so renaming that method means changing this string
            // too, and the same holds for DoStart below.
            Invoke("DoEndGame", 0.5f);        
        }
        else
        {
            Debug.Log("Good!...Load next level!");

            for (int i = 0; i < Winds.Length; i++)
            {
                Winds[i].transform.DOMove(WindsStartPositions[i], 0.3f);
                DOTweenAnimation jump = Winds[i].transform.GetChild(1).GetComponent<DOTweenAnimation>();
                jump.DOPause();
                Winds[i].GetComponent<WindsPercentageCalculator>().percentage = 0;
            }

            wasClicked = false;
            canClick = true;
            WindEffect.SetActive(false);
            // The black cover fades in over 0.5 seconds, and DoStart runs after 1 second to pick a
            // new map and fade the cover out.
            BlackGB.GetComponent<SpriteRenderer>().DOFade(1.0f, 0.5f);
            Invoke("DoStart", 1.0f);
        }
    }

    bool CheckBarrIndex()
    {
        if(barr.transform.localScale.x >= 0.99f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void DoEndGame()
    {
        DOTween.KillAll();

        // Uses the same 0.99 threshold as CheckBarrIndex: die(1) for a full bar, die(0) otherwise;
        // die is inherited from MainGameScript.
        if(barr.transform.localScale.x < 0.99f)
        {
            Debug.Log("EDN GAME BAD!");
            die(0);
        }
        else
        {
            Debug.Log("END GAME GOOD!");
            die(1);
        }


    }
}
