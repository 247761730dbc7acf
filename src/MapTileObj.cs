/*
 * Shows one map cell as a ground tile. DisplayPath turns the cell's type into a texture path.
 * SetPath then picks which of the six edge renderers in sides to switch on for cells in the first
 * or last row or column, and SetSide gives each one the shared sides texture with that side's
 * offset and scale. Show and Hide both call Unload, so a pooled object's edge renderers start
 * switched off for each cell. The static tables cover every 6-bit mask from 0 to 63.
 */
using System.Collections.Generic;
using UnityEngine;


public class MapTileObj : MapRenderObj
{
    /// <summary>
    /// Maps each mask to a key of its rotation group whose angle in tileRotateLib is 0; e.g. 1, 2,
    /// 4, 8, 16 and 32 are one-bit rotations of each other and all map to 16.
    /// </summary>
    public static Dictionary<int, int> tileLib;
    /// <summary>
    /// Angle in degrees per mask: rotating a mask one bit left, with bit 5 wrapping to bit 0,
    /// lowers the angle by 60, with -180 written as 180; e.g. 6 gives 0, 12 gives -60, 24 gives
    /// -120, 48 gives 180 and 33 gives 120.
    /// </summary>
    public static Dictionary<int, int> tileRotateLib;
    /// <summary>
    /// Holds the six keys of the value-25 group that are rotations of 13; the other six keys in
    /// that group are rotations of 11.
    /// </summary>
    public static List<int> tileScaleLib;

	/// <summary>
	/// Edge renderers indexed by side number; SetSide reads indexes 0 to 5, so at least six entries
	/// are needed.
	/// </summary>
	public List<MeshRenderer> sides;
	static MapTileObj() {
		tileLib = new Dictionary<int, int> ();
		tileLib.Add (1, 16);
		tileLib.Add (2, 16);
		tileLib.Add (4, 16);
		tileLib.Add (8, 16);
		tileLib.Add (16, 16);
		tileLib.Add (32, 16);

		tileLib.Add (3, 6);
		tileLib.Add (6, 6);
		tileLib.Add (12, 6);
		tileLib.Add (24, 6);
		tileLib.Add (48, 6);
		tileLib.Add (33, 6);

		tileLib.Add (5, 20);
		tileLib.Add (10, 20); 
		tileLib.Add (20, 20);
		tileLib.Add (40, 20);
		tileLib.Add (17, 20);
		tileLib.Add (34, 20);

		tileLib.Add (7, 14);
		tileLib.Add (14, 14);
		tileLib.Add (28, 14);
		tileLib.Add (56, 14);
		tileLib.Add (49, 14);
		tileLib.Add (35, 14);

		tileLib.Add (9, 9);
		tileLib.Add (18, 9);
		tileLib.Add (36, 9);

		// Twelve keys share 25, two sets of six rotations (of 11 and of 13), while every other
		// group has at most six.
		tileLib.Add (11, 25);
		tileLib.Add (22, 25);
		tileLib.Add (44, 25);
		tileLib.Add (25, 25);
		tileLib.Add (50, 25);
		tileLib.Add (37, 25);
		tileLib.Add (19, 25);
		tileLib.Add (38, 25);
        tileLib.Add (13, 25);
        tileLib.Add (26, 25);
        tileLib.Add (52, 25);
        tileLib.Add (41, 25);

		tileLib.Add (15, 51);
		tileLib.Add (30, 51);
		tileLib.Add (60, 51);
		tileLib.Add (57, 51);
		tileLib.Add (51, 51);
		tileLib.Add (39, 51);

		tileLib.Add (23, 23);
		tileLib.Add (46, 23);
		tileLib.Add (29, 23);
		tileLib.Add (58, 23);
		tileLib.Add (53, 23);
		tileLib.Add (43, 23);

		tileLib.Add (27, 27);
		tileLib.Add (54, 27);
		tileLib.Add (45, 27);

		tileLib.Add (21, 21);
		tileLib.Add (42, 21);

		tileLib.Add (31, 59);
		tileLib.Add (62, 59);
		tileLib.Add (61, 59);
		tileLib.Add (59, 59);
		tileLib.Add (55, 59);
		tileLib.Add (47, 59);

		tileLib.Add (63, 63);

        // The empty mask maps to itself, and tileRotateLib gives it angle 0, so lookups of 0
        // succeed.
        tileLib.Add(0, 0);

        tileRotateLib = new Dictionary<int, int>();
        tileRotateLib.Add(1 , -120);
        tileRotateLib.Add(2 , 180);
        tileRotateLib.Add(4 , 120);
        tileRotateLib.Add(8 , 60);
        tileRotateLib.Add(16, 0);
        tileRotateLib.Add(32, -60);

        tileRotateLib.Add(3 , 60);
        tileRotateLib.Add(6 , 0);
        tileRotateLib.Add(12, -60);
        tileRotateLib.Add(24, -120);
        tileRotateLib.Add(48, 180);
        tileRotateLib.Add(33, 120);

        tileRotateLib.Add(5 , 120);
        tileRotateLib.Add(10, 60);
        tileRotateLib.Add(20, 0);
        tileRotateLib.Add(40, -60);
        tileRotateLib.Add(17, -120);
        tileRotateLib.Add(34, 180);

        tileRotateLib.Add(7 , 60);
        tileRotateLib.Add(14, 0);
        tileRotateLib.Add(28, -60);
        tileRotateLib.Add(56, -120);
        tileRotateLib.Add(49, 180);
        tileRotateLib.Add(35, 120);

        tileRotateLib.Add(9 , 0);
        tileRotateLib.Add(18, -60);
        tileRotateLib.Add(36, -120);

        tileRotateLib.Add(11, 180);
        tileRotateLib.Add(22, 120);
        tileRotateLib.Add(44, 60);
        tileRotateLib.Add(25, 0);
        tileRotateLib.Add(50, -60);
        tileRotateLib.Add(37, -120);
        tileRotateLib.Add(19, 180);
        tileRotateLib.Add(38, 120);
        tileRotateLib.Add(13, 60);
        tileRotateLib.Add(26, 0);
        tileRotateLib.Add(52, -60);
        tileRotateLib.Add(41, -120);

        tileRotateLib.Add(15, -120);
        tileRotateLib.Add(30, 180);
        tileRotateLib.Add(60, 120);
        tileRotateLib.Add(57, 60);
        tileRotateLib.Add(51, 0);
        tileRotateLib.Add(39, -60);

        tileRotateLib.Add(23, 0);
        tileRotateLib.Add(46, -60);
        tileRotateLib.Add(29, -120);
        tileRotateLib.Add(58, 180);
        tileRotateLib.Add(53, 120);
        tileRotateLib.Add(43, 60);

        tileRotateLib.Add(27, 0);
        tileRotateLib.Add(54, -60);
        tileRotateLib.Add(45, -120);

        tileRotateLib.Add(21, 0);
        tileRotateLib.Add(42, -60);

        tileRotateLib.Add(31, 180);
        tileRotateLib.Add(62, 120);
        tileRotateLib.Add(61, 60);
        tileRotateLib.Add(59, 0);
        tileRotateLib.Add(55, -60);
        tileRotateLib.Add(47, -120);

        tileRotateLib.Add(63, 0);

        tileRotateLib.Add(0,  0);

        tileScaleLib = new List<int>();
        tileScaleLib.Add(19);
        tileScaleLib.Add(38);
        tileScaleLib.Add(13);
        tileScaleLib.Add(26);
        tileScaleLib.Add(52);
        tileScaleLib.Add(41);
    }

