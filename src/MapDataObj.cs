/*
 * Base for map cells that carry a level badge. Show reveals the level group only when the cell is
 * in view or dragon view, and Hide always hides it. showLevel fills the label and fixes depths
 * when the map type is neither NONE nor MONSTER and the level is positive.
 */
using UnityEngine;
using SELSAVIO;
using GKClient;

public class MapDataObj : MapRenderObj
{
	public GameObject lblGroup;
	public UILabel lblLevel;
	
	void Awake()
	{
	}
	
	public override void Show(MapCellVO vo,int moveState = -1)
	{
		base.Show(vo, moveState);
		if(vo.IsView || vo.HaveDragonView )
		{
			showLevel();
		}else
		{
			hideLevel();
		}

		if(SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
		{
			lblLevel.spacingX = -3;
		}
	}
	
	protected override void DisplayPath()
	{
	}

	public virtual bool showLevel(MapTypeConstants mapType = MapTypeConstants.FOOD)
	{
		bool show = false;
		if (mapType != MapTypeConstants.NONE && mapType != MapTypeConstants.MONSTER)
		{
			if (vo != null && vo.level > 0)
			{
				lblGroup.gameObject.SetActive(true);
				// Depth 11 on the label and 10 on the child named Sprite keep the number drawn
				// over its background.
				lblLevel.fontSize = 28;
				lblLevel.depth = 11;
				UISprite sprite = lblGroup.transform.Find("Sprite").GetComponent<UISprite>();
				sprite.depth = 10;
				lblLevel.text = vo.level.ToString();
				show = true;
			}else
			{
				hideLevel();
			}
		}
		return show;
	}
	
	private void hideLevel()
	{
		lblGroup.gameObject.SetActive(false);
	}
	
	public override void Hide()
	{
		base.Hide();
		hideLevel();
	}
}
