/*
 * Drives the item windows after a start shared through the constructor. It covers the paid-builder
 * shop, buy-and-use without enough gold, a level-up popup held back while another window is open,
 * the storage box tabs, ItemProxy's speed-up and buy helpers, and combining and breaking
 * materials. Requests are checked by command through Sent, and their results through the labels
 * and item counts that the replies change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

// The item screens from the host's start, with the test's own replies answering first.
public class ItemTests : GameStart
{
	public ItemTests() { Start(); }

	static bool Open(string window) { return GKFrameManager.Instance.GKFrame.HasWindow(window); }

	[Fact]
	public void ThePaidBuildersWindowListsItsItemsAndUsesTheChosenOne()
	{
		session.Execute("tap payBuildingWorker");
		string screen = session.Execute("screen");
		Assert.Contains("42001", screen);
		Assert.Contains("\"Hires a second builder for 48 hours.\"", screen);
		Assert.Contains("lblPrice \"1,200\"", screen);
		session.Execute("tap btnUse");
		// The quick window closes once the use is answered. Afterwards item 42001 is no longer
		// held.
		Assert.True(Engine.RunUntil(() => !Open(QuickWindow.ID), 60));
		Assert.Equal(42001, (int)Sent(13202).Single()["body"]["item_type"]);
		Assert.Null(ItemProxy.Instance.getPlayerItemVO(42001));
	}

	[Fact]
	public void WithTooLittleGoldBuyAndUseSendsNothingAndOpensThePayment()
	{
		// The payment dialog is hidden first, so when it opens later it can only be because of
		// this buy.
		GKFrameManager.Instance.Hide("payment_dialog");
		session.Execute("tap payBuildingWorker");
		session.Execute("tap 42002");
		// The item costs 1200 gold, more than the 500 the HUD shows.
		Assert.Contains("goldNumber \"1200\"", session.Execute("screen"));
		session.Execute("tap btnGetUse");
		Engine.RunFor(1);
		Assert.True(Open("payment_dialog"));
		Assert.Empty(Sent(13203));
		Assert.Empty(Sent(13202));
	}

	[Fact]
	public void AClosedWindowSaysSoAndTheQueuedLevelupThenShowsOnce()
	{
		var closed = new List<string>();
		// Collects the window id of every close notification.
		Facade.Instance.RegisterMediator(new Listener(n => closed.Add(((CloseWindowNotication)n).ID)));
		PlayerProxy.Instance.savePlayerLevel(5);
		GKFrameManager.Instance.Show("dragon_upgrade_success_dialog", "no_content");
		PlayerProxy.Instance.playerVO.level = 6;
		// The level rises while another window is open, so the popup has to wait.
		PlayerProxy.Instance.playerLevelup(6);
		PlayerLevelup popup = MainGame.Instance.chrome.floating.playerLevelup;
		Engine.RunFor(2);
		Assert.False(popup.gameObject.activeSelf);

		GKFrameManager.Instance.Hide("dragon_upgrade_success_dialog");
		// Closing that window sends one close notification, and the queued popup then shows level
		// 6.
		Assert.Equal(new[] { "dragon_upgrade_success_dialog" }, closed);
		Engine.RunFor(2);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("6", popup.lblLevel.text);
		session.Execute("tap btnClose");
		Engine.RunFor(2);
		Assert.False(popup.gameObject.activeSelf);
	}

	class Listener : Mediator
	{
		readonly Action<INotification> heard;
		/// <summary>
		/// The name is unique so this listener does not replace another registered mediator.
		/// </summary>
		public Listener(Action<INotification> heard) : base("ItemTestsListener", null) { this.heard = heard; }
		public override IDictionary<string, Action<INotification>> ListNotificationInterests()
		{
			return new Dictionary<string, Action<INotification>> { { CloseWindowNotication.NAME, heard } };
		}
	}

	[Fact]
	public void TheStorageBoxListsMaterialsAndGemsAndItsLockedSlotOffersTheKey()
	{
		GKFrameManager.Instance.Show("storagebox_dialog", "storagebox_content");
		string screen = session.Execute("screen");
		Assert.Contains("_ico [texture material_11]", screen);
		Assert.Contains("number \"9\"", screen);
		session.Execute("tap btnGem");
		screen = session.Execute("screen");
		Assert.Contains("_ico [texture gem_60101]", screen);
		Assert.Contains("gemLevel \"+2\"", screen);
		session.Execute("tap btnEquip");
		// Exactly one equip cell is locked; clicking it offers key item 40501.
		StorageBoxItem locked = UnityEngine.Object.FindObjectsOfType<StorageBoxItem>().Single(c => c.locked.gameObject.activeSelf);
		UICamera.Notify(locked.gameObject, "OnClick", null);
		Assert.Contains("40501", session.Execute("screen"));
		session.Execute("tap btnMaterial");
		session.Execute("tap 12");
		// Tapping material 12 opens the materials tab, whose mediator is then registered.
		Assert.NotNull(Facade.Instance.RetrieveMediator(MaterialsTabViewMediator.NAME));
	}

	[Fact]
	public void TheNearestSpeedupBuyingTheRegionItemAndAWarrantWithoutItsRallyGoAsAsked()
	{
		// For 1200 the closest speed-up is ID_SPEED_UP_2, and for 5000 it is ID_SPEED_UP_3.
		Assert.Equal(ItemProxy.ID_SPEED_UP_2, ItemProxy.Instance.getNearSpeedupItemID(1200));
		Assert.Equal(ItemProxy.ID_SPEED_UP_3, ItemProxy.Instance.getNearSpeedupItemID(5000));

		// Buying sends 13201 for this item and nothing on 16060.
		ItemProxy.Instance.buyItem(ItemProxy.ID_ALLIANCE_REGION_RELOCATE, 1, null);
		Assert.True(Engine.RunUntil(() => Sent(13201).Length == 1, 30));
		Assert.Equal(ItemProxy.ID_ALLIANCE_REGION_RELOCATE, (int)Sent(13201).Single()["body"]["item_type"]);
		Assert.Empty(Sent(16060));

		RallyAttackLockedItem warrant = new GameObject("warrant").AddComponent<RallyAttackLockedItem>();
		int done = 0;
		// The warrant is used twice, once with checkbox1 unchecked and once checked. The callback
		// runs both times.
		ItemProxy.Instance.useItem(ItemProxy.ID_RALLY_WARRANT, 1, warrant, true, () => done++);
		warrant.checkbox1.value = true;
		ItemProxy.Instance.useItem(ItemProxy.ID_RALLY_WARRANT, 1, warrant, true, () => done++);
		Assert.Equal(2, done);
	}

	static UILabel Cell(string view, int tier)
	{
		// Reads a tier's count label under the view's grid; tier 1 is the first cell.
		return GameObject.Find(view + "(Clone)").transform.Find("grid/gridcells" + tier).GetComponent<MaterialsCombineGridCell>().lblCount;
	}

	// Waits for the Unity stand-in to place a field's object at a view's path ("notEnoughBg/notEnough"):
	// the combine and break views reach their parts through their parents.
	[Fact]
	public void CombiningAndBreakingAMaterialSendItAndTheRepliesPlayOnTheOpenTab()
	{
		// The combine reply leaves 0 of material 12 and 1 of material 13. The break reply gives
		// back 4 of 12 and leaves 0 of 13.
		Reply("13505", "{\"item\":{\"12\":0,\"13\":1}}");
		Reply("13507", "{\"item\":{\"12\":4,\"13\":0}}");
		GKFrameManager.Instance.Hide("payment_dialog");
		GKFrameManager.Instance.Show("storagebox_dialog", "storagebox_content");
		session.Execute("tap 12");
		Assert.Equal("4", Cell("combineViewTemp", 1).text);
		session.Execute("tap combineButton");
		// After the combine reply, tier 2 reads 1 and tier 1 drops from 4 to 0.
		Assert.True(Engine.RunUntil(() => Cell("combineViewTemp", 2).text == "1", 60));
		Assert.Equal(12, (int)Sent(13505).Single()["body"]["item_type"]);
		Assert.Equal("0", Cell("combineViewTemp", 1).text);
		Assert.Contains("lblEffect \"+1\"", session.Execute("screen"));

		TabButton tab = UnityEngine.Object.FindObjectsOfType<TabButton>().Single(b => b.lblTitle.text == "Break");
		UICamera.Notify(tab.gameObject, "OnClick", null);
		// Selects tier 2 on the Break tab by clicking the cell's parent, then breaks it.
		UICamera.Notify(Cell("decomposeViewTemp", 2).transform.parent.gameObject, "OnClick", null);
		session.Execute("tap combineButton");
		Assert.True(Engine.RunUntil(() => Cell("decomposeViewTemp", 1).text == "4", 60));
		Assert.Equal(13, (int)Sent(13507).Single()["body"]["item_type"]);
		Assert.Equal("0", Cell("decomposeViewTemp", 2).text);
	}

	[Fact]
	public void CombineSetUpWithNoTierSelectsTheFirst()
	{
		GKFrameManager.Instance.Show("storagebox_dialog", "storagebox_content");
		session.Execute("tap 12");
		MaterialsCombineView combine = UnityEngine.Object.FindObjectOfType<MaterialsCombineView>();
		// Sets the view up again with the current material type's list and the value 1. The
		// current item's quality is then expected to be 1.
		combine.InitUI(combine.GetMaterials(((GKClient.ItemVO)combine.curItemVO).materialType), 1);
		Assert.Equal(1, ((GKClient.ItemVO)combine.curItemVO).quality);
	}
}
