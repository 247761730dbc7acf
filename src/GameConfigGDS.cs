using System;
using System.Globalization;
using System.Reflection;

/// <summary>
/// One row of the game config table (GDS_gameconfig). A row whose NAME is one of the static
/// members below also sets that member when the table is loaded.
/// </summary>
public class GameConfigGDS
{
	public int ID;
	public string NAME;
	public string VALUE;

	public static float action_recovery;
	public static int action_total;
	public static float stamina_recovery;
	public static string dragon_traval_items;
	public static float dragon_traval_love_time;
	public static float dragon_love_time;
	public static string gem_composite_probability;
	public static int helper_open_level;
	public static float time_to_gold;
	public static float resource_to_gold;
	public static float gold_discount;
	public static int monster_stamina_cost;

	public static void Seed(GameConfigGDS row)
	{
		FieldInfo field = string.IsNullOrEmpty(row.NAME) ? null : typeof(GameConfigGDS).GetField(row.NAME, BindingFlags.Public | BindingFlags.Static);
		if (field != null)
		{
			field.SetValue(null, Convert.ChangeType(row.VALUE, field.FieldType, CultureInfo.InvariantCulture));
		}
	}
}
