using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The login chests: a chest for logging in on so many days, opened with its key item.
/// </summary>
public class ActivityLoginProxy : Proxy
{
    public new const string NAME = "ActivityLoginProxy";
    public const int CMD_CHEST_LIST = 17521;
    public const int CMD_UNLOCK_CHEST = 17522;

    /// <summary>
    /// Each chest type to its state (0 locked, 1 can open, 2 opened), from "list" in the reply.
    /// </summary>
    public Dictionary<string, int> chests = new Dictionary<string, int>();

    public ActivityLoginProxy() : base(NAME, null)
    {
    }

    public static ActivityLoginProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ActivityLoginProxy; }
    }

    public void GetLoginChestList(Action callback)
    {
        GKNet.Instance.Send<Dictionary<string, Dictionary<string, int>>>(NetAPI.GAME_SERVER, CMD_CHEST_LIST, new Dictionary<string, object>(), receive => {
            Dictionary<string, int> list;
            chests = receive.TryGetValue("list", out list) && list != null ? list : new Dictionary<string, int>();
            SendNotification(new DefaultNotication("login_chest_change"));
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Opens a chest with the key item; the reply holds the player's new item counts
    /// ("inventory") and the chests' states ("list").
    /// </summary>
    public void UnLockChest(int chestType, int itemId, Action callback, Action error)
    {
        var param = new Dictionary<string, object>();
        param["chest_type"] = chestType;
        param["item_id"] = itemId;
        GKNet.Instance.Send1<Dictionary<string, Dictionary<string, int>>>(NetAPI.GAME_SERVER, CMD_UNLOCK_CHEST, param, receive => {
            Dictionary<string, int> part;
            if (receive.TryGetValue("list", out part) && part != null)
            {
                chests = part;
            }
            if (receive.TryGetValue("inventory", out part))
            {
                ItemProxy.Instance.ChangePlayerItems(part);
            }
            SendNotification(new DefaultNotication("login_chest_change"));
            if (callback != null)
            {
                callback();
            }
        }, error);
    }
}
