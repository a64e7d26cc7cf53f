using UnityEngine;

/// <summary>
/// Count to 30: thirty number buttons in a grid, the searched-number display, the pelican's
/// head, the relisten button and the timer needle. Clip N says N.
/// </summary>
public static class Count30Game
{
    public static Count30GameScritp Build()
    {
        Count30GameScritp game = Parts.Obj<Count30GameScritp>("SCRIPT");
        game.Clips = new AudioClip[30];
        for (int i = 0; i < 30; i++) game.Clips[i] = Parts.Clip((i + 1).ToString(), 1);
        game.ClickFX = Parts.Clip("click");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.lifeHud = Parts.Lives(3);
        game.Numbers = new EduUtils.Visual.ObjectSequenceNumberDisplay[30];
        for (int i = 0; i < 30; i++)
        {
            game.Numbers[i] = Parts.Number("button" + i, null, 2, -5 + i % 6 * 1.6f, 3 - i / 6 * 1.4f);
            game.Numbers[i].gameObject.AddComponent<BoxCollider2D>();
            game.Numbers[i].transform.localScale = Vector3.zero;
        }
        game.sNumber = Parts.Number("sNumber", null, 2, 6, 3.5f);
        game.StarsFX = Parts.Effect("stars", 1);
        game.PelicanHead = Parts.Sequence("PelicanHead", null, 3, 6, 0);
        game.RelistenButton = Parts.Button("relisten", null, 6, 2);
        game.Needle = Parts.Obj("Needle", null, 6, -3).transform;
        game.timerRotTime = 15;
        return game;
    }
}
