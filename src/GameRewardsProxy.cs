using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using GKServer;

/// <summary>
/// What a reward changes in the player's items, before the reward is applied.
/// </summary>
public class GameRewardsProxy : Proxy
{
    public new const string NAME = "GameRewardsProxy";

    public GameRewardsProxy() : base(NAME, null)
    {
    }

    public static GameRewardsProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as GameRewardsProxy; }
    }

    /// <summary>
    /// A reward's inventory holds each item's new count; the change is that count less what the
    /// player holds now, so this must run before the items are applied. Only gains are kept,
    /// keyed by item id as the inventory is.
    /// </summary>
    public Dictionary<string, int> GetChangeRewards(ApiReceiveRewardsVO rewards)
    {
        Dictionary<string, int> changes = new Dictionary<string, int>();
        if (rewards == null || rewards.inventory == null)
        {
            return changes;
        }
        foreach (KeyValuePair<string, int> kv in rewards.inventory)
        {
            ItemVO item = ItemProxy.Instance.getPlayerItemVO(Convert.ToInt32(kv.Key));
            int change = kv.Value - (item == null ? 0 : item.count);
            if (change > 0)
            {
                changes[kv.Key] = change;
            }
        }
        return changes;
    }
}
