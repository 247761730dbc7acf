/*
 * Plain data holders for one day's dragon reward and for a dragon stage; SetReward fills a day's
 * item list from reward triples.
 */
using System.Collections.Generic;
using GKClient;

public class DragonRewardItem
{
    //领取第几天
    public int day;
    public List<ItemVO> items;
    public DragonRewardItemStatus status;

    /// <summary>
    /// Each entry must have at least three ints, with the item id at index 1 and the count at index
    /// 2. Repeated calls append to the existing list instead of replacing it.
    /// </summary>
    public void SetReward(int[][] rewards)
    {
        if(items == null)
            items = new List<ItemVO>();
        foreach (var reward in rewards)
        {
            int type = reward[0];
            int id = reward[1];
            int count = reward[2];
            items.Add(new ItemVO(id, count));
        }
    }

}

public class DragonStage
{
    public int dragonType;
    public string name;
    public int limitLevel;
    public Dictionary<int, int> requirements;
}
