// Stands in for NGUI's UIToggle: a check box or tab; toggles of one group exclude each other.
using System.Collections.Generic;

public class UIToggle : UnityEngine.MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { if (group == 0 || value || optionCanBeNone) Set(value); }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // A click checks it, or unchecks it where that is allowed.
    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            list.RemoveAll(t => t == null);
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group) other.Set(false);
        }
        mIsActive = state;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}
