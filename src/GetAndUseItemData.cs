using System;

/// <summary>
/// What the get-and-use item window is opened with: the items it offers (ids), the thing they
/// are used on (obj: a worker, a building, the dragon...), and what to run on use.
/// </summary>
public class GetAndUseItemData
{
    public int[] ids;
    public object obj;
    public string title;
    public Action onChecked;
    public Action onMapResponse;
    public Func<bool> onItemResponse;
    public bool isJump;
    public Action<int> successMsg;

    public GetAndUseItemData(int[] itemIDs, object findWays, string title, Action onChecked = null, Action onMapResponse = null,
        Func<bool> onItemResponse = null, bool isJump = false, Action<int> successMsg = null)
    {
        this.ids = itemIDs;
        this.obj = findWays;
        this.title = title;
        this.onChecked = onChecked;
        this.onMapResponse = onMapResponse;
        this.onItemResponse = onItemResponse;
        this.isJump = isJump;
        this.successMsg = successMsg;
    }
}
