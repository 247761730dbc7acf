/*
 * Connects the break-down view to the rest of the client: it opens the view for an ItemVO, sends
 * the break request when the view asks, and plays a sound and reloads the list when the view's
 * animation finishes. The list it hands over holds every id from type*10+1 to type*10+6, padded
 * where the item proxy has none, sorted by quality. A material_decompose_update notification is
 * what starts the view's animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;

public class MaterialsDecomposeViewMediator : GKContentMediator
{
    public new const string NAME = "MaterialsDecomposeViewMediator";

    public MaterialsDecomposeViewMediator(object viewComponent)
    : base(NAME, viewComponent)
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Subscribed here and removed in OnRemove, so a removed mediator no longer receives the
        // view's callbacks.
        materialsDecomposeView.DecomposeHandler += OnDecompose;
        materialsDecomposeView.RefreshHandler += OnRefresh; 
    }

    public override void OnRemove()
    {
        base.OnRemove();
        materialsDecomposeView.DecomposeHandler -= OnDecompose;
        materialsDecomposeView.RefreshHandler -= OnRefresh; 
    }

    protected override void OnCreate(object data)
    {
        // Data that is null or not an ItemVO leaves the view uninitialised.
        if (data == null) return;
        if (data is ItemVO)
        {
            SetTitle(I18n.T("common.breakitem"));
            ItemVO vo = data as ItemVO;
            // Quality 1 is moved to 2, so quality 1 opens grid cell 1 (quality 2), while quality 4
            // opens cell 3.
            int index = vo.quality;
            if (vo.quality == 1)
                index = 2;
            materialsDecomposeView.InitUI(GetMaterials(vo.materialType),index);
        }
    }

    private void OnDecompose(int itemID) {
        // The request names the view as trigger and lists the break button in mutexArray, with a
        // dialog-position indicator.
        NetProxy.Instance.OnMaterialDecompose(itemID, new NetIndicatorVO() {
            trigger = materialsDecomposeView.gameObject,
            POS = INDICATOR_POS.DIALOG,
            mutexArray = new GameObject[] { materialsDecomposeView.combineButton.gameObject }
        });
    }
    private void OnRefresh()
    {
        SoundManager.Instance.PlaySound("building_levelup");
        // materialType is read from the still-selected item before the list is replaced.
        materialsDecomposeView.UpdateData(GetMaterials(materialsDecomposeView.curItemVO.materialType));
        
    }
    /// <summary>
    /// 获取材料列表
    /// </summary>
    private List<ItemVO> GetMaterials(int type) {
        List<ItemVO> list = new List<ItemVO>(6);
        var materilas = ItemProxy.Instance.GetMaterilasByType(type);
        if (materilas != null) {
            foreach (var meterial in materilas) {
                list.Add(meterial.Value);
            }
        }

        // Example: type 3 checks ids 31 to 36, and any missing from the proxy's entries is added
        // as new ItemVO(id, 0), so all six are present; proxy entries outside that range stay in
        // the list.
        for (int i = 1; i <= 6; i++) {
            var entryID = type * 10 + i;
            var result = list.Find(f => {
                return f.id == entryID;
            });

            if (result == null)
                list.Add(new ItemVO(entryID, 0));
        }
        // Ascending quality, the order the view's grid cells and curIndex rely on.
        list.Sort((x, y) => { return x.quality - y.quality; });
        return list;
    }

    public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests()
    {
        var dic = new Dictionary<string, Action<SELSAVIO.MVC.INotification>>();
        // The view's PlayEffect begins the fly-in, whose end calls back into OnRefresh.
        dic.Add("material_decompose_update", undateMaterialDecompose);
        return dic;
    }

    private void undateMaterialDecompose(SELSAVIO.MVC.INotification obj)
    {
        // Skipped when the view component is missing or of another type.
        if(materialsDecomposeView!=null)
        materialsDecomposeView.PlayEffect();
    }


    public MaterialsDecomposeView materialsDecomposeView { get { return ViewComponent as MaterialsDecomposeView; } }
}
