using UnityEngine;
using SELSAVIO;
using GKClient;

/// <summary>
/// One tier of the combine and decompose screens: a material (ItemVO) or gem (EquipGemVO) with
/// its icon and count, a frame when it is the chosen tier, and a number that pops up when the
/// count changes. A tap sends "clickGridCell" with the cell's place among its siblings.
/// </summary>
public class MaterialsCombineGridCell : MonoBehaviour
{
    public UITexture ico;
    public UITexture qualityTexture;
    public UILabel lblCount;
    public UISprite selected;
    public UILabel lblEffect;
    public TweenAlpha effectTween;

    /// <summary>
    /// type is the screen's kind: 1 materials to combine, 3 materials to decompose, else gems.
    /// </summary>
    public void SetData(GKClientVO vo, int type)
    {
        ItemVO item = vo as ItemVO;
        if (item != null)
        {
            ItemProxy.Instance.loadItemIconTexture2D(item.getIcoPath(), receive => {
                ico.mainTexture = receive;
            }, gameObject);
            qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture(item);
            qualityTexture.color = Utils.getQualityColor(item.getIcoQuality());
            lblCount.text = ExtraMethods.FormatWithComma(item.count);
        }
        else
        {
            EquipGemVO gem = (EquipGemVO)vo;
            EquipProxy.Instance.loadGemIconTexture2D(gem.itemGDS, receive => {
                ico.mainTexture = receive;
            }, gameObject);
            qualityTexture.mainTexture = ItemProxy.Instance.loadIcoBGTexture(gem.ID);
            qualityTexture.color = Utils.getQualityColor(gem.GemLevel);
            lblCount.text = ExtraMethods.FormatWithComma(gem.count);
        }
    }

    public void SetSelect(bool isSelect)
    {
        selected.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// One more of this tier was made.
    /// </summary>
    public void PlayEffect()
    {
        PlayAddEffect(1);
    }

    public void PlayAddEffect(int count)
    {
        ShowEffect("+" + count);
    }

    /// <summary>
    /// count is negative, the number used up.
    /// </summary>
    public void PlaySubEffect(int count)
    {
        ShowEffect(count.ToString());
    }

    private void ShowEffect(string text)
    {
        lblEffect.text = text;
        lblEffect.gameObject.SetActive(true);
        effectTween.ResetToBeginning();
        effectTween.PlayForward();
    }

    public void OnClick()
    {
        SendMessageUpwards("clickGridCell", transform.GetSiblingIndex());
    }
}
