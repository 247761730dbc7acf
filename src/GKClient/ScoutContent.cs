using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// A scout report's bonuses of the scouted player (property id to value).
    /// </summary>
    public class ScoutContent
    {
        public Dictionary<string, float> bonus;

        public List<ReportBonus> GetScoutBonus
        {
            get { return ReportBonusList.Build(bonus); }
        }
    }
}
