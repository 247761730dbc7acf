// Stands in for NGUI's UIInput: a text field holding its value; runs onChange and onSubmit.
using System.Collections.Generic;

public class UIInput : UnityEngine.MonoBehaviour
{
    public static UIInput current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            Run(onChange);
        }
    }

    // What the Return key does: hands the typed text to onSubmit.
    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        EventDelegate.Execute(list);
        current = before;
    }
}
