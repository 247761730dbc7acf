using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using GKClient;

/// <summary>
/// The dragon's seven-day gift: a chest cell per day, the rewards of the chosen day, and Claim
/// for a paid day or Buy for a day that waits for the pack to be bought.
/// </summary>
[ContentID("dragon_sevendays_login_content")]
[Register(typeof(DragonSevenDaysLoginViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonSevenDaysLoginView : GKContent
{
    public Action<string, int, IapVO> OnBuyDragonRewardHandler;
    public Action<int> OnClaimHandler;

    public DragonSevenDaysLoginViewCell[] cells;
    public UILabel lblRewards;
    public UIButton btnClaim;
    public UILabel lblClaim;
    public UIButton btnBuy;
    public UILabel lblBuy;

    private DragonGiftVO gift;
    private DragonRewardItem selected;

    public void UpdateData(DragonGiftVO gift)
    {
        this.gift = gift;
        lblClaim.text = SELSAVIO.I18N.I18n.T("common.claim");
        lblBuy.text = SELSAVIO.I18N.I18n.T("common.buy");
        for (int i = 0; i < gift.itemList.Count; i++)
        {
            cells[i].SetData(gift.itemList[i], gift.day);
        }
    }

    /// <summary>
    /// A cell was tapped (or chose itself as today's): its rewards show and the buttons follow
    /// its status.
    /// </summary>
    public void OnClickCell(DragonRewardItem vo)
    {
        selected = vo;
        foreach (DragonSevenDaysLoginViewCell cell in cells)
        {
            cell.isChecked = cell == cells[vo.day];
        }
        List<string> lines = new List<string>();
        if (vo.items != null)
        {
            foreach (ItemVO item in vo.items)
            {
                lines.Add(item.name + " x" + ExtraMethods.FormatWithComma(item.count));
            }
        }
        lblRewards.text = string.Join("\n", lines.ToArray());
        if (vo.status == DragonRewardItemStatus.PAYMENT)
        {
            Utils.enabledButton(btnClaim);
        }
        else
        {
            Utils.disabledButton(btnClaim);
        }
        btnBuy.gameObject.SetActive(vo.status == DragonRewardItemStatus.WAIT);
    }

    public void OnClaim()
    {
        if (OnClaimHandler != null)
        {
            OnClaimHandler(selected.day);
        }
    }

    public void OnBuy()
    {
        if (OnBuyDragonRewardHandler != null)
        {
            IapGDS gds = gift.iapList == null ? null : gift.iapList.Find(g => g.iap_id == DragonGiftVO.IAP_ID);
            IapVO iapVO = new IapVO(DragonGiftVO.IAP_ID, 0, 1, gds, 0, gift.iapList);
            OnBuyDragonRewardHandler(gds.product_id, DragonGiftVO.IAP_ID, iapVO);
        }
    }

    public Vector3 GetFlyPos()
    {
        return cells[selected.day].bg.transform.position;
    }
}
