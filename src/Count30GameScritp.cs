/*
 * Runs a number-finding game. A grid of tiles is filled with numbers from a 1–30 randomizer, an
 * audio clip chosen by the target number is played, and a needle turning once per timerRotTime
 * acts as the timer. In level one the target counts up from 1; after 30 is found, the grid is
 * refilled and targets come from the randomizer until secondIndex reaches 30. DoNumberClick judges
 * each click, TimerGO costs a life on every full needle turn, and ResetHead restores the pelican
 * head and canClick. Running out of lives calls die(0); finishing calls die(1).
 */
using UnityEngine;
using System.Collections;

using RandomGen = EduUtils.GameUtil.Randomizer;

using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;
using DG.Tweening;


public class Count30GameScritp : MainGameScript {
	
	public AudioClip[] Clips;
	public AudioClip ClickFX;
	public AudioClip GoodFX;
    public AudioClip BadFX;

	public LifeHUD lifeHud;

	public ObjectSequenceNumberDisplay[] Numbers;
	public ObjectSequenceNumberDisplay sNumber;
	
	public ParticleSystemCleaner StarsFX;
    public ObjectSequence PelicanHead;

	GameObject[] NumberPad;

	public GameObject RelistenButton;
	public Transform Needle;
	
	RandomGen NumberRnd;
	int number;
	Vector3 NumInitPosition;
	/// <summary>
	/// Saved local positions of each tile's numbers[1] child. SetGrid restores them because
	/// single-digit values move that child to the origin.
	/// </summary>
	Vector3[] NumberIntiPositions;
	/// <summary>
	/// One-based: clip lookups use SearchedNumber - 1, so Clips needs one entry per number from 1
	/// to 30, in order.
	/// </summary>
	public int SearchedNumber = 0;
    /// <summary>
    /// Index of the tile clicked last, or -1 at a level start. Clicking that tile again only plays
    /// the click sound.
    /// </summary>
    int lastTargetIndex = -1;
	public int levelIndex;
	public float timerRotTime;
	public bool canClick;
    bool firstHasComplete;
    bool secondLevel;
    int secondIndex;


	SoundManager sManager;
	
	SoundClip ClickFXClip;
	SoundClip GoodFXClip;
    SoundClip BadFXClip;
	SoundClip[] ClipsFX;


	void Start () {

		SoundManager.reset();
		sManager = SoundManager.getInstance();

		ClickFXClip = sManager.addSound( ClickFX, "SFX");
		GoodFXClip = sManager.addSound( GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");

		ClipsFX = new SoundClip[Clips.Length];
		for(int i = 0; i<Clips.Length; i++){
			ClipsFX[i] = sManager.addSound(Clips[i], "SFX");
		}

		NumberIntiPositions = new Vector3[Numbers.Length];
		for(int i = 0; i<NumberIntiPositions.Length; i++){
			NumberIntiPositions[i] = Numbers[i].numbers[1].transform.localPosition;
		}

		NumberRnd = new RandomGen (1, 30, true);
		NumberPad = new GameObject[Numbers.Length];

        for (int i = 0; i < Numbers.Length; i++)
        {
            NumberPad[i] = Numbers[i].gameObject;
        }
			
		foreach(GameObject obj in NumberPad){
			obj.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoNumberClick;
		}
		RelistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        NumInitPosition = sNumber.numbers[1].transform.localPosition;
	
		SetGrid();
	}

	/// <summary>
	/// Replays the current number's clip while clicks are enabled, unless it is already playing.
	/// </summary>
	void DoRelisten( GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK){
			if(canClick){
				if(!sManager.IsPlaying(ClipsFX[SearchedNumber-1])){
					sManager.Play(ClipsFX[SearchedNumber-1]);
				}	
			}
		}
	}

	void SetGrid() {

        for (int i = 0; i < Numbers.Length; i++)
        {
            Numbers[i].GetComponent<BoxCollider2D>().enabled = true;
            // Restored first, so a tile that showed a single digit last time lays out correctly
            // for a two-digit value.
            Numbers[i].numbers[1].transform.localPosition = NumberIntiPositions[i];
            
			number = NumberRnd.getRandom();
			Numbers[i].setNumber(number);
            
			if(number < 10){
				Numbers[i].numbers[1].transform.localPosition = Vector3.zero;
			}
        }

		// Runs alongside GetNumber, so the clip plays while the tiles scale in; clicks are enabled
		// only after the last tile starts scaling.
		StartCoroutine(NumberDisplay());

		GetNumber();
    }

