/*
 * Builds the winds scene: three clickable winds in a column on the right, each with a mouth and a
 * paused looping jump tween. A four-look map sequence and a four-look points sequence are filled
 * from the points table, and the check button and empty bar are added.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Winds: three winds in the panel on the right, four maps each with its points, the check
/// button and the bar. A wind scores when it lies farther than distance from every point.
/// </summary>
public static class WindsGame
{
    /// <summary>
    /// One row per map, with three points each, in local coordinates of that map's look.
    /// </summary>
    static readonly Vector2[][] points =
    {
        new[] { new Vector2(-4, 2), new Vector2(0, -1), new Vector2(3, 2) },
        new[] { new Vector2(-3, -2), new Vector2(1, 2), new Vector2(4, -1) },
        new[] { new Vector2(-5, 0), new Vector2(-1, 3), new Vector2(2, -3) },
        new[] { new Vector2(-2, 1), new Vector2(2, 1), new Vector2(0, -3) },
    };

    public static WindController Build()
    {
        WindController main = Parts.Obj<WindController>("SCRIPT");
        main.ClickFX = Parts.Clip("click");
        main.GoodFX = Parts.Clip("good");
        main.Winds = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Winds are stacked at x 7.5, at y 2, 0 and -2.
            GameObject wind = Parts.Button("wind" + i, null, 7.5f, 2 - i * 2, 1.2f);
            wind.AddComponent<WindsPercentageCalculator>();
            Parts.Obj("mouth", wind.transform).AddComponent<SpriteRenderer>();
            DOTweenAnimation jump = Parts.Obj<DOTweenAnimation>("jump", wind.transform);
            jump.endValueV3 = new Vector3(0, 0.3f, 0);
            jump.duration = 0.5f;
            // In DOTween, loops = -1 repeats forever, and Yoyo runs each loop back and forth.
            jump.loops = -1;
            jump.loopType = LoopType.Yoyo;
            // With autoPlay off, the tween waits until something starts it.
            jump.autoPlay = false;
            main.Winds[i] = wind;
        }
        main.BlackGB = Parts.Obj("BlackGB");
        main.BlackGB.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        main.StarsFX = Parts.Effect("stars", 1);
        main.Border = Host.MakePrefab(Parts.Obj("border"));
        main.MapSequence = Parts.Sequence("maps", null, 4);
        main.PointsSequence = Parts.Sequence("points", null, 4);
        for (int map = 0; map < 4; map++)
            foreach (Vector2 p in points[map]) Parts.Obj("point", main.PointsSequence.transform.GetChild(map), p.x, p.y);
        main.WindEffect = Parts.Obj("WindEffect");
        main.WindEffect.SetActive(false);
        main.CheckButton = Parts.Button("check", null, 7.5f, -4);
        main.barr = Parts.Obj("Barr", null, -4, 4.5f).transform;
        main.barr.localScale = new Vector3(0, 1, 1);
        // distance is the 1.5 threshold that the summary's scoring rule measures against.
        main.distance = 1.5f;
        main.ToAsk = 2;
        main.moveIndex = 1;
        return main;
    }
}
