/*
 * Checks the rock-matching game by reading each rock clone's visible look and grouping those looks
 * by the symbol index on their first child. Pairs supplies the winning tap sequences, and Mismatch
 * takes two looks from different groups for the losing ones. Each test builds the game and steps
 * once, then taps looks and reads Lives, Won, Lost and the log.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class CaveTests : Play
{
    /// <summary>The visible look of every rock, grouped by its symbol.</summary>
    static List<List<GameObject>> Pairs()
    {
        // Groups keep the order in which the rock clones are first seen, and each group lists the
        // looks that share one symbol index.
        return Named("rock(Clone)").Select(r => r.GetComponent<ObjectSequence>().CurrentChild)
            .GroupBy(look => look.transform.GetChild(0).GetComponent<ObjectSequence>().CurrentChildIndex)
            .Select(g => g.ToList()).ToList();
    }

    static (GameObject, GameObject) Mismatch()
    {
        List<List<GameObject>> pairs = Pairs();
        // Takes the first look of each of the first two groups, so the two symbols differ. With
        // fewer than two groups the indexing throws.
        return (pairs[0][0], pairs[1][0]);
    }

    [Fact]
    public void MatchingEveryPairWins()
    {
        CaveGame.Build();
        Host.Step();
        GameObject rock = Named("rock(Clone)").First();
        // Tilts one rock 30 degrees. After the next step, the symbol under its current look is
        // expected back at identity rotation.
        rock.transform.rotation = Quaternion.Euler(0, 0, 30);
        Host.Step();
        Assert.Equal(Quaternion.identity, rock.GetComponent<ObjectSequence>().CurrentChild.transform.GetChild(0).rotation);
        foreach (List<GameObject> same in Pairs())
        {
            // Taps looks two at a time. The i + 1 < Count test keeps an odd leftover from being
            // tapped alone.
            for (int i = 0; i + 1 < same.Count; i += 2)
            {
                Tap(same[i]);
                Tap(same[i + 1]);
            }
        }
        Host.Wait(2);
        Assert.True(Won);
    }

    [Fact]
    public void MismatchCostsALifeAndClearsTheSelection()
    {
        CaveGame.Build();
        Host.Step();
        var (a, b) = Mismatch();
        Tap(a);
        Tap(b);
        Assert.Equal(2, Lives);
        // A green channel of 1 is read as the first rock's selection tint having been cleared
        // after the mismatch.
        Assert.Equal(1f, a.GetComponent<SpriteRenderer>().color.g);
        // Picks the other look in b's group, so the next two taps form a correct pair.
        GameObject twin = Pairs().First(p => p.Contains(b)).First(r => r != b);
        Tap(b);
        Tap(twin);
        Assert.Contains("GOOD CLICK", log);
    }

    [Fact]
    public void LosingTheLastLifeLoses()
    {
        CaveGame.Build();
        Host.Step();
        var (a, b) = Mismatch();
        // Three mismatches take the lives from 3 to 0, and the test expects a loss with no win.
        for (int i = 0; i < 3; i++)
        {
            Tap(a);
            Tap(b);
        }
        Assert.True(Lost);
        Assert.False(Won);
    }

    [Fact]
    public void ClickingTheSelectedRockAgainDeselectsAtNoCost()
    {
        CaveGame.Build();
        Host.Step();
        var (a, b) = Mismatch();
        Tap(a);
        // A red channel below 1 shows the selection tint. The second tap is expected to restore it
        // at no cost, and tapping b alone afterwards must not log a bad click.
        Assert.NotEqual(1f, a.GetComponent<SpriteRenderer>().color.r);
        Tap(a);
        Assert.Equal(1f, a.GetComponent<SpriteRenderer>().color.r);
        Assert.Equal(3, Lives);
        Tap(b);
        Assert.DoesNotContain("BAD CLICK", log);
    }
}
