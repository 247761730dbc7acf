using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The activities (events) running now, as the activity list last came.
/// </summary>
public class ActivityProxy : Proxy
{
    public new const string NAME = "ActivityProxy";

    /// <summary>
    /// Filled from each activity list reply.
    /// </summary>
    public List<ActivityVO> activities = new List<ActivityVO>();

    public ActivityProxy() : base(NAME, null)
    {
    }

    public static ActivityProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ActivityProxy; }
    }

    /// <summary>
    /// The running top-up (pre-pay) activity; null when there is none.
    /// </summary>
    public ActivityVO topupActivity
    {
        get { return activities.Find(a => a.event_type == (int)ACTIVITY_TYPE.PRE); }
    }

    /// <summary>
    /// A notice says the activities changed: the list is read again.
    /// </summary>
    public void SetActivityAttr(int attr)
    {
        NetProxy.Instance.OnGetActivityList();
    }
}
