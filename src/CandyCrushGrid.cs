using EduUtils.GameUtil;
using UnityEngine;

/// <summary>
/// The match-3 grid: its cells, row by row.
/// </summary>
public class CandyCrushGrid : MonoBehaviour {
    public CandyCrushCelltArray[] rows;

    /// <summary>
    /// The cell's column and row, or null when the grid does not hold it.
    /// </summary>
    public GridPoint getPositionOfDirectChild(CandyCrushCell cell) {
        for (int y = 0; y < rows.Length; y++) {
            for (int x = 0; x < rows[y].row.Length; x++) {
                if (rows[y].row[x] == cell) {
                    return new GridPoint(x, y);
                }
            }
        }
        return null;
    }
}
