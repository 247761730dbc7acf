/*
 * Lists map points by coordinate, each with a countdown that refreshes every second. The mediator
 * creates the view in GetViewComponent and passes the point list in OnCreate. Clicking a row sends
 * its coordinates upward by SendMessageUpwards to ClickUrl, which raises SearchMapHandler, and the
 * mediator then opens the map popup for that point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using SELSAVIO;
using SELSAVIO.MVC;

public class BuildFogTowerListMediator : SELSAVIO.MVC.Mediator {
	public new const string NAME = "BuildFogTowerListMediator";

		// mediator name = context
	public BuildFogTowerListMediator(object viewComponent) : base(NAME, viewComponent) {}

	public override void OnRegister ()
	{
		base.OnRegister ();
		BuildFogTowerList.SearchMapHandler += SearchMapHandler;
	}
	
	public override void OnRemove()
	{
		BuildFogTowerList.SearchMapHandler -= SearchMapHandler;
		base.OnRemove();
	}
	
	protected override object GetViewComponent ()
	{
		GKContent con = CreateView<BuildFogTowerList>("build_fog_tower_list");
		con.title = SELSAVIO.I18N.I18n.T("common.towerlist");
		
		return con;
	}
	
	protected override void OnCreate (object data)
	{
		BuildFogTowerList.SetData(data as List<MapViewPoint>);
	}
	
	void SearchMapHandler(int[] pos)
	{
		// Only pos[0] and pos[1] are read; the same map ID is passed twice, and the 7 is passed as
		// given.
		MainGame.Instance.mapData.OpenPointElementPopup(7, CoordUtils.ConvertCoordToMapID(pos[0], pos[1]), CoordUtils.ConvertCoordToMapID(pos[0], pos[1]));
	}
	
	BuildFogTowerList BuildFogTowerList{
		get { return ViewComponent as BuildFogTowerList; }
	}
}
[ContentIDAttribute("build_fog_tower_list")]
[RegisterAttribute(typeof(BuildFogTowerListMediator))]
[RequireComponent (typeof(__RegisterMediator))]
public class BuildFogTowerList : GKContent {
	
	public UIGrid grid;
	public UILabel lblCoord;
	public UILabel lblLeftTime;
	public BuildFogTowerItem towerItem;
	
	public event Action<int[]> SearchMapHandler;
	
	void Awake(){
		lblCoord.text = SELSAVIO.I18N.I18n.T("common.position");
		lblLeftTime.text = SELSAVIO.I18N.I18n.T("common.countdown");
	}
	
	public void SetData(List<MapViewPoint> list)
	{
		int i = 0;
		foreach(MapViewPoint vo in list)
		{
			// Clones one row per point into the grid; Reposition runs once afterwards to lay them
			// all out.
			BuildFogTowerItem item = (BuildFogTowerItem)Instantiate(towerItem);
			grid.AddChild(item.transform);
			item.SetData(vo);
			i ++;
		}
		
		grid.Reposition();
				
	}
	
	public void ClickUrl(int[] arr)
	{
		if(SearchMapHandler != null)
		{
			SearchMapHandler(arr);
		}
	}
}
public class BuildFogTowerItem : MonoBehaviour {
	
	public UILabel lblCoord;
	public UILabel lblTime;
	MapViewPoint vo;
	
	public void SetData(MapViewPoint vo){
		this.transform.Reset();
		this.vo = vo;
		lblCoord.text = CoordUtils.FormatCoord(this.vo.x, this.vo.y);
		// Fills the label right away, then cancels any earlier repeat so that calling SetData
		// again does not stack timers.
		UpdateTime();
		if(IsInvoking("UpdateTime"))
			CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime", 0f, 1f);
	}
	
	void UpdateTime(){
		if(vo.left_time > 0){
			// The label is written only while the time is positive and the label is active, so
			// otherwise it keeps its last text.
			if(lblTime.gameObject.activeInHierarchy)lblTime.text = Formatter.FormatTime(vo.left_time);
		}else{
			// 资源消失
		}
	}
	
	public void Click(){
		// Sends x, y and kid to ClickUrl on a parent; the mediator uses only the first two.
		SendMessageUpwards("ClickUrl", new int[]{vo.x, vo.y, GKGameVO.kid});
	}
	
}
