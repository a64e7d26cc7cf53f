/*
 * Drives the butterfly-catching game through Host taps and simulated waits, and reads wins, losses
 * and lives from the log and Lives in Play. Each test builds the game, steps once and taps the
 * origin, then loops over bounded waits until a log line or an outcome appears. Butterfly picks an
 * active clone by whether it lies within the game's catch range of the cat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CatTests : Play
{
    static GameObject Butterfly(ButterflyTycoon game, bool near)
    {
        // Returns the first clone that is within rangeToCatchNutterfly of the cat exactly when
        // near is true, and whose x lies inside ±8. Returns null when no clone matches.
        return Named("butterfly(Clone)").FirstOrDefault(b =>
            Vector2.Distance(b.transform.position, game.playerTransform.position) <= game.rangeToCatchNutterfly == near && System.Math.Abs(b.transform.position.x) < 8);
    }

    [Fact]
    public void CatchingEnoughButterfliesWins()
    {
        ButterflyTycoon game = CatGame.Build();
        // Sets the goal to 3 so that the loop of at most 200 taps can reach it.
        game.butterflyNeededToWin = 3;
        Host.Step();
        Host.Tap(new Vector3(0, 0, 0));
        Host.Wait(1);
        for (int i = 0; i < 200 && !Won; i++)
        {
            // Prefers a butterfly already in range and falls back to a far one. When neither
            // exists, nothing is tapped and the loop just waits.
            GameObject butterfly = Butterfly(game, true) ?? Butterfly(game, false);
            if (butterfly != null) Tap(butterfly);
            Host.Wait(1.2f);
        }
        Assert.True(Won);
    }

    [Fact]
    public void FarButterflyMakesTheCatWalkThereFirst()
    {
        ButterflyTycoon game = CatGame.Build();
        Host.Step();
        Host.Tap(new Vector3(0, 0, 0));
        Host.Wait(1);
        GameObject butterfly = null;
        for (int i = 0; i < 100 && butterfly == null; i++)
        {
            Host.Wait(0.2f);
            butterfly = Butterfly(game, false);
        }
        // Both positions are captured before the tap. The bar is expected not to move on the tap
        // itself, and both the cat and the bar are expected to have moved two seconds later.
        float barX = game.proggressBarButterfly.position.x, catX = game.playerTransform.position.x;
        Tap(butterfly);
        Assert.Equal(barX, game.proggressBarButterfly.position.x);
        Host.Wait(2);
        Assert.NotEqual(catX, game.playerTransform.position.x);
        Assert.True(game.proggressBarButterfly.position.x > barX);
    }

    [Fact]
    public void EnemyTouchingTheCatCostsALifeOncePerBlinkAndTheLastOneLoses()
    {
        CatGame.Build();
        Host.Step();
        Host.Tap(new Vector3(0, 0, 0));
        // Polls in half-second steps for at most 50 simulated seconds until the catch is logged.
        // Two seconds later, exactly one life is expected gone, 3 to 2.
        for (int i = 0; i < 100 && !log.Contains("PLAYER CAUGHT!"); i++) Host.Wait(0.5f);
        Host.Wait(2);
        Assert.Equal(2, Lives);
        for (int i = 0; i < 200 && !Lost; i++) Host.Wait(0.5f);
        Assert.True(Lost);
    }

    [Fact]
    public void HidingInTheBushKeepsEveryLife()
    {
        CatGame.Build();
        // This test has no step and no start tap. It expects that 60 seconds without input leave
        // three lives and no catch line.
        Host.Wait(60);
        Assert.Equal(3, Lives);
        Assert.DoesNotContain("PLAYER CAUGHT!", log);
    }
}
