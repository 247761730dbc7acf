// Stands in for NGUI's UIProgressBar: a value from 0 to 1 shown by a foreground widget.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    UIWidget mFG;
    float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }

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
