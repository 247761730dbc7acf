/*
 * Displays a barbarian camp's level, action cost, total troops, a two-per-row troop list, a reward
 * list and a live action-point meter. Awake binds both list views' callbacks and the static
 * labels. SetData stores the troops, rewards and camp row, toggles the attack button by unlock
 * state, reloads both lists, and starts a once-per-second action refresh that OnDestroy cancels.
 * Attack tells attackHandler whether the player lacks enough action points, and playAddAnimation
 * pulses the add-action button under a flag cleared by OnAddAnimationFinished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register(typeof (MapBarbarianCampViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
[ContentID("map_barbarian_camp_content")]
public class MapBarbarianCampView : GKContent
{
	public UILabel lblTip;
	public UILabel lblLvName;
	public UILabel lblTroopsname;
	public UILabel lblLv;
	public UILabel lblTroops;
	public UILabel lblUnlock;
	public UILabel lblAttack;
	public UILabel lblRewardTips;
	public UILabel lblAction;
	public UIProgressBar pbAction;
	public GameObject btnAddAction;
	public UIButton btnAttack;
	public UILabel lblButtonAction;
	public GKListView trooplistView = null;
	public GKListView rewardlistView = null;
	public MapBarbarianCampViewItem itemMoreTemplate_troop;
	public RewardListItem itemMoreTemplate_reward;
	private int[][] m_troops;
	private List<GKClient.RewardVO> m_rewards;
	public Action<bool> attackHandler;
	private CampsiteGDS gdsCampsite;
	public UITexture bgTexture;
	
	/// <summary>
	/// Remaining action time from the previous tick, compared with the new value to detect when it
	/// reaches zero.
	/// </summary>
	private int preActionTime = 0;
	private TweenScale addAnimationTS;
	private bool isAnimationPlaying = false;
	
	void Awake ()
	{
		trooplistView.itemForRowAtIndexPath = troop_ItemForRowAtIndexPath;
		trooplistView.numOfRows = troop_GetTotalNum;
		
		rewardlistView.itemForRowAtIndexPath = reward_ItemForRowAtIndexPath;
		rewardlistView.numOfRows = reward_GetTotalNum;

		lblLvName.text = SELSAVIO.I18N.I18n.T ("common.level") + ":";
		lblAttack.text = SELSAVIO.I18N.I18n.T ("common.attack");
		lblRewardTips.text = SELSAVIO.I18N.I18n.T ("chance.drop");
		lblTroopsname.text = SELSAVIO.I18N.I18n.T ("dialogs.report.troops.title") + ":";
		lblTip.text = I18n.T ("common.barbariancamp.desc");
		ImageEffect.TurnGray (bgTexture);
	}
	
	public void SetData (int[][] troops, List<GKClient.RewardVO> rewards, int troop, CampsiteGDS gds, bool isCanAtk)
	{
		gdsCampsite = gds;
		lblLv.text = gdsCampsite.LEVEL.ToString ();
		lblButtonAction.text = gds.ACTION.ToString ();
		lblTroops.text = troop.FormatWithComma ();
		m_troops = troops;
		m_rewards = rewards;
		
		if (!isCanAtk) {
			// The unlock level shown is one above the player's highest attacked camp level.
			lblUnlock.text = I18n.T ("common.barbariancamp.unlock", new System.Collections.Generic.Dictionary<string, object>() {
				{"level", (PlayerProxy.Instance.campsiteAttackedLv + 1).ToString ()}
			});
			btnAttack.gameObject.SetActive(false);
		} else {
			lblUnlock.text = string.Empty;
			btnAttack.gameObject.SetActive(true);
		}
		
		trooplistView.ReloadData ();
		rewardlistView.ReloadData ();
		
		// Checking IsInvoking keeps repeated SetData calls from stacking a second one-second
		// timer.
		if (!IsInvoking ("setTimeChanged")) {
			InvokeRepeating ("setTimeChanged", 0, 1);
		}
	}

	private void setTimeChanged ()
	{
		setAction (PlayerProxy.Instance.CurrentAction, PlayerProxy.Instance.TotalAction, PlayerProxy.Instance.ActionLeftTime);
	}
	
	private void setAction (int currentAction, int totalAction, int actionTime)
	{
		var actionText = string.Format ("{0}/{1}", currentAction.FormatWithComma (), totalAction.FormatWithComma ());
		// The time is appended only while it is positive; "action_full" is sent once, on the tick
		// where the time changes to a non-positive value. Because preActionTime starts at 0, a
		// meter already full at the first tick sends nothing.
		if (actionTime > 0) {
			var timeText = Formatter.FormatTime (actionTime, false);
			actionText = actionText + "  " + timeText;
		} else if (preActionTime != actionTime) {
			Facade.Instance.SendNotification (new DefaultNotication ("action_full"));
		}
		
		preActionTime = actionTime;
		pbAction.value = (float)currentAction / (float)totalAction;
		lblAction.text = actionText;
		// The add-action button is visible only while current action is below the total.
		btnAddAction.SetActive (currentAction < totalAction);
	}

	IListItem troop_ItemForRowAtIndexPath (GKListView listView, int index)
	{
		MapBarbarianCampViewItem item = trooplistView.DequeueReusableItem (MapBarbarianCampViewItem.TypeName) as MapBarbarianCampViewItem;
		if (item == null) {
			item = trooplistView.CreateNewItem (itemMoreTemplate_troop) as MapBarbarianCampViewItem;
		}
		
		// Each row shows two troop entries, so row i takes entries 2i and 2i+1. Example: 5 entries
		// give 3 rows, and row 2 shows entry 4 with an empty right slot; 4 entries give 2 full
		// rows.
		if (m_troops.Length % 2 == 0) {
			item.SetData (m_troops [index * 2], m_troops [index * 2 + 1]);
		} else {
			if (index < m_troops.Length / 2) {
				item.SetData (m_troops [index * 2], m_troops [index * 2 + 1]);
			} else {
				item.SetData (m_troops [index * 2], null);
			}
		}
		
		return item;
	}
	
	/// <summary>
	/// Row count is Length/2 rounded up: 4 entries give 2 rows and 5 give 3.
	/// </summary>
	int troop_GetTotalNum (GKListView listView)
	{
		if (m_troops.Length % 2 == 0) {
			return m_troops.Length / 2;
		} else {
			return m_troops.Length / 2 + 1;
		}
	}

	IListItem reward_ItemForRowAtIndexPath (GKListView listView, int index)
	{
		RewardListItem item = rewardlistView.DequeueReusableItem (RewardListItem.TypeName) as RewardListItem;
		if (item == null) {
			item = rewardlistView.CreateNewItem (itemMoreTemplate_reward) as RewardListItem;
		}
		
		item.SetData (m_rewards [index]);
		
		return item;
	}
	
	int reward_GetTotalNum (GKListView listView)
	{
		return m_rewards.Count;
	}
	
	void OnDestroy ()
	{
		base.CancelInvoke ();
	}
	
	public void Attack ()
	{
		if (attackHandler != null) {
			// Passes true when current action is below the camp's ACTION cost; the mediator
			// answers true with the add-action animation and false with the march screen.
			attackHandler (PlayerProxy.Instance.CurrentAction < gdsCampsite.ACTION);
		}
	}
	
	public void OnAddAction ()
	{
		QuickWindow.instance.Show ("fast_use_item_window", ItemProxy.Instance.getAddActionItemData ());
	}
	
	public void playAddAnimation ()
	{
		// Does nothing while the add-action button is hidden or an animation is running; the
		// TweenScale is looked up in the button's parents on first use and then cached.
		if (btnAddAction.gameObject.activeSelf == false || isAnimationPlaying) {
			return;
		}
		
		isAnimationPlaying = true;
		if (addAnimationTS == null) {
			addAnimationTS = btnAddAction.GetComponentInParent<TweenScale> ();
		}
		
		if (addAnimationTS != null) {
			addAnimationTS.ResetToBeginning ();
			addAnimationTS.PlayForward ();
		}
	}
	
	/// <summary>
	/// Clears the flag so that playAddAnimation can run again.
	/// </summary>
	public void OnAddAnimationFinished ()
	{
		isAnimationPlaying = false;
	}
}
