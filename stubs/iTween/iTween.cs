// Stands in for the iTween plug-in: ValueTo reaches its end on the next frame, sending its
// "onupdate" message with the end value and then its "oncomplete" message, by method name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    Hashtable mArgs;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().mArgs = args;
    }

    void Update()
    {
        Send("onupdate", "onupdatetarget", mArgs["to"]);
        if (mArgs["looptype"] is LoopType && (LoopType)mArgs["looptype"] != LoopType.none) return;
        Send("oncomplete", "oncompletetarget", mArgs["oncompleteparams"]);
        Destroy(this);
    }

    void Send(string messageKey, string targetKey, object value)
    {
        string method = mArgs[messageKey] as string;
        if (method == null) return;
        GameObject target = mArgs[targetKey] as GameObject ?? gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }
}
