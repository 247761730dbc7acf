/*
 * Fills a list row for one player in an alliance report. It sets the name and clones one
 * ReportTroopItem per troop entry into a grid. The flag sprite is red for the attacker and green
 * for the defender. ItemHeight gives the row height: the stored rows total plus the grid's
 * vertical offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

public class AllianceReportTroopItem : ViewListItem
{
    public UILabel lblPlayerName;
    public UISprite bgPlayer;
    public UIGrid content;
    public ReportTroopItem itemTemplate;

    public static string TypeName = "AllianceReportTroopItem";
    public override string Type { get { return TypeName;} }


    private int rowsHeight;

    public void Awake()
    {

    }
    public void setData(string playerName , bool isAttacker  , List<GKClient.ReportTroop> list)
    {
        lblPlayerName.text = playerName;
        foreach (GKClient.ReportTroop temp in list)
        {
            ReportTroopItem item = UnityEngine.Object.Instantiate(itemTemplate) as ReportTroopItem;
            item.SetData(temp);
            content.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
        }
        // Every row is counted at the grid's cell height, cast to int first; for example,
        // cellHeight 40 and 3 troops give 120.
        rowsHeight = (int)content.cellHeight * list.Count;

        if (isAttacker)
            bgPlayer.spriteName = "common_red_flag";
        else
            bgPlayer.spriteName = "common_green_flag";
    }
    public int ItemHeight
    {
        get
        {
            return rowsHeight + Mathf.Abs((int)content.transform.localPosition.y);
        }
    }
}
