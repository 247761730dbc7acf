namespace GKServer
{
    /// <summary>
    /// Reply to 16012, a member promoted; the caller takes it whole.
    /// </summary>
    public class AlliancePromoteMemberResponseVO
    {
    }
}
