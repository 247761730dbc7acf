/*
 * Reads the server addresses for one environment from a JSON text asset, which is loaded and
 * cached on first use. Env is the name set by SetEnv, or else the file's own env field.
 * GAME_SERVER and UPGRADE_SERVER look that name up in their maps on every read, so a later SetEnv
 * changes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servers of the current environment (dev, beta, stage or prod), from the settings file
/// Resources/Settings/netapi.json. The environment variable GK_GAME_PORT, when set, gives the
/// game server another port.
/// </summary>
public class NetAPI
{
    public const string SETTINGS = "Settings/netapi";
    public const string PORT_VARIABLE = "GK_GAME_PORT";

    private class Addresses
    {
        public string env;
        public Dictionary<string, string> game;
        public Dictionary<string, string> upgrade;
    }

    private static Addresses _addresses;
    private static string env;

    private static Addresses addresses
    {
        get
        {
            if (_addresses == null)
            {
                _addresses = JsonUtil.ToObject<Addresses>(Resources.Load<TextAsset>(SETTINGS).text);
            }
            return _addresses;
        }
    }

    private static string Env
    {
        // SetEnv(null) falls back to the file's env again.
        get { return env ?? addresses.env; }
    }

    public static string GAME_SERVER
    {
        get
        {
            var uri = new UriBuilder(addresses.game[Env]);
            string port = Environment.GetEnvironmentVariable(PORT_VARIABLE);
            // Only the port changes; scheme, host and path stay. A value that is not a number
            // makes int.Parse throw.
            if (!string.IsNullOrEmpty(port))
            {
                uri.Port = int.Parse(port);
            }
            return uri.Uri.ToString();
        }
    }

    public static string UPGRADE_SERVER
    {
        get { return addresses.upgrade[Env]; }
    }

    public static bool IsProd
    {
        get { return Env == "prod"; }
    }

    public static void SetEnv(string env)
    {
        NetAPI.env = env;
    }
}
