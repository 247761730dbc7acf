using System.Collections.Generic;
using GKServer;
using UnityEngine;

/// <summary>
/// Asks for the flying-rewards effect from position: the items of rewards, and the item
/// count changes.
/// </summary>
public class OpenRewardsEffectNotication : Notification
{
    public const string NAME = "OpenRewardsEffectNotication";
    public Vector3 position;
    public ApiReceiveRewardsVO rewards;
    public Dictionary<string, int> itemdiffs;

    public OpenRewardsEffectNotication(Vector3 position, ApiReceiveRewardsVO rewards, Dictionary<string, int> itemdiffs) : base(NAME)
    {
        this.position = position;
        this.rewards = rewards;
        this.itemdiffs = itemdiffs;
    }
}
