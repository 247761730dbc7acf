using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's property bonuses (属性加成): each source (a dragon skill, ...) adds a percent to a
/// PropertyConstants value, and a base value read through here gets every bonus on that property.
/// </summary>
public class PropertyProxy : Proxy
{
    public new const string NAME = "PropertyProxy";

    // property -> source -> effect id (a skill id, ...) -> percent.
    private Dictionary<PropertyConstants, Dictionary<PropertySourceConstants, Dictionary<int, float>>> effects =
        new Dictionary<PropertyConstants, Dictionary<PropertySourceConstants, Dictionary<int, float>>>(new PropertyConstantsComparer());

    public PropertyProxy() : base(NAME, null)
    {
    }

    public static PropertyProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PropertyProxy; }
    }

    /// <summary>
    /// Sets the bonus that effect id gives at this level, replacing what its earlier level gave.
    /// For a dragon skill the id is the skill and the level its star; the skill table names the
    /// property and the percent. A rune group (one active at a time) gives every bonus of its row
    /// in the rune table and takes away the group before it.
    /// </summary>
    public void addUpdateEffect(int effectId, int level, PropertySourceConstants source)
    {
        switch (source)
        {
            case PropertySourceConstants.DRAGON_SKILL:
                DragonSkillGDS gds = GDSManager.Instance.dragonSkillGDS.Find(s => s.DRAGON_SKILL_ID == effectId && s.DRAGON_SKILL_STAR == level);
                if (gds == null)
                {
                    return;
                }
                float[] effect = JsonUtil.ToObject<float[]>(gds.SKILL_EFFECT);
                SetEffect((PropertyConstants)(int)effect[0], source, effectId, effect[1]);
                break;
            case PropertySourceConstants.RUNE:
                foreach (var bySource in effects.Values)
                {
                    bySource.Remove(source);
                }
                RuneGDS rune = GDSManager.Instance.runeGDS.Find(r => r.ID == effectId);
                if (rune != null)
                {
                    foreach (float[] e in JsonUtil.ToObject<float[][]>(rune.EFFECT))
                    {
                        AddEffect((PropertyConstants)(int)e[0], source, effectId, e[1]);
                    }
                }
                break;
        }
        SendNotification(new DefaultNotication("property_change"));
    }

    private void SetEffect(PropertyConstants property, PropertySourceConstants source, int effectId, float percent)
    {
        // An effect moves with its id: a skill that now raises another property leaves the old one.
        foreach (var bySource in effects.Values)
        {
            Dictionary<int, float> ids;
            if (bySource.TryGetValue(source, out ids))
            {
                ids.Remove(effectId);
            }
        }
        AddEffect(property, source, effectId, percent);
    }

    private void AddEffect(PropertyConstants property, PropertySourceConstants source, int effectId, float percent)
    {
        Dictionary<PropertySourceConstants, Dictionary<int, float>> sources;
        if (!effects.TryGetValue(property, out sources))
        {
            sources = new Dictionary<PropertySourceConstants, Dictionary<int, float>>(new PropertySourceConstantsComparer());
            effects[property] = sources;
        }
        Dictionary<int, float> values;
        if (!sources.TryGetValue(source, out values))
        {
            values = new Dictionary<int, float>();
            sources[source] = values;
        }
        values[effectId] = percent;
    }

    /// <summary>
    /// The summed percent of every bonus on the property.
    /// </summary>
    private float GetPercentSum(PropertyConstants property)
    {
        float sum = 0;
        Dictionary<PropertySourceConstants, Dictionary<int, float>> sources;
        if (effects.TryGetValue(property, out sources))
        {
            foreach (var values in sources.Values)
            {
                foreach (float v in values.Values)
                {
                    sum += v;
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// The base value with the property's bonuses on it: 100 with +20% and +5% gives 125.
    /// </summary>
    public float GetProperty(PropertyConstants property, float baseValue)
    {
        return baseValue + GetAbsBuff(property, baseValue);
    }

    /// <summary>
    /// What the bonuses add to the base value: 100 with +25% gives 25.
    /// </summary>
    public float GetAbsBuff(PropertyConstants property, float baseValue)
    {
        return baseValue * GetPercentSum(property) / 100f;
    }

    /// <summary>
    /// 0 when the property's bonuses are percents (every property is); 1 for a type that names no
    /// property, whose value shows bare.
    /// </summary>
    public int getPercent(int type)
    {
        return Enum.IsDefined(typeof(PropertyConstants), type) ? 0 : 1;
    }

    public PropertyConstants GetProperyEnum(int key)
    {
        return (PropertyConstants)key;
    }
}
