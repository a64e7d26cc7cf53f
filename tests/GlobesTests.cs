/*
 * Exercises the globe-conquest game through each GlobeController's owner flag, points, click parts
 * and select collider. The win test keeps attacking with a simple rule. The flip test pins the
 * timers so only the scripted attack changes points. The loss test leaves the player's globe
 * unable to grow against full AI globes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobesTests : Play
{
    /// <summary>Sends half of the player's largest globe to the AI globe with the fewest points,
    /// when the first has at least ten more; else waits.</summary>
    static void Attack(GlobeGame game)
    {
        // The player's globe with the most points sends, and the AI globe with the fewest
        // receives. First throws if the player owns no globe, and the caller only checks that an
        // AI globe exists.
        GlobeController from = game.globeControllers.Where(g => g.isPlayersGlobe).OrderByDescending(g => g.globeNumber).First();
        GlobeController to = game.globeControllers.Where(g => !g.isPlayersGlobe).OrderBy(g => g.globeNumber).First();
        // 20 against 5 attacks, because 20 is not below 15. 14 against 5 waits half a second
        // instead.
        if (from.globeNumber < to.globeNumber + 10)
        {
            Host.Wait(0.5f);
            return;
        }
        Tap(from.partsToClick[0]);
        Tap(to.selectCollider);
        // The flip test waits the same 2.2 seconds before reading an attack's result.
        Host.Wait(2.2f);
    }

    [Fact]
    public void TakingEveryAIGlobeInEachRoundWins()
    {
        GlobeGame game = GlobesGame.Build();
        Host.Wait(1);
        // Bounded at 2000 iterations, the loop stops on either outcome and attacks only while
        // canClick is set.
        for (int i = 0; i < 2000 && !Won && !Lost; i++)
        {
            if (game.canClick && game.globeControllers.Any(g => !g.isPlayersGlobe)) Attack(game);
            else Host.Wait(0.5f);
        }
        Assert.True(Won);
    }

    [Fact]
    public void GlobeTakenWithMoreThanItsPointsFlipsWithTheDifferenceAndValuesCapAt31()
    {
        GlobeGame game = GlobesGame.Build();
        // Timers of 1000 keep the AI idle and stop points from growing during the attack.
        game.AIMoveTimer = 1000;
        foreach (GlobeController g in game.globeControllers) g.numberIncreaseTimer = 1000;
        game.globeControllers[0].globeNumber = 20;
        game.globeControllers[1].globeNumber = 3;
        Host.Step();
        Tap(game.globeControllers[0].partsToClick[0]);
        Tap(game.globeControllers[1].selectCollider);
        Host.Wait(2.2f);
        Assert.True(game.globeControllers[1].isPlayersGlobe);
        // A globe of 20 sends half, 10, to a globe of 3. The target is expected to flip with 10 -
        // 3 = 7 points while the sender keeps 10.
        Assert.Equal(7, game.globeControllers[1].globeNumber);
        Assert.Equal(10, game.globeControllers[0].globeNumber);
        // A short increase timer lets the taken globe grow, and after 5 seconds it is expected to
        // stop at 31.
        game.globeControllers[1].numberIncreaseTimer = 0.1f;
        Host.Wait(5);
        Assert.Equal(31, game.globeControllers[1].globeNumber);
    }

    [Fact]
    public void LosingEveryGlobeLoses()
    {
        GlobeGame game = GlobesGame.Build();
        // The player's globe 0 gains nothing while globes 1 to 3 start at 31. Within 60 seconds
        // the game is expected to be lost, with globe 0 no longer the player's.
        game.globeControllers[0].increaseAmount = 0;
        for (int i = 1; i < 4; i++) game.globeControllers[i].globeNumber = 31;
        for (int i = 0; i < 60 && !Lost; i++) Host.Wait(1);
        Assert.True(Lost);
        Assert.False(game.globeControllers[0].isPlayersGlobe);
    }
}
