/*
 * Mediates the barbarian camp view. On creation it looks up the camp row by the cell's type id,
 * parses troops and common rewards, sums the troop counts, decides whether the camp is unlocked,
 * and passes all of it to the view. It subscribes HandleAttack to the view's attackHandler on
 * register and unsubscribes on remove. HandleAttack opens troop selection for an attack march and
 * closes the window when the player has enough action, and otherwise pulses the add-action button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public class MapBarbarianCampViewMediator : GKContentMediator
{
	new public const string NAME = "MapBarbarianCampViewMediator";
	GKClient.MapCellVO mapCellVO = null;

	public MapBarbarianCampViewMediator (System.Object viewComponent)
			: base (NAME, viewComponent)
	{
	}
	
	public override void OnRegister ()
	{
		mapBarbarianCampView.attackHandler += HandleAttack;
		
		base.OnRegister ();
	}
	
	public override void OnRemove ()
	{
		mapBarbarianCampView.attackHandler -= HandleAttack;
		
		base.OnRemove ();
	}
	
	protected override void OnCreate (object data)
	{
		mapCellVO = data as GKClient.MapCellVO;
		SetTitle (SELSAVIO.I18N.I18n.T ("common.barbariancamp"));
		
		CampsiteGDS gds = null;
		// When no camp row exists for the type id, the view is left unfilled.
		if (GDSManager.Instance.campsiteGDS.TryGetValue (mapCellVO.obj_typeid, out gds)) {
			int[][] troops = gds.ParseTroops ();
			List<GKClient.RewardVO> rewards = null;
			var commonRewards = gds.ParseCommonRewards ();
			rewards = new List<GKClient.RewardVO> (commonRewards.Length);
			foreach (var reward in commonRewards) {
				// Element 1 of each reward entry is the item id; entries whose item lookup returns
				// null are dropped, so the list can be shorter than its starting capacity.
				var item = ItemProxy.Instance.getGdsItemVO (reward [1]);
				if (item != null) {
					rewards.Add (new GKClient.RewardVO () {
						item = item,
						itemDesc = item.desc,
						itemName = item.name
					});
				}
			}
			
			int totalTroop = 0;
			for (int i = 0; i < troops.Length; i++) {
				// Element 1 of each troop entry is its count, summed for the total label.
				totalTroop += troops [i] [1];
			}
			
			// Example: a level 3 camp needs campsiteAttackedLv of at least 2.
			var isCanAtk = PlayerProxy.Instance.campsiteAttackedLv >= mapCellVO.level - 1;
			
			mapBarbarianCampView.SetData (troops, rewards, totalTroop, gds, isCanAtk);
		}
	}
	
	void HandleAttack (bool isAttack)
	{
		if (!isAttack) {
			GKFrameManager.Instance.Show ("selecttroops", "selecttrooplist", new GKView.MarchVO (MarchSubType.ATTACK, mapCellVO), "popbigwindow");
			mapBarbarianCampView.window.CloseWindow ();
		} else {
			if (mapBarbarianCampView != null) {
				mapBarbarianCampView.playAddAnimation ();
			}
		}
	}

	/// <summary>
	/// Lists the notification interests.
	/// </summary>
	/// <returns>The notification interests.</returns>
	override public IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		// Subscribes to no notifications.
		return new Dictionary<string, Action<INotification>> ();
	}
	
	public MapBarbarianCampView mapBarbarianCampView { 
		get {
			return (ViewComponent as MapBarbarianCampView);
		}
	}
}
