/*
 * Checks candy and cell behaviour in one timed sequence. Candies start away from their cell and
 * animate in, all nine cells report ready, and a candy scales while selected. An explosion hides
 * its candy and unsets the cell until done, and cells log their column and row. Timing is matched
 * through log lines by prefix and suffix.
 */
using UnityEngine;
using Xunit;

public class Match3Tests : Play
{
    static CandyCrushElement Candy(string cell) => Find(cell).GetComponent<CandyCrushCell>().currentCandy;

    [Fact]
    public void CandiesFallSelectExplodeAndCellsKnowTheirPlace()
    {
        Match3Pieces.Build();
        Host.Step();
        Host.Wait(0.1f);
        Assert.NotEqual(Vector3.zero, Candy("cell00").transform.localPosition);
        Host.Wait(0.3f);
        // Nine "ready: True" animation lines are expected, one for each cell from cell00 to
        // cell22.
        Assert.Equal(9, log.FindAll(l => l.StartsWith("AnimationDone") && l.EndsWith("ready: True")).Count);
        Host.Wait(0.2f);
        Assert.NotEqual(Vector3.one, Candy("cell00").transform.localScale);
        while (!log.Exists(l => l.StartsWith("exploding"))) Host.Step();
        Assert.Equal(Vector3.one, Candy("cell00").transform.localScale);
        CandyCrushElement centre = Candy("cell11");
        Assert.False(centre.sRenderer.enabled);
        Assert.False(Find("cell11").GetComponent<CandyCrushCell>().isReady);
        // ExplosionDone is expected after 0.7 more seconds but before 0.9.
        Host.Wait(0.7f);
        Assert.DoesNotContain("ExplosionDone Type=1", log);
        Host.Wait(0.2f);
        Assert.Contains("ExplosionDone Type=1", log);
        Host.Wait(0.2f);
        Assert.Contains("cell22 is at column 2, row 2", log);
    }
}
