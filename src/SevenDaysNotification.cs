using GKView;

/// <summary>
/// Carries the seven-day login rewards.
/// </summary>
public class SevenDaysNotification : Notification
{
    public SevenDaysViewVO sevenVO;

    public SevenDaysNotification(string name, SevenDaysViewVO sevenVO) : base(name)
    {
        this.sevenVO = sevenVO;
    }
}
