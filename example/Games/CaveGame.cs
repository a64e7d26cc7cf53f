/*
 * Builds the cave matching scene: the game component on "SCRIPT", three sounds, three lives, rock
 * and symbol prefabs, and two effects.
 */
using UnityEngine;

/// <summary>
/// Cave pairs: rocks with two looks, symbols with sixteen, three lives and the effects.
/// </summary>
public static class CaveGame
{
    public static MatchSymbolsInCave Build()
    {
        MatchSymbolsInCave game = Parts.Obj<MatchSymbolsInCave>("SCRIPT");
        game.goodFX = Parts.Clip("good");
        game.clickFX = Parts.Clip("click");
        game.badFX = Parts.Clip("bad");
        game.lifeHUD = Parts.Lives(3);
        // The look callback gives each of the rock's two looks its own 1.5 x 1.5 box collider.
        game.rockPrefab = Host.MakePrefab(Parts.Sequence("rock", null, 2, look: l => l.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f)).gameObject);
        GameObject symbols = Parts.Sequence("symbols", null, 16).gameObject;
        // SymbolController sits on the parent of the sixteen looks, not on each look.
        symbols.AddComponent<SymbolController>();
        game.symbolPrefab = Host.MakePrefab(symbols);
        game.matchEffectPrefab = Parts.Effect("match", 0.5f);
        game.goodEffectPrefab = Parts.Effect("stars", 1.5f);
        return game;
    }
}
