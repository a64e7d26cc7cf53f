/*
 * Tests the largest-number game by tapping the SphereSequence entry at the index of the largest
 * currentNumber in Numbers, so the two arrays must line up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SphereTests : Play
{
    static int Largest(SphereNumberGame game) => game.Numbers.Select(n => n.currentNumber).Max();

    [Fact]
    public void TappingTheLargestSphereEachRoundWins()
    {
        SphereNumberGame game = SphereGame.Build();
        for (int round = 0; round < game.ToAsk; round++)
        {
            Host.Wait(2);
            // When two spheres tie, FindIndex takes the first largest.
            int index = System.Array.FindIndex(game.Numbers, n => n.currentNumber == Largest(game));
            Tap(game.SphereSequence[index].gameObject);
            Host.Wait(5);
        }
        Host.Wait(2);
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void WrongSphereCostsALifeAndTheLastOneLoses()
    {
        SphereNumberGame game = SphereGame.Build();
        Host.Wait(2);
        int largest = Largest(game);
        // Reads four spheres, and wrong[2] needs three of them to differ from the largest.
        var wrong = Enumerable.Range(0, 4).Where(i => game.Numbers[i].currentNumber != largest).ToList();
        Tap(game.SphereSequence[wrong[0]].gameObject);
        Host.Wait(0.5f);
        Assert.Equal(2, Lives);
        // Tapping the same wrong sphere again is expected to cost nothing. Only a third distinct
        // wrong sphere loses.
        Tap(game.SphereSequence[wrong[0]].gameObject);
        Host.Wait(0.5f);
        Assert.Equal(2, Lives);
        Tap(game.SphereSequence[wrong[1]].gameObject);
        Host.Wait(0.5f);
        Tap(game.SphereSequence[wrong[2]].gameObject);
        Host.Wait(0.5f);
        Assert.True(Lost);
    }
}
