// Stands in for the Unity Logs Viewer's Reporter: keeps the log it would show in its window.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> mLog = new List<string>();

    void OnEnable() { Application.logMessageReceivedThreaded += Record; }
    void OnDisable() { Application.logMessageReceivedThreaded -= Record; }

    void Record(string condition, string stackTrace, LogType type)
    {
        lock (mLog) mLog.Add(type + ": " + condition);
    }

    // The viewer draws its window with Unity's immediate-mode GUI, which has no surface here.
    public void OnGUIDraw() { }
}
