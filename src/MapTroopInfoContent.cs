using System.Collections.Generic;
using UnityEngine;
using GKClient;

/// <summary>
/// The troops of a march or of a player on a tile: two caption lines and one cell per troop type
/// (icon, level, count), made from itemTemplate under grid.
/// </summary>
public class MapTroopInfoContent : MonoBehaviour {
	public UILabel lblTitle;
	public UILabel lblTotal;
	public UIGrid grid;
	public EmbassyVIewLittleItem itemTemplate;

	public void setData( List<TroopVO> troops, string title, string total ) {
		lblTitle.text = title;
		lblTotal.text = total;
		List<Transform> cells = grid.GetChildList();
		for( int i = 0; i < troops.Count; i++ ) {
			EmbassyVIewLittleItem cell;
			if( i < cells.Count ) {
				cell = cells[i].GetComponent<EmbassyVIewLittleItem>();
			} else {
				cell = Instantiate( itemTemplate );
				grid.AddChild( cell.transform );
			}
			cell.gameObject.SetActive( true );
			cell.setData( troops[i].type_id.ToString(), troops[i].count, false );
		}
		// Cells left from a longer list are hidden.
		for( int i = troops.Count; i < cells.Count; i++ ) {
			cells[i].gameObject.SetActive( false );
		}
		grid.Reposition();
	}
}
