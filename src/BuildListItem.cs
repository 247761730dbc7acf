/*
 * A list row for one building type. It fills in the name, icon, built count and description,
 * decides whether the type can be built and grays the icon through a render callback, and switches
 * between the main group and the description group. Clicks go upward to the list by
 * SendMessageUpwards, and the shown group is stored on the VO so that a reused row restores it.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using GKClient;

[RequireComponent(typeof(UIButton))]
public class BuildListItem : ViewListItem {
 public UILabel lblName;
 public UITexture imgIco;
 public UILabel lblCount;
 public GameObject group;
 public GameObject descGroup;
 public UILabel lblDesc;
 public UILabel lblLock;
 private BuildingVO buildingVO;

 /// <summary>
 /// The reuse key the list mediator passes to DequeueReusableItem.
 /// </summary>
 public static string TypeName = "buildListItem";

 public override string Type{
  get { return TypeName; }
 }

 private BuildingVO _build;
 public BuildingVO BuildingVO {
  get { return _build; }
  set { _build = value; }
 }
 public BuildingVO _BuildingVO{
  get{ return buildingVO; }
 }
 /// <summary>
 /// Setting Data refills the row, so a recycled row shows whatever VO it was handed last.
 /// </summary>
 public override object Data {
  get { return data; }
  set { 
   data = null;
   data = value;
   SetData(data as BuildingVO);
  }
 }
 void SetData(BuildingVO vo){
  buildingVO = vo;
  lblName.text = SELSAVIO.I18N.I18n.T("building." + buildingVO.type_name + ".name");
  imgIco.mainTexture = Resources.Load<Texture2D>(buildingVO.picPath);
  
  // A count of 3 with a maximum of 5 shows "…: 3/5"; a maximum of 0 or less drops the "/5" part.
  lblCount.text = SELSAVIO.I18N.I18n.T("common.built") + ": " +
   buildingVO.count + 
   (buildingVO.maxCount>0?"/" + buildingVO.maxCount: string.Empty);
  
  lblDesc.text = buildingVO.Desc;
  group.gameObject.SetActive(true);
  descGroup.gameObject.SetActive(false);
  CheckRequirements();
  // The callback reads CanBuild at render time, and CheckRequirements has just set it.
  this.imgIco.onRender = HandleOnRenderCallback;
  // These override the defaults above so that a reused row shows the group it showed before.
  group.gameObject.SetActive (!vo.IsInfoStatus);
  descGroup.gameObject.SetActive (vo.IsInfoStatus);
  lblName.effectStyle = UILabel.Effect.Outline;
  lblName.color = NGUIText.ParseColor("9FDCB9");
  lblCount.color = NGUIText.ParseColor("242217");
  lblDesc.color = NGUIText.ParseColor("242217");
  lblLock.gameObject.SetActive(false);

  this.imgIco.alpha = 1f;
  UIButton button=gameObject.GetComponent<UIButton>();
  button.isEnabled = true;
 }
 void HandleTutorialMarker ()
 {
  TutorialHighlightTargetMarker marker = gameObject.GetComponent<TutorialHighlightTargetMarker>();
  if(marker == null)
  {
   marker = gameObject.AddComponent<TutorialHighlightTargetMarker>();
  }
  marker.ID = string.Format("BuildListItem_{0}", buildingVO.type_name);
 }
 void HandleOnRenderCallback (Material mat)
 {
  if(mat.HasProperty("_isGray"))
  {
   // Only if the shader has the property: it writes 1 when CanBuild is true and 0 otherwise.
   mat.SetInt ("_isGray", buildingVO.CanBuild ? 1 : 0);
  }
 }

 void CheckRequirements()
 {
  // Starts as buildable. Reaching the maximum count blocks it with a tip. Otherwise every required
  // type and level is checked, and the first one that fails blocks it without a tip.
  buildingVO.CanBuild = true;
  if(buildingVO.ReachMaxCount)
  {
   buildingVO.BuildTip = SELSAVIO.I18N.I18n.T("common.reachmaxcount");
   buildingVO.CanBuild = false;
  }
  else
  {
   bool result = false;
   foreach(KeyValuePair<int, int> kv in buildingVO.require.buildings)
   {
    int id = kv.Key;
    int level = kv.Value;
    
    List<BuildingVO> vos = buildingVO.city.FindBuildingsByType(id);
    
    if(vos == null)
    {
     result = true;
    }
    else
    {
     // For example, requiring type 5 at level 3 while the city has it only at levels 1 and 2
     // leaves this empty, so the type cannot be built.
     vos = vos.FindAll(delegate(BuildingVO b) {return b.level >= level;});
     result = vos.Count == 0;
    }
    if(result)
    {
     buildingVO.CanBuild = false;
     break;
    }
   }
  }
  
 }

 public void OnInfo()
 {
	
  // Flips both groups and then records the new state through UpdateStatus.
  group.gameObject.SetActive(!group.gameObject.activeInHierarchy);
  descGroup.gameObject.SetActive(!descGroup.gameObject.activeInHierarchy);
  SendMessageUpwards("OnInfoClick", data);
  UpdateStatus ();

 }
 public void OnBuild()
 {
  SendMessageUpwards("OnBuildClick", data);
  UpdateStatus ();
 }
 public void HideInfo ()
 {
  group.gameObject.SetActive (true);
  descGroup.gameObject.SetActive (false);
  UpdateStatus ();
 }
 void UpdateStatus()
 {
  // activeInHierarchy is also false when a parent is inactive, and that is stored as not showing
  // info.
  buildingVO.IsInfoStatus = descGroup.gameObject.activeInHierarchy;
  lblLock.gameObject.SetActive(false);
 }
}
