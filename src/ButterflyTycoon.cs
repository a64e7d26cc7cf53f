/*
 * Runs a catch-the-butterflies minigame. The player starts hidden in a bush and leaves it on the
 * first click; later clicks walk the player, catch a butterfly or jump back to the hiding place,
 * while butterflies and enemies spawn on timers. Clicks are read in Update and contacts arrive
 * through PlayerTriggerEntered, and both paths can end in CatchButterfly, which advances a
 * progress bar and wins the game once enough butterflies are caught. The shared flags canClick,
 * isHiding, isEnd and isBlinking decide which input or contact is acted on, and tween callbacks or
 * delayed invokes set canClick back. Enemy contact costs a life; running out calls die(0), and the
 * win calls die(1).
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Sound;

public class ButterflyTycoon : MainGameScript {

    public AudioClip badFx;
    public AudioClip goodFX;

    

    public LifeHUD lifeHUD;
    public ParticleSystemCleaner goodEffectPrefab;
    public Transform proggressBarButterfly;
    public GameObject butterflyPrefab;
    public Transform[] spawnPoints;
    public Transform playerTransform;
    public Animator playerAnimator;
    public SpriteRenderer playerRenderer;
    public Transform[] enemyTransforms;
    public Transform bushTransform;

    /// <summary>
    /// Repeat interval of SpawnEnemy in seconds. The first call comes 15 seconds after Start.
    /// </summary>
    public float enemySpawnTimer = 30.0f;

    /// <summary>
    /// Used as the duration in seconds of each enemy leg, so a larger value makes the enemies walk
    /// slower.
    /// </summary>
    public float enemyWalkSpeed = 10.0f;
    public int butterflyNeededToWin = 20;
    /// <summary>
    /// Largest distance between butterfly and player positions that counts as a catch. It is
    /// checked on click, on trigger contact and at the end of a walk.
    /// </summary>
    public float rangeToCatchNutterfly = 3.0f;
    public float timeCalcSpeed = 0.1f;

    public float butterflySpawnRate = 5.0f;
    /// <summary>
    /// Cleared while a jump or catch is under way and restored by tween callbacks or CanClick.
    /// Update ignores clicks while it is false.
    /// </summary>
    public bool canClick;
    Vector3 mousePos;

    TimeCalculator timeCalc;

    int butterflyCatched;
    /// <summary>
    /// Distance the progress bar moves per catch, so that it travels 5.828 units in total; with 20
    /// needed, each catch moves it 0.2914.
    /// </summary>
    float proggresBarIncreaseRate;

    bool isEnd;
    /// <summary>
    /// True while the player is in the bush. Trigger contacts are ignored then, and the next click
    /// jumps the player out.
    /// </summary>
    bool isHiding;

    /// <summary>
    /// Height the player stood at before Start moved it into the bush; the jump out lands back at
    /// this y.
    /// </summary>
    float playerOriginalY;


    /// <summary>
    /// True during the two-second blink after an enemy hit, so further enemy contacts cost no life.
    /// </summary>
    bool isBlinking;

    /// <summary>
    /// Butterfly clicked while out of range. It is checked again when the player touches a
    /// butterfly or finishes walking, and cleared after either check.
    /// </summary>
    Transform butterflyToCatch;

    SoundManager sManager;

    SoundClip badFXClip;
    SoundClip goodFXClip;
    /// <summary>
    /// Starts at 1 so the first spawned enemy is index 0; SpawnEnemy then alternates between the
    /// two.
    /// </summary>
    int LastEnemyIndex = 1;
	void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        badFXClip = sManager.addSound(badFx, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");

		timeCalc = new TimeCalculator(1, timeCalcSpeed);

        playerTransform.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += PlayerTriggerEntered;

        // At least three catches are required, which also keeps the progress rate below 5.828 / 2.
        if(butterflyNeededToWin < 3){
            butterflyNeededToWin = 3;
        }

        proggresBarIncreaseRate = 5.828f / butterflyNeededToWin;
        // Read before the player is moved onto the bush position below.
        playerOriginalY = playerTransform.position.y;
        
        playerAnimator.Play("staying_front_felina");
        // Hidden on foreground1; ChangeSortinglayerTo2 is invoked 0.2 seconds into the jump out.
        ChangeSortinglayerTo1();
        playerRenderer.flipX = false;
        playerTransform.position = bushTransform.position;

        isHiding = true;

        // Invoked by name: butterflies spawn at once and then every butterflySpawnRate seconds.
        // The CancelInvoke calls at the end of the game stop both repeats.
        InvokeRepeating("SpawnButterfly", 0, butterflySpawnRate);
        InvokeRepeating("SpawnEnemy", 15, enemySpawnTimer);
        canClick = true;
    }
    
    /// <summary>
    /// Ignores all contacts after the game ends, while hiding, and during a jump or catch.
    /// </summary>
    void PlayerTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(isEnd){
            return;
        }
        if(isHiding){
            return;
        }
        if(!canClick){
            return;
        }
        if(other.tag == "fluture"){
            // Any butterfly contact stops the walk, but only the clicked target is checked for a
            // catch.
            playerTransform.DOKill();
            playerAnimator.Play("staying_side_felina");
            if (butterflyToCatch != null)
            {
                float distanceTo = Vector2.Distance(butterflyToCatch.position, playerTransform.position);
                if (distanceTo <= rangeToCatchNutterfly)
                {
                    canClick = false;
                    CatchButterfly(butterflyToCatch);
                }
                // Cleared even when out of range, so the walk does not resume toward it.
                butterflyToCatch = null;
            }
        } else if(other.tag == "enemy") {
            if(isBlinking){
                return;
            }
            playerTransform.DOKill();
            playerAnimator.Play("staying_side_felina");
            // Started before the life check, so isBlinking is already true if another enemy
            // overlaps on the same frame.
            StartCoroutine(StartBlinking());
            Debug.Log("PLAYER CAUGHT!");
            sManager.Play(badFXClip);

            // The result of decreaseLifes is compared with zero; at or below zero, the game ends
            // with die(0).
            if(lifeHUD.decreaseLifes() <= 0){
                canClick = false;
                isEnd = true;
                // Stops the spawn repeats and any pending CanClick or sorting-layer invokes.
                CancelInvoke();
                Debug.Log("END GAME BAD!");
                die(0);
            }
        }
    }

    /// <summary>
    /// Ten cycles of 0.1 seconds hidden and 0.1 seconds shown, so the player blinks for two
    /// seconds.
    /// </summary>
    IEnumerator StartBlinking() {
        isBlinking = true;
        for(int i=0; i<10; i++){
            playerRenderer.enabled = false;
            yield return new WaitForSeconds(0.1f);
            playerRenderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
        isBlinking = false;
    }

    void SpawnButterfly() {
        if(isEnd){
            return;
        }
        // The integer overload of Random.Range excludes its maximum, so only spawn points 0 and 1
        // are used.
        int spawnPoint = Random.Range(0, 2);
        Instantiate(butterflyPrefab, spawnPoints[spawnPoint].position, Quaternion.identity);
    }

    void SpawnEnemy() {
        if(isEnd){
            return;
        }
        int spawnPointIndex = Random.Range(0, 2);
        int enemyIndex;
        if(LastEnemyIndex == 1){
            enemyIndex = 0;
        }else{
            enemyIndex = 1;
        }
        LastEnemyIndex = enemyIndex;
        // Only x is taken from the spawn point; the enemy keeps its own height.
        enemyTransforms[enemyIndex].position = new Vector3(spawnPoints[spawnPointIndex].position.x, enemyTransforms[enemyIndex].position.y,0);
        SpriteRenderer enemyRenderer = enemyTransforms[enemyIndex].gameObject.GetComponent<SpriteRenderer>();
        // Facing depends on which spawn point the enemy starts from.
        if(spawnPointIndex == 0){
            if(enemyRenderer.flipX){
                enemyRenderer.flipX = false;
            }
        } else {
            if(!enemyRenderer.flipX){
                enemyRenderer.flipX = true;
            }
        }

        // Walks to the other spawn point, then flips and walks back to the start, each leg lasting
        // enemyWalkSpeed seconds.
        int destIndex = (spawnPointIndex == 0) ? 1 : 0;
        enemyTransforms[enemyIndex].DOMoveX(spawnPoints[destIndex].position.x, enemyWalkSpeed).SetEase(Ease.Linear).OnComplete(() => {
            enemyRenderer.flipX = !enemyRenderer.flipX;
            enemyTransforms[enemyIndex].DOMoveX(spawnPoints[spawnPointIndex].position.x, enemyWalkSpeed).SetEase(Ease.Linear);
        });
    }

    // Update is called once per frame
    void Update () {
        if(isEnd){
            return;
        }
        if(!canClick){
            return;
        }

        if(Input.GetMouseButtonDown(0)){
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is zeroed so the point lies in the 2D plane used by the raycast and the distance
            // checks.
            mousePos.z = 0;

            // While hiding, any click only jumps the player out, whatever was clicked.
            if(isHiding){
                canClick = false;
                isHiding = false;
                playerAnimator.Play("jumping_front_felina");
                // Jumps straight up from the bush x to the original height: jump power 4, one
                // jump, 0.5 seconds.
                Vector3 jumpVector = new Vector3(playerTransform.position.x, playerOriginalY, 0);
                Invoke("ChangeSortinglayerTo2", 0.2f);
                playerTransform.DOJump(jumpVector, 4, 1, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                    playerAnimator.Play("staying_side_felina");
                    canClick = true;
                });
            } else {
                // Looks for a collider at the click point; when none is hit, the player walks to
                // the click x.
                RaycastHit2D rayHit = Physics2D.Raycast(mousePos, Vector3.forward, Mathf.Infinity);
                if (rayHit.collider != null)
                {
                    if (rayHit.collider.tag == "fluture")
                    {
                        float distanceTo = Vector2.Distance( rayHit.collider.transform.position, playerTransform.position);
                        // In range, the catch happens at once; otherwise the butterfly is
                        // remembered and the player walks to its position.
                        if (distanceTo <= rangeToCatchNutterfly)
                        {
                            canClick = false;
                            CatchButterfly(rayHit.collider.transform);
                        }
                        else
                        {
                            butterflyToCatch = rayHit.collider.transform;
                            MovePlayer(rayHit.collider.transform.position);
                        }
                    }
                    else if (rayHit.collider.tag == "hidingPlace")
                    {
                        if (isHiding)
                        {
                            return;
                        }
                        isHiding = true;
                        canClick = false;
                        playerTransform.DOKill();
                        playerAnimator.Play("jumping_back_felina");
                        // Turns toward the bush using the same flipX rule as MovePlayer, where
                        // true means facing increasing x.
                        if (rayHit.collider.transform.position.x > playerTransform.position.x)
                        {
                            if (!playerRenderer.flipX)
                            {
                                playerRenderer.flipX = true;
                            }
                        }
                        else
                        {
                            if (playerRenderer.flipX)
                            {
                                playerRenderer.flipX = false;
                            }
                        }
                        // The sorting layer switches back 0.3 seconds into the 0.5-second jump.
                        Invoke("ChangeSortinglayerTo1", 0.3f);
                        playerTransform.DOJump(rayHit.collider.transform.position, 3, 1, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            playerAnimator.Play("staying_front_felina");
                            // Reset to flipX false, the same facing Start gives the hidden player.
                            playerRenderer.flipX = false;
                            canClick = true;

                        });
                    }
                }
                else
                {
                    MovePlayer(mousePos);
                }
            }
        }
	}
    /// <summary>
    /// Callers clear canClick first, and the CanClick invoke restores it one second later.
    /// </summary>
    void CatchButterfly(Transform butterflyTransform) {
        playerTransform.DOKill();
        sManager.Play(goodFXClip);
        if(butterflyTransform.position.x > playerTransform.position.x){
            if(!playerRenderer.flipX){
                playerRenderer.flipX = true;
            }
        }else{
            if(playerRenderer.flipX){
                playerRenderer.flipX = false;
            }
        }
        butterflyCatched ++;
        proggressBarButterfly.position = new Vector3(proggressBarButterfly.position.x + proggresBarIncreaseRate, proggressBarButterfly.position.y, 0);
        // Stops the butterfly's wandering tween and parents it to the player, so the local move
        // below is relative to the player.
        butterflyTransform.DOKill();
        butterflyTransform.parent = playerTransform;
        SpriteRenderer butterflyRenderer = butterflyTransform.gameObject.GetComponent< SpriteRenderer>();

        Vector3 endVector;
        // The butterfly lands on the side the player faces: x is ±0.8122 at height 3.803.
        if(playerRenderer.flipX){
            endVector = new Vector3(0.8122f, 3.803f, 0);
            if(!butterflyRenderer.flipX){
                butterflyRenderer.flipX = true;
            }
        }else{
            endVector = new Vector3(-0.8122f, 3.803f, 0);
            if (butterflyRenderer.flipX)
            {
                butterflyRenderer.flipX = false;
            }
        }

        // Shrinks and moves in parallel over 0.255 seconds, and the GameObject is destroyed when
        // the move completes.
        butterflyTransform.DOScale(Vector3.one * 0.365f, 0.255f).SetEase(Ease.Linear);
        butterflyTransform.DOLocalMove(endVector, 0.255f).SetEase(Ease.Linear).OnComplete(() => {
            Destroy(butterflyTransform.gameObject);
        });
        playerAnimator.Play("catching_felina");
        Invoke("CanClick", 1.0f);

        // On a win, CancelInvoke also removes the pending CanClick, so clicks stay disabled. The
        // particle effect's done event leads to die(1) through GoodEffectDone.
        if(butterflyCatched >= butterflyNeededToWin){
            isEnd = true;
            CancelInvoke();
            Debug.Log("END GAME GOOD");
            Instantiate(goodEffectPrefab, new Vector3(playerTransform.position.x, -2, 0), Quaternion.identity).ParticleSystemDone += GoodEffectDone;
        }
    }

    void CanClick() {
        canClick = true;
    }

    void ChangeSortinglayerTo2() {
        playerRenderer.sortingLayerName = "foreground2";
    }

    void ChangeSortinglayerTo1() {
        playerRenderer.sortingLayerName = "foreground1";
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        die(1);
    }

    /// <summary>
    /// Moves only along x. The duration comes from the calculator, using a point at the player's
    /// own height and z so that the vertical offset is ignored.
    /// </summary>
    void MovePlayer(Vector3 moveToPos) {
        playerTransform.DOKill();
        float goTime = timeCalc.calcTime(new Vector3(moveToPos.x, playerTransform.position.y, playerTransform.position.z), playerTransform.position);
        if (moveToPos.x > playerTransform.position.x)
        {
            if (!playerRenderer.flipX)
            {
                playerRenderer.flipX = true;
            }
        }
        else
        {
            if (playerRenderer.flipX)
            {
                playerRenderer.flipX = false;
            }
        }
        // On arrival, a remembered butterfly is caught if it is now in range, then forgotten
        // either way.
        playerTransform.DOMoveX(moveToPos.x, goTime).SetEase(Ease.Linear).OnComplete(() => {
            playerAnimator.Play("staying_side_felina");
            if(butterflyToCatch != null){
                float distanceTo = Vector2.Distance(butterflyToCatch.position, playerTransform.position);
                if (distanceTo <= rangeToCatchNutterfly)
                {
                    canClick = false;
                    CatchButterfly(butterflyToCatch);
                }
                butterflyToCatch = null;
            }
        });
        // Started after the tween so that the walk animation replaces any standing pose.
        playerAnimator.Play("walking_felina");
    }
}
