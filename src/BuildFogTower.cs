/*
 * Shows one fog tower's details (how many are owned against the maximum, march time and cost) and
 * lets the player open the tower list or march to the tower. The mediator passes the tower data to
 * the view in OnCreate, subscribes to the view's two events in OnRegister, and refreshes the cost
 * whenever "UpdateCityResourceNotification" arrives. Both view events carry the stored MapTowerVO:
 * the list event becomes a "showTowerList" notification, and the march event starts a march and
 * closes the map front group. OnRemove unsubscribes before clearing the view's tower.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using SELSAVIO;
using SELSAVIO.MVC;

public class BuildFogTowerMediator : SELSAVIO.MVC.Mediator {
	public new const string NAME = "BuildFogTowerMediator";

		// mediator name = context
	public BuildFogTowerMediator(object viewComponent) : base(NAME, viewComponent) {}



	protected override void OnCreate(object data){
		// A data object of any other type becomes null here, so SetData returns without touching
		// the view.
		BuildFogTower.SetData (data as GKView.MapTowerVO);
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		BuildFogTower.OnOpenTowerListHandler += OnOpenTowerListHandler;
		BuildFogTower.OnMarchHandler += OnMarchHandler;
	}
	public override void OnRemove()
	{
		BuildFogTower.OnOpenTowerListHandler -= OnOpenTowerListHandler;
		BuildFogTower.OnMarchHandler -= OnMarchHandler;

		base.OnRemove();
		// Passing null clears the tower; SetData stops before filling the view.
		BuildFogTower.SetData (null);
	}

	public override IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests ()
	{
		var dic = new Dictionary<string, System.Action<INotification>>();
		dic.Add("UpdateCityResourceNotification", HandleUpdateCityResource);
		return dic;
	}
	
	private void HandleUpdateCityResource(INotification notification)
	{
		BuildFogTower.UpdateCost ();
	}
	
	BuildFogTower BuildFogTower{
		get { return (ViewComponent as BuildFogTower); }
	}
	void OnOpenTowerListHandler(GKView.MapTowerVO data)
	{
		SendNotification(new DefaultNotication("showTowerList"));
	}
	void OnMarchHandler(GKView.MapTowerVO data)
	{
		// Marches to the tower's position using the current military slot and the idle-army mark;
		// the trailing 3 is passed as given.
		MarchProxy.Instance.StartMarch (data.pos, BuildProxy.Instance.MilitarySlotID, DataStorage.ArmyIdleMark, 3);
		NotificationProxy.Instance.mediatorSendNotification (MenuMediator.CLOSE_MAP_FRONT_GROUP);
	}
}
[RequireComponent (typeof(__RegisterMediator))]
[ContentIDAttribute("build_fog_tower_content")]
[RegisterAttribute(typeof(BuildFogTowerMediator))]
public class BuildFogTower : GKContent {
	
	public BuildCost cost;
	public UIButton btntowerList;
	public UILabel lbltowerList;
	public UILabel lbltowerNumber;
	public UIButton btnMarch;
	public UILabel lblMarch;
	public UILabel lblMarchTime;
	public UISprite icoTime;	
	public UISprite timeContainer;
	public UILabel lblMax;
	public UILabel lblEffect;
	public BuildEffect effect;
	public BuildInfoEffect infoEffect;
	public GKListViewShadow shadow;
	public GameObject content;

	
	float height;
	GKView.MapTowerVO towerVO;
	
	public event Action<GKView.MapTowerVO> OnOpenTowerListHandler;
	
	public event Action<GKView.MapTowerVO> OnMarchHandler;

	public void Awake(){
		// Replaces the prefab reference with its clone, so every later cost call goes to the copy
		// parented under content.
		cost = (BuildCost)Instantiate(cost);
		cost.transform.parent = content.transform;
		cost.transform.Reset();
		
		cost.transform.localPosition = new Vector3(15, -193, 0);
		
		lbltowerList.text = SELSAVIO.I18N.I18n.T("common.towerlist");
		lblMarch.text = SELSAVIO.I18N.I18n.T("common.march");
		
		// Both item-Y callbacks return content's local Y, and the bottom height is the value
		// computed in SetData.
		shadow.GetTopItemY = GetTopItemY;
		shadow.GetBottomItemY = GetBottomItemY;
		shadow.GetBottomItemHeight = GetBottomHeight;
	}
	
	public void SetData(GKView.MapTowerVO vo)
	{
		towerVO = vo;
		if(towerVO == null)
		{
			return;
		}
		InitUI();
		
		Utils.ConnectLabelAndIco(timeContainer.width, icoTime, lblMarchTime);
		
		lblEffect.gameObject.SetActive(false);
		effect.gameObject.SetActive(false);
		
		infoEffect.SetData(towerVO);
		cost.SetData(towerVO.cost);
		
		// Distance from content's top to the bottom of the cost background, e.g. a Y of -193 and a
		// background height of 60 give 253.
		height = -cost.transform.localPosition.y + cost.bg.height;
		shadow.UpdateShadow();
	}
	
	void InitUI()
	{
		// At or above the maximum, march is disabled and lblMax is cleared; otherwise march is
		// enabled and lblMax is left as it was.
		if(towerVO.count >= towerVO.maxCount)
		{
			Utils.disabledButton(btnMarch);
			lblMax.text = string.Empty;
		}
		else
		{
			Utils.enabledButton(btnMarch);
		}
		
		// For a count of 2 and a maximum of 5, this reads as the translated prefix followed by ":
		// 2/5".
		lbltowerNumber.text = SELSAVIO.I18N.I18n.T("common.youown") + ": " + towerVO.count.ToString() + "/" + towerVO.maxCount;
		lblMarchTime.text = GetMarchTime();
	
	}
	
	public void UpdateCost()
	{
		cost.SetData(towerVO.cost);
	}
	
	string GetMarchTime()
	{
		// The first two entries of pos are the map coordinates used for the march-time lookup.
		return Formatter.FormatTime(MarchProxy.Instance.GetBuildFogMarchTime(towerVO.pos[0], towerVO.pos[1]));
	}
	float GetTopItemY()
	{
		return content.transform.localPosition.y;
	}
	float GetBottomItemY()
	{
		return content.transform.localPosition.y;
	}
	float GetBottomHeight()
	{
		return height;
	}
	
	/// <summary>
	/// Does nothing when no handler is subscribed; otherwise passes along the tower set by the last
	/// SetData.
	/// </summary>
	public void OnOpenTowerList()
	{
		if(OnOpenTowerListHandler != null)
		{
			OnOpenTowerListHandler(towerVO);
		}
	}
	
	public void OnMarch()
	{
		if(OnMarchHandler != null)
		{
			OnMarchHandler(towerVO);
		}
	}
}
