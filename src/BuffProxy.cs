using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

/// <summary>
/// The buffs: one per buff sub type, from the buff table, each on or off for the player.
/// </summary>
public class BuffProxy : Proxy
{
    public new const string NAME = "BuffProxy";

    private List<BuffVO> buffs = new List<BuffVO>();

    public BuffProxy() : base(NAME, null)
    {
    }

    public static BuffProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as BuffProxy; }
    }

    /// <summary>
    /// One buff, off, for each sub type the buff table has; the player's buffs are set on them
    /// after.
    /// </summary>
    public void SeedGdsBuffs()
    {
        buffs.Clear();
        foreach (BuffGDS gds in GDSManager.Instance.buffGDS)
        {
            if (buffs.Find(b => b.subType == gds.SUBTYPE) == null)
            {
                buffs.Add(new BuffVO { id = gds.ID, subType = gds.SUBTYPE });
            }
        }
    }

    public List<BuffVO> getAllPlayerBuffs()
    {
        return buffs;
    }

    /// <summary>
    /// The name of a buff sub type, e.g. "buff.101.name" in the texts.
    /// </summary>
    public string getBuffName(int subType)
    {
        return I18n.T("buff." + subType + ".name");
    }
}
