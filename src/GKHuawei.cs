/// <summary>
/// Static calls for uploading user game data on level-up, VIP level-up, role creation and game
/// start, plus float-view, service and Ysdk calls. Every void body is empty, restartGame and
/// isSupportYsdk always return false, and setScreenCapturerPath ignores its path.
/// </summary>
public class GKHuawei {

    public static void upLoadUserGameDataLevelUp()
    {
        
    }

    public static void upLoadUserGameDataVIPLevelUp()
    {
       
    }

    public static void upLoadUserGameDataCreateRole()
    {
    }

    public static void upLoadUserGameDataStartGame()
    {
    }

    public static bool restartGame()
    {
        return false;
    }

    public static void showFloatView()
    {
        
    }

    public static void closeFloatView()
    {
        
    }

    public static void ResetHandler()
    {
    }

    public static void openService()
    {
    }

    public static void startYsdkVip()
    {
    }

    public static void startYsdkBbs()
    {
    }

    public static bool isSupportYsdk()
    {
        return false;
    }

    public static void setScreenCapturerPath(string screenCapturerPath) {
	}
}
