/*
 * Holds the state shared by the bird-photo game: registered sound clips, the life HUD, the bar
 * with its growth values, the photo counters and the canClick gate. BirdsDestroyer and
 * ObstacleController find it on the object named "SCRIPT". Its clips are created in Start.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Interface;

public class MainScript : MainGameScript
{
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public AudioClip CameraFX;

    public LifeHUD lifeHud;

    public GameObject Barr;

    [HideInInspector]
    public SoundManager sManager;
    [HideInInspector]
    public SoundClip GoodFXClip;
    [HideInInspector]
    public SoundClip BadFXClip;
    [HideInInspector]
    public SoundClip CameraFXClip;

    /// <summary>
    /// BirdsDestroyer scales Barr to scaleIndex on each photo and then adds increaseIndex.
    /// </summary>
    public float scaleIndex;
    public float increaseIndex;

    [ReadOnly]
    public int PhotographedBirds;
    public int ToPhotographed;

    public bool canClick;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        CameraFXClip = sManager.addSound(CameraFX, "SFX");
    }
}
