/*
 * Handles the building info view. It titles the view from the building's type and level, opens the
 * details content on the info event, and asks for confirmation before destroying the building. If
 * a building worker is busy, confirming first opens the quick shop, and destruction runs only once
 * the gold check passes.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO;
using GKClient;

public class BuildInfoMediator : GKContentMediator {
 public new const string NAME = "BuildInfoMediator";
 BuildingVO buildVO;

 public BuildInfoMediator(object viewComponent) : base(NAME, viewComponent)
 {
 }

 public override void OnRegister ()
 {
  base.OnRegister ();
  BuildInfo.OnInfoHandler+= OnInfoHandler;
  BuildInfo.OnDestoryHandler+= OnDestoryBuild;
 }

 void OnInfoHandler ()
 {
  BuildInfo.window.ShowContent("buildinginfodetails", buildVO);
 }

 void OnDestoryBuild ()
 {
  // A null result means no building worker is busy, so confirming destroys the building directly.
  Worker worker = buildVO.city.IsWorkersBusy(WorkerType.BUILDING);
  Action destruct = ()=>{
   NetProxy.Instance.OnBuildingDestruct(0L, buildVO);
   GKFrameManager.Instance.Hide("buildingInfo");
  };
  Action onConfirm;
  if(worker == null)
  {
   onConfirm = destruct;
  }
  else
  {
   onConfirm = ()=>{
    // The quick shop receives the busy worker and the building's four resource costs; its callback
    // destroys the building only when HasEnoughGold returns true.
    GKView.QuickShopVO shopVO = new GKView.QuickShopVO(worker, buildVO.costFood, buildVO.costWood, buildVO.costStone, buildVO.costOre,
     (GKView.QuickShopVO vo, int gold) => {
      if(PlayerProxy.Instance.HasEnoughGold(gold, true))
      {
       destruct();
      }
     }, 0, 0, 0, 0);
    QuickWindow.instance.Show("quick_shop", shopVO);
   };
  }
  GKAlert.Show(SELSAVIO.I18N.I18n.T("confirm.notice.building.destory"), string.Empty, ALERT_LEVEL.NOTICE, ButtonFlag.RIGHT,
   SELSAVIO.I18N.I18n.T("common.yes"), onConfirm, ()=>{}, SELSAVIO.I18N.I18n.T("common.no"), NGUIText.Alignment.Center);
 }

 public override void OnRemove ()
 {
  base.OnRemove ();
 }

 protected override void OnCreate (object data)
 {
  buildVO = data as BuildingVO;
  // The title is the translated "building.<type_name>.name", a space, the translated level prefix,
  // and the level number.
  SetTitle(SELSAVIO.I18N.I18n.T("building." + buildVO.type_name + ".name") + " " + SELSAVIO.I18N.I18n.T("common.lv") + buildVO.level.ToString());
  BuildInfo.SetData(buildVO);
 }

 public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests ()
 {
  Dictionary<string, System.Action<INotification>> dic = new Dictionary<string, System.Action<INotification>>();
  return dic;
 }

 public BuildInfo BuildInfo{
  get{ return ViewComponent as BuildInfo; }
 }
}
