/*
 * Plays a collect animation for each inventory entry of an OpenRewardsEffectNotication, laying the
 * icons out in a horizontal row centred on the notification's position. When itemdiffs is present
 * the shown amount comes from it, else from the reward value.
 */
using System;

using SELSAVIO.MVC;
using UnityEngine;

public class CollectRewardsEffectCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        OpenRewardsEffectNotication openRewardsEffectNotication = notification as OpenRewardsEffectNotication;
        
        if (openRewardsEffectNotication.rewards.inventory==null)
        {
            return;
        }
       
        float iconInterval = 139 * Utils.getChromeUIRootScale();

        Vector3 itemPos = openRewardsEffectNotication.position;
        // Shifts left by half the row width to centre it. With 3 items and scale 1, the interval
        // is 139 and the icons sit at x−139, x and x+139.
        itemPos.x -= (openRewardsEffectNotication.rewards.inventory.Count - 1) *0.5f * iconInterval;
        foreach (var reward in openRewardsEffectNotication.rewards.inventory)
        {
            // Keys must be numeric strings, since each one is converted to the item id.
            int itemId = Convert.ToInt32(reward.Key);
            string iconPath = ItemProxy.Instance.getGdsItemVO(itemId).getIcoPath();
            Texture2D itemIconTexture = null;

            ItemProxy.Instance.loadItemIconTexture2D(iconPath, (receive) =>
            {
                itemIconTexture = receive;
            }, null);
            
            if (openRewardsEffectNotication.itemdiffs != null)
            {

                // An item missing from itemdiffs gets no effect, but x still advances, so its slot
                // stays empty.
                if (openRewardsEffectNotication.itemdiffs.ContainsKey(reward.Key))
                {
                    Utils.collectionItems(itemPos, itemIconTexture, openRewardsEffectNotication.itemdiffs[reward.Key]);
                }
            }
            else//no diffs
            {
                Utils.collectionItems(itemPos, itemIconTexture, reward.Value);
            }
            itemPos.x += iconInterval;
        }
       
    }
}
