/*
 * Maps class names to actions that build the matching scene. Each action calls a Build method and
 * throws away the object it returns.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The games the example can start, by the name of the class Unity would start.
/// </summary>
public static class Games
{
    /// <summary>
    /// Keys are matched as exact strings. The "CandyCrushGrid" entry builds the match-3 pieces,
    /// whose Build returns a Match3Host rather than a grid.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        ["MainScript"] = () => PhotoGame.Build(),
        ["CloudController"] = () => StormGame.Build(),
        ["WindController"] = () => WindsGame.Build(),
        ["Count30GameScritp"] = () => Count30Game.Build(),
        ["SphereNumberGame"] = () => SphereGame.Build(),
        ["FishingGameScript"] = () => FishingGame.Build(),
        ["GatherEquationScript"] = () => GatherGame.Build(),
        ["MathEquationGame"] = () => TreeSumsGame.Build(),
        ["MathTreesCalculation"] = () => ShovelGame.Build(),
        ["CountClouds"] = () => CloudsGame.Build(),
        ["MatchSymbolsInCave"] = () => CaveGame.Build(),
        ["GlobeGame"] = () => GlobesGame.Build(),
        ["WormController"] = () => WormGame.Build(),
        ["ButterflyTycoon"] = () => CatGame.Build(),
        ["CandyCrushGrid"] = () => Match3Pieces.Build(),
    };
}
