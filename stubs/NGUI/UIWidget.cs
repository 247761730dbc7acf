// Stands in for NGUI's UIWidget: a rectangle on screen with colour, size and depth.
using UnityEngine;

public class UIWidget : UIRect
{
    public delegate void OnRenderCallback(Material mat);

    // Called when the widget's material is drawn; nothing is drawn here, so it is only held.
    public OnRenderCallback onRender;

    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    // Snaps the position to whole pixels, as NGUI does.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }

    protected override void OnAnchor()
    {
        float bottom = AnchorY(bottomAnchor), top = AnchorY(topAnchor);
        height = Mathf.RoundToInt(top - bottom);
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, (bottom + top) * 0.5f, p.z);
    }
}
