using UnityEngine;

/// <summary>
/// Reads the phone app's own versions. On a phone the native shell answers; the player here
/// has no shell, so the answers come from the application settings.
/// </summary>
public class NativeInvoke
{
	public static string NativeGameVersion()
	{
		return Application.version;
	}

	/// <summary>
	/// The build number: the last part of the version ("1.2.345" gives "345").
	/// </summary>
	public static string NativeBuildVersion()
	{
		string[] parts = Application.version.Split('.');
		return parts[parts.Length - 1];
	}
}
