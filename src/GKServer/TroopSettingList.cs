namespace GKServer
{
    /// <summary>
    /// Reply to 13026 and 13027, the player's troop presets.
    /// </summary>
    public class TroopSettingList
    {
        public TroopSetting troop_setting;
    }
}
