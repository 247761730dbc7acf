namespace GKClient
{
    /// <summary>
    /// A march line drawn on the map from its start through a corner to its end, with the
    /// marching player's avatar.
    /// </summary>
    public class MarchLineVO
    {
        public long obj_id;
        public int avatar;
        public int startX;
        public int startY;
        public int cornerX;
        public int cornerY;
        public int endX;
        public int endY;
    }
}
