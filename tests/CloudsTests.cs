/*
 * Plays the number-sentence game by reading the shown question from the game's number sprites. It
 * enters each digit by tapping a slot, then a digit key. Fill handles one- and two-digit values,
 * Question decodes a, b and the result, and Answer fills all three before tapping OK. The tests
 * cover a full win, wrong answers, an emptied slot, which digits a slot accepts, and the eraser.
 */
using UnityEngine;
using Xunit;

public class CloudsTests : Play
{
    /// <summary>
    /// A slot's digit is the current index of the ObjectSequence on its first child. Filled treats
    /// that child being active as the slot holding a digit.
    /// </summary>
    static int Digit(GameObject slot) => slot.transform.GetChild(0).GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex;
    static bool Filled(GameObject slot) => slot.transform.GetChild(0).gameObject.activeSelf;

    /// <summary>
    /// Selects the slot by name, then taps the key named "n" plus the digit, for example "n7". The
    /// order matters because the key writes into the selected slot.
    /// </summary>
    static void Fill(string slot, int digit)
    {
        Tap(Find(slot));
        Tap(Find("n" + digit));
    }

    /// <summary>Fills the ones slot, and the tens slot of a two-digit number.</summary>
    static void Fill(string slot, int number, bool twoSlots)
    {
        // For 47, the tens slot ending "1Slot" gets 4 and the ones slot ending "0Slot" gets 7. A
        // one-digit number only touches the ones slot.
        if (twoSlots) Fill(slot + "1Slot", number / 10);
        Fill(slot + "0Slot", number % 10);
    }

    /// <summary>a, b and the result of the question shown, from its number sprites.</summary>
    static (int, int, int) Question(CountClouds game)
    {
        // Question 0 is treated as addition and question 1 as subtraction, chosen by which
        // question object is active.
        int q = game.questions[0].activeSelf ? 0 : 1;
        // Ten times the tens sprite is added only while that sprite is active, so ones 3 with tens
        // 2 shown reads as 23.
        int a = game.questionANumbers[q][0].CurrentChildIndex + (game.questionANumbers[q][1].gameObject.activeSelf ? 10 * game.questionANumbers[q][1].CurrentChildIndex : 0);
        int b = game.questionBNumbers[q].CurrentChildIndex;
        return (a, b, q == 0 ? a + b : a - b);
    }

    static void Answer(int a, int b, int result)
    {
        // b goes through the single-digit overload because it is read from one sprite.
        Fill("a", a, a >= 10);
        Fill("bSlot", b);
        Fill("result", result, result >= 10);
        Tap(Find("OK"));
    }

    [Fact]
    public void FillingInBothQuestionsWins()
    {
        CountClouds game = CloudsGame.Build();
        for (int q = 0; q < 2; q++)
        {
            Host.Wait(1);
            var (a, b, result) = Question(game);
            Answer(a, b, result);
            Host.Wait(2);
        }
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void WrongAnswerCostsALifeAndTheLastOneLoses()
    {
        CountClouds game = CloudsGame.Build();
        Host.Step();
        var (a, b, result) = Question(game);
        for (int i = 0; i < 3; i++)
        {
            // Uses a different b: one more, or 4 when b is 5. After each wrong answer, lives are
            // expected at 2, 1 and then 0.
            Answer(a, b == 5 ? 4 : b + 1, result);
            Assert.Equal(2 - i, Lives);
        }
        Assert.True(Lost);
    }

    [Fact]
    public void ShownSlotLeftEmptyIsABadAnswer()
    {
        CountClouds game = CloudsGame.Build();
        Host.Step();
        var (a, b, result) = Question(game);
        Fill("a", a, a >= 10);
        Fill("bSlot", b);
        Fill("result", result, result >= 10);
        // The eraser empties the selected slot, which is the result's ones slot filled last, so a
        // shown slot is left empty before OK.
        Tap(Find("eraser"));
        Tap(Find("OK"));
        Assert.Equal(2, Lives);
        Assert.DoesNotContain("GOOD RESULT", log);
    }

    [Fact]
    public void DigitGoesOnlyIntoAnEmptySelectedSlotAndNotZeroIntoTens()
    {
        CloudsGame.Build();
        Host.Step();
        // With no slot selected, the digit key is expected to fill nothing.
        Tap(Find("n3"));
        Assert.False(Filled(Find("bSlot")));
        Fill("bSlot", 3);
        // A second digit on a filled slot is expected to leave the 3 in place.
        Tap(Find("n4"));
        Assert.Equal(3, Digit(Find("bSlot")));
        // Uses whichever tens slot this question shows. Entering 0 there is expected to leave the
        // slot empty.
        string tens = Find("a1Slot") != null ? "a1Slot" : "result1Slot";
        Fill(tens, 0);
        Assert.False(Filled(Find(tens)));
    }

    [Fact]
    public void EraserEmptiesTheSelectedSlot()
    {
        CloudsGame.Build();
        Host.Step();
        Fill("bSlot", 3);
        Tap(Find("eraser"));
        Assert.False(Filled(Find("bSlot")));
        Tap(Find("n4"));
        Assert.Equal(4, Digit(Find("bSlot")));
    }
}
