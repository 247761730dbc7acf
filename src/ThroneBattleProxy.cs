using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The throne of each kingdom as the server last told it, and its kings.
/// </summary>
public class ThroneBattleProxy : Proxy
{
    public new const string NAME = "ThroneBattleProxy";
    public const int CMD_THRONE_INFO = 17501;
    public const int CMD_KING_LIST = 17502;

    private Dictionary<int, ThroneVO> thrones = new Dictionary<int, ThroneVO>();

    public ThroneBattleProxy() : base(NAME, null)
    {
    }

    public static ThroneBattleProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ThroneBattleProxy; }
    }

    /// <summary>
    /// A kingdom the server has not told of has a throne not open yet.
    /// </summary>
    public ThroneVO GetThroneInfoByKid(int kid)
    {
        ThroneVO throne;
        if (!thrones.TryGetValue(kid, out throne))
        {
            throne = new ThroneVO();
            thrones[kid] = throne;
        }
        return throne;
    }

    /// <summary>
    /// The reply holds each kingdom's throne under its kingdom id; the kings already read stay.
    /// The mini map hears of it.
    /// </summary>
    public void GetThroneInfo(Action callback)
    {
        GKNet.Instance.Send<Dictionary<string, ThroneVO>>(NetAPI.GAME_SERVER, CMD_THRONE_INFO, new Dictionary<string, object>(), receive => {
            foreach (KeyValuePair<string, ThroneVO> kv in receive)
            {
                int kid = Convert.ToInt32(kv.Key);
                kv.Value.historyKings = GetThroneInfoByKid(kid).historyKings;
                thrones[kid] = kv.Value;
            }
            SendNotification(new DefaultNotication("throne_tower_change"));
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// The kings of the current kingdom's throne, newest first, under "list".
    /// </summary>
    public void GetKingList(Action callback, NetIndicatorVO indicator = null)
    {
        int kid = GKGameVO.CurrentKid;
        var param = new Dictionary<string, object>();
        param["kid"] = kid;
        // Without an indicator the list is read quietly; the reply hides a shown one.
        if (indicator != null)
        {
            NetIndicatorManager.Instance.ShowIndicator(CMD_KING_LIST, indicator);
        }
        GKNet.Instance.Send<Dictionary<string, List<KingVO>>>(NetAPI.GAME_SERVER, CMD_KING_LIST, param, receive => {
            GetThroneInfoByKid(kid).historyKings = receive["list"];
            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// The peace of the current kingdom's throne has run out: the battle begins, and the throne is
    /// read again from the server.
    /// </summary>
    public void StartThroneBattle()
    {
        ThroneVO throne = GetThroneInfoByKid(GKGameVO.CurrentKid);
        if (throne != null)
        {
            throne.state = ThroneVO.STATE_BATTLE;
        }
        SendNotification(new DefaultNotication("throne_state_change"));
        GetThroneInfo(() => SendNotification(new DefaultNotication("throne_state_change")));
    }
}
