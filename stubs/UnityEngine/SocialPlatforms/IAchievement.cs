// Plain stand-in for Unity's UnityEngine.SocialPlatforms.IAchievement.
namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's interface also declares lastReportedDate and ReportProgress; this stub has neither.
    /// </summary>
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
    }
}
