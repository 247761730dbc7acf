/*
 * Mediator for the reinforcement confirmation. It fills the title and a description that includes
 * the target's type name. Cancel hides the dialog. Reinforce builds a map-cell target from the
 * capacity data, opens troop selection for a REINFORCE march limited by leftCapacity, and then
 * hides this dialog.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

public class ReinforceConfirmMediator : GKContentMediator
{
    /// <summary>
    /// `new` hides an inherited member of the same name.
    /// </summary>
    public new const String NAME = "ReinforceConfirmMediator";

    public ReinforceConfirmMediator(object viewComponent) : base("ReinforceConfirmMediator", viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        ReinforceConfirm.cancelHandler += CancelHandler;
        ReinforceConfirm.reinforceHandler += ReinforceHandler;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    private void CancelHandler()
    {
        GKFrameManager.Instance.Hide("reinforce_confirm");
    }

    private void ReinforceHandler(GKView.EmbassyCapacityVO capacityVO)
    {
        GKClient.MapCellVO cell = new GKClient.MapCellVO();
        cell.localX = capacityVO.x;
        cell.localY = capacityVO.y;
        cell.obj_type = capacityVO.objType;
        cell.obj_id = capacityVO.objid;

        // leftCapacity is passed to the march along with the target cell.
        GKView.MarchVO march = new GKView.MarchVO(MarchSubType.REINFORCE, cell, capacityVO.leftCapacity);
        // Inside the city the march is flagged not to jump to the map.
        if (SceneProxy.Instance.inCity())
        {
            march.isJumpToMap = false;
        }
        GKFrameManager.Instance.Show("selecttroops", "selecttrooplist", march, "popbigwindow");
        GKFrameManager.Instance.Hide("reinforce_confirm");
    }

    protected override void OnCreate(object data)
    {
        // Expects an EmbassyCapacityVO; any other data leaves capacityVO null, and the next lines
        // fail.
        GKView.EmbassyCapacityVO capacityVO = data as GKView.EmbassyCapacityVO;

        SetTitle(I18n.T("common.reinforce"));

        Dictionary<string, object> param = new Dictionary<string, object>();
        param["typename"] = capacityVO.TypeName;
        ReinforceConfirm.lblDesc.text = I18n.T("march.reinforce.desc", param);

        ReinforceConfirm.SetData(capacityVO);
    }

    public override IDictionary<string, Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, Action<INotification>> notices = new Dictionary<string, Action<INotification>>();
        return notices;
    }

    public ReinforceConfirm ReinforceConfirm
    {
        get
        {
            return ViewComponent as ReinforceConfirm;
        }
    }
}
