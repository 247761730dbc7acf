// Stands in for NGUI's UIProgressBar: a value from 0 to 1 shown by a foreground widget; a change
// of value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    UIWidget mFG;
    float mValue = 1f;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    // The bar's fill; a prefab gives it a child widget, which is made here when first asked for.
    public UIWidget foregroundWidget
    {
        get
        {
            if (mFG == null)
            {
                GameObject fg = new GameObject("Foreground");
                fg.transform.parent = transform;
                mFG = fg.AddComponent<UIWidget>();
            }
            return mFG;
        }
        set { mFG = value; }
    }
}
