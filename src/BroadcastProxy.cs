using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

/// <summary>
/// Server broadcasts to every player of the kingdom: each text key becomes a line of the
/// broadcast bar, oldest first.
/// </summary>
public class BroadcastProxy : Proxy
{
    public new const string NAME = "BroadcastProxy";

    /// <summary>
    /// The lines not yet shown, oldest first; the bar takes them from here.
    /// </summary>
    public Queue<string> broadcasts = new Queue<string>();

    public BroadcastProxy() : base(NAME, null)
    {
    }

    public static BroadcastProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as BroadcastProxy; }
    }

    public void ParseBroadcast(string id, Dictionary<string, object> args)
    {
        broadcasts.Enqueue(I18n.T(id, args));
        SendNotification(new DefaultNotication("broadcast_change"));
    }
}
