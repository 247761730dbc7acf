// Stands in for NGUI's EventDelegate: a callback in a list, run in order; one-shot ones run once.
// One made from a target and a method name is the form a prefab serializes (a view's join).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;
    internal MonoBehaviour mTarget;
    internal string mMethodName;

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
        else if (mTarget != null)
        {
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return; }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = ps[i].ParameterType == typeof(GameObject) && UIButton.current != null ? UIButton.current.gameObject : (ps[i].ParameterType.IsValueType ? System.Activator.CreateInstance(ps[i].ParameterType) : null);
            m.Invoke(mTarget, args);
        }
    }

    // Adds the callback unless the list already holds it, and returns its delegate.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate ed in list)
            if (ed.mCallback == callback) return ed;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    // Runs every delegate of the list in order; one-shot ones are removed after they ran.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate ed in list.ToArray())
        {
            ed.Execute();
            if (ed.oneShot) list.Remove(ed);
        }
    }
}
