using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The alliance's news the player has not looked at yet (rallies, help asked, members, gifts,
/// comments, buildings), counted by kind, for the alliance icon.
/// </summary>
public class AllianceTipProxy : Proxy
{
    public new const string NAME = "AllianceTipProxy";
    public const int CMD_TIP_LIST = 17041;

    private long allianceId;
    private Dictionary<AllianceTipConstants, int> tips = new Dictionary<AllianceTipConstants, int>();

    public AllianceTipProxy() : base(NAME, null)
    {
    }

    public static AllianceTipProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AllianceTipProxy; }
    }

    public bool HaveTips
    {
        get
        {
            foreach (int count in tips.Values)
            {
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 0 for another alliance than the one the counts are of.
    /// </summary>
    public int GetTipCountByType(long allianceID, AllianceTipConstants type)
    {
        int count;
        if (allianceID != allianceId || !tips.TryGetValue(type, out count))
        {
            return 0;
        }
        return count;
    }

    /// <summary>
    /// Every kind's count: the reply holds the alliance under "alliance_id" and the counts by kind
    /// under "tips".
    /// </summary>
    public void GetTipList()
    {
        RequestTips(new Dictionary<string, object>(), true);
    }

    /// <summary>
    /// The server told that news of one kind came: that kind's count is read again.
    /// </summary>
    public void UpdateAllianceTip(AllianceTipConstants type)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param["type"] = (int)type;
        RequestTips(param, false);
    }

    private void RequestTips(Dictionary<string, object> param, bool all)
    {
        GKNet.Instance.Send<TipListReply>(NetAPI.GAME_SERVER, CMD_TIP_LIST, param, receive => {
            if (all || receive.alliance_id != allianceId)
            {
                tips.Clear();
            }
            allianceId = receive.alliance_id;
            if (receive.tips != null)
            {
                foreach (KeyValuePair<string, int> kv in receive.tips)
                {
                    tips[(AllianceTipConstants)Convert.ToInt32(kv.Key)] = kv.Value;
                }
            }
            SendNotification(new DefaultNotication("update_notice_tip"));
        });
    }

    public class TipListReply
    {
        public long alliance_id;
        public Dictionary<string, int> tips;
    }
}
