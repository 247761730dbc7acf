/// <summary>
/// PvP 战报类型.
/// </summary>
public enum PvPReportTypeConstants
{
    ATTACK_FAILED_COMPLETELY = 1,
}
