using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Largest sphere: four spheres, each under a parent that rises, with its number display and
/// glow; the animal, the head and the point the winning sphere flies to.
/// </summary>
public static class SphereGame
{
    public static SphereNumberGame Build()
    {
        SphereNumberGame game = Parts.Obj<SphereNumberGame>("SCRIPT");
        game.ClickFX = Parts.Clip("click");
        game.GoodFX = Parts.Clip("good");
        game.BadFX = Parts.Clip("bad");
        game.lifeHud = Parts.Lives(3);
        game.ElinaHead = Parts.Sequence("ElinaHead", null, 3, -6, 3);
        game.AnimalSequence = Parts.Sequence("animals", null, 4, 0, 3);
        game.point = Parts.Obj("point", null, 0, 3).transform;
        game.StarsFX = Parts.Effect("stars", 1);
        game.SphereSequence = new ObjectSequence[4];
        game.Numbers = new ObjectSequenceNumberDisplay[4];
        game.Glow = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Transform holder = Parts.Obj("sphere" + i, null, -4.5f + i * 3, -6).transform;
            game.SphereSequence[i] = Parts.Sequence("ball", holder, 1);
            game.SphereSequence[i].gameObject.AddComponent<CircleCollider2D>().radius = 1;
            game.Numbers[i] = Parts.Number("number", holder, 2);
            GameObject glow = Parts.Obj("glow" + i);
            glow.AddComponent<ParticleSystem>().main.duration = 2;
            game.Glow[i] = Host.MakePrefab(glow);
        }
        game.Yvalue = 4;
        game.ToAsk = 5;
        return game;
    }
}
