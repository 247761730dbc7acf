using System.Collections.Generic;
using GKClient;
using UnityEngine;

/// <summary>
/// One shown cell of the map (HexLayer keeps a pool of them): the terrain tile, its decoration,
/// the fog over an unexplored cell, and the one object that stands on it by its type (city,
/// residence, monster, resource, king castle, alliance building, barbarian camp). A cell shown for moving
/// (alliance-building placement) lifts its tiles, and lowers them again when shown still.
/// </summary>
public class HexCell : MonoBehaviour {

	public MapTileObj terrain;
	public MapDecoObj deco;
	public MapFogObj fog;
	public MapCastleObj castle;
	public MapResideObj reside;
	public MapMonsterObj monster;
	public MapResObj res;
	public MapKingCastleObj kingCastle;
	public MapBuildingObj building;
	public MapCampsiteObj campsite;
	public CityTeleportAnimation teleportAnim;
	public GameObject allianceBuildingAnim;
	public GameObject invokeAllianceBuildingAnim;

	private MapCellVO vo;
	private MapCoord worldCoord = new MapCoord ();
	private bool isMove;
	private bool campsiteShown;

	public Vector3 worldPos { get; set; }

	public bool isChange { get; set; }

	/// <summary>
	/// The terrain tile, which the selection marks.
	/// </summary>
	public Transform tile {
		get { return terrain.transform; }
	}

	public MapCoord WorldCoord {
		get { return worldCoord; }
	}

	public int worldx {
		get { return worldCoord.x; }
	}

	public int worldy {
		get { return worldCoord.y; }
	}

	public int localX {
		get { return Utils.NormalizeIndex (worldCoord.x, MapConstants.CYCLE_X); }
	}

	public int localY {
		get { return Utils.NormalizeIndex (worldCoord.y, MapConstants.CYCLE_Y); }
	}

	public int obj_type {
		get { return vo.obj_type; }
	}

	public bool isMonster {
		get { return vo.obj_type == (int)MapTypeConstants.MONSTER; }
	}

	public void setWorldCoord (MapCoord coord) {
		worldCoord = coord;
	}

	public void setWorldCoord (int x, int y) {
		worldCoord = new MapCoord (x, y);
	}

	public void Show (MapCellVO vo, bool isMove) {
		this.vo = vo;
		int state = isMove ? 1 : 0;
		List<IMapBaseObj> shown = new List<IMapBaseObj> ();
		shown.Add (terrain);
		if (vo.dectype > 0) {
			shown.Add (deco);
		}
		if (!vo.IsView) {
			shown.Add (fog);
		}
		IMapBaseObj obj = ObjectOf ((MapTypeConstants)vo.obj_type);
		if (obj != null) {
			shown.Add (obj);
		}
		foreach (IMapBaseObj item in new IMapBaseObj[] { deco, fog, castle, reside, monster, res, kingCastle, building, campsite }) {
			// A camp never shown has no cell to hide by: its object is only put away.
			if (item == (IMapBaseObj)campsite && !campsiteShown) {
				campsite.gameObject.SetActive (false);
			} else if (!shown.Contains (item)) {
				item.Hide ();
			}
		}
		campsiteShown |= obj == (IMapBaseObj)campsite;
		foreach (IMapBaseObj item in shown) {
			item.Show (vo, state);
			if (isMove != this.isMove) {
				((IMoveObj)item).Move (state);
			}
		}
		this.isMove = isMove;
	}

	private IMapBaseObj ObjectOf (MapTypeConstants type) {
		switch (type) {
		case MapTypeConstants.CITY:
			return castle;
		case MapTypeConstants.RESIDE:
			return reside;
		case MapTypeConstants.MONSTER:
			return monster;
		case MapTypeConstants.FOOD:
		case MapTypeConstants.WOOD:
		case MapTypeConstants.STONE:
		case MapTypeConstants.ORE:
		case MapTypeConstants.GOLD:
			return res;
		case MapTypeConstants.THRONE:
			return kingCastle;
		case MapTypeConstants.ALLIANCE_BUILDING:
			return building;
		case (MapTypeConstants)MapSceneEntityType.CAMP:
			return campsite;
		}
		return null;
	}

	public void setMonsterProgress () {
		monster.setMonsterProgress ();
	}

	/// <summary>
	/// While the city flies in (CityTeleportAnimation), its fire, shield and title are hidden.
	/// </summary>
	public void HideCastleState () {
		castle.fire.SetActive (false);
		castle.safeMask.gameObject.SetActive (false);
		castle.titleGroup.SetActive (false);
	}

	public void ShowCastleState () {
		castle.setStates ();
	}

	public void ResetTeleportAnim () {
		teleportAnim.reset ();
	}

	public void PlayAllianceBuildingAnim () {
		allianceBuildingAnim.SetActive (true);
	}

	public void ResetAllianceBuildingAnim () {
		allianceBuildingAnim.SetActive (false);
	}

	public void PlayInvokeAllianceBuildingAnim () {
		invokeAllianceBuildingAnim.SetActive (true);
	}

	public void ResetInvokeAllianceBuildingAnim () {
		invokeAllianceBuildingAnim.SetActive (false);
	}
}
