/*
 * Builds the tree sums scene: the equation sequence with number displays under both forms, three
 * tree sequences and ten clickable single-digit tiles.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Tree sums: ten answer tiles 0..9, the equation in two forms with its number displays, and
/// the left, centre and right trees, one look for each count from 1 to 9.
/// </summary>
public static class TreeSumsGame
{
    public static MathEquationGame Build()
    {
        MathEquationGame game = Parts.Obj<MathEquationGame>("SCRIPT");
        game.ClickFX = Parts.Clip("click");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.lifeHud = Parts.Lives(3);
        game.StarsFX = Parts.Effect("stars", 1);
        game.MyEquation = Parts.Sequence("MyEquation", null, 2, 0, -3);
        game.EquationSequence = new ObjectSequenceNumberDisplay[3];
        // The three terms are placed under form 0 at x -2, 0 and 2. This relies on Sequence making
        // its looks children in index order.
        for (int i = 0; i < 3; i++) game.EquationSequence[i] = Parts.Number("term" + i, game.MyEquation.transform.GetChild(0), 1, -2 + i * 2);
        game.MultipleEquationSequence = new ObjectSequenceNumberDisplay[4];
        // The four terms are placed under form 1 at x -3, -1, 1 and 3.
        for (int i = 0; i < 4; i++) game.MultipleEquationSequence[i] = Parts.Number("term" + i, game.MyEquation.transform.GetChild(1), 1, -3 + i * 2);
        game.LeftTreesSequence = Parts.Sequence("LeftTrees", null, 9, -5, 1.5f);
        game.CenterTreesSequence = Parts.Sequence("CenterTrees", null, 9, 0, 1.5f);
        // Only the left and right trees start active.
        game.CenterTreesSequence.gameObject.SetActive(false);
        game.RightTreesSequence = Parts.Sequence("RightTrees", null, 9, 4, 1.5f);
        game.Numbers = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Tiles run from x -6.75 to 6.75 in steps of 1.5, at y -7.
            game.Numbers[i] = Parts.Number("tile" + i, null, 1, -6.75f + i * 1.5f, -7).gameObject;
            game.Numbers[i].AddComponent<BoxCollider2D>();
        }
        return game;
    }
}
