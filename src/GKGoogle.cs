/// <summary>
/// Sign-in, achievement and leaderboard calls with empty bodies, so none has any effect or invokes
/// its callback. isEnableLeaderboard is a compile-time false, and googleAchievements is never
/// assigned.
/// </summary>
public class GKGoogle
{

    public const bool isEnableLeaderboard = false;

    public static void SignIn()
    {
    }

    public static void SignOut()
    {
    }

    public static void Activate()
    {
    }

    private static UnityEngine.SocialPlatforms.IAchievement[] googleAchievements = null;

    public static void SeedGoogleAchievements(System.Action callback)
    {

    }

    public static void CheckGoogleAchievements()
    {
    }

    public static void ShowGoogleAchievements()
    {
    }

    public static void PostingScoretoLeaderboard()
    {
    }

    public static void ShowGoogleLeaderboard(System.Action<long> callback)
    {
    }

}
