using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The help requests of the player's alliance members that the player can answer.
/// </summary>
public class AllianceHelpProxy : Proxy
{
    public new const string NAME = "AllianceHelpProxy";
    public const int CMD_HELP_LIST = 17511;

    /// <summary>
    /// Each request as the server sends it (its job id, who asks, for what).
    /// </summary>
    public List<Dictionary<string, object>> helpList = new List<Dictionary<string, object>>();

    public AllianceHelpProxy() : base(NAME, null)
    {
    }

    public static AllianceHelpProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AllianceHelpProxy; }
    }

    /// <summary>
    /// Reads the list again ("list" in the reply) and tells the views how many there are.
    /// </summary>
    public void GetAllianceHelpList(Action callback)
    {
        GKNet.Instance.Send<Dictionary<string, List<Dictionary<string, object>>>>(NetAPI.GAME_SERVER, CMD_HELP_LIST, new Dictionary<string, object>(), receive => {
            List<Dictionary<string, object>> list;
            helpList = receive.TryGetValue("list", out list) && list != null ? list : new List<Dictionary<string, object>>();
            SendNotification(new Notification("update_alliance_help", helpList.Count));
            if (callback != null)
            {
                callback();
            }
        });
    }
}
