/*
 * Plays the addition game by tapping keys named "key0" to "key9", with half-second pauses between
 * keys and a longer pause after the last so the answer is checked. The expected sum comes from the
 * first two shown numbers. Tests cover a full win, wrong sums, digit order and the reload key.
 */
using UnityEngine;
using Xunit;

public class GatherTests : Play
{
    /// <summary>
    /// Adds the first two entries of Numbers, so 7 and 8 give 15.
    /// </summary>
    static int Sum(GatherEquationScript game) => game.Numbers[0].currentNumber + game.Numbers[1].currentNumber;

    static void Type(int digit)
    {
        Tap(Find("key" + digit));
        Host.Wait(0.5f);
    }

    /// <summary>Types the sum as a player reads it: the tens first.</summary>
    static void TypeSum(GatherEquationScript game)
    {
        int sum = Sum(game);
        // 15 types key1, then key5. A sum below 10 types only its ones digit.
        if (sum >= 10) Type(sum / 10);
        Type(sum % 10);
        Host.Wait(0.6f);
    }

    [Fact]
    public void TypingEachSumWins()
    {
        GatherEquationScript game = GatherGame.Build();
        Host.Wait(1);
        for (int round = 0; round < game.ToAsk; round++)
        {
            TypeSum(game);
            Host.Wait(1.5f);
        }
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void WrongSumCostsALifeAndTheLastOneLoses()
    {
        GatherEquationScript game = GatherGame.Build();
        Host.Wait(1);
        for (int i = 0; i < 3; i++)
        {
            // Sum plus one is always wrong, and 9 becomes 10, typed as two keys. Lives are
            // expected at 2, 1 and then 0.
            int wrong = Sum(game) + 1;
            if (wrong >= 10) Type(wrong / 10);
            Type(wrong % 10);
            Host.Wait(0.6f);
            Assert.Equal(2 - i, Lives);
        }
        Assert.True(Lost);
    }

    [Fact]
    public void TwoDigitSumIsTypedTensFirst()
    {
        GatherEquationScript game = GatherGame.Build();
        Host.Wait(1);
        // Answers rounds correctly until a two-digit sum other than 11 appears, because 11
        // reversed is still 11.
        while (Sum(game) < 10 || Sum(game) == 11)
        {
            TypeSum(game);
            Host.Wait(1.5f);
        }
        // Types the digits reversed, 14 as 4 then 1. One life is expected lost, and the correct
        // sum afterwards is expected to log "Good!".
        Type(Sum(game) % 10);
        Type(Sum(game) / 10);
        Host.Wait(0.6f);
        Assert.Equal(2, Lives);
        TypeSum(game);
        Assert.Contains("Good!", log);
    }

    [Fact]
    public void ReloadClearsTheTypedAnswer()
    {
        GatherEquationScript game = GatherGame.Build();
        Host.Wait(1);
        while (Sum(game) < 10)
        {
            TypeSum(game);
            Host.Wait(1.5f);
        }
        // Types a stray 9 on a two-digit round. Reload is expected to clear it, so the correct sum
        // afterwards costs no life.
        Type(9);
        Tap(Find("reload"));
        TypeSum(game);
        Assert.Equal(3, Lives);
        Assert.Contains("Good!", log);
    }
}
