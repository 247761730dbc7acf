using GKServer;

/// <summary>
/// One of the player's main quests as the server sends it: the quest now open (TaskGDS) and the
/// finished one whose prize is still to be claimed (PrizeTaskGDS).
/// </summary>
public class TaskVO
{
    private ApiTaskVO _apiTaskVO;

    public TaskVO(ApiTaskVO data)
    {
        Seed(data);
    }

    public void Seed(ApiTaskVO data)
    {
        _apiTaskVO = data;
    }

    public ApiTaskVO ApiTaskVO
    {
        get { return _apiTaskVO; }
    }

    public TaskGDS TaskGDS
    {
        get { return _apiTaskVO.current_gds; }
    }

    public TaskGDS PrizeTaskGDS
    {
        get { return _apiTaskVO.prize_gds; }
    }

    public int id
    {
        get { return TaskGDS != null ? TaskGDS.mission_id : 0; }
    }

    public int prizeId
    {
        get { return PrizeTaskGDS != null ? PrizeTaskGDS.mission_id : 0; }
    }

    public bool isTaskCompleted()
    {
        return TaskProxy.Instance.isTaskCompleted(this);
    }

    public int getCompletedTaskId()
    {
        return TaskProxy.Instance.getCompletedTaskId(this);
    }
}
