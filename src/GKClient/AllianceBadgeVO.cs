namespace GKClient
{
    /// <summary>
    /// An alliance badge as the server writes it (alliance_icon).
    /// </summary>
    public class AllianceBadgeVO
    {
        public string icon;

        public AllianceBadgeVO(string icon)
        {
            this.icon = icon;
        }
    }
}
