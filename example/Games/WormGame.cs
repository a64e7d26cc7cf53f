/*
 * Builds the worm scene. The WormController sits on the head and has a tail-circle prefab and two
 * digit slots. A DOTweenAnimation background carries ten food numbers and four obstacles, so they
 * move with it. When the background tween completes it calls worm.EndGame, which ties the round
 * length to the tween duration.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Worm: the head follows the pointer; numbers to eat (left lane) and obstacles (right lane, and
/// a 1 in the middle) lie on a background that slides down for 30 seconds and then calls EndGame.
/// </summary>
public static class WormGame
{
    public static WormController Build()
    {
        WormController worm = Parts.Obj<WormController>("worm", null, 0, -3);
        worm.goodFxSound = Parts.Clip("good");
        worm.badFxSound = Parts.Clip("bad");
        worm.poofEffectPrefab = Parts.Effect("poof", 0.5f);
        worm.circlePrefab = Host.MakePrefab(Parts.Obj<TailController>("circle").gameObject);
        // Units and tens slots sit just left of the centre, and the tens slot starts hidden.
        worm.numbers = new[] { Parts.Sequence("units", worm.transform, 10, -0.05f), Parts.Sequence("tens", worm.transform, 10, -0.1f) };
        worm.numbers[1].gameObject.SetActive(false);
        CircleCollider2D mouth = worm.gameObject.AddComponent<CircleCollider2D>();
        // Only the trigger flag is set; the circle keeps its default size.
        mouth.isTrigger = true;

        DOTweenAnimation slide = Parts.Obj<DOTweenAnimation>("background");
        // Linear over 30 seconds toward (0, -30, 0), about one unit per second.
        slide.endValueV3 = new Vector3(0, -30, 0);
        slide.duration = 30;
        slide.easeType = Ease.Linear;
        slide.onComplete.AddListener(worm.EndGame);
        worm.bgAnimation = slide;
        for (int i = 0; i < 10; i++)
        {
            // Food is spaced 2.5 apart from y 2, so the tenth number sits at y 24.5.
            WormNumberController food = Parts.Obj<WormNumberController>("number", slide.transform, -3, 2 + i * 2.5f);
            food.tag = "number";
            food.gameObject.AddComponent<BoxCollider2D>();
            food.thisObjectSequence = Parts.Sequence("digits", food.transform, 10);
        }
        // Three obstacles lie in the right lane at y 4, 12 and 20, holding 5, 12 and 40. The
        // fourth sits in the middle at y 14 and holds 1.
        Obstacle(slide.transform, 3, 4, 5);
        Obstacle(slide.transform, 3, 12, 12);
        Obstacle(slide.transform, 3, 20, 40);
        Obstacle(slide.transform, 0, 14, 1);
        return worm;
    }

    static void Obstacle(Transform background, float x, float y, int number)
    {
        WormObstacleController obstacle = Parts.Obj<WormObstacleController>("obstacle", background, x, y);
        obstacle.tag = "obstacle";
        obstacle.gameObject.AddComponent<BoxCollider2D>();
        obstacle.number = number;
        // Each obstacle gets its own units slot at x 0.2 and tens slot at x -0.2.
        obstacle.numberObjectSequences = new[] { Parts.Sequence("units", obstacle.transform, 10, 0.2f), Parts.Sequence("tens", obstacle.transform, 10, -0.2f) };
    }
}
