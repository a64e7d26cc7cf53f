using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Fishing: eight fish with four clickable looks (tens, tens jumping, other, other jumping) and
/// a two-digit number each, the pelican's number, head and jump position, the selection marker.
/// </summary>
public static class FishingGame
{
    public static FishingGameScript Build()
    {
        FishingGameScript game = Parts.Obj<FishingGameScript>("SCRIPT");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.ClickFX = Parts.Clip("click");
        game.lifeHud = Parts.Lives(3);
        game.FishSequence = new ObjectSequence[8];
        game.FishNumbers = new ObjectSequenceNumberDisplay[8];
        for (int i = 0; i < 8; i++)
        {
            float x = -6 + i % 4 * 3, y = -1 - i / 4 * 2.5f;
            game.FishSequence[i] = Parts.Sequence("fish" + i, null, 4, x, y, look => look.AddComponent<BoxCollider2D>().size = new Vector2(2, 1));
            game.FishNumbers[i] = Parts.Number("fishNumber" + i, null, 2, x, y + 0.8f);
        }
        game.PelicanNumber = Parts.Number("PelicanNumber", null, 2, 5, 3);
        game.OverTarget = Host.MakePrefab(Parts.Sequence("over", null, 2));
        game.PelicanHead = Parts.Sequence("PelicanHead", null, 3, 6, 3);
        game.JumpPosition = Parts.Obj("JumpPosition", null, 6, 3).transform;
        game.WhiteBG = Parts.Obj("WhiteBG");
        game.WhiteBG.AddComponent<SpriteRenderer>();
        game.StarsFX = Parts.Effect("stars", 1);
        game.ToAsk = 4;
        game.jPower = 2;
        game.jDuration = 1;
        return game;
    }
}