	/// <summary>
	/// One row per side index, read by setSideMaterial as scale x, scale y, offset x, offset y;
	/// rows 3 to 5 repeat rows 0 to 2.
	/// </summary>
	private readonly float[][] TEXTURES_POS = new float[][] {
		new float[]{ 2,		2,		0.07813f,		0.5314f }, 
		new float[]{ 2,		2,		0.07813f,		-1.47f }, 
		new float[]{ 2,		2,		-1.92f,			-1 }, 
		new float[]{ 2,		2,		0.07813f,		0.5314f }, 
		new float[]{ 2,		2,		0.07813f,		-1.47f }, 
		new float[]{ 2,		2,		-1.92f,			-1 }
	};

	public override void Show(GKClient.MapCellVO vo, int moveState = -1) {
		// Switches off edges left from the cell this object showed before, ahead of the base
		// display.
		Unload ();
		base.Show (vo, moveState);
	}

	protected override void DisplayPath ()
	{
        int vType = vo.type;
        // The type packs a terrain type in the thousands and an index below them, e.g. 16017
        // gives terrain 16 (snow) and index 17.
        int terrainType = vType / 1000;

        // Only terrain types in needFillTypes get a folder plus padded index; any other type goes
        // straight to the flat path below.
        if (MapConstants.needFillTypes.Contains(terrainType))
        {
            int vindex = vType % 1000;
            string foldName = MapConstants.dirDic[terrainType];
            // Index is padded to three digits, e.g. 17 becomes "017", so the path matches the
            // texture name in the terrain folder.
            tilePath = "Textures/Map/tile/" + foldName + "/" + string.Format("{0:D3}", vindex);
        }
        else
        {
            // Here the whole type number, not split into terrain and index, is the file name.
            tilePath = "Textures/Map/tile/" + vType;
        }
        
        MapCoord worldCoord = new MapCoord(vo.worldx, vo.worldy);
        int kid = ServerProxy.Instance.GetKingDomByWorldCoord(worldCoord);

        SetPath();
	}
    
