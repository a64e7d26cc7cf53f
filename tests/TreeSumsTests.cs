/*
 * Answers each tree sum by tapping "tile" plus the sum, where the sum is parsed from the latest
 * log line starting with "Equation". Tests check the win, that the fifth sum has three terms, and
 * wrong tiles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TreeSumsTests : Play
{
    /// <summary>The sum of the trees, as the last "Equation : ... = r" line gives it.</summary>
    int Sum => int.Parse(log.Last(l => l.StartsWith("Equation")).Split('=')[1]);

    void Answer(int tile)
    {
        Tap(Find("tile" + tile));
        Host.Wait(0.6f);
    }

    [Fact]
    public void TappingEachSumWins()
    {
        MathEquationGame game = TreeSumsGame.Build();
        Host.Wait(2);
        for (int round = 0; round < game.ToAsk; round++)
        {
            Answer(Sum);
            Host.Wait(2);
        }
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void FifthSumBringsTheThirdNumber()
    {
        TreeSumsGame.Build();
        Host.Wait(2);
        for (int round = 0; round < 4; round++)
        {
            // Counts terms as '+' signs plus one, so "3 + 4" has 2.
            Assert.Equal(2, log.Last(l => l.StartsWith("Equation")).Count(c => c == '+') + 1);
            Answer(Sum);
            Host.Wait(2);
        }
        Assert.Equal(3, log.Last(l => l.StartsWith("Equation")).Count(c => c == '+') + 1);
        // With three terms, "CenterTrees" is expected to be active.
        Assert.True(Find("CenterTrees").activeSelf);
    }

    [Fact]
    public void WrongAnswerCostsALifeIsDisabledAndTheLastOneLoses()
    {
        TreeSumsGame.Build();
        Host.Wait(2);
        // Takes the first three tiles from 0 to 9 that are not the sum.
        int[] wrong = Enumerable.Range(0, 10).Where(t => t != Sum).Take(3).ToArray();
        Answer(wrong[0]);
        Assert.Equal(2, Lives);
        Assert.False(Find("tile" + wrong[0]).GetComponent<BoxCollider2D>().enabled);
        // Tapping the disabled wrong tile again costs nothing. Two more distinct wrong tiles lose.
        Answer(wrong[0]);
        Assert.Equal(2, Lives);
        Answer(wrong[1]);
        Answer(wrong[2]);
        Assert.True(Lost);
    }
}
