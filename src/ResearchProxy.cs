using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's research: the level reached in each research, and the power it gives.
/// </summary>
public class ResearchProxy : Proxy
{
    public new const string NAME = "ResearchProxy";

    /// <summary>
    /// Research id to the level the player has reached.
    /// </summary>
    public Dictionary<int, int> levels = new Dictionary<int, int>();

    public ResearchProxy() : base(NAME, null)
    {
    }

    public static ResearchProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ResearchProxy; }
    }

    /// <summary>
    /// Each research's POWER per level times the level reached.
    /// </summary>
    public long researchPower()
    {
        long power = 0;
        foreach (KeyValuePair<int, int> kv in levels)
        {
            ResearchGDS gds;
            if (GDSManager.Instance.researchGDS.TryGetValue(kv.Key.ToString(), out gds))
            {
                power += (long)gds.POWER * kv.Value;
            }
        }
        return power;
    }
}
