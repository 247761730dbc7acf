using UnityEngine;

/// <summary>
/// A row of the march screen's troop list: two troops side by side.
/// </summary>
public class DoubleSelectTroopListItem : ViewListItem
{
    public static string TypeName = "DoubleSelectTroopListItem";

    public SelectTroopListItem leftItem;
    public SelectTroopListItem rightItem;

    public override string Type
    {
        get { return TypeName; }
    }
}
