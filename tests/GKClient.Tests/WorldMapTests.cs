/*
 * Each test reaches the map from GameStart's startup by tapping backButton and then btnCity, and
 * waits until levelBG is on screen. The helpers read the session's text dump of the screen, the
 * requests the fake server received, and the windows open in GKFrame. Tests then tap cells named
 * "x_y" and menu icons, and check what the shipped replies put on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The world map from the host's start with the shipped replies: cells drawn around the castle, a
// finger's tap on a cell, its circle menu and the screens its items open.
public class WorldMapTests : GameStart
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test runs this startup afresh.
	/// </summary>
	public WorldMapTests()
	{
		Start();
		session.Execute("tap backButton");
		session.Execute("tap btnCity");
		Assert.True(Engine.RunUntil(() => Screen().Contains("levelBG"), 10));
	}

	string Screen() { return session.Execute("screen"); }

	/// <summary>
	/// Gives the x,y body of every request sent with cmd 13048. Its length counts how often areas
	/// were asked for.
	/// </summary>
	string[] Areas() { return Sent(13048).Select(r => r["body"]["x"] + "," + r["body"]["y"]).ToArray(); }

	static bool Open(string window) { return GKFrameManager.Instance.GKFrame.HasWindow(window); }

	/// <summary>
	/// Fails right at the tap when the tap command returns any text.
	/// </summary>
	void Tap(string name) { Assert.Equal("", session.Execute("tap " + name)); }

	[Fact]
	public void TappedCampShowsItsMenuWhoseAttackOpensTheCampWithItsLevel()
	{
		Assert.Contains("lblName \"Tester\"", Screen());
		Tap("122_88");
		// A camp cell's circle menu holds exactly one item.
		Assert.Single(MainGame.Instance.map.mapUI.circleMenu.itemVO.menuList);
		Tap("ico_attack");
		Assert.True(Open("map_barbarian_camp_content"));
		MapBarbarianCampView camp = UnityEngine.Object.FindObjectOfType<MapBarbarianCampView>();
		Assert.Equal("1", camp.lblLv.text);
		Assert.Equal("800", camp.lblTroops.text);
	}

	[Fact]
	public void MapShownAgainDrawsItsCells()
	{
		Tap("btnMap");
		Tap("btnCity");
		Assert.True(Engine.RunUntil(() => Screen().Contains("122_88"), 10));
	}

	[Fact]
	public void CellShownAfterAKillGetsItsOwnMonster()
	{
		// Adding Monster to the loaded prefab gives each spawned monster a component the test can
		// find.
		Resources.Load<GameObject>("Textures/localbundle/monster_level_2").AddComponent<Monster>();
		MapMonsterObj obj = MainGame.Instance.map.hexLayer.FindCell(121, 86).monster;
		GKClient.MapCellVO cell = new GKClient.MapCellVO { obj_type = 3, obj_id = 1, obj_typeid = 1001, extraInfo = new GKClient.MapCellExtraInfoVO { hp = 5 } };
		obj.Show(cell);
		Assert.True(Engine.RunUntil(() => obj.GetComponentInChildren<Monster>() != null, 10));
		Monster dead = obj.GetComponentInChildren<Monster>();
		// Zero hp marks the first monster as killed before the cell is hidden and shown with a new
		// object.
		cell.extraInfo.hp = 0;
		obj.Hide();
		obj.Show(new GKClient.MapCellVO { obj_type = 3, obj_id = 2, obj_typeid = 1001, extraInfo = new GKClient.MapCellExtraInfoVO { hp = 5 } });
		// Unity makes a destroyed object compare equal to null, so this waits for the old monster
		// to be destroyed and a new one to appear.
		Assert.True(Engine.RunUntil(() => dead == null && obj.GetComponentInChildren<Monster>() != null, 1));
	}

	[Fact]
	public void AreaIsAskedOnceWhenTheViewMovesIntoIt()
	{
		Assert.Contains("80,80", Areas());
		int asked = Areas().Length;
		HexLayer map = MainGame.Instance.map.hexLayer;
		// 121,90 lies in an area already asked for, so no new request is sent.
		map.MoveWorldPos(map.ConvertHexToWorldPos(new MapCoord(121, 90)), Vector3.zero);
		Assert.Equal(asked, Areas().Length);
		// As the next checks show, 250,250 falls in area 240,240. That area is requested, and the
		// reply fills cell 250,250.
		map.MoveWorldPos(map.ConvertHexToWorldPos(new MapCoord(250, 250)), Vector3.zero);
		Engine.RunFrames(3);
		Assert.True(Engine.RunUntil(() => Areas().Contains("240,240"), 10));
		Assert.True(Engine.RunUntil(() => MapProxy.Instance.MapVO.GetCell(250, 250) != null && MapProxy.Instance.MapVO.GetCell(250, 250).localX == 250, 10));
	}

	[Fact]
	public void EachKindOfCellHasItsOwnMenuAndScreen()
	{
		Tap("121_86");
		Assert.Contains("ico_tile_details", Screen());
		Assert.DoesNotContain("ico_attack", Screen());
		Tap("ico_tile_details");
		Assert.True(Open("fte_monster_res_alert"));
		Assert.Contains("Goblin guards this place.", Screen());
		// Set again (another cell, or reopened), it lists that cell's drops alone.
		FTEMonsterResAlert alert = UnityEngine.Object.FindObjectOfType<FTEMonsterResAlert>();
		// The count before SetData is called again. An equal count afterwards shows the list was
		// replaced, not appended to.
		int drops = alert.listView.VisibleItems.Count;
		alert.SetData(MapProxy.Instance.MapVO.GetCell(121, 86));
		Assert.Equal(drops, alert.listView.VisibleItems.Count);
		Tap("119_88");
		Tap("ico_tile_details");
		Assert.Contains("lblCoord \"X: 119 Y: 88\"", Screen());
		Tap("123_90");
		Tap("ico_reinforce");
		// Capacity shows with thousands separators.
		Assert.Contains("lblCapacityNumber \"1,500/5,000\"", Screen());
		Tap("btnReinforce");
		Assert.True(Open("selecttroops"));
		Tap("120_88");
		// Tapping another cell while troop selection is open leaves no circle menu shown.
		Assert.False(MainGame.Instance.map.mapUI.circleMenu.gameObject.activeSelf);
	}

	[Fact]
	public void BuyAndUseWithTooLittleGoldOpensPaymentAndSendsNothing()
	{
		Tap("122_88");
		Tap("ico_attack");
		Tap("btnAddAction");
		Assert.Contains("lblProgress \"0/100", Screen());
		Tap("20313");
		Tap("getUse");
		Assert.True(Open("payment_dialog"));
		// With too little gold, getUse opens payment and no request with cmd 13203 is sent.
		Assert.DoesNotContain(session.Server.Requests, r => (int)r["header"]["cmd"] == 13203);
	}

	[Fact]
	public void ThroneShownWithItsMenuOpensItsKingsAndItsNumberedGarrison()
	{
		Tap("118_87");
		Tap("ico_march_gathering");
		Assert.True(Open("mapgatherinfo"));
		Assert.Contains("lblTotal \"400\"", Screen());
		MapProxy.Instance.GoToMap(400, 400, -1, true);
		Assert.True(Engine.RunUntil(() => Screen().Contains("ico_throne_info"), 10));
		Tap("ico_throne_info");
		Assert.True(Engine.RunUntil(() => Screen().Contains("lblPlayerName \"Ally\""), 10));
		Tap("icoPlayer");
		// Tapping the player icon sends a request with cmd 13105.
		Assert.True(Engine.RunUntil(() => session.Server.Requests.Any(r => (int)r["header"]["cmd"] == 13105), 10));
		Tap("tabKingList");
		Assert.True(Engine.RunUntil(() => Screen().Contains("lblPlayerName \"(ALY)Ally\""), 10));
		Tap("400_400");
		Tap("ico_troop_info");
		PlayerInfoItem player = UnityEngine.Object.FindObjectOfType<PlayerInfoItem>();
		// Garrison entries are numbered from 1.
		Assert.Equal("1", player.lblIndex.text);
		Assert.Contains("lblTotal \"Total troops: 3,000\"", Screen());
	}

	[Fact]
	public void ThroneInItsPrepareStateShowsTheCountdownToItsBattle()
	{
		MapProxy.Instance.GoToMap(400, 400, -1, true);
		Assert.True(Engine.RunUntil(() => Screen().Contains("lblDesc \"The throne war is coming\""), 10));
		Tap("ico_throne_info");
		Assert.True(Engine.RunUntil(() => Screen().Contains("lblTitle \"The throne war is coming\""), 10));
		// Accepts 24:00:00 or 23:59:5x, since a few seconds may pass before the dump is read.
		Assert.Matches("lblTime \"Time left: (24:00:00|23:59:5)", Screen());
	}
}
