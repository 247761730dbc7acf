namespace GKServer
{
    /// <summary>
    /// Reply to 13045: the cell found, -999 in both when there is none.
    /// </summary>
    public class FindEntityCellServerVO
    {
        public int x;
        public int y;
    }
}
