using System.Collections.Generic;
using SELSAVIO.MVC;
using Helpshift;

/// <summary>
/// The player's way to support: opens a support conversation that carries the player's account.
/// </summary>
public class HelpshiftProxy : Proxy
{
    public new const string NAME = "HelpshiftProxy";

    public HelpshiftProxy() : base(NAME, null)
    {
    }

    public static HelpshiftProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as HelpshiftProxy; }
    }

    public void showConversation()
    {
        // The account goes with it, so support knows who asks even at a start-up error.
        var meta = new Dictionary<string, object>();
        meta["user_id"] = AccountProxy.UserID;
        meta["mobile_id"] = AccountProxy.MobileID;
        var config = new Dictionary<string, object>();
        config["hs-custom-metadata"] = meta;
        HelpshiftSdk.getInstance().showConversation(config);
    }
}
