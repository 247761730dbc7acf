using UnityEngine;

/// <summary>
/// Paths under Resources of the art that several screens share.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
	/// <summary>
	/// A troop's icon; the id's last two digits are its level, the rest its kind (10305 is kind
	/// 103).
	/// </summary>
	public static string getTroopIcoPath(int troopId)
	{
		return "Textures/Troop/troop_" + troopId / 100;
	}

	/// <summary>
	/// The castle tile on the world map: one look for every five levels (1-5, 6-10, ...).
	/// </summary>
	public string GetMapCastleTextureByLevel(int level)
	{
		return "Textures/Map/map_castle/map_castle_" + ((Mathf.Max(level, 1) - 1) / 5 + 1);
	}

	/// <summary>
	/// The adviser's face that system messages carry.
	/// </summary>
	public string GetMsgNPCIco()
	{
		return "Textures/hero/avatar/hero_avatar_1";
	}
}
