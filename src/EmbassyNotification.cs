using System.Collections.Generic;

/// <summary>
/// Carries the embassy's reinforcements, or the job of one recalled; without a name it asks
/// for the list.
/// </summary>
public class EmbassyNotification : Notification
{
    public const string NAME = "REQUEST_REINFORCE_LIST";
    public List<EmbassyReinforceVO> reinforceList;
    public long JobID;

    public EmbassyNotification() : base(NAME)
    {
    }

    public EmbassyNotification(string name, List<EmbassyReinforceVO> reinforceList) : base(name)
    {
        this.reinforceList = reinforceList;
    }

    public EmbassyNotification(string name, long jobID) : base(name)
    {
        this.JobID = jobID;
    }
}
