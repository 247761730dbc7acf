/*
 * Holds an integer lookup table, tileLib, and passes the screen position of each left-click to
 * PutTile, whose body is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class HexTest : MonoBehaviour
{
    /// <summary>
    /// Keys that share a value form groups, e.g. 3, 6, 12, 24, 48 and 33 all map to 3, and each
    /// value maps to itself.
    /// </summary>
    public Dictionary<int, int> tileLib = new Dictionary<int, int>()
	{
		{0, 0},
		{1, 1},
		{2, 1},
		{4, 1},
		{8, 1},
		{16, 1},
		{32, 1},
		{3, 3},
		{6, 3},
		{12, 3},
		{24, 3},
		{48, 3},
		{33, 3},
		{5, 5},
		{10, 5},
		{20, 5},
		{40, 5},
		{17, 5},
		{34, 5},
		{7, 7},
		{14, 7},
		{28, 7},
		{56, 7},
		{49, 7},
		{35, 7},
		{9, 9},
		{18, 9},
		{36, 9},
		{11, 11},
		{22, 11},
		{44, 11},
		{25, 11},
		{50, 11},
		{37, 11},
		{15, 15},
		{30, 15},
		{60, 15},
		{57, 15},
		{51, 15},
		{39, 15},
		{23, 23},
		{46, 23},
		{29, 23},
		{58, 23},
		{53, 23},
		{43, 23},
		{27, 27},
		{54, 27},
		{45, 27},
		{31, 31},
		{62, 31},
		{61, 31},
		{59, 31},
		{55, 31},
		{47, 31},
		{63, 63}
	};

    public void Update ()
    {
        // GetMouseButtonDown is true only on the frame the press begins, so holding the button
        // places one tile.
        if(Input.GetMouseButtonDown(0))
        {
            // Input.mousePosition is in screen pixels, with z always 0.
            PutTile(Input.mousePosition);
        }
    }

    void PutTile(Vector3 mousePosition)
    {

    }
}
