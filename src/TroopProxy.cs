using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The player's troop types and the order they are listed in.
/// </summary>
public class TroopProxy : Proxy
{
    public new const string NAME = "TroopProxy";

    public TroopProxy() : base(NAME, null)
    {
    }

    public static TroopProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as TroopProxy; }
    }

    /// <summary>
    /// A type id is its family times 100 plus its tier (203 is tier 3 of the range). Higher tiers
    /// come first; within a tier, the families in order.
    /// </summary>
    public int SortRules(TroopVO t1, TroopVO t2)
    {
        int tier = (t2.type_id % 100).CompareTo(t1.type_id % 100);
        if (tier != 0)
        {
            return tier;
        }
        return (t1.type_id / 100).CompareTo(t2.type_id / 100);
    }
}
