/*
 * Small map-cell dialog: SetData stores the cell and shows its local coordinates, and OnAttack
 * raises OnAttackHandler with that stored cell, so SetData must run first.
 */
using UnityEngine;
using System;	
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register( typeof( MapDialogMediator ) )]
[RequireComponent(typeof(__RegisterMediator))]
[ContentID( "map_dialog" )]
public class MapDialog : GKContent {
	public UILabel lblCoord = null;
	private GKClient.MapCellVO cell;

	
	public event Action<GKClient.MapCellVO> OnAttackHandler;
	
	public void SetData( object data ) {
		cell = data as GKClient.MapCellVO;
		lblCoord.text = "X: " + cell.localX + " Y: " + cell.localY;
	}
	
	public void OnAttack() {
		if( OnAttackHandler != null ) {
			OnAttackHandler( cell );
		}
	}
}
