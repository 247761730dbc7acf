/*
 * Tests placing the alliance's buildings on the map, starting from the alliance reply folder. The
 * constructor waits until the territory's city has loaded, so every test begins with the territory
 * in AllianceTerritoryProxy. Place mode shows the map's drag layer with an OK button; OK sends the
 * place or move request and hides the layer. One test instead fills MapVO by hand to check which
 * territories MapDrawLayer draws.
 */
using GKClient;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The alliance's buildings placed on the map, from the host's start with the shipped alliance
// replies (the player's alliance's territory, and item 20006).
public class PlaceTests : GameStart
{
	public PlaceTests() { Start("alliance", until: () => AllianceTerritoryProxy.Instance.territory.city != null); }

	/// <summary>
	/// The map's drag layer is active only in place mode.
	/// </summary>
	static MapDragLayer DragLayer { get { return MainGame.Instance.map.dragLayer; } }

	[Fact]
	public void TowerPlacedByItsNotificationSendsThePlaceRequestOnOk()
	{
		Assert.False(DragLayer.gameObject.activeSelf);
		// Placing the tower turns the drag layer on. OK sends its id 42 and the cell (125, 84),
		// then the layer is hidden again.
		AllianceTerritoryProxy.Instance.PlaceBuilding(AllianceTerritoryProxy.Instance.territory.tower);
		Assert.True(Engine.RunUntil(() => DragLayer.gameObject.activeInHierarchy, 60));
		Assert.Contains("btnok [button]", session.Execute("screen"));
		session.Execute("tap btnok");
		Assert.True(Engine.RunUntil(() => Sent(AllianceTerritoryProxy.CMD_PLACE_BUILDING).Length == 1, 60));
		JObject body = (JObject)Sent(AllianceTerritoryProxy.CMD_PLACE_BUILDING)[0]["body"];
		Assert.Equal(125, (int)body["x"]);
		Assert.Equal(84, (int)body["y"]);
		Assert.Equal(42, (int)body["id"]);
		Assert.False(DragLayer.gameObject.activeSelf);
	}

	[Fact]
	public void AllianceCityItemEntersPlaceModeAndTheCityDraggedToBareGroundMovesOnOk()
	{
		// Using the alliance city item enters the same place mode.
		ItemProxy.Instance.useItem(ItemProxy.ID_CROSS_ALLIANCE_CITY, 1, null);
		Assert.True(Engine.RunUntil(() => DragLayer.gameObject.activeInHierarchy, 60));
		// The city stands on its own cells: it must move before OK takes it.
		Assert.Contains("btnok [button disabled]", session.Execute("screen"));
		HexLayer map = MainGame.Instance.map.hexLayer;
		// Drags from the city's cell (117, 90) to (119, 92), both turned into screen points by the
		// map camera.
		Input.Drag(map.curCamera.WorldToScreenPoint(map.FindCell(117, 90).transform.position), map.curCamera.WorldToScreenPoint(map.FindCell(119, 92).transform.position));
		// Frames for the drag to be applied; the OK button is then enabled.
		Engine.RunFrames(4);
		Assert.Contains("btnok [button]", session.Execute("screen"));
		session.Execute("tap btnok");
		Assert.Contains("Move the alliance city here?", session.Execute("screen"));
		session.Execute("tap btnOk");
		Assert.True(Engine.RunUntil(() => Sent(16072).Length == 1, 60));
		// The move request carries the new cell and the item used.
		JObject body = (JObject)Sent(16072)[0]["body"];
		Assert.Equal(119, (int)body["x"]);
		Assert.Equal(92, (int)body["y"]);
		Assert.Equal(20006, (int)body["item_type"]);
		Assert.False(DragLayer.gameObject.activeSelf);
	}

	[Fact]
	public void TerritoryMergedIntoOneCityIsNotDrawnAgainForTheOther()
	{
		MapVO map = MapProxy.Instance.MapVO;
		// The map is cleared, then three buildings of alliance 301 are put on row 100: ids 1, 2
		// and 3 at x 100, 103 and 200, with type ids 1, 3 and 1.
		map.Clear();
		foreach (int[] b in new[] { new[] { 1, 100, 1 }, new[] { 2, 103, 3 }, new[] { 3, 200, 1 } })
			map.SetCell(b[1], 100, new MapCellVO { worldx = b[1], worldy = 100, localX = b[1], localY = 100, obj_type = 10, obj_id = b[0], alliance_id = 301, building = new AllianceBuildingVO { typeid = b[2], alliance_id = 301, r = 1 } });
		// The DrawLine prefab gets its component before the layer draws from it.
		Resources.Load<GameObject>("Prefabs/Map/DrawLine").AddComponent<DrawLine>();
		MapDrawLayer layer = new GameObject("draw").AddComponent<MapDrawLayer>();
		layer.DrawData();
		// Building 2 lies near building 1 and is not drawn again. Building 3, far off, gets its
		// own lines, so the keys are 1 and 3.
		Assert.Equal(new long[] { 1, 3 }, layer.drawLineDic.Keys);
	}

	[Fact]
	public void AllianceRegionItemOffersTheMoveNearTheLeaderWhoseMenuMovesTheCity()
	{
		ItemProxy.Instance.useItem(ItemProxy.ID_ALLIANCE_REGION_RELOCATE, 1, null);
		// The region item offers the relocate icon. Its menu and OK send 13043 with the cell (119,
		// 88) and the item type.
		Assert.True(Engine.RunUntil(() => session.Execute("screen").Contains("ico_relocatecity"), 60));
		session.Execute("tap ico_relocatecity");
		session.Execute("tap btnOk");
		Assert.True(Engine.RunUntil(() => Sent(13043).Length == 1, 60));
		JObject body = (JObject)Sent(13043)[0]["body"];
		Assert.Equal(119, (int)body["x"]);
		Assert.Equal(88, (int)body["y"]);
		Assert.Equal(ItemProxy.ID_ALLIANCE_REGION_RELOCATE, (int)body["item_type"]);
	}
}
