using UnityEngine;

/// <summary>
/// The client's flags kept in PlayerPrefs.
/// </summary>
public class GKPrefs
{
	const string NEW_GAME_FLAG = "GK_NEW_GAME_FLAG";
	const string WATCH_TOWER_GLOW = "GK_WATCH_TOWER_GLOW";

	/// <summary>
	/// 1 (a new game) while this device holds no flag, as the line server's sign-in expects.
	/// </summary>
	public static int GetNewGameFlag()
	{
		return PlayerPrefs.GetInt(NEW_GAME_FLAG, 1);
	}

	public static void SetIsWatchTowerGlow(bool isGlow)
	{
		PlayerPrefs.SetInt(WATCH_TOWER_GLOW, isGlow ? 1 : 0);
	}
}
