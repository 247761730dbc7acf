/*
 * Connects the combine view to the framework: it picks the mode and starting tier from the opening
 * data, subscribes to the view's combine and refresh callbacks while registered, and routes
 * combine notifications to the view's effect methods. Material combines are sent to the server
 * here; gem fuses are sent by the view itself.
 */
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKClient;

public class MaterialsCombineViewMediator : GKContentMediator
{
    public new const string NAME = "MaterialsCombineViewMediator";

    public MaterialsCombineViewMediator(object viewComponent)
        : base(NAME, viewComponent)
    {
    }

    /// <summary>
    /// The view this mediator was created with; null if it is not a MaterialsCombineView, which the
    /// notification handlers check.
    /// </summary>
    public MaterialsCombineView combineView { get { return ViewComponent as MaterialsCombineView; } }

    public override void OnRegister()
    {
        base.OnRegister();
        combineView.CombineHandler += OnCombine;
        combineView.RefreshHandler += OnRefresh;
    }

    /// <summary>
    /// Removes the handlers added in OnRegister so a removed mediator no longer gets view
    /// callbacks.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();

        combineView.CombineHandler -= OnCombine;
        combineView.RefreshHandler -= OnRefresh;
    }
    /// <summary>
    /// Sends the material combine with the combine button as the request's mutex; gem mode sends
    /// nothing here.
    /// </summary>
    private void OnCombine(int itemID)
    {
        if (combineView.isMaterial)
        {
            NetProxy.Instance.OnMaterialCombine(itemID, new NetIndicatorVO { trigger = combineView.gameObject, POS = INDICATOR_POS.DIALOG,
                mutexArray =new GameObject[]{ combineView.combineButton.gameObject} });
        }
    }

    /// <summary>
    /// Reloads the six tiers for the current material type or gem class and shape, then shows the
    /// success effect only on success.
    /// </summary>
    private void OnRefresh(bool isSuccess)
    {
        SoundManager.Instance.PlaySound("building_levelup");
        if (combineView.isMaterial)
        {
            // The add effect runs after the reload, so the grid already holds the new counts.
            combineView.UpdateData(combineView.GetMaterials(((ItemVO)combineView.curItemVO).materialType));
            combineView.PlayAddNumEffect();
        }
        else
        {
            EquipGemVO vo = (EquipGemVO)combineView.curItemVO;
            combineView.UpdateData(combineView.GetGems(vo.gds.GEM_CLASS, vo.gds.SHAPE));
        }
        
        combineView.successEffect.gameObject.SetActive(isSuccess);
    }

	protected override void OnCreate(object data)
    {
		if (data == null) return;

        // ItemVO data opens material mode at its quality; any other data is cast to EquipGemVO and
        // opens gem mode at its level.
        if (data is ItemVO)
        {
            SetTitle(I18n.T("common.equipment.combine"));
            ItemVO vo = (ItemVO)data;
            int quality = vo.quality;
            if (vo.quality == 6)
                quality = 5;//只有5级
            // Mode 1 is material mode; the start index is the 1-based tier.
            combineView.InitUI(combineView.GetMaterials(vo.materialType), 1, quality);
        }
        else
        {
            SetTitle(I18n.T("common.fuse"));
            EquipGemVO vo = (EquipGemVO)data;
            combineView.InitUI(combineView.GetGems(vo.gds.GEM_CLASS, vo.gds.SHAPE), 2, vo.GemLevel);
        }
    }

    /// <summary>
    /// Maps each notification name to its handler.
    /// </summary>
    public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, System.Action<INotification>> dictionary = new Dictionary<string, System.Action<INotification>>();
        dictionary.Add("material_combine_update", undateMaterialCombine);
        dictionary.Add("gem_combine_update", undateGemCombine);
        dictionary.Add("CloseWindowNotication", CloseThisWindow);
        return dictionary;
    }

    /// <summary>
    /// 材料合成后的动画效果
    /// </summary>
    /// <param name="obj"></param>
    private void undateMaterialCombine(INotification obj)
    {
        if (combineView == null)
        {
            return;
        }

        if (combineView.isMaterial)
        {
            combineView.PlayCombineSucessStepEffect();
        }
    }

    /// <summary>
    /// 宝石合成后的动画效果
    /// </summary>
    /// <param name="obj"></param>
    private void undateGemCombine(INotification obj)
    {
        if (combineView == null)
        {
            return;
        }

        if (!combineView.isMaterial)
        {
            // The notification's inventory holds new counts keyed by gem id, which
            // PlayGemCombineEffect compares with the old ones.
            ItemNotication noti = (ItemNotication)obj;
            combineView.PlayGemCombineEffect(noti.inventory);
        }
    }

    public void CloseThisWindow(INotification obj)
    {
        if (combineView == null)
        {
            return;
        }

        var notification = (CloseWindowNotication)obj;
        // Hides the window only when the notification names this view's window.
        if (notification.ID == combineView.window.id)
        {
            GKFrameManager.Instance.Hide(combineView.window.id);
        }
    }
}
