/*
 * Holds the client-side state of the seven-day dragon gift. Seed copies a server
 * DragonSevenDaysReward into one DragonRewardItem per day and stores the IAP config list. The
 * properties then read that state back. Seed reuses existing items by index, so each day's rewards
 * are parsed only the first time that day appears, while statuses are refreshed on every call.
 * HasGift and day are both derived from the statuses Seed last wrote.
 */
using System;
using System.Collections.Generic;
using GKServer;
using GKClient;

public class DragonGiftVO : GKClientVO
{
    //礼包的IAPID
    public const int IAP_ID = 911000067;

    private List<DragonRewardItem> _items;
    private List<IapGDS> iap_cfg;
    private int _day; //领取第几天的了

    /// <summary>
    /// Items are matched to server entries only by position i. If a later reply has fewer entries,
    /// the extra items kept from before are neither removed nor updated.
    /// </summary>
    public void Seed(DragonSevenDaysReward info)
    {
        if (_items == null)
        {
            _items = new List<DragonRewardItem>();
        }

        for (int i = 0; i < info.summon_rewards.Count; i++)
        {
            var reward = info.summon_rewards[i];
            DragonRewardItem item = null;
            // Only on first sight of day i is the reward list parsed. On later seeds the existing
            // item keeps its rewards, so reward changes sent by the server are not applied to it.
            if (_items.Count <= i)
            {
                item = new DragonRewardItem();
                item.day = i; //领取了第几天的奖励
                if(reward.rewards != null)
                    item.SetReward(reward.rewards);
                _items.Add(item);
            }
            else
            {
                item = _items[i];
            }
            item.status = (DragonRewardItemStatus)reward.reward_status;
            // _day ends as the last day index, in list order, whose status is PAYMENT or CLAIMED.
            // For example, statuses CLAIMED, CLAIMED, WAIT give _day = 1. If no day matches, _day
            // keeps its previous value, which starts at 0.
            if (item.status == DragonRewardItemStatus.PAYMENT 
                || item.status == DragonRewardItemStatus.CLAIMED)
            {
                _day = item.day;
            }
        }
        this.iap_cfg = info.iap_cfg;
    }

    //7天当中的单天的奖励物品
    public List<DragonRewardItem> itemList
    {
        get
        {
            return _items;
        }
    }


    public bool HasGift
    {
        get
        {
            bool has = false;
            foreach (var item in _items)
            {
                if (item.status == DragonRewardItemStatus.PAYMENT || item.status == DragonRewardItemStatus.WAIT)//可领取或者等待充值
                {
                    has = true;
                    break;
                }
            }
            return has;
        }
    }

    public List<IapGDS> iapList
    {
        get
        {
            return iap_cfg;
        }
    }

    /// <summary>
    /// 领取第几天的奖励
    /// </summary>
    public int day
    {
        get
        {
            return _day;
        }
    }

    public bool canClaim
    {
        get
        {
            return true;
        }
    }
}
