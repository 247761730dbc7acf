using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO;
using GKClient;

/// <summary>
/// The build panel of a building (data, level 0 for one not yet built): it shows the next level
/// and builds it with the resources (the quick shop sells what is short, or the builder's time
/// when the builder is busy), at once for gold, or goes to the building that a requirement names.
/// </summary>
public class BuildDetailMediator : GKContentMediator {
 public new const string NAME = "BuildDetailMediator";
 BuildingVO buildVO;

 public BuildDetailMediator(object viewComponent) : base(NAME, viewComponent)
 {
 }

 public override void OnRegister ()
 {
  base.OnRegister ();
  BuildDetail.OnBuildNowHandler += OnBuildNow;
  BuildDetail.OnBuildHandler += OnBuild;
  BuildDetail.OnGotoHandler += OnGoto;
 }

 public override void OnRemove ()
 {
  base.OnRemove ();
  BuildDetail.OnBuildNowHandler -= OnBuildNow;
  BuildDetail.OnBuildHandler -= OnBuild;
  BuildDetail.OnGotoHandler -= OnGoto;
 }

 protected override void OnCreate (object data)
 {
  buildVO = data as BuildingVO;
  SetTitle(SELSAVIO.I18N.I18n.T("building." + buildVO.type_name + ".name") + " " + SELSAVIO.I18N.I18n.T("common.lv") + Math.Min(buildVO.level + 1, buildVO.maxLevel));
  BuildingVO next = new BuildingVO(buildVO.city) { id = buildVO.id, slot = buildVO.slot, type_id = buildVO.type_id, level = buildVO.level + 1, buildLevel = buildVO.level + 1 };
  BuildDetail.SetData(buildVO, next);
 }

 void OnBuildNow (BuildingVO next)
 {
  if (PlayerProxy.Instance.HasEnoughGold(BuildDetail.instantBuildingGold, true))
  {
   Send(BuildDetail.instantBuildingGold);
  }
 }

 /// <summary>
 /// With a free builder and the resources the request goes at once; otherwise the quick shop
 /// quotes the gold for what is short and sends it when the player pays.
 /// </summary>
 void OnBuild (BuildingVO next)
 {
  Worker worker = buildVO.city.IsWorkersBusy(WorkerType.BUILDING);
  PlayerProxy player = PlayerProxy.Instance;
  if (worker == null && next.costFood <= player.Food && next.costWood <= player.Wood && next.costStone <= player.Stone && next.costOre <= player.Ore)
  {
   Send(0);
   return;
  }
  GKView.QuickShopVO shopVO = new GKView.QuickShopVO(worker, next.costFood, next.costWood, next.costStone, next.costOre,
   (GKView.QuickShopVO vo, int gold) => {
    if (PlayerProxy.Instance.HasEnoughGold(gold, true))
    {
     Send(gold);
    }
   });
  QuickWindow.instance.Show("quick_shop", shopVO);
 }

 void Send (int gold)
 {
  if (buildVO.level == 0)
  {
   NetProxy.Instance.OnBuildingCreate(buildVO, gold);
  }
  else
  {
   NetProxy.Instance.OnBuildingUpgrade(buildVO, gold);
  }
  BuildDetail.window.CloseWindow();
 }

 void OnGoto (int type)
 {
  BuildingVO target = buildVO.city.FindHighLevelBuildingByType(type);
  BuildDetail.window.CloseWindow();
  SendNotification(new GotoSlotNotication(target.slot));
 }

 public BuildDetail BuildDetail {
  get { return ViewComponent as BuildDetail; }
 }
}
