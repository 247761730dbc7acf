namespace GKClient
{
    /// <summary>
    /// A kingdom (kid) and the world coordinates it covers, minX..maxX by minY..maxY.
    /// </summary>
    public class ServerVO
    {
        public int kid;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
    }
}
