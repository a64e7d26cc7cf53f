/*
 * Builds a four-globe scene around a GlobeGame component. Each globe gets a controller that points
 * back to the game, a two-look globe sequence with three digit slots under each look, a hidden
 * clickable part and an inactive select collider. Globe 0 is marked as the player's and shows look
 * 0, while the others show look 1. The effect object prefabs are made once and shared by the game
 * and all four globes.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Globes: four globes "Globe_0".."Globe_3" (globe 0 the player's), each with its two looks and
/// their digits, a clickable part and a select collider; the effect prefabs.
/// </summary>
public static class GlobesGame
{
    public static GlobeGame Build()
    {
        GlobeGame game = Parts.Obj<GlobeGame>("SCRIPT");
        game.goodFX = Parts.Clip("good");
        game.clickFX = Parts.Clip("click");
        game.goodEffectPrefab = Parts.Effect("stars", 2.5f);
        game.greenSmokeEffectPrefab = Parts.Effect("greenSmoke", 0.5f);
        game.redSmokeEffectPrefab = Parts.Effect("redSmoke", 0.5f);
        game.redEffectObjectPrefab = Host.MakePrefab(Parts.Obj("redEffect"));
        game.greenEffectObjectPrefab = Host.MakePrefab(Parts.Obj("greenEffect"));
        // The index picks the place, so Globe_0 sits left at (-5, 0), then top, right and bottom.
        Vector2[] places = { new Vector2(-5, 0), new Vector2(0, 2.5f), new Vector2(5, 0), new Vector2(0, -2.5f) };
        game.globeControllers = new GlobeController[4];
        for (int i = 0; i < 4; i++)
        {
            GlobeController globe = Parts.Obj<GlobeController>("Globe_" + i, null, places[i].x, places[i].y);
            globe.mainScript = game;
            globe.globe = Parts.Sequence("globe", globe.transform, 2);
            globe.numbers = new MultiDimensionalSpriteArray[2];
            for (int look = 0; look < 2; look++)
            {
                globe.numbers[look] = new MultiDimensionalSpriteArray(3);
                // The digits go under GetChild(look), which works because Sequence creates the
                // looks in order as children 0 and 1. Each look gets slots at x 0.3, 0 and -0.3.
                for (int d = 0; d < 3; d++) globe.numbers[look].row[d] = Parts.Sequence("digit" + d, globe.globe.transform.GetChild(look), 10, 0.3f - d * 0.3f, 0.8f);
            }
            GameObject part = Parts.Button("part", globe.transform, 0, 0, 1.5f);
            // The part keeps its collider for clicks while its sprite is switched off.
            part.GetComponent<SpriteRenderer>().enabled = false;
            Parts.Obj("mark", part.transform).AddComponent<SpriteRenderer>().enabled = false;
            globe.partsToClick = new[] { part };
            globe.selectCollider = Parts.Button("select", globe.transform, 0, 0, 2);
            // The select collider is larger than the part (2 against 1.5) and starts inactive.
            globe.selectCollider.SetActive(false);
            globe.isPlayersGlobe = i == 0;
            globe.globe.setCurrentChildIndex(i == 0 ? 0 : 1);
            globe.globeNumber = 1;
            // Each globe stores the same prefab references as the game.
            globe.greenEffectObjectPrefab = game.greenEffectObjectPrefab;
            globe.redEffectObjectPrefab = game.redEffectObjectPrefab;
            game.globeControllers[i] = globe;
        }
        game.AIMoveTimer = 8;
        game.toAsk = 2;
        game.canClick = true;
        return game;
    }
}
