/*
 * Mediates the gather info view. On creation it builds and stores a title from the cell, then
 * converts the cell's extra info into a MapGatherVO and sends it to the view. It also listens for
 * "update_map_data" and rebuilds from the first updated cell, reusing the stored title. Cells
 * without extra info or troops are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public class MapGatherInfoMediator : GKContentMediator
{ 
	new public const string NAME = "MapGatherInfoMediator";

	/// <summary>
	/// 标题
	/// </summary>
	private string title;

	public MapGatherInfoMediator (System.Object viewComponent)
        : base (NAME, viewComponent)
	{
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
	}

	public override void OnRemove ()
	{            
		base.OnRemove ();
	}
    
	protected override void OnCreate (object data)
	{
		var mapcell = data as GKClient.MapCellVO;
		string monsterName = MonsterProxy.Instance.GetMonsterNameByResourceLevel(mapcell.obj_type, (int)mapcell.kind, mapcell.level);
		if(mapcell.isAllianceResourceSite)
		{
			// Alliance sites get the localized alliance word, the type name and the coordinates;
			// other sites get the monster name, the localized level word joined directly to the
			// level number, the type name and the coordinates in parentheses.
			title = SELSAVIO.I18N.I18n.T ("common.alliance") + ' ' + mapcell.objTypeName + " (" + mapcell.localX + "," + mapcell.localY + ")";
		}
		else
		{
			title = monsterName + ' ' + SELSAVIO.I18N.I18n.T ("common.lv") + mapcell.level + ' ' + mapcell.objTypeName + " (" + mapcell.localX + "," + mapcell.localY + ")";
		}
		SetTitle (title);
		UpdateMapCell (mapcell);
	}

	/// <summary>
	/// Lists the notification interests.
	/// </summary>
	/// <returns>The notification interests.</returns>
	override public IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		Dictionary<string, Action<INotification>> dict = new Dictionary<string, Action<INotification>> ();
		dict.Add ("update_map_data", UpdateMapData);
		return dict;
	}
	
	private void UpdateMapData (INotification obj)
	{
		var notification = obj as UpdateMapNotication;
		var updateList = notification.updateList;
		// Only the first cell in the update list is used.
		var cell = updateList [0];
		
		UpdateMapCell (cell);
	}
	
	private void UpdateMapCell (GKClient.MapCellVO mapcell)
	{
		if (mapcell.extraInfo == null || mapcell.extraInfo.troops == null) {
			return;
		}
		GKView.MapGatherVO vo = new GKView.MapGatherVO ();
		int totalTroops = 0;
		List<GKClient.TroopVO> troops = new List<GKClient.TroopVO> ();
		// Troop keys are type ids stored as strings and parsed to int, and counts are summed for
		// the total.
		foreach (KeyValuePair<string, int> tvo in mapcell.extraInfo.troops) {
			int troop = tvo.Value;
			totalTroops += troop;
			GKClient.TroopVO troopVO = new GKClient.TroopVO ();
			troopVO.type_id = int.Parse (tvo.Key);
			troopVO.count = troop;
			troops.Add (troopVO);
		}
		// Load is capped at the total: a load of 12000 with a total of 10000 becomes 10000.
		vo.load = Mathf.Min (mapcell.extraInfo.load, mapcell.extraInfo.total);
		vo.total = mapcell.extraInfo.total;
		vo.speed = mapcell.extraInfo.speed_base;
		vo.start_time = mapcell.extraInfo.start_time;
		vo.end_time = mapcell.extraInfo.end_time;
		// The buff is the speed beyond the base: a speed of 1500 with a base of 1000 gives 500.
		vo.buff = mapcell.extraInfo.speed - mapcell.extraInfo.speed_base;
		vo.totalTroops = totalTroops;
		vo.troops = troops;
		vo.resSpriteName = mapcell.objTypeSpriteName;

		vo.res_amount = mapcell.extraInfo.res_amount;
		vo.res_amount_got = mapcell.extraInfo.res_amount_got;
		vo.res_amount_total = mapcell.extraInfo.res_total;
		MapGatherInfo.UpdateData (vo, title);
	}

	/// <summary>
	/// Returns the gathering-speed property evaluated for the given speed, converted to int.
	/// </summary>
	private int GetBuff (int speed)
	{
		return Convert.ToInt32 (PropertyProxy.Instance.GetProperty (PropertyConstants.RESOURCE_GETHERING_SPEED, speed));
	}

	public MapGatherInfo MapGatherInfo {
		get {
			return (ViewComponent as MapGatherInfo);
		}
	}
}
