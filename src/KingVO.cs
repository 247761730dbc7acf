using GKClient;

/// <summary>
/// A king of a kingdom's throne, now or in its history; crowntime is when he was crowned.
/// </summary>
public class KingVO
{
    public long playerId;
    public string playerName;
    public int avatar;
    public string allianceName;
    public string allianceTag;
    public AllianceBadgeVO badgeVO;
    public long crowntime;
}
