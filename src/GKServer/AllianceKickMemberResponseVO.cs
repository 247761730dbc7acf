namespace GKServer
{
    /// <summary>
    /// Reply to 16011, a member removed; the caller takes it whole.
    /// </summary>
    public class AllianceKickMemberResponseVO
    {
    }
}
