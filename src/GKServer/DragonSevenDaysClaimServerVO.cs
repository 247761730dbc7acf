namespace GKServer
{
    /// <summary>
    /// Reply to 13411, one day of the dragon's gift claimed.
    /// </summary>
    public class DragonSevenDaysClaimServerVO
    {
        public ApiReceiveRewardsVO rewards;
    }
}
