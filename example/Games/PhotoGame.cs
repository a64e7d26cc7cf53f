/*
 * Builds the photo safari scene. The MainScript holds sounds, lives and a progress bar. Two
 * BirdsSpawner components and an ObstacleSpawner are added to the same "SCRIPT" object, and a
 * separate viewfinder object follows the pointer.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Photo safari: "SCRIPT" with two flyer spawners and an obstacle spawner, the viewfinder, the
/// bar and the lives. Flyers named with "bird" are to be photographed.
/// </summary>
public static class PhotoGame
{
    public static MainScript Build()
    {
        MainScript main = Parts.Obj<MainScript>("SCRIPT");
        main.GoodFX = Parts.Clip("good");
        main.BadFX = Parts.Clip("bad");
        main.CameraFX = Parts.Clip("camera");
        main.lifeHud = Parts.Lives(3);
        main.Barr = Parts.Obj("Barr", null, -4, 4.5f);
        // With an x scale of 0 the bar starts empty.
        main.Barr.transform.localScale = new Vector3(0, 1, 1);
        main.scaleIndex = 0.2f;
        main.increaseIndex = 0.2f;
        main.ToPhotographed = 5;
        main.canClick = true;

        string[] looks = { "bird_blue", "plane", "bird_red", "balloon", "bird_green" };
        ObjectSequence flyer = Parts.Obj<ObjectSequence>("flyer");
        // The five looks are children of the flyer in array order, so child 2 is "bird_red".
        foreach (string look in looks) Parts.Obj(look, flyer.transform).AddComponent<SpriteRenderer>();
        flyer.gameObject.AddComponent<BoxCollider2D>();
        flyer.gameObject.AddComponent<BirdsDestroyer>();
        Host.MakePrefab(flyer);

        BirdsSpawner across = main.gameObject.AddComponent<BirdsSpawner>();
        // Both spawners are handed the same flyer object.
        across.Birds = flyer;
        // The first spawner sets FlyOn_X and uses x from -11.5 to 11.5 and y from -2 to 3.
        across.FlyOn_X = true;
        across.minX = -11.5f;
        across.maxX = 11.5f;
        across.minY = -2;
        across.maxY = 3;
        across.delay = 2;
        BirdsSpawner rising = main.gameObject.AddComponent<BirdsSpawner>();
        rising.Birds = flyer;
        rising.minX = -8;
        rising.maxX = 8;
        // The second spawner leaves FlyOn_X at its default and starts low at y -6, with x from -8
        // to 8.
        rising.minY = -6;
        rising.delay = 3;

        // Each of the three obstacle looks gets its own polygon collider.
        ObjectSequence obstacle = Parts.Sequence("obstacle", null, 3, look: l => l.AddComponent<PolygonCollider2D>());
        obstacle.gameObject.AddComponent<ObstacleController>();
        ObstacleSpawner obstacles = main.gameObject.AddComponent<ObstacleSpawner>();
        obstacles.Obstacle = Host.MakePrefab(obstacle);
        obstacles.minX = -13;
        obstacles.minY = -3;
        obstacles.maxY = 3;
        obstacles.delay = 4;

        // No field keeps this viewfinder object; only canFollow is set on it.
        Parts.Obj<CamController>("aparat_cadru").canFollow = true;
        return main;
    }
}
