namespace GKClient
{
    /// <summary>
    /// A kingdom (server) of the world map: its id and the world cells it covers, bounds included.
    /// </summary>
    public class ServerVO
    {
        public int kid;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;

        public bool Contains(int x, int y)
        {
            return x >= minX && x <= maxX && y >= minY && y <= maxY;
        }
    }
}
