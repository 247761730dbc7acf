// Stands in for NGUI's UIRect: the base of widgets and panels, with alpha and edge anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One edge's anchor: a point between the target's two edges (relative) plus pixels (absolute).
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    // Moves the anchored edges to their targets at once, as NGUI does on its next update.
    public void UpdateAnchors()
    {
        if (bottomAnchor.target != null && topAnchor.target != null) OnAnchor();
    }

    protected abstract void OnAnchor();

    // The vertical position of an anchor in this rect's parent space (ignoring scale).
    protected float AnchorY(AnchorPoint anchor)
    {
        UIWidget w = anchor.target.GetComponent<UIWidget>();
        float h = w != null ? w.height : Screen.height;
        float centre = anchor.target.position.y - (transform.parent != null ? transform.parent.position.y : 0f);
        return centre - h * 0.5f + h * anchor.relative + anchor.absolute;
    }
}
