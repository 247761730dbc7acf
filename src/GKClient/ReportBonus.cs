namespace GKClient
{
    /// <summary>
    /// One bonus line of a report: the bonus's name, whether it shows an arrow, and its value
    /// (-1 for none), a plain number when isValue and a percentage otherwise.
    /// </summary>
    public class ReportBonus
    {
        public string BonusName;
        public bool displayArrow;
        public float bonusValue = -1f;
        public bool isValue = true;
    }
}
