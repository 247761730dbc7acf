using System.IO;
using UnityEngine;

/// <summary>
/// The client's files under persistentDataPath: the downloaded game data and the message
/// database.
/// </summary>
public class FileSystem
{
	public static string CachePath {
		get { return Path.Combine(Application.persistentDataPath, "GDS"); }
	}

	public static string MessageDBPath {
		get { return Path.Combine(Application.persistentDataPath, DBType.MESSAGE + ".db"); }
	}

	/// <summary>
	/// Deletes the downloaded game data, so the next start reads it anew.
	/// </summary>
	public static void CleanCache()
	{
		if (Directory.Exists(CachePath)) {
			Directory.Delete(CachePath, true);
		}
	}

	/// <summary>
	/// Closes the message database and deletes its file.
	/// </summary>
	public static void CleanMessageDB()
	{
		DbAccess.Clear(DBType.MESSAGE);
		if (File.Exists(MessageDBPath)) {
			File.Delete(MessageDBPath);
		}
	}
}
