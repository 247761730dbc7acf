namespace GKServer
{
    /// <summary>
    /// One item the player owns: its id and how many.
    /// </summary>
    public class ApiItemVO
    {
        public int id;
        public int count;
    }
}
