/// <summary>
/// The game data's upgrade switch: whether the start may take game data newer than the tables the
/// game ships with. DevLogin's "local GDS" toggle turns it off.
/// </summary>
public class VersionSystem
{
	public static bool isUpgrade = true;

	private static VersionSystem instance;

	public static VersionSystem Instance
	{
		get{ return instance ?? (instance = new VersionSystem ()); }
	}

	/// <summary>
	/// A restart starts from the default, as the new DevLogin's toggle does.
	/// </summary>
	public void Clear ()
	{
		isUpgrade = true;
	}
}
