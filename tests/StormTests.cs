/*
 * Moves the pointer and lets time run. Held at (0, -4.5), the shield is expected to fill the bar
 * and win with all lives. Held at (6, -3), strikes reach the pelican until every life is gone.
 */
using UnityEngine;
using Xunit;

public class StormTests : Play
{
    [Fact]
    public void HoldingTheShieldUnderStrikesFillsTheBarAndWins()
    {
        StormGame.Build();
        Host.Move(new Vector3(0, -4.5f, 0));
        for (int i = 0; i < 120 && !Won; i++) Host.Wait(1);
        Assert.True(Won);
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void StrikeReachingThePelicanCostsALifeAndTheLastOneLoses()
    {
        StormGame.Build();
        Host.Move(new Vector3(6, -3, 0));
        // Waits up to 60 seconds for the first "Bad!", then up to 120 more for the loss.
        for (int i = 0; i < 120 && !log.Contains("Bad!"); i++) Host.Wait(0.5f);
        Assert.Equal(2, Lives);
        for (int i = 0; i < 240 && !Lost; i++) Host.Wait(0.5f);
        Assert.True(Lost);
    }
}
