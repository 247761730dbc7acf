/*
 * Supplies the building-list view with the building types that a slot can take. OnCreate parses
 * the slot id, wires the list's row delegates and builds the list, and a
 * "UpdateBuildingNotication" rebuilds it. The filter keeps types whose location matches the slot.
 * For city slots it skips types that are already built or being built. It applies the miracle rule
 * and sorts by order. The build event opens "buildingdetail" with the chosen VO.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO;
using GKClient;

public class BuildListMediator : GKContentMediator {
 public new const string NAME = "BuildListMediator";
 /// <summary>
 /// -1 marks a mediator whose OnCreate has not yet run; once set, later OnCreate calls return
 /// early.
 /// </summary>
 int slotId = -1;

 List<BuildingVO> buildList = new List<BuildingVO>();
 // mediator name = context
 public BuildListMediator(object viewComponent) : base(NAME, viewComponent)
 {
 }

 public override void OnRegister ()
 {
  base.OnRegister ();
  BuildList.OnInfoHandler+= OnInfoHandler;
  BuildList.OnBuildHandler+= OnBuildHandler;
 }

 void OnBuildHandler (BuildingVO obj)
 {
  BuildList.window.ShowContent("buildingdetail", obj);
 }

 void OnInfoHandler (BuildingVO obj)
 {
 }

 public override void OnRemove ()
 {
  base.OnRemove ();
  BuildList.OnInfoHandler-= OnInfoHandler;
  BuildList.OnBuildHandler-= OnBuildHandler;
 }
 public List<BuildingVO> BuildingVOList {
  get { 
   // Returns a copy, so callers cannot change the list the rows read from.
   return new List<BuildingVO>(buildList); 
  }
 }
 protected override void OnCreate (object data)
 {
  if(slotId != -1)
  {
   return;
  }
  SetTitle(SELSAVIO.I18N.I18n.T("dialogs.buildinglist.title"));
  
  // data's text must parse as an int, or int.Parse throws.
  slotId = int.Parse(data.ToString());
  
  BuildList.list.itemForRowAtIndexPath = ItemForRowAtIndexPath;
  BuildList.list.numOfRows = GetTotalNum;
  UpdateBuildingList();
 }
 void UpdateBuildingList(){
  buildList.Clear();
  // Slots below 100 use location 0 and the rest use 1, e.g. slot 15 gives 0 and slot 120 gives 1.
  int location = slotId < 100 ? 0 : 1;
  List<BuildingGDS> bdsList = GDSManager.Instance.buildingGDS;
  
  foreach(BuildingGDS bgds in bdsList){
   if (bgds.LOCATION != location)
   {
    continue;
   }
   if (location == 0) {
    // Skips a type the city already has, or one a busy building worker is already building.
    if(CityProxy.Instance.City.FindBuildingByType(bgds.ID) ||
     CityProxy.Instance.GetWorkers(WorkerType.BUILDING).FindAll(delegate(Worker w) {
     return w.isBusy && w.buildingWorker != null && w.buildingWorker.b_type == bgds.ID;
    }).Count>0){
     continue;
    }
   }
   // Slot 15 offers only the miracle and stops at the first match. Every other slot offers all
   // types except the miracle.
   if(slotId == 15){
    if(bgds.ID == (int)BuildingConstants.MIRACLE)
    {
     BuildingVO vo = new BuildingVO(CityProxy.Instance.City);
     vo.slot = slotId;
     vo.level = 0;
     vo.type_id = bgds.ID;
     buildList.Add(vo);
     break;
    }
   } else {
    if(bgds.ID != (int)BuildingConstants.MIRACLE)
    {
     BuildingVO vo = new BuildingVO(CityProxy.Instance.City);
     vo.slot = slotId;
     vo.level = 0;
     vo.type_id = bgds.ID;
     buildList.Add(vo);
    }
   };
  }
  
  // Ascending by order; List.Sort is not stable, so types with equal order may come in any
  // relative order.
  buildList.Sort(delegate(BuildingVO a, BuildingVO b) {
   if(a.order > b.order)return 1;
   else if(a.order < b.order)return -1;
   return 0;
  });
  
  BuildList.list.ReloadData();
 }
 IListItem ItemForRowAtIndexPath (GKListView listView, int index)
 {
  // Reuses a pooled row under BuildListItem's key or creates one from the template; setting Data
  // then fills it.
  IListItem listItem=listView.DequeueReusableItem(BuildListItem.TypeName);
  if(listItem == null)
  {
   listItem = (listView.CreateNewItem(this.BuildList.itemTemplate)) as BuildListItem;
  }
  listItem.Data = buildList[index];	
  return listItem;
 }
 private int GetTotalNum (GKListView listView)
 {
  return buildList.Count;
 }
 public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests ()
 {
  Dictionary<string, System.Action<INotification>> dic = new Dictionary<string, System.Action<INotification>>();
  dic.Add("UpdateBuildingNotication", UpdateBuilding);
  return dic;
 }
 private void UpdateBuilding (INotification noti)
 {
  UpdateBuildingList();
 }

 public GDSManager GDSManager{
  get{ return (Facade.RetrieveProxy("GDSManager") as GDSManager); }
 }

 public BuildList BuildList{
  get{ return ViewComponent as BuildList; }
 }
}
