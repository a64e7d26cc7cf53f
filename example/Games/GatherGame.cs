/*
 * Builds the gather game's script object and the placeholder objects it looks up, sets its fields,
 * and returns it to the caller. The equation signs, term displays, keypad and reload button stay
 * in the scene, while the frame and stars effect are taken out of it as prefabs.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Gather: the equation a + b = result with its three number displays, the goat and kid line
/// sequences under parents that slide in, the keypad 0..9, the reload button and the frame.
/// </summary>
public static class GatherGame
{
    public static GatherEquationScript Build()
    {
        GatherEquationScript game = Parts.Obj<GatherEquationScript>("SCRIPT");
        game.ClickFX = Parts.Clip("click");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.lifeHud = Parts.Lives(3);
        game.MyEquation = Parts.Obj("MyEquation", null, 0, 3).transform;
        Parts.Obj("plus", game.MyEquation, -1, 0).AddComponent<SpriteRenderer>();
        // With MyEquation at (0, 3), the plus lands at world x -1 and the equals at x 1, between
        // the term displays.
        Parts.Obj("equals", game.MyEquation, 1, 0).AddComponent<SpriteRenderer>();
        game.Numbers = new ObjectSequenceNumberDisplay[3];
        // The terms sit at x -2, 0 and 2 for a, b and the result, with two digit slots each.
        for (int i = 0; i < 3; i++) game.Numbers[i] = Parts.Number("term" + i, null, 2, -2 + i * 2, 3);
        // The goat and kid parents start off to either side, at x -13 and x 12.
        game.GoatLinesSequence = Parts.Sequence("goats", Parts.Obj("Goats", null, -13, 0).transform, 15);
        game.KidLinesSequence = Parts.Sequence("kids", Parts.Obj("Kids", null, 12, 0).transform, 5);
        game.Goat = game.GoatLinesSequence.gameObject;
        game.kid = game.KidLinesSequence.gameObject;
        game.NumPad = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // The ten keys run from x -6.75 to 6.75 in steps of 1.5.
            game.NumPad[i] = Parts.Button("key" + i, null, -6.75f + i * 1.5f, -7);
            Parts.Sequence("digit", game.NumPad[i].transform, 10);
        }
        game.ReloadButton = Parts.Button("reload", null, 6, 3);
        game.Cadru = Host.MakePrefab(Parts.Obj("cadru"));
        game.StarsFX = Parts.Effect("stars", 1);
        game.moveIndex = 0.2f;
        game.ToAsk = 5;
        return game;
    }
}
