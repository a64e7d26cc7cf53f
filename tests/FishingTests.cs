/*
 * Solves the pelican's two-digit number by tapping the fish that shows its tens, 40 for 47, and
 * the fish that shows its units, 7. Fish finds the index in FishNumbers and taps the current look
 * at that index in FishSequence, so the two arrays must line up. Waits between rounds cover the
 * transition.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishingTests : Play
{
    /// <summary>The clickable look of the fish showing that number.</summary>
    static GameObject Fish(FishingGameScript game, System.Func<int, bool> number)
    {
        // FindIndex gives -1 when no fish matches, and the indexing on the next line then throws.
        int i = System.Array.FindIndex(game.FishNumbers, n => number(n.currentNumber));
        return game.FishSequence[i].CurrentChild;
    }

    /// <summary>
    /// Integer division followed by times ten gives 47 / 10 * 10 = 40. Units uses 47 % 10 = 7.
    /// </summary>
    static GameObject Tens(FishingGameScript game) => Fish(game, n => n == game.PelicanNumber.currentNumber / 10 * 10);
    static GameObject Units(FishingGameScript game) => Fish(game, n => n == game.PelicanNumber.currentNumber % 10);

    [Fact]
    public void PickingTheTensAndUnitsFishEachRoundWins()
    {
        FishingGameScript game = FishingGame.Build();
        for (int round = 0; round < game.ToAsk; round++)
        {
            Host.Wait(1);
            Tap(Tens(game));
            Tap(Units(game));
            Host.Wait(4);
        }
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void WrongPairCostsALifeAndTheLastOneLoses()
    {
        FishingGameScript game = FishingGame.Build();
        Host.Wait(1);
        // other is a single-digit fish that is not the units, so tens plus other is always a wrong
        // pair. The same two objects are reused every round.
        GameObject tens = Tens(game), other = Fish(game, n => n < 10 && n != game.PelicanNumber.currentNumber % 10);
        for (int i = 0; i < 3; i++)
        {
            Tap(tens);
            Tap(other);
            // Lives are read 1.2 seconds after each pair and are expected at 2, 1 and 0. Another
            // 1.6 seconds pass before the next pair.
            Host.Wait(1.2f);
            Assert.Equal(2 - i, Lives);
            Host.Wait(1.6f);
        }
        Assert.True(Lost);
    }

    [Fact]
    public void TappingTheSelectedFishAgainClearsTheSelection()
    {
        FishingGameScript game = FishingGame.Build();
        Host.Wait(1);
        GameObject other = Fish(game, n => n < 10 && n != game.PelicanNumber.currentNumber % 10);
        // Tapping a fish twice is expected to drop it from the selection. The correct pair that
        // follows should then cost nothing and log no bad selection.
        Tap(other);
        Tap(other);
        Tap(Tens(game));
        Tap(Units(game));
        Host.Wait(1.2f);
        Assert.Equal(3, Lives);
        Assert.DoesNotContain("Bad selection!!!...Try again!", log);
    }
}
