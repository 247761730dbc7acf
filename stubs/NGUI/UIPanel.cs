// Stands in for NGUI's UIPanel: the owner of a group of widgets (draw order, clipping, alpha).
using UnityEngine;

public class UIPanel : UIRect
{
    float mAlpha = 1f;

    public int depth;
    public int startingRenderQueue = 3000;
    // Clip rectangle: centre x, centre y, width, height.
    public Vector4 baseClipRegion;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    protected override void OnAnchor()
    {
        float bottom = AnchorY(bottomAnchor), top = AnchorY(topAnchor);
        baseClipRegion = new Vector4(baseClipRegion.x, (bottom + top) * 0.5f, baseClipRegion.z, top - bottom);
    }
}
