using System.Collections.Generic;

namespace GKServer
{
    /// <summary>
    /// The two saved troop presets, troop id to count.
    /// </summary>
    public class TroopSetting
    {
        public Dictionary<string, int> setting_1;
        public Dictionary<string, int> setting_2;
    }
}
