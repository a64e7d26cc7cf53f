/*
 * Serializable array of grid cells whose length is set on construction.
 */
using EduUtils.Common;

[System.Serializable]
public class CandyCrushCelltArray : MultiDimensionalArray<CandyCrushCell> {
    public CandyCrushCelltArray(int size) : base(size) {
    }
}
