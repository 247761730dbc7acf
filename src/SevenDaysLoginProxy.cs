using SELSAVIO.MVC;

/// <summary>
/// The seven-day login reward's claim state: one claim a day.
/// </summary>
public class SevenDaysLoginProxy : Proxy
{
    public new const string NAME = "SevenDaysLoginProxy";

    /// <summary>
    /// Non-zero while today's reward can be claimed.
    /// </summary>
    public int canClaim;

    public SevenDaysLoginProxy() : base(NAME, null)
    {
    }

    public static SevenDaysLoginProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as SevenDaysLoginProxy; }
    }

    public void setSevenDaysLoginClaimed(int can_claim)
    {
        canClaim = can_claim;
        SendNotification(new DefaultNotication("seven_days_claim_change"));
    }
}
