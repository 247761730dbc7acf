// Stands in for NGUI's UIButton: on a click it runs its onClick delegates while enabled.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get { return enabled && mState != State.Disabled; }
        set { mState = value ? State.Normal : State.Disabled; }
    }

    // The message NGUI's camera sends to the clicked object.
    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try { EventDelegate.Execute(onClick); }
            finally { current = null; }
        }
    }
}