	int GetNumber(){
        if(secondLevel){
            secondIndex++;
        }

		// The first round counts up, so the first call after SearchedNumber = 0 asks for 1; at the
		// round change it is reset to 0 again.
		if(levelIndex == 0){
			SearchedNumber++;
		}else{
			SearchedNumber = NumberRnd.getRandom();
            // Shrinks the target display to zero at once, so in this level only the clip gives the
            // number.
            sNumber.transform.DOScale(0, 0);
		}
        
       	sManager.Play(ClipsFX[SearchedNumber-1]);
		sNumber.setNumber(SearchedNumber);

		if(SearchedNumber < 10){
			sNumber.numbers[1].transform.localPosition = Vector3.zero;
		}else{
			sNumber.numbers[1].transform.localPosition = NumInitPosition;
		}

		// The needle timer starts half a second after the clip.
		Invoke("TimerGO", 0.5f);

        return SearchedNumber;
	}

    IEnumerator NumberDisplay(){
		yield return new WaitForSeconds(0.2f);
        for(int i = 0; i<Numbers.Length; i++){
            Numbers[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds(0.01f);
        }
		yield return new WaitForSeconds(0.2f);
		canClick = true;
    }

 	void TimerGO(){
		// One full turn takes timerRotTime. On completion the player loses a life; if lives
		// remain, the needle resets and TimerGO starts the next turn, so the timer repeats until a
		// correct click kills it or DOTween.KillAll runs.
		Needle.transform.DORotate(new Vector3(0,0,-360),timerRotTime,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>{
				if(lifeHud.decreaseLifes()<=0){
					canClick = false;
					Debug.Log("END GAME BAD!");
					DOTween.KillAll();
					die(0);
				} else {
					Debug.Log("Bad, you did not find the number!....Reset!");
					sManager.Play(BadFXClip);
					Needle.transform.rotation = Quaternion.Euler(0,0,0);
					
					PelicanHead.setCurrentChildIndex(2);
					StartCoroutine(ResetHead());

					TimerGO();
				}
        });
	}
	

	void DoNumberClick(GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK){
			if(canClick){

				// NumberPad parallels Numbers, so the index found here also selects the tile's
				// value.
				int clickedIndex = System.Array.IndexOf(NumberPad, target);
				
				sManager.Play(ClickFXClip);

				if(clickedIndex == lastTargetIndex)
					return;

				int clicked = Numbers[clickedIndex].currentNumber;

				// Stays false until ResetHead runs, so a second click cannot arrive during the
				// feedback.
				canClick = false;

				if(clicked == SearchedNumber){

					Debug.Log("Good!");
					// A found tile is no longer clickable; SetGrid re-enables every collider for
					// the next grid.
					NumberPad[clickedIndex].GetComponent<BoxCollider2D>().enabled = false;
					Needle.transform.rotation = Quaternion.Euler(0,0,0);
					
					Needle.DOKill();
					PelicanHead.setCurrentChildIndex(1);
					
					NumberPad[clickedIndex].transform.DOScale(0, 0.5f).SetEase(Ease.InOutBack).OnComplete(()=>{

                        sManager.Play(GoodFXClip);
                        Instantiate(StarsFX, target.transform.position, Quaternion.identity);
                        
						// Finding 30 ends level one: the target resets to 0, the needle stops, and
						// the grid is refilled after 0.5 seconds.
						if(SearchedNumber >= 30 && !firstHasComplete){
							firstHasComplete = true;
							levelIndex++;
							SearchedNumber = 0;
                            lastTargetIndex = -1;

                            Needle.DOKill();
                            Needle.transform.rotation = Quaternion.Euler(0,0,0);
							
                            Debug.Log("Good, first level end!...load next level!");
							secondLevel = true;
							
							Invoke("SetGrid", 0.5f);

						} else {
                            // secondIndex counts the level-two GetNumber calls, so the game ends
                            // after the answer to the 30th random target.
                            if(secondIndex >= 30){
                                canClick = false;
                                Invoke("DoEndGame", 1);
                            } else {
                                GetNumber();
                            }
						}
					});


				} else {

                    sManager.Play(BadFXClip);

					PelicanHead.setCurrentChildIndex(2);
                    Debug.Log("Bad!");
                    
					// When lives run out, returning here skips ResetHead, so clicks stay disabled.
					if(lifeHud.decreaseLifes()<=0){
						Debug.Log("END GAME BAD!");
						DOTween.KillAll();
						die(0);
						return;
					}
				}

                // Recorded for both right and wrong answers, so the same tile cannot be clicked
                // twice in a row.
                lastTargetIndex = clickedIndex;

				StartCoroutine(ResetHead());
			}
		}
	}

	IEnumerator ResetHead(){
		yield return new WaitForSeconds(1);
		// Child 0 is the resting head; a correct answer shows child 1 and a wrong one child 2
		// until this runs.
		PelicanHead.setCurrentChildIndex(0);
		canClick = true;
	}

	void DoEndGame(){
        canClick = false;
		Debug.Log("END GAME GOOD!");
		die(1);
	}
}
