/*
 * Holds the building list view and its row template; rows call OnInfoClick and OnBuildClick on it
 * by SendMessageUpwards, and these raise events for the mediator. Show always passes isBack as
 * false and then sets the window title.
 */
using System;
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;

[ContentIDAttribute("buildinglist")]
[RegisterAttribute(typeof(BuildListMediator))]
[RequireComponent (typeof(__RegisterMediator))]
public class BuildList : GKContent {
 public GKListView list;
 public BuildListItem itemTemplate;

 public event Action<BuildingVO> OnInfoHandler;

 public event Action<BuildingVO> OnBuildHandler;

 public override void Show(object data, bool isBack = false){
  base.Show(data, false);
  window.head.title = SELSAVIO.I18N.I18n.T("dialogs.buildinglist.title"); 
 }

 public void OnInfoClick(BuildingVO vo){
  if(OnInfoHandler != null)
  {
   OnInfoHandler(vo);
  }
 }
 public void OnBuildClick(BuildingVO vo){
  if(OnBuildHandler != null)
  {
   OnBuildHandler(vo);
  }
 }
}
