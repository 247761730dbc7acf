using System;
using UnityEngine;

/// <summary>
/// A player in a list of the players stationed on a tile: avatar, name, the place number on a
/// throne, and a frame when selected. A tap raises ClickItemHandler with the player's id.
/// </summary>
public class PlayerInfoItem : ViewListItem {
	public static string TypeName = "PlayerInfoItem";

	public UITexture ico;
	public UILabel lblName;
	public UILabel lblIndex;
	public UISprite selected;

	public event Action<int> ClickItemHandler;

	private PlayerInfoItemVO vo;

	public override string Type {
		get { return TypeName; }
	}

	/// <summary>
	/// index below 0 hides the number.
	/// </summary>
	public void SetData( PlayerInfoItemVO vo, int index ) {
		this.vo = vo;
		data = vo;
		ico.mainTexture = Resources.Load<Texture2D>( vo.iconFile );
		lblName.text = vo.name;
		lblIndex.gameObject.SetActive( index >= 0 );
		lblIndex.text = index.ToString();
		selected.gameObject.SetActive( vo.isSelect );
	}

	public void OnClick() {
		if( ClickItemHandler != null ) {
			ClickItemHandler( vo.playerId );
		}
	}

	public class PlayerInfoItemVO {
		public int playerId;
		public string name;
		public string iconFile;
		public bool isSelect;

		public PlayerInfoItemVO( int playerId, string name, string iconFile, bool isSelect ) {
			this.playerId = playerId;
			this.name = name;
			this.iconFile = iconFile;
			this.isSelect = isSelect;
		}
	}
}
