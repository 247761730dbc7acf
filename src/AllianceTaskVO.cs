using GKServer;

/// <summary>
/// One timed quest (personal, alliance or VIP) in its slot (pos): its state as the server sends
/// it (Api) and its row (Gds). A closed quest waits to be started; any other is open, and it is
/// done once its status is COMPLETED. A quest whose kind is none of AllianceTaskType's is special.
/// </summary>
public class AllianceTaskVO
{
    private ApiAllianceTaskVO _api;
    private GDSAllianceTaskVO _gds;

    public AllianceTaskVO(ApiAllianceTaskVO api, GDSAllianceTaskVO gds)
    {
        Seed(api, gds);
    }

    /// <summary>
    /// A null row keeps the one held.
    /// </summary>
    public void Seed(ApiAllianceTaskVO api, GDSAllianceTaskVO gds)
    {
        _api = api;
        if (gds != null)
        {
            _gds = gds;
        }
    }

    public ApiAllianceTaskVO Api
    {
        get { return _api; }
    }

    public GDSAllianceTaskVO Gds
    {
        get { return _gds; }
    }

    public int pos
    {
        get { return _api.pos; }
    }

    public bool isTaskClosing()
    {
        return _api.status == (int)TaskStatus.CLOSED;
    }

    public bool isTaskOpened()
    {
        return !isTaskClosing();
    }

    public bool isTaskCompleted()
    {
        return _api.status == (int)TaskStatus.COMPLETED;
    }

    public bool isSpecialTask()
    {
        return _gds != null && !System.Enum.IsDefined(typeof(AllianceTaskType), _gds.type);
    }

    public bool isNormalTask()
    {
        return !isSpecialTask();
    }
}
