/*
 * Holds static world-map data: tile mask tables, groups of terrain type ids, map and chunk sizes,
 * and two membership tests over those groups. All members are static and the tables are public
 * mutable fields, so a change made by any caller is seen by every other.
 */
using System.Collections.Generic;

public class MapConstants
{
	/// <summary>
	/// Keys run from 1 to 62, except 21 and 42. A key's value is ten times the smallest key sharing
	/// that value, and cyclic 6-bit shifts of a key share its value; for example, 3, 6, 12, 24, 48
	/// and 33 all give 30. Indexing with a missing key such as 0 or 63 throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int,int> tileLib = new Dictionary<int, int>(){
		{1,10},{2,10},{4,10},{8,10},{16,10},{32,10},
		{3,30},{6,30},{12,30},{24,30},{48,30},{33,30},
		{5,50},{10,50},{20,50},{40,50},{17,50},{34,50},
		{7,70},{14,70},{28,70},{56,70},{49,70},{35,70},
		{9,90},{18,90},{36,90},
		{11,110},{22,110},{44,110},{25,110},{50,110},{37,110},{19,110},{38,110},{13,110},{26,110},{52,110},{41,110},
		{15,150},{30,150},{60,150},{57,150},{51,150},{39,150},
		{23,230},{46,230},{29,230},{58,230},{53,230},{43,230},
		{27,270},{54,270},{45,270},
		{31,310},{62,310},{61,310},{59,310},{55,310},{47,310}
	};
	
	/// <summary>
	/// Rotation in degrees per mask, one for each mask of tileLib.
	/// </summary>
	public static Dictionary<int, int> tileRotateLib = new Dictionary<int, int>() {
		{1,-120},{2,-60},{4,0},{8,60},{16,120},{32,180},
		{3,-120},{6,-60},{12,0},{24,60},{48,120},{33,180},
		{5,-180},{10,-120},{20,-60},{40,0},{17,60},{34,120},
		{7,-60},{14,0},{28,60},{56,120},{49,180},{35,-120},
		{9,-120},{18,-60},{36,0},{11,120},{22,60},{44,0},
		{25,-60},{50,-120},{37,-180},{19,120},{38,180},{13,-120},{26,-60},{52,0},{41,60},
		{15,0},{30,60},{60,120},{57,180},{51,-120},{39,-60},
		{23,-60},{46,0},{29,60},{58,120},{53,180},{43,-120},
		{27,0},{54,60},{45,120},
		{31,0},{62,60},{61,120},{59,180},{55,-120},{47,-60}
	};
	
	/// <summary>
	/// Gives each snow type (16–20, 27) an index from 0 to 5 and each sand type (21–24) an index
	/// from 0 to 3, matching snowTypes and sandTypes.
	/// </summary>
	public static Dictionary<int, int> repeatRand = new Dictionary<int, int>{
		{16,0},{17,1},{18,2},{19,3},{20,4},{27,5},
		{21,0},{22,1},{23,2},{24,3}
	};
	
	//typelib
	public static Dictionary<int, int> typeRand = new Dictionary<int, int>() {
		{1600,7},{1601,2},{1603,4},{1635,2},
		{2100,4},{2102,2},{2103,3},{2135,2},
		{2614,3},{2633,3},{2649,3}
	};

	public static List<int> typeFile = new List<int>();
	
	//最大 X与Y
	public const int MAX_X = 799;
	public const int MAX_Y = 799;

	// 循环图边界
	public const int CYCLE_X = 800;
	public const int CYCLE_Y = 800;
	
	//一个网格长度
	public const int GRID_LEN = 10;
	
	//一个tile长度
	public const int CELL_LEN = 3;
	
	//chunk 一边的网格数量
	public const int CHUNK_X = 80;
	public const int CHUNK_Y = 80;

	/// <summary>
	/// These two appear as 100 and 126 inside iceTypes and fireTypes, so changing them changes
	/// those lists.
	/// </summary>
	public const int MIN_TYPE_100 = 100;
	public const int MAX_TYPE_100 = 126;

	/// <summary>
	/// This is exactly the union of snowTypes, sandTypes and watertypes; dirDic's keys 16, 21 and
	/// 26 are the first id of each of those three groups.
	/// </summary>
	public static List<int> needFillTypes = new List<int> { 16, 17, 18, 19, 20, 21, 22, 23, 24, 26, 27 };
	public static List<int> blockList = new List<int>(){26, 70, 78};
	public static List<int> watertypes = new List<int>(){26};
	/// <summary>
	/// iceTypes and fireTypes share no id; 83 is ice even though it sits between fire ids 82 and
	/// 84.
	/// </summary>
	public static List<int> iceTypes = new List<int>(){83,88,89,90,91,92,93,94,95,96,97,98,99,MIN_TYPE_100,101,102,103,104,105};
	public static List<int> fireTypes = new List<int>(){78,79,80,81,82,84,85,86,87,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123,124,125,MAX_TYPE_100,127,128,129,130,131,132,133,134,135,136,137,138,139,140,141,142,143};
	public static List<int> stonetypes = new List<int>(){70,71,72,73,74,75,76,77};
	public static List<int> snowTypes = new List<int>(){16,17,18,19,20,27};
	public static List<int> sandTypes = new List<int>(){21, 22, 23, 24};
	/// <summary>
	/// Contains every treeTypes id (31–51) plus 58–61 and 63–66.
	/// </summary>
	public static List<int> decTypes = new List<int>(){31,32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47,48,49,50,51,58,59,60,61,63,64,65,66};
	public static List<int> treeTypes = new List<int>() { 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51 };
	public static List<int> grassTypes = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

	public static Dictionary<int, string> dirDic = new Dictionary<int, string>()
	{
		{16, "snow"},
		{21, "sand"},
		{26,"water"}
	};

	/// <summary>
	/// 是否冰湖
	/// </summary>
	public static bool IsIce(int type)
	{
		return iceTypes.Contains(type);
	}
	
	/// <summary>
	/// 是否为火地
	/// </summary>
	public static bool IsFire(int type)
	{
		return fireTypes.Contains(type);
	}
}
