/*
 * One day cell of the seven-day login. It loads the item icon, tints material and gem backgrounds
 * by quality, and grays days already claimed. SetData writes the cell's tag into the item VO,
 * which lets the parent view map a tapped item back to this cell.
 */
using System.Collections.Generic;
using SELSAVIO;
using GKClient;
using UnityEngine;
using GKView;

public class SevenDaysLoginViewCell : MonoBehaviour
{
    public UILabel lblDays;
    public UILabel lblClaim;
    public UILabel lblCount;
    public UITexture ico;
    public UITexture quality;
    public GameObject effect;
    public UISprite ClaimTag;
    public int tag;

    private bool isClaimed = false;
    public SevenDayItemVO vo;

    void Awake()
    {
        lblClaim.text = SELSAVIO.I18N.I18n.T("common.claimed");
    }

    public void SetData(SevenDayItemVO itemvo, int Day)
    {
        vo = itemvo;
        vo.tag = tag;

        ItemVO gdsItem = ItemProxy.Instance.getGdsItemVO(itemvo.item_id);
        ItemProxy.Instance.loadItemIconTexture2D(gdsItem.getIcoPath(), delegate(Texture2D receive)
        {
            this.ico.mainTexture = receive;
        });
        // Only materials and gems change the quality background; for any other item it keeps its
        // previous texture and color.
        if (gdsItem.IsMaterial || gdsItem.IsGem)
        {
            this.quality.mainTexture = ItemProxy.Instance.loadIcoBGTexture(gdsItem);
            this.quality.color = Utils.getQualityColor(gdsItem.quality);
        }
        if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
        {
            this.ico.transform.localScale = new Vector3(-1f, 1f, 1f);
            this.lblCount.transform.localPosition = new Vector3(40f, this.lblCount.transform.localPosition.y, this.lblCount.transform.localPosition.z);
        }

        // A cell counts as claimed once its tag is at most Day. With Day 3, tags 1 to 3 are gray
        // and show the claimed tag.
        isClaimed = (tag > Day) ? false : true;
        if (isClaimed)
        {
            ImageEffect.TurnGray(ico);
        }
        else
        {
            ImageEffect.TurnNormal(ico);
        }
        ClaimTag.gameObject.SetActive(isClaimed);

        // The effect is always switched off here; the view turns it back on for the claimable cell
        // after the redraw.
        if (effect.activeSelf)
        {
            effect.SetActive(false);
        }

        lblDays.text = SELSAVIO.I18N.I18n.T("dialog.sevendaylogin.day", new Dictionary<string, object>(){
                {"Day", tag}
            });

        lblCount.text = vo.item_count.ToString();
    }

    public void PlayerEffect()
    {
        effect.SetActive(true);
    }


    public void OnClick()
    {
        SendMessageUpwards("OnClickCell", vo);
    }
}
