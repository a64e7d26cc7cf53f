/*
 * Plays the subtraction game by computing the difference from the shown terms and tapping the tree
 * whose number matches it. equationIndex selects single terms (SimpleCalculation) or double terms
 * (MultipleCalculation). Tests cover a six-round win, the order of equation types and wrong picks.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class ShovelTests : Play
{
    static int Difference(MathTreesCalculation game)
    {
        ObjectSequenceNumberDisplay[] terms = game.equationIndex == 0 ? game.SimpleCalculation : game.MultipleCalculation;
        // First term minus the middle terms, skipping the last element. Terms [9, 3, 2, x] give 9
        // - 3 - 2 = 4.
        return terms[0].currentNumber - terms.Skip(1).Take(terms.Length - 2).Sum(t => t.currentNumber);
    }

    static GameObject Tree(MathTreesCalculation game, bool right)
    {
        // Only trees with an enabled collider qualify, so a disabled wrong tree is passed over.
        // First throws when none match.
        return game.ResultNumberSequence.First(t => (t.currentNumber == Difference(game)) == right && t.GetComponent<CircleCollider2D>().enabled).gameObject;
    }

    [Fact]
    public void TappingEachDifferenceWins()
    {
        MathTreesCalculation game = ShovelGame.Build();
        for (int round = 0; round < 6; round++)
        {
            Host.Wait(4);
            Tap(Tree(game, true));
            Host.Wait(2);
        }
        Host.Wait(2);
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void ThreeSingleSubtractionsComeBeforeThreeDoubleOnes()
    {
        MathTreesCalculation game = ShovelGame.Build();
        for (int round = 0; round < 4; round++)
        {
            Host.Wait(4);
            // The first three rounds expect equationIndex 0 and the fourth expects 1, with
            // Equation's shown child following it.
            Assert.Equal(round < 3 ? 0 : 1, game.equationIndex);
            Assert.Equal(game.equationIndex, game.Equation.CurrentChildIndex);
            Tap(Tree(game, true));
            Host.Wait(2);
        }
    }

    [Fact]
    public void WrongTreeCostsALifeIsDisabledAndTheLastOneLoses()
    {
        MathTreesCalculation game = ShovelGame.Build();
        Host.Wait(3);
        GameObject wrong = Tree(game, false);
        Tap(wrong);
        Host.Wait(1.5f);
        Assert.Equal(2, Lives);
        // A wrong tree is expected to cost a life and to be disabled.
        Assert.False(wrong.GetComponent<CircleCollider2D>().enabled);
        Tap(Tree(game, false));
        Host.Wait(1.5f);
        // Lives are expected to go 3, 2, 1, then stay through a correct tap, before a third wrong
        // tap loses.
        Tap(Tree(game, true));
        Host.Wait(5);
        Tap(Tree(game, false));
        Host.Wait(1.5f);
        Assert.True(Lost);
    }
}
