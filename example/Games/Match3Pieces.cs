using System.Collections.Generic;
using EduUtils.GameUtil;
using UnityEngine;

/// <summary>
/// The match-3 pieces, which no game class in the code holds: a 3 x 3 grid of cells as
/// CandyCrushCelltArray rows, its config and a candy prefab. Match3Host is their caller.
/// </summary>
public static class Match3Pieces
{
    public static Match3Host Build()
    {
        CandyCrushConfig config = Parts.Obj<CandyCrushConfig>("CandyCrushConfig");
        config.explosionLength = 0.8f;
        CandyCrushGrid grid = Parts.Obj<CandyCrushGrid>("grid");
        grid.rows = new CandyCrushCelltArray[3];
        for (int y = 0; y < 3; y++)
        {
            grid.rows[y] = new CandyCrushCelltArray(3);
            for (int x = 0; x < 3; x++) grid.rows[y].row[x] = Parts.Obj<CandyCrushCell>("cell" + x + y, grid.transform, x - 1, 1 - y);
        }
        CandyCrushElement candy = Parts.Obj<CandyCrushElement>("candy");
        candy.sRenderer = candy.gameObject.AddComponent<SpriteRenderer>();
        candy.explodeEffectPrefab = Host.MakePrefab(Parts.Obj("explosion"));
        candy.matchable = true;
        candy.movable = true;
        Match3Host host = Parts.Obj<Match3Host>("Match3Host");
        host.grid = grid;
        host.candyPrefab = Host.MakePrefab(candy);
        return host;
    }
}

/// <summary>
/// The example's caller of the match-3 pieces: drops a candy into every cell, then selects the
/// first candy, unselects it a second later, explodes the centre candy, and asks the last cell
/// for its grid position. Each step is logged.
/// </summary>
public class Match3Host : MonoBehaviour
{
    public CandyCrushGrid grid;
    public CandyCrushElement candyPrefab;
    readonly List<CandyCrushCell> cells = new List<CandyCrushCell>();
    int arrived;

    CandyCrushCell First => cells[0];
    CandyCrushCell Centre => cells[4];
    CandyCrushCell Last => cells[cells.Count - 1];

    void Start()
    {
        foreach (CandyCrushCelltArray row in grid.rows) cells.AddRange(row.row);
        for (int i = 0; i < cells.Count; i++)
        {
            CandyCrushElement candy = Instantiate(candyPrefab, cells[i].transform.position + new Vector3(0, 3, 0), Quaternion.identity);
            candy.type = i % 3;
            cells[i].AnimationDone += CandyArrived;
            cells[i].AddCandy(candy);
        }
    }

    void CandyArrived(CandyCrushCell cell)
    {
        Debug.Log("AnimationDone " + cell + " ready: " + cell.isReady);
        if (++arrived < cells.Count) return;
        First.currentCandy.Select();
        Debug.Log("selected " + First);
        Invoke("Explode", 1);
    }

    void Explode()
    {
        First.currentCandy.UnSelect();
        Debug.Log("unselected " + First);
        Centre.currentCandy.ExplosionDone += Exploded;
        Centre.currentCandy.Explode();
        Debug.Log("exploding " + Centre + " ready: " + Centre.isReady);
    }

    void Exploded(CandyCrushElement candy)
    {
        Debug.Log("ExplosionDone " + candy);
        Centre.RemoveCandy();
        Last.ReCalcPosition = true;
        Invoke("Report", 0.1f);
    }

    void Report()
    {
        GridPoint position = Last.position;
        Debug.Log(Last.name + " is at column " + position.x + ", row " + position.y);
    }
}
