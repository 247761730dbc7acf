using System.Collections.Generic;

namespace GKClient
{
    /// <summary>
    /// Turns a side's bonuses as a report sends them (property id to value) into report lines:
    /// each names its property, shows the arrow, and its value reads as a percentage unless the
    /// property's bonuses are plain numbers.
    /// </summary>
    public static class ReportBonusList
    {
        public static List<ReportBonus> Build(Dictionary<string, float> bonus)
        {
            List<ReportBonus> list = new List<ReportBonus>();
            if (bonus == null)
            {
                return list;
            }
            foreach (KeyValuePair<string, float> kv in bonus)
            {
                int type = System.Convert.ToInt32(kv.Key);
                ReportBonus item = new ReportBonus();
                item.BonusName = Utils.getPropertyName(type);
                item.displayArrow = true;
                item.bonusValue = kv.Value;
                item.isValue = PropertyProxy.Instance.getPercent(type) != 0;
                list.Add(item);
            }
            return list;
        }
    }
}
