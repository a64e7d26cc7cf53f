/*
 * Builds the cat-and-butterflies scene out of blank placeholders from Parts and wires them into
 * the fields of a ButterflyTycoon component, which it returns. The cat and bush are scene objects,
 * the butterfly is set up in full and then passed to Host.MakePrefab, and the two enemies are
 * plain objects stored by transform. No Unity scene file is involved: every reference the game
 * reads is assigned here.
 */
using UnityEngine;

/// <summary>
/// Cat and butterflies: the cat (starting in the bush), the butterfly prefab with its range zone,
/// two enemies off screen, the two spawn points, the progress bar and the lives.
/// </summary>
public static class CatGame
{
    public static ButterflyTycoon Build()
    {
        // Every later assignment writes into this component on the "SCRIPT" object, so it is
        // created first.
        ButterflyTycoon game = Parts.Obj<ButterflyTycoon>("SCRIPT");
        game.badFx = Parts.Clip("bad");
        game.goodFX = Parts.Clip("good");
        game.lifeHUD = Parts.Lives(3);
        game.goodEffectPrefab = Parts.Effect("stars", 1);
        game.proggressBarButterfly = Parts.Obj("progressBar", null, -9, 4.5f).transform;
        // The spawn points mirror each other at x -9 and 9 on the same height.
        game.spawnPoints = new[] { Parts.Obj("spawnLeft", null, -9, -1.5f).transform, Parts.Obj("spawnRight", null, 9, -1.5f).transform };

        GameObject cat = Parts.Obj("cat", null, 0, -3);
        cat.tag = "cat";
        // A 1.5 x 1.5 trigger, so overlaps with the cat are reported without the body pushing
        // anything.
        BoxCollider2D body = cat.AddComponent<BoxCollider2D>();
        body.isTrigger = true;
        body.size = new Vector2(1.5f, 1.5f);
        game.playerTransform = cat.transform;
        game.playerAnimator = cat.AddComponent<Animator>();
        game.playerRenderer = cat.AddComponent<SpriteRenderer>();
        game.bushTransform = Parts.Obj("bush", null, -6, -3).transform;
        game.bushTransform.tag = "hidingPlace";
        // The bush collider keeps the default non-trigger setting and is larger, 2 x 2.
        game.bushTransform.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);

        GameObject butterfly = Parts.Obj("butterfly");
        butterfly.tag = "fluture";
        butterfly.AddComponent<SpriteRenderer>();
        butterfly.AddComponent<Animator>();
        butterfly.AddComponent<BoxCollider2D>();
        ButterflyController flight = butterfly.AddComponent<ButterflyController>();
        flight.minX = -8;
        flight.maxX = 8;
        // The range zone is a child of the butterfly, so it moves with it and travels into the
        // prefab with it.
        ButterfLyRangeCheck range = Parts.Obj<ButterfLyRangeCheck>("range", butterfly.transform);
        range.transform.localPosition = new Vector3(0, 0, 1);
        range.butterflyController = flight;
        CircleCollider2D zone = range.gameObject.AddComponent<CircleCollider2D>();
        zone.isTrigger = true;
        zone.radius = 2;
        // All tags, components and the range child are in place before the butterfly reaches
        // Host.MakePrefab.
        game.butterflyPrefab = Host.MakePrefab(butterfly);

        game.enemyTransforms = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Enemies start at x -15, past the left spawn point at -9.
            GameObject enemy = Parts.Obj("enemy" + i, null, -15, -3);
            enemy.tag = "enemy";
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<BoxCollider2D>();
            game.enemyTransforms[i] = enemy.transform;
        }
        game.butterflyNeededToWin = 5;
        return game;
    }
}
