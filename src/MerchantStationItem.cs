/*
 * Shows one merchant station entry in a report list: summary, coordinates that jump to the map,
 * time, a new flag, start, end and duration lines, and a grid of reward items. Reward rows are
 * pooled in itemList and reused across SetData calls. Extra clones are created only when the
 * content has more items than the pool holds. Awake must run before SetItems because it caches the
 * grid that SetItems repositions. The caller also supplies the scroll panel depth.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;

public class MerchantStationItem : ViewListItem
{
    public UILabel lblResType;
    public LinkButton linkCoord;
    public UILabel lblTime;
    public UILabel newFlag;
    public GameObject newFlagObj;
    public GameObject itemGroup;
    public RewardListItem itemTemplate;
    public UILabel lblNoItems;
    public UIScrollView scroll;

    public UILabel lblStartTime;
    public UILabel lblEndTime;
    public UILabel lblDuration;

    private UIGrid grid;
    public static string TypeName = "MerchantStationItem";
    public override string Type { get { return TypeName; } }
    private GKClient.MerchantStationContent content;
    private Vector3 oldScollPos;

    /// <summary>
    /// Pool of reward rows owned by this item; rows past the current item count are left inactive.
    /// </summary>
    private List<RewardListItem> itemList = new List<RewardListItem>();
    public void Awake()
    {
        oldScollPos = scroll.transform.localPosition;
        grid = itemGroup.GetComponent<UIGrid>();
    }
    public void SetData(GKClient.MerchantStationContent content , int depth)
    {
        this.content = content;

        lblResType.text = content.summary;
        linkCoord.SetLinkText(content.x, content.y);
        // Removed first, so that repeated SetData calls keep one handler; removed in OnDestroy.
        linkCoord.OnLinkHandler -= OnLinkHandler;
        linkCoord.OnLinkHandler += OnLinkHandler;

        lblTime.text = content.formatTime();
        newFlag.text = I18n.T("common.new");
        newFlagObj.SetActive(content.isNew);

        // The bracketed hex values are NGUI colour tags, so the caption and the value are drawn in
        // different colours.
        lblStartTime.text = "[242217]" + I18n.T("common.startedat")+": " + "[00519D]" + Utils.formatterTimestampUTC(content.startTime);
        lblEndTime.text ="[242217]" + I18n.T("common.endedat")+": " + "[00519D]" + Utils.formatterTimestampUTC(content.endTime);
        // Duration is endTime minus startTime, formatted by Formatter.FormatTime.
        lblDuration.text ="[242217]" + I18n.T("common.duration")+": " +"[00519D]"+ Formatter.FormatTime(content.endTime - content.startTime, true);
        SetItems();

        scroll.panel.depth = depth;
    }

    private void OnLinkHandler(int x, int y, int kingdomID)
    {
        MessageProxy.Instance.LinkToMapCoord(x, y);
    }

    private void SetItems()
    {
        // Hides the pooled rows and every grid child first, so rows left from a previous, longer
        // item list do not stay visible.
        foreach (RewardListItem item in itemList)
        {
            item.gameObject.SetActive(false);
        }
        List<Transform> children = itemGroup.GetComponent<UIGrid>().GetChildList();
        foreach (Transform temp in children)
        {
            temp.transform.gameObject.SetActive(false);
        }
        // A null or an empty item list shows the "no items" label and leaves every row hidden.
        if (content.items == null || content.items.Count==0)
        {
            lblNoItems.gameObject.SetActive(true);
            lblNoItems.text = I18n.T("common.noitems");
        }
        else
        {
            lblNoItems.gameObject.SetActive(false);
            for (int i = 0; i < content.items.Count; i++)
            {   
                RewardListItem item = null;
                // Reuses pooled row i when it exists; otherwise it clones the template under the
                // grid, resets its transform and adds it to the pool. For example, with 2 pooled
                // rows and 4 items, rows 0 and 1 are reused and 2 and 3 are created.
                if (i < itemList.Count)
                {
                    item = itemList[i];
                }
                else
                {
                   item= Instantiate(itemTemplate);
                   item.transform.parent = itemGroup.transform;
                   item.transform.Reset();

                   itemList.Add(item);
                }
                item.gameObject.SetActive(true);
                // Each reward is copied into a new RewardVO with icon path, count, the item
                // itself, name and description, for RewardListItem.SetData.
                GKClient.RewardVO vo = new GKClient.RewardVO();
                vo.item_ico = content.items[i].getIcoPath();
                vo.itemCount = content.items[i].count;
                vo.item = content.items[i];
                vo.itemName = content.items[i].name;
                vo.itemDesc = content.items[i].desc;
                item.SetData( vo);
             }
            // The grid is repositioned only when rows were shown.
            grid.Reposition();
        }
    }

    void OnDestroy()
    {
        // Detaches the handler so the LinkButton keeps no reference to a destroyed item.
        linkCoord.OnLinkHandler -= OnLinkHandler;
    }
}
