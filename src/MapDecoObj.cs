/*
 * Draws decoration tiles from Textures/Map/tile/deco/ by dectype. Stone types get a larger, offset
 * tile and a render queue of 3010 plus their index in MapConstants.stonetypes; other types use
 * 3010.
 */
using UnityEngine;

public class MapDecoObj : MapRenderObj
{
	public DepthAdjust storeDepth;

	protected override void Layout()
	{
		Vector3 portion = tile.transform.localPosition;
		bool isStone = MapConstants.stonetypes.Contains(vo.dectype);
		portion.x = isStone ? 173 : 0;
		portion.z = isStone ? 50 : 0;
		tile.transform.localPosition = portion;

		tile.transform.localScale = isStone ? new Vector3(519,1,400) : new Vector3(173,1,200);
	}
	
	protected override void Display()
	{
		int dectype = vo.dectype;
		// Only dectype 31 to 51 and 58 to 77 are drawn; any other value hides the object instead.
		if( (dectype >= 31 &&  dectype <= 51) || (dectype >= 58 && dectype <= 77 ))
		{
			base.Display();
		}else
		{
			Hide();
		}
	}



	protected override void DisplayName()
	{
		tile.name = vo.dectype.ToString();
	}
	
	protected override void DisplayPath()
	{
		tilePath = "Textures/Map/tile/deco/" + vo.dectype;
	}
	
	protected override void DisplayTexture()
	{
		base.DisplayTexture();
		bool isStone = MapConstants.stonetypes.Contains(vo.dectype);
		if(isStone)
		{
			storeDepth.renderQueue = 3010 + MapConstants.stonetypes.FindIndex(t => t == (vo.dectype));
		}
		else
		{
			storeDepth.renderQueue = 3010;
		}
	}
	
	public override void Hide()
	{
		base.Hide();
	}
}
