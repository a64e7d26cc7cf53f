namespace EduUtils.GameUtil
{
    /// <summary>
    /// A cell's column (x) and row (y) in a grid.
    /// </summary>
    [System.Serializable]
    public class GridPoint
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
