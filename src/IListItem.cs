/*
 * Contract for one row of a GKListView. The view sets its data, index, position and visibility,
 * reads back its size and type, and switches edit mode and check state on it.
 */
using UnityEngine;

/// <summary>
/// 列表项接口
/// </summary>
public interface IListItem
{
    ListContent listContent { get; set; }
    object Data { get; set; }
    bool Visible { get; set; }
    int ItemIndex { get; set; }
    float Width { get; }
    float Height { get; }
    Vector3 Position { get; set; }
    GKListView ListView { get; set; }
    string Type { get; }
    bool IsChecked();
    void EnterEditMod(bool needAnimation = true);
    void QuitEditMod(bool needAnimation = true);
    void OnCheck(bool isChecked);
}
