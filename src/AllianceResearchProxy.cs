using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// The researches of the player's alliance: each one from the alliance research table, at the
/// level the alliance has reached.
/// </summary>
public class AllianceResearchProxy : Proxy
{
    public new const string NAME = "AllianceResearchProxy";
    public const int CMD_ALLIANCE_RESEARCH = 17551;

    /// <summary>
    /// Research id to the alliance's level in it; 0 for every research while the player has no
    /// alliance.
    /// </summary>
    public Dictionary<int, int> levels = new Dictionary<int, int>();

    public AllianceResearchProxy() : base(NAME, null)
    {
    }

    public static AllianceResearchProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AllianceResearchProxy; }
    }

    public void SeedGdsResearchs()
    {
        levels.Clear();
        foreach (AllianceResearchGDS gds in GDSManager.Instance.allianceResearchGDS)
        {
            levels[gds.ID] = 0;
        }
    }

    /// <summary>
    /// Reads the alliance's levels again (research id to level); without an alliance they all
    /// go back to 0.
    /// </summary>
    public void refreshAllianceResearch()
    {
        if (PlayerProxy.Instance.allianceID <= 0)
        {
            SeedGdsResearchs();
            SendNotification(new DefaultNotication("alliance_research_change"));
            return;
        }
        var param = new Dictionary<string, object>();
        param["alliance_id"] = PlayerProxy.Instance.allianceID;
        GKNet.Instance.Send<Dictionary<string, int>>(NetAPI.GAME_SERVER, CMD_ALLIANCE_RESEARCH, param, receive => {
            SeedGdsResearchs();
            foreach (KeyValuePair<string, int> kv in receive)
            {
                levels[System.Convert.ToInt32(kv.Key)] = kv.Value;
            }
            SendNotification(new DefaultNotication("alliance_research_change"));
        });
    }
}
