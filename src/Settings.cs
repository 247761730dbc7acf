using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// State of the start: whether loading is done, the server's clock, the developer's test account
/// and the watch that times the loading.
/// </summary>
public class Settings
{
	private static Settings instance;

	public static Settings Instance
	{
		get{ return instance ?? (instance = new Settings ()); }
	}

	/// <summary>
	/// Set once every loading command has run; the main scene waits for it.
	/// </summary>
	public static bool InitDone { get; set; }

	public static string testMobileId { get; set; }

	public static string testUserId { get; set; }

	/// <summary>
	/// Runs from the start until the main scene shows.
	/// </summary>
	public Stopwatch timeWatch;

	private static int serverTime;
	private static float syncedAt;
	private static bool synced;

	/// <summary>
	/// The server's clock in unix seconds, advancing from the time it last told. Until it has told
	/// one, the device's clock.
	/// </summary>
	public static int ServerTime
	{
		get{
			if (!synced) {
				return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
			}
			return serverTime + (int)(Time.realtimeSinceStartup - syncedAt);
		}
		set{
			serverTime = value;
			syncedAt = Time.realtimeSinceStartup;
			synced = true;
		}
	}
}
