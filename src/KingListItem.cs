/*
 * Draws one row of the king list: the ordinal title, the king's avatar and tagged name, and the
 * crowning date. The list recycles rows, so SetData overwrites every field. TypeName is the key
 * that KingListContent uses to dequeue rows of this type.
 */
using System;
using UnityEngine;
using SELSAVIO;
using GKClient;

public class KingListItem : ViewListItem
{
    public static string TypeName = "KingListItem";

    public UITexture hero_ico;
    public UILabel lblServerName;
    public UILabel lblPlayerName;
    public UILabel lblDate;

    private KingVO vo;

    public override string Type
    {
        get
        {
            return TypeName;
        }
    }

    public void SetData(KingVO vo,int index)
    {
        this.vo = vo;

        lblServerName.text = SELSAVIO.I18N.I18n.T("common.thronetitle.gw") + " #" + index;
        // A playerId of zero or less means no one held the crown, so the icon is cleared and a
        // placeholder name is shown.
        if (vo.playerId > 0)
        {
            PlayerProxy.Instance.loadIconTexture(vo.avatar, delegate(Texture2D obj)
            {
                // A late load for a king this row no longer shows is dropped.
                if (this.vo == vo)
                    hero_ico.mainTexture = obj;
            });

            lblPlayerName.text = Utils.AddBrackets(vo.allianceTag, vo.playerName);
        }else
        {
            hero_ico.mainTexture = null;
            lblPlayerName.text = SELSAVIO.I18N.I18n.T("common.nocrown");
        }

        // crowntime is formatted as year.month.day, for example 2020.01.31.
        lblDate.text = SELSAVIO.I18N.I18n.T("common.crowntdate") + ": " + Utils.formatterTimestamp(vo.crowntime,"yyyy.MM.dd");
        
    }
}
