/*
 * Reinforcement confirmation dialog showing the target's used and total garrison capacity. Its
 * Cancel and Reinforce buttons only call the handlers the mediator assigns, and Reinforce passes
 * back the same capacity data given to SetData.
 */
using System;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

[ContentID("reinforce_confirm")]
[Register(typeof(ReinforceConfirmMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class ReinforceConfirm : GKContent
{
    public Action cancelHandler;
    /// <summary>
    /// Receives the VO stored by SetData, so SetData must run before the Reinforce button is used.
    /// </summary>
    public Action<GKView.EmbassyCapacityVO> reinforceHandler;

    public UILabel lblDesc;
    public UILabel lblCapacityTitle;
    public UILabel lblCapacityNumber;
    public UILabel lblCancel;
    public UILabel lblReinforce;

    private GKView.EmbassyCapacityVO capacityVO;

    void Awake()
    {
        lblCapacityTitle.text = I18n.T("march.reinforce.capacitytitle");
        lblCancel.text = I18n.T("common.cancel");
        lblReinforce.text = I18n.T("common.reinforce");
    }

    public void SetData(GKView.EmbassyCapacityVO capacityVO)
    {
        this.capacityVO = capacityVO;
        lblCapacityNumber.text = ExtraMethods.FormatWithComma(capacityVO.usedCapacity) + "/" + ExtraMethods.FormatWithComma(capacityVO.totalCapacity);
    }

    public void OnCancel()
    {
        if (cancelHandler != null)
        {
            cancelHandler();
        }
    }

    public void OnReinforce()
    {
        if (reinforceHandler != null)
        {
            reinforceHandler(capacityVO);
        }
    }
}
