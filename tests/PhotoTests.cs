/*
 * Plays the bird-photo game by tapping flyer clones whose current look's name does or does not
 * contain "bird". TapFlyer reports whether it tapped, so callers can poll until a suitable flyer
 * appears.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PhotoTests : Play
{
    /// <summary>Taps the first flyer on screen whose look is (or is not) a bird.</summary>
    static bool TapFlyer(bool bird)
    {
        // Only flyers with an enabled collider, a floored |x| below 10 and a y below 6 are tapped.
        GameObject flyer = Named("flyer(Clone)").FirstOrDefault(f =>
            f.GetComponent<ObjectSequence>().CurrentChild.name.Contains("bird") == bird && f.GetComponent<BoxCollider2D>().enabled &&
            Mathf.FloorToInt(System.Math.Abs(f.transform.position.x)) < 10 && f.transform.position.y < 6);
        if (flyer != null) Tap(flyer);
        return flyer != null;
    }

    [Fact]
    public void PhotographingEnoughBirdsWins()
    {
        MainScript main = PhotoGame.Build();
        for (int i = 0; i < 200 && !Won; i++)
        {
            TapFlyer(true);
            Host.Wait(0.5f);
        }
        Assert.True(Won);
        // Besides the win, the photographed bird count must reach ToPhotographed with no life
        // lost.
        Assert.True(main.PhotographedBirds >= main.ToPhotographed);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void WrongFlyerCostsALifeAndTheLastOneLoses()
    {
        PhotoGame.Build();
        Host.Step();
        while (!TapFlyer(false)) Host.Wait(0.5f);
        Assert.Equal(2, Lives);
        for (int i = 0; i < 200 && !Lost; i++)
        {
            TapFlyer(false);
            Host.Wait(0.5f);
        }
        Assert.True(Lost);
        // Only non-birds were tapped, so no "Good!" line is expected.
        Assert.DoesNotContain("Good!", log);
    }
}
