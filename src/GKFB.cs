/*
 * Static init, login, logout and API query calls that do nothing, since every method body is
 * empty. IsInitialized and IsLoggedIn always return false, and UserId returns an empty string. The
 * nested enum and FBResult give callers the parameter and callback shapes they compile against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GKFB{

    public static bool IsInitialized{
        get { return false; }
    }

    public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null){
    }

    public static void ActivateApp(){
    }

    /// <summary>
    /// The callback is never invoked here, so a caller waiting for an FBResult from this call
    /// receives none.
    /// </summary>
    public static void API(string query, PlatformHttpMethod method, Action<FBResult> callback = null){
    }

    public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, Action<FBResult> callback = null){
    }

    public static bool IsLoggedIn{
        get{ return false; }
    }

    public static void LogOut(){
    }

    public static string UserId{
        get{ return string.Empty; }
    }

    public enum PlatformHttpMethod {
        GET,
        POST,
        DELETE
    }

    // ReSharper disable InconsistentNaming
    public class FBResult {
        public bool Cancelled;
        public string Error;
        public string RawResult;
        public IDictionary<string, object> ResultDictionary;
        public IList<object> ResultList;
        public Texture2D Texture;
    }
    // ReSharper restore InconsistentNaming
}
