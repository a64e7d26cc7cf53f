/*
 * Tests the number-finding game by tapping number buttons whose currentNumber does or does not
 * equal SearchedNumber, and reads outcomes from Lives, Won and Lost. Waits of about 1.5 seconds
 * let a round settle before the next tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Count30Tests : Play
{
    static GameObject Button(Count30GameScritp game, bool searched)
    {
        // Takes the first number whose match with SearchedNumber equals searched and whose
        // collider is enabled, so disabled buttons are skipped. First throws when none qualifies.
        return game.Numbers.First(n => (n.currentNumber == game.SearchedNumber) == searched && n.GetComponent<BoxCollider2D>().enabled).gameObject;
    }

    [Fact]
    public void FindingOneToThirtyThenThirtyHeardNumbersWins()
    {
        Count30GameScritp game = Count30Game.Build();
        Host.Wait(1.5f);
        // At most 80 correct taps, 1.6 simulated seconds apart, until the win is logged.
        for (int i = 0; i < 80 && !Won; i++)
        {
            Tap(Button(game, true));
            Host.Wait(1.6f);
        }
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void FirstRoundAsksOneFirst()
    {
        Count30GameScritp game = Count30Game.Build();
        Host.Step();
        Assert.Equal(1, game.SearchedNumber);
    }

    [Fact]
    public void WrongPickCostsALifeAndTheLastOneLoses()
    {
        Count30GameScritp game = Count30Game.Build();
        Host.Wait(1.5f);
        // The first round asks for 1, so tapping 5, 6 and 7 makes three wrong picks. Lives go from
        // 3 to 2, then down to a loss.
        Tap(game.Numbers.First(n => n.currentNumber == 5).gameObject);
        Assert.Equal(2, Lives);
        Host.Wait(1.2f);
        Tap(game.Numbers.First(n => n.currentNumber == 6).gameObject);
        Host.Wait(1.2f);
        Tap(game.Numbers.First(n => n.currentNumber == 7).gameObject);
        Assert.True(Lost);
    }

    [Fact]
    public void TimerRunningOutCostsALife()
    {
        Count30GameScritp game = Count30Game.Build();
        // With no tap, waiting one second past timerRotTime is expected to cost one life while the
        // sought number stays 1.
        Host.Wait(game.timerRotTime + 1);
        Assert.Equal(2, Lives);
        Assert.Equal(1, game.SearchedNumber);
    }
}
