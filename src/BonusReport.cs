/*
 * Builds the bonus section of a report. One ReportBonusItem per bonus is cloned into a grid, then
 * Layout sizes the background and border to the row count. The scout overload also caches the
 * border height, which backs bottom and height. The battle overload does not cache it; it instead
 * places the section just below a given TroopsReport.
 */
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;


public class BonusReport : MonoBehaviour
{
    public UILabel lblTitle;
    public UISprite lblTitleBg;
    public UILabel lblNoBonus;

    public UISprite border;

    public UIGrid content;

    public UISprite bodyBg;
    public ReportBonusItem bonusItem;

    private List<GKClient.ReportBonus> list;
    public List<ReportBonusItem> items;
    private float itemHeight;
    public void Awake()
    {
        lblTitle.text = I18n.T("dialogs.report.bonusdetails.title");
        if(lblTitleBg!=null)
        {
            // Widens the title background to the title label's width plus a fixed margin of 73.
            lblTitleBg.width = lblTitle.width + 73;
        }
    }

    public void SetData(GKClient.ScoutContent report)
    {
        this.lblTitle.text = I18n.T("dialogs.report.bonusdetails.title");
        list = report.GetScoutBonus;
        foreach (GKClient.ReportBonus item in list)
        {
            ReportBonusItem temp = Instantiate(bonusItem) as ReportBonusItem;
            temp.SetData(item.BonusName, item.displayArrow, item.bonusValue, item.isValue);
            content.AddChild(temp.transform);
            temp.transform.localScale = Vector3.one;
        }
        Layout();
        // This is read after Layout, so itemHeight matches the resized border; for example, 2
        // bonuses give 50*2+80 = 180.
        itemHeight = border.height;
    }
    public float bottom
    {
        get
        {
            return transform.localPosition.y - itemHeight;
        }
    }
    public float height
    {
        get { return itemHeight; }
    }

    public void SetData(GKClient.ReportContent report, bool isAttacker , TroopsReport troopsItem)
    {
        Vector3 pos = transform.localPosition;
        // Stacks this section under the troops section: the troops y, minus its border height,
        // minus a 10-unit gap.
        pos.y = troopsItem.transform.localPosition.y-troopsItem.border.height-10;
        transform.localPosition = pos;

        list = report.GetReportBonus(isAttacker);
        foreach (GKClient.ReportBonus item in list)
        {
            ReportBonusItem temp = Instantiate(bonusItem) as ReportBonusItem;
            temp.SetData(item.BonusName, item.displayArrow, item.bonusValue, item.isValue);
            content.AddChild(temp.transform);
            temp.transform.localScale = Vector3.one;
        }
        Layout();
    }

    private void Layout()
    {
        int count = list.Count;
        // With no bonuses, one row is still reserved for the "no bonus" label, so the body is 130
        // high rather than 80.
        if (count == 0)
        {
            count = 1;
            lblNoBonus.gameObject.SetActive(true);
            lblNoBonus.text = I18n.T("common.nobonus");
        }
        else
        {
            lblNoBonus.gameObject.SetActive(false);
        }
        // Each row takes 50 units plus a fixed 80; for example, 3 bonuses give 230, and the border
        // is matched to the same height.
        bodyBg.height = 50 * count + 80;
        border.height = bodyBg.height;
    }
   

    
}
