using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Shovel subtraction: the equation in two forms (a - b and a - b - c) with its number displays,
/// ten shovels with two marks each, and three answer trees.
/// </summary>
public static class ShovelGame
{
    public static MathTreesCalculation Build()
    {
        MathTreesCalculation game = Parts.Obj<MathTreesCalculation>("SCRIPT");
        game.ClickFX = Parts.Clip("click");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.lifeHud = Parts.Lives(3);
        game.StarsFX = Parts.Effect("stars", 1);
        game.Equation = Parts.Sequence("Equation", null, 2, 0, 3.5f);
        game.SimpleCalculation = Terms(game.Equation.transform.GetChild(0), 3);
        game.MultipleCalculation = Terms(game.Equation.transform.GetChild(1), 4);
        game.Shovels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            game.Shovels[i] = Parts.Obj("shovel" + i, null, -6.75f + i * 1.5f, 1.5f);
            Parts.Obj("mark0", game.Shovels[i].transform);
            Parts.Obj("mark1", game.Shovels[i].transform);
        }
        game.ResultNumberSequence = new ObjectSequenceNumberDisplay[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject tree = Parts.Obj("tree" + i, null, -4 + i * 4, -2.5f);
            tree.AddComponent<SpriteRenderer>();
            game.ResultNumberSequence[i] = Parts.Number("answer", tree.transform, 2);
            game.ResultNumberSequence[i].gameObject.AddComponent<CircleCollider2D>().radius = 1;
        }
        game.Pos = Parts.Obj("Pos", null, 0, -4.5f).transform;
        return game;
    }

    /// <summary>The first term has two digit slots, the others one.</summary>
    static ObjectSequenceNumberDisplay[] Terms(Transform form, int count)
    {
        ObjectSequenceNumberDisplay[] terms = new ObjectSequenceNumberDisplay[count];
        for (int i = 0; i < count; i++) terms[i] = Parts.Number("term" + i, form, i == 0 ? 2 : 1, -3 + i * 2);
        return terms;
    }
}
