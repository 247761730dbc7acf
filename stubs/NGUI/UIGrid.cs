// Stands in for NGUI's UIGrid: lays its children out in cells, in NGUI's child order.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;

    bool mReposition;

    // Lays the children out on the next update.
    public bool repositionNow { set { if (value) mReposition = true; } }

    void Start() { Reposition(); }

    void Update()
    {
        if (mReposition) Reposition();
    }

    // The children (active ones only when hideInactive), sorted as the grid's sorting says.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) return list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        if (sorting == Sorting.Horizontal) return list.OrderBy(t => t.localPosition.x).ToList();
        if (sorting == Sorting.Vertical) return list.OrderBy(t => -t.localPosition.y).ToList();
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        ResetPosition(GetChildList());
    }

    // Takes the child out of the layout (it stays a child, as in NGUI).
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        ResetPosition(list);
        return true;
    }

    public void Reposition() { ResetPosition(GetChildList()); }

    void ResetPosition(List<Transform> list)
    {
        mReposition = false;
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}
