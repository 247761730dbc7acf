namespace GKServer
{
    /// <summary>
    /// Reply to 16013, a member demoted; the caller takes it whole.
    /// </summary>
    public class AllianceDemoteMemberResponseVO
    {
    }
}
