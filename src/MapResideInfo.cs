/*
 * Lists the players stationed on a map cell and shows one selected player's troops. UpdateData
 * turns the vo's players into list rows, reloads, shows the first player's troops and places the
 * player list higher in throne mode. Clicking a row marks only that player as selected, reloads
 * the list and shows that player's troops. In throne mode each row gets a rank equal to its
 * 1-based index, and otherwise -1.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register( typeof( MapResideInfoMediator ) )]
[ContentID( "map_resize_info" )]
[RequireComponent(typeof(__RegisterMediator))]
public class MapResideInfo : GKContent {
	public GKListView loadList = null;
	public PlayerInfoItem itemTemplate;
	public MapTroopInfoContent troopContent = null;
	public GameObject players = null;

	List<PlayerInfoItem.PlayerInfoItemVO> playerList;
	GKView.MapResideVO vo;
	bool isThrone = false;
    
	public void Awake() {
		loadList.itemForRowAtIndexPath = GetItem;
		loadList.numOfRows = GetTotal;
	}
    
	private IListItem GetItem( GKListView listView, int index ) {
		PlayerInfoItem item = listView.DequeueReusableItem( PlayerInfoItem.TypeName ) as PlayerInfoItem;
		if( item == null ) {
			item = listView.CreateNewItem( itemTemplate ) as PlayerInfoItem;
			// The click handler is attached only when a row is first created, so a reused pooled
			// row keeps a single subscription.
			item.ClickItemHandler += ClickItemHandler;
		}
		item.SetData( playerList[index], isThrone ? index + 1 : -1 );
		return item;
	}
    
	private void ClickItemHandler( int playerId ) {
		foreach( var item in playerList ) {
			item.isSelect = item.playerId == playerId;
		}
		loadList.ReloadData();
		UpdateTroopInfo(playerId);
	}
    
	private int GetTotal( GKListView listView ) {
		return playerList.Count;
	}

	public void UpdateData( GKView.MapResideVO vo , bool isThrone = false) {
		this.vo = vo;
		this.isThrone = isThrone;
		playerList = new List<PlayerInfoItem.PlayerInfoItemVO>();
		foreach( var player in vo.players ) {
			string playerIconFile = PlayerProxy.Instance.getIcoPath( player.avatar );
			playerList.Add( new PlayerInfoItem.PlayerInfoItemVO( player.id, player.name, playerIconFile, false ) );
		}
		loadList.ReloadData();
		// With no players, the troop panel keeps whatever it showed before.
		if(vo.players.Count > 0)
			UpdateTroopInfo(vo.players[0].id);
		// The player list sits at y -20 in throne mode and at -38 otherwise.
		players.transform.localPosition = new Vector3(32, isThrone ? -20 : -38, 0);
	}
    
	private void UpdateTroopInfo(int playerId) {
		// The troop info is looked up by player id in the vo stored by UpdateData, so UpdateData
		// must run before any click.
		GKView.MapResideVO.MapTroopInfo info = vo.GetTroopInfoByPlayerId(playerId);
		string lordStr = SELSAVIO.I18N.I18n.T("common.lord") + ": " + info.loadname;

		string totalTroopsStr = SELSAVIO.I18N.I18n.T("common.totaltroops") + ": " + info.totalTroops.FormatWithComma();
		troopContent.setData( info.troops, lordStr, totalTroopsStr);
	}
}
