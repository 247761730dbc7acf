/*
 * Shows the trophies of a barbarian camp battle in a GKListView, or a failure text when the list
 * is null or empty. Awake binds GetItem and GetTotal as the list's data callbacks, so reward_list
 * is set before ReloadData runs. When every reward fits within the clip width, dragging is turned
 * off and the visible items are centred.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;


public class ReportCampsite : MonoBehaviour
{
    public GKListView listView;
    public RewardListItem itemTemplate;
    public UILabel lblFailed;
    public UILabel lblTitle;

    private List<GKClient.RewardVO> reward_list;

    void Awake()
    {
        listView.itemForRowAtIndexPath = GetItem;
        listView.numOfRows = GetTotal;
        lblTitle.text = I18n.T("common.trophies");
    }

    public void SetData(List<GKClient.RewardVO> _reward_list)
    {
        if (_reward_list != null && _reward_list.Count>0)
        {
            lblFailed.gameObject.SetActive(false);
            this.reward_list = _reward_list;
            listView.ReloadData();
            var containerWidth = listView.dragPanel.panel.baseClipRegion.z;
            // Number of whole cells that fit in the clip width; for example, 600 / 120 gives 5.
            var totalCount = (int)(containerWidth / listView.cellWidth);

            if (reward_list.Count <= totalCount)
            {
                listView.dragPanel.enabled = false;
                // Centres the row. For example, width 600, cellWidth 120 and 3 rewards give 20 +
                // (600 - 360) / 2 = 140, so the items sit at x = 140, 260 and 380.
                var xPos = 20f + (containerWidth - listView.cellWidth * reward_list.Count) / 2;

                int i = 0;
                foreach (IListItem item in this.listView.VisibleItems)
                {
                    // y and z come from the template, so only x changes per item.
                    var pos = itemTemplate.transform.localPosition;
                    pos.x = xPos + listView.cellWidth * i;
                    (item as RewardListItem).transform.localPosition = pos;
                    i++;
                }
            }
        }
        else{
            lblFailed.gameObject.SetActive(true);
            lblFailed.text = I18n.T("dialogs.barbariancamp.battlefailed.desc");
        }
    }

    private IListItem GetItem(GKListView listView, int index)
    {
        // Reuses a dequeued row when one is available, otherwise creates one from the template;
        // either way it is filled from reward_list at index.
        RewardListItem ret = listView.DequeueReusableItem(RewardListItem.TypeName) as RewardListItem;
        if (ret == null)
            ret = listView.CreateNewItem(itemTemplate) as RewardListItem;
        ret.SetData(reward_list[index]);
        return ret;
    }

    private int GetTotal(GKListView listView)
    {
        return reward_list.Count;
    }
}
