/*
 * Steers the worm by pointer position and counts the active "circle(Clone)" objects as its
 * segments. Holding at (-3, -3) eats numbers, while moving to (0, -3) or (3, -3) meets a smaller
 * or a larger obstacle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WormTests : Play
{
    static int Segments => Named("circle(Clone)").Count();

    [Fact]
    public void EatingNumbersAndOutlastingTheSlideWinsAndGrowthCapsAt31()
    {
        WormGame.Build();
        Host.Move(new Vector3(-3, -3, 0));
        Host.Wait(31);
        Assert.True(Won);
        // After 31 seconds the game is expected to be won with exactly 31 segments.
        Assert.Equal(31, Segments);
    }

    [Fact]
    public void SmallerObstacleRemovesThatManySegments()
    {
        WormGame.Build();
        Host.Move(new Vector3(-3, -3, 0));
        Host.Wait(15);
        int before = Segments;
        Host.Move(new Vector3(0, -3, 0));
        Host.Wait(3);
        Assert.Contains("BAD OBSTACLE HIT", log);
        // A smaller obstacle is expected to remove one segment without losing.
        Assert.Equal(before - 1, Segments);
        Assert.False(Lost);
    }

    [Fact]
    public void LargerObstacleLoses()
    {
        WormGame.Build();
        Host.Move(new Vector3(-3, -3, 0));
        Host.Wait(6);
        Assert.True(Segments > 0);
        Host.Move(new Vector3(3, -3, 0));
        Host.Wait(20);
        Assert.True(Lost);
        // Losing leaves no segments, and ten more seconds bring no win.
        Assert.Equal(0, Segments);
        Host.Wait(10);
        Assert.False(Won);
    }
}
