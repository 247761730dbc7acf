// Stands in for NGUI's EventDelegate: a callback held in a list that NGUI runs on clicks and changes.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute()
    {
        if (mCallback != null) mCallback();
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
