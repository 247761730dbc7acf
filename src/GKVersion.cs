/*
 * Compile-time constants for the game data build and the bundle, plus GAME_VERSION and
 * BUILD_VERSION, which are read from NativeInvoke on every access.
 */
using UnityEngine;
using GKClient;

public class GKVersion
{
	public const string GAME_BUILD = "342"; // 游戏数据版本
    public const int BUNDLE_BUILD = 2;
    public const string BUNDLE_VERSION = "v1.0"; // 对于2.0的资源
    
	public static string GAME_VERSION
	{
		get{ return NativeInvoke.NativeGameVersion(); }
	}

	public static string BUILD_VERSION
	{
		get{ return NativeInvoke.NativeBuildVersion(); }
	}

	public static bool IsDev
	{
		get{ return GKLog.IsDev; }
	}

	public static bool IsProdEnv
	{
		// True only when this is not a dev build and NetAPI reports production.
		get{ return !IsDev && NetAPI.IsProd; }
	}
}
