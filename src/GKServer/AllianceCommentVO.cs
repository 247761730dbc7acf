namespace GKServer
{
    /// <summary>
    /// Reply to 16042, one alliance comment changed; CityProxy takes it whole.
    /// </summary>
    public class AllianceCommentVO
    {
    }
}
