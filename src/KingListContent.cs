/*
 * Fills a reusable list view with a throne's past kings and shows the empty placeholder when there
 * are none. Awake gives the list its row-count and row-builder callbacks. SetData stores the
 * throne before ReloadData so that both callbacks read the new history.
 */
using UnityEngine;
using SELSAVIO;
using GKClient;

public class KingListContent : MonoBehaviour
{
    public GKListView listView;
    public KingListItem itemTemplate;
    public GameObject empty;
    
    private ThroneVO throne;
    /// <summary>
    /// Set after the first SetData; ThroneInfoMediator uses it so only the first fetch shows a
    /// loading indicator.
    /// </summary>
    public bool isInit = false;

    public void Awake()
    {
        listView.itemForRowAtIndexPath = GetItem;
        listView.numOfRows = GetTotal;
    }

    public void SetData(ThroneVO throneVO)
    {
        throne = throneVO;
        empty.SetActive(throne.historyKings.Count == 0);
        listView.ReloadData();
        isInit = true;
    }

    /// <summary>
    /// Reuses a pooled row when one exists. The number passed counts down, so with 5 kings row 0 is
    /// #5 and row 4 is #1.
    /// </summary>
    IListItem GetItem(GKListView listView, int index)
    {
        IListItem listItem = listView.DequeueReusableItem(KingListItem.TypeName);
        if (listItem == null)
        {
            listItem = listView.CreateNewItem(itemTemplate);
        }
        (listItem as KingListItem).SetData(throne.historyKings[index],throne.historyKings.Count - index);
        return listItem;
    }

    int GetTotal(GKListView listView)
    {
        return  throne.historyKings.Count;
    }
    
}
