using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;
using GKServer;

/// <summary>
/// The player's own alliance, the alliances the player has applied to, and where the alliance
/// recommends moving the city (next to its leader).
/// </summary>
public class AllianceProxy : Proxy
{
    public new const string NAME = "AllianceProxy";

    /// <summary>
    /// Null while the player has no alliance.
    /// </summary>
    public AllianceVO alliance;

    /// <summary>
    /// Alliance id to the id of the player's application to it.
    /// </summary>
    public Dictionary<string, long> AppliedDictionary = new Dictionary<string, long>();

    /// <summary>
    /// The cell the alliance recommends, set from the leader's position.
    /// </summary>
    public int RecommendX;
    public int RecommendY;

    /// <summary>
    /// The alliance's rallies as the hall of war last listed them, each as the server sends it.
    /// </summary>
    public List<Dictionary<string, object>> warRallies = new List<Dictionary<string, object>>();

    public int RallyCount
    {
        get { return warRallies.Count; }
    }

    public AllianceProxy() : base(NAME, null)
    {
    }

    public static AllianceProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as AllianceProxy; }
    }

    /// <summary>
    /// Null titles and negative counts leave the alliance's titles and counts as they were.
    /// </summary>
    public void SeedAllianceVO(ApiAllianceVO vo, Dictionary<string, long> titleList, int applyCount, int commentCount)
    {
        if (alliance == null)
        {
            alliance = new AllianceVO();
        }
        alliance.Seed(vo, titleList, applyCount, commentCount);
        SendNotification(new DefaultNotication("update_alliance_info"));
    }

    public void ClearAlliance()
    {
        alliance = null;
        AppliedDictionary.Clear();
    }
}
