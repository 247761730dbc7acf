using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

/// <summary>
/// Shows the players stationed on a tile or the throne (data: the map cell, whose occupant's troops
/// are in its extra info) and the troops of the one picked.
/// </summary>
public class MapResideInfoMediator : GKContentMediator
{
	new public const string NAME = "MapResideInfoMediator";

	public MapResideInfoMediator (System.Object viewComponent)
        : base (NAME, viewComponent)
	{
	}

	protected override void OnCreate (object data)
	{
		GKClient.MapCellVO cell = data as GKClient.MapCellVO;
		GKView.MapResideVO vo = new GKView.MapResideVO ();
		List<GKClient.TroopVO> troops = new List<GKClient.TroopVO> ();
		int total = 0;
		foreach (KeyValuePair<string, int> troop in cell.extraInfo.troops) {
			troops.Add (new GKClient.TroopVO { type_id = int.Parse (troop.Key), count = troop.Value });
			total += troop.Value;
		}
		vo.players.Add (new PlayerVO { id = cell.playerId, name = cell.playerName });
		vo.troopDic [cell.playerId] = new GKView.MapResideVO.MapTroopInfo (cell.playerId, cell.playerName, total, troops);
		MapResideInfo.UpdateData (vo, cell.obj_type == (int)MapTypeConstants.THRONE);
		SetTitle (SELSAVIO.I18N.I18n.T ("common.troopinfo") + " (" + cell.localX + "," + cell.localY + ")");
	}

	override public IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		return new Dictionary<string, Action<INotification>> ();
	}

	public MapResideInfo MapResideInfo {
		get {
			return (ViewComponent as MapResideInfo);
		}
	}
}
