/// <summary>
/// The row of a main quest, sent by the server with the quest (ApiTaskVO.current_gds and
/// prize_gds): what to do (mission_type, type_target, count), its classification and its prize.
/// </summary>
public class TaskGDS
{
	public int mission_id;
	public int mission_type;
	public int type_target;
	public int count;
	public int classification;
	public int reward_food;
	public int reward_wood;
	public int reward_stone;
	public int reward_ore;
	public int reward_silver;
	public int reward_gold;
	public int reward_clan;
	public int item_id1;
	public int item_count1;
	public int item_id2;
	public int item_count2;
	public int item_id3;
	public int item_count3;
	public int item_id4;
	public int item_count4;
}