	/// <summary>
	/// Sets edges only where local x or y is 0 or 799; any other cell leaves all six sideN at 0, so
	/// each SetSide call returns at once. Corners are matched before plain edges because the
	/// else-if chain stops at the first hit.
	/// </summary>
	private void SetPath () {
		GKClient.ServerVO serverVO = ServerProxy.Instance.GetCurrentServerVO();
		int tempX = vo.localX ;
		int tempY = vo.localY ;
		bool isEvenRow = tempY % 2 == 0 ; // 判断奇偶性，偶数为true

		int side5 = 0;
		int side4 = 0;
		int side3 = 0;
		int side2 = 0;
		int side1 = 0;
        int side0 = 0;

		bool showLeft = true;
		bool showTop = true;
		bool showRight = true;
		bool showBottom = true;

		//根据横纵坐标判断显示边上阴影的层次
		if(tempX == 0 && tempY == 0) {
			// Each sideN holds the edge bit 2^N of that side, or 0 for no edge, and each one
			// is handed to SetSide separately.
			if(showLeft) {side5 = 32;side4 = 16;side0 = 1;}//32;16;1
			if(showTop) {side4 = 16;side3 = 8;}//16;8
		} else if(tempX == 0 && tempY == 799){
			if(showLeft) side5 = 32;
			if(showBottom) {side1 = 2;side0 = 1;}//2;1
		} else if(tempX == 0){
			// On the left column even rows get sides 5, 4 and 0 while odd rows get only side 5;
			// e.g. (0, 4) turns on sides 5, 4 and 0.
			if(showLeft){
				if(isEvenRow) {
					side5 = 32;side4 = 16;side0 = 1;
				} else {
					side5 = 32;
				}
			} 
		} else if(tempY == 0){
			// The top-right corner (799, 0) adds side 2 to the top edge's sides 4 and 3.
			if(tempX == 799) {
				if(showTop) {side4 = 16;side3 = 8;}//16;8
				if(showRight) side2 = 4;
			} else if(showTop) {side4 = 16;side3 = 8;}//16;8
		} else if(tempX == 799) {
			if(tempY == 799) {
				if(showRight) {side3 = 8;side2 = 4;}
				if(showBottom) {side1 = 2;side0 = 1;}
			} else {
				if(showRight) {
					// The right column mirrors the left: even rows get side 2 only, odd rows sides
					// 3, 2 and 1; e.g. (799, 3) turns on sides 3, 2 and 1.
					if(isEvenRow) {
						side2 = 4;
					} else {
						side3 = 8;side2 = 4;side1 = 2;
					}
				}
			}
		} else if(tempY == 799) {
			if(showBottom) {side1 = 2;side0 = 1;}//2;1
		}

		// Each side goes through SetSide on its own, and a 0 there means that side stays off.
		SetSide (side5);
		SetSide (side4);
		SetSide (side3);
		SetSide (side2);
		SetSide (side1);
		SetSide (side0);
	}

	/// <summary>
	/// Turns the edge bit back into its index with a base-2 logarithm, e.g. 32 gives 5 and 1 gives
	/// 0, then switches that renderer on, loads the sides texture and applies that side's row of
	/// TEXTURES_POS.
	/// </summary>
	private void SetSide (int edgeBit) {
		if (edgeBit == 0)
			return;
        Color color = new Color(1, 1, 1, 0.58f);
        string path = "Textures/Map/tile/fog/sides";
		int sideIndex = (int)(Mathf.Log (edgeBit, 2));

		sides[sideIndex].gameObject.SetActive (true);
        // The white tint at alpha 0.58 is set only while textureLib has no entry for the path, and
        // this check runs before setMainTexture.
        if (!MapProxy.Instance.textureLib.ContainsKey(path))sides[sideIndex].material.color = color;
        MapProxy.Instance.setMainTexture(sides[sideIndex].material, path);
        

        setSideMaterial (edgeBit, sideIndex, sides[sideIndex].material);
	}

	private void setSideMaterial (int edgeBit, int sideIndex, Material material) {
		material.mainTextureOffset = new Vector2 (TEXTURES_POS [sideIndex] [2], TEXTURES_POS [sideIndex] [3]);
		material.mainTextureScale = new Vector2 (TEXTURES_POS [sideIndex] [0], TEXTURES_POS [sideIndex] [1]);
	}

	/// <summary>
	/// Base hide first, then all edges off, then the transform goes back to MapCache with no side
	/// active.
	/// </summary>
	public override void Hide () {
		base.Hide ();
		Unload ();
		MapCache.Instance.DeSpawn (transform);
	}

	private void Unload () {
		foreach (MeshRenderer side in this.sides) 
		{
			side.gameObject.SetActive(false);
		}
	}
}
