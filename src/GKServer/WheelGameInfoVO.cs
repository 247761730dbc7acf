namespace GKServer
{
    /// <summary>
    /// Reply to 13195 and 13198, the wheel game's state; the caller takes it whole.
    /// </summary>
    public class WheelGameInfoVO
    {
    }
}
