using UnityEngine;

public class GKGameVO
{
	public static int kid = 1;
	//for connect game server
    public static int CurrentKid = 1;

	//游戏客户端强制刷新缓存的bundle version号码， 有必要的时候服务端会发此命令
	public static int bundle_version_cachebreaker = 1;

	public static string BundleCacheId {
		get {
			// Raising the cachebreaker or the game version gives a new id, e.g. 2_ plus the
			// version.
			return bundle_version_cachebreaker + "_" + GKVersion.GAME_VERSION;
		}
	}

	/// <summary>
	/// During cross-kingdom play, writes use the city's home world instead of kid.
	/// </summary>
	public static int write_kid
    {
        get
        {
            if (CityProxy.Instance.isCrossKVK())
                return CityProxy.Instance.City.from_world_id;
            return kid;
        }
    }

    //gobal chat send history
    public static string global_chat_history;

    //gobal chat wait time
    public static int global_chat_wait_time;
}
