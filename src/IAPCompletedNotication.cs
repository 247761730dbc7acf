/// <summary>
/// Tells that a purchase of the pack iapGDS went through.
/// </summary>
public class IAPCompletedNotication : Notification
{
    public IapGDS iapGDS;

    public IAPCompletedNotication(string name, IapGDS iapGDS) : base(name)
    {
        this.iapGDS = iapGDS;
    }
}
