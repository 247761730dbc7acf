/*
 * Shows a travelling merchant or a merchant station on top of the monster cell logic. When the
 * cell is out of view, the progress and the status sprite are hidden. AddMonster shows the circle
 * for a merchant; for a station belonging to an alliance, it shows the alliance name and badge.
 * The status sprite reads closed for PREPARE and CLOSE, and open for OPEN.
 */
using UnityEngine;
using GKClient;

public class MapMerchantObj : MapMonsterObj,IMapBaseObj,IMoveObj
{
	public UISprite merchantStatus;
	public GameObject circle;
	public UILabel lblAllianceName;
	public AllianceBadge badge;

    protected override void initAddMonster()
    {
        base.initAddMonster();
        if (!vo.IsView && !vo.HaveDragonView)
        {
            hideMonsterProgress();
            merchantStatus.gameObject.SetActive(false);
        }
        else
        {
            merchantStatus.gameObject.SetActive(true);
        }
    }

    protected override void AddMonster()
    {
        base.AddMonster();
        if (lblAllianceName != null)
        {
            // The alliance label starts hidden so a reused object does not keep an earlier
            // station's name.
            lblAllianceName.gameObject.SetActive(false);
        }

        if (vo.IsMapMerchant)
        {
            circle.SetActive(true);
        }
        else if (vo.IsMapMerchantStation)
        {
            circle.SetActive(false);
            if (lblAllianceName != null && vo.alliance_id > 0)
            {
                lblAllianceName.gameObject.SetActive(true);
                lblAllianceName.text = Utils.AddBrackets(vo.alliance_tag, vo.alliance_name);
                badge.SetBadge(new AllianceBadgeVO(vo.alliance_icon));
            }
        }
        // Any other status keeps the previous sprite name.
        switch (vo.merchant.status)
        {
            case MapMerchantStatus.PREPARE:
            case MapMerchantStatus.CLOSE:
                merchantStatus.spriteName = "mapclose";
                break;
            case MapMerchantStatus.OPEN:
                merchantStatus.spriteName = "mapopen";
                break;
        }
        ShowRange();
    }

	private void ShowRange()
	{

	}
	
	private void HideRange()
	{
		
	}

	protected override void DestroyMonster()
	{
		base.DestroyMonster();
		HideRange();
	}

	/// <summary>
	/// The override is empty, so the base monster state handling does not run for merchants.
	/// </summary>
	public override void SetMonsterState(int startX, int startY, int state)
	{
		
	}

	public override void PlayOnMove()
	{
		//not play move animation
	}
}
