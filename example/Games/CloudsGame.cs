using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Count clouds: the a clouds (each with a mark) and b clouds, the two questions with their
/// numbers, the digits 0..9 to click, the answer slots for a, b and the result (the tens slots
/// named with "1"), the signs, OK and eraser, the captions and the black screen.
/// </summary>
public static class CloudsGame
{
    public static CountClouds Build()
    {
        CountClouds game = Parts.Obj<CountClouds>("SCRIPT");
        game.goodFX = Parts.Clip("good");
        game.clickFX = Parts.Clip("click");
        game.badFX = Parts.Clip("bad");
        game.lifeHUD = Parts.Lives(3);
        game.goodEffectPrefab = Parts.Effect("stars", 1);
        game.aClouds = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            game.aClouds[i] = Parts.Obj("aCloud" + i, null, -7 + i % 10 * 1.2f, 3.5f - i / 10 * 1.2f);
            Parts.Obj("mark", game.aClouds[i].transform).SetActive(false);
        }
        game.bClouds = new GameObject[5];
        for (int i = 0; i < 5; i++) game.bClouds[i] = Parts.Obj("bCloud" + i, null, 5 + i % 3 * 1.2f, 3.5f - i / 3 * 1.2f);
        game.questions = new GameObject[2];
        game.questionANumbers = new MultiDimensionalSpriteArray[2];
        game.questionBNumbers = new ObjectSequence[2];
        for (int q = 0; q < 2; q++)
        {
            game.questions[q] = Parts.Obj("question" + q, null, 0, 0.5f);
            game.questionANumbers[q] = new MultiDimensionalSpriteArray(2);
            game.questionANumbers[q].row[0] = Parts.Sequence("aUnits", game.questions[q].transform, 10, -3.6f);
            game.questionANumbers[q].row[1] = Parts.Sequence("aTens", game.questions[q].transform, 10, -4);
            game.questionBNumbers[q] = Parts.Sequence("b", game.questions[q].transform, 10, -1);
        }
        game.aNumbers = new[] { Slot("a0", -3), Slot("a1", -4) };
        game.bNumber = Slot("b", -1);
        game.resultNumbers = new[] { Slot("result0", 2.5f), Slot("result1", 1.5f) };
        game.numbersToClick = new GameObject[10];
        for (int i = 0; i < 10; i++) game.numbersToClick[i] = Parts.Button("n" + i, null, -6.75f + i * 1.5f, -4.5f);
        game.mathSigns = new[] { Parts.Obj("plus", null, -2, -3), Parts.Obj("minus", null, -2, -3) };
        game.mathSigns[1].SetActive(false);
        game.okButton = Parts.Button("OK", null, 6, -3);
        game.eraserButton = Parts.Button("eraser", null, 6, -1.5f);
        game.aAndBCaptions = new[] { Parts.Obj("aCaption", null, -5, 2), Parts.Obj("bCaption", null, 5, 2) };
        game.blackScreen = Parts.Obj("blackScreen");
        game.blackScreen.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        return game;
    }

    /// <summary>A clickable slot with its digit sequence as child 0.</summary>
    static ObjectSequence Slot(string name, float x)
    {
        GameObject slot = Parts.Button(name + "Slot", null, x, -3, 0.9f);
        return Parts.Sequence(name, slot.transform, 10);
    }
}
