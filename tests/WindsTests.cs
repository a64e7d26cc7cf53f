/*
 * Plays rounds of placing three winds and checking. Each spot is either a fixed clear position or,
 * when null, the matching child of the current "points" look. Scores are read from logged numbers.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class WindsTests : Play
{
    /// <summary>
    /// One clear position per wind, used as spots away from the map's points.
    /// </summary>
    static readonly Vector3[] clear = { new Vector3(-7, -4, 0), new Vector3(-7, 3.5f, 0), new Vector3(5.5f, -4, 0) };

    /// <summary>Moves the winds onto the spots (a point of the map where a spot is null), then checks.</summary>
    static void Round(params Vector3?[] spots)
    {
        Host.Wait(1.5f);
        // Child positions of the currently shown points set, where index i pairs with wind i.
        Vector3[] points = Find("points").GetComponent<ObjectSequence>().CurrentChild.transform.Cast<Transform>().Select(t => t.position).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Each wind is selected before its spot is tapped, with a second between winds.
            Tap(Find("wind" + i));
            Host.Tap(spots[i] ?? points[i]);
            Host.Wait(1);
        }
        Tap(Find("check"));
        // Twelve seconds covers the check before the next round starts.
        Host.Wait(12);
    }

    [Fact]
    public void PlacingTheWindsClearOfThePointsWins()
    {
        WindsGame.Build();
        Round(clear[0], clear[1], clear[2]);
        // All three winds clear are expected to log 150, and one wind on a point gives 100. Two
        // winds on points in both rounds lose.
        Assert.Contains("150", log);
        Round(clear[0], clear[1], clear[2]);
        Assert.True(Won);
    }

    [Fact]
    public void WindNearAPointScoresNothingAndAPerfectRoundStillFillsTheBar()
    {
        WindsGame.Build();
        Round(null, clear[1], clear[2]);
        Assert.Contains("100", log);
        Round(clear[0], clear[1], clear[2]);
        Assert.True(Won);
    }

    [Fact]
    public void LowScoresLose()
    {
        WindsGame.Build();
        Round(null, null, clear[2]);
        Round(null, null, clear[2]);
        Assert.True(Lost);
    }
}
