namespace GKServer
{
    /// <summary>
    /// Reply to 13606: the gift offered for rating the game, null when there is none.
    /// </summary>
    public class EvaGiftServerVO
    {
        public object gift;
    }
}
