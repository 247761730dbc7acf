namespace GKServer
{
    /// <summary>
    /// Reply to 16001, a page of recommended or searched alliances; the caller takes it whole.
    /// </summary>
    public class AllianceRecommentResponseVO
    {
    }
}
