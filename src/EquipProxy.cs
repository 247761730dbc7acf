using System;
using System.Collections.Generic;
using System.Text;
using SELSAVIO.MVC;
using GKClient;
using SELSAVIO.I18N;
using UnityEngine;

/// <summary>
/// The player's equipment and gems: the power of what the player wears, the gems' names and
/// icons, what a gem gains by fusing, and which monster's event drops an equipment group.
/// </summary>
public class EquipProxy : Proxy
{
    public new const string NAME = "EquipProxy";

    /// <summary>
    /// The power of each piece the player wears, by its id, as the worn list last came.
    /// </summary>
    public Dictionary<string, long> onEquipmentPower = new Dictionary<string, long>();

    public EquipProxy() : base(NAME, null)
    {
    }

    public static EquipProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as EquipProxy; }
    }

    public long equipmentsPower()
    {
        long power = 0;
        foreach (long p in onEquipmentPower.Values)
        {
            power += p;
        }
        return power;
    }

    /// <summary>
    /// A gem's icon is its item's icon; like an item's, the default comes first.
    /// </summary>
    public void loadGemIconTexture2D(ItemGDS itemGDS, Action<Texture2D> callback, UnityEngine.Object obj = null)
    {
        ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(itemGDS.ICON_NAME), callback, obj);
    }

    /// <summary>
    /// A piece of equipment's icon, "equip_&lt;id&gt;" among the item icons.
    /// </summary>
    public void loadEquipIconTexture2D(EquipVO vo, Action<Texture2D> callback, UnityEngine.Object obj = null)
    {
        ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath("equip_" + vo.ID), callback, obj);
    }

    public Texture2D loadIcoBGTexture(EquipVO vo)
    {
        return ItemProxy.Instance.loadItemDefaultBGIcon();
    }

    /// <summary>
    /// Shows the socket mark beside the icon, adding it the first time.
    /// </summary>
    public void setEquipInlay(EquipMainTypeConstants type, EquipVO vo, UITexture ico)
    {
        EquipInlay inlay = ico.transform.parent.GetComponentInChildren<EquipInlay>();
        if (inlay == null)
        {
            inlay = new GameObject("inlay").AddComponent<EquipInlay>();
            inlay.transform.parent = ico.transform.parent;
        }
        inlay.gameObject.SetActive(true);
    }

    /// <summary>
    /// The gem's item name; "gem.&lt;id&gt;.name" for a gem the item table lacks.
    /// </summary>
    public string getGemName(EquipGemVO vo)
    {
        return I18n.T(vo.itemGDS != null ? vo.itemGDS.NAME : "gem." + vo.ID + ".name");
    }

    /// <summary>
    /// The name of the gem's class, "gem.class.&lt;class&gt;"; empty for no gem.
    /// </summary>
    public string getGemClassName(EquipGemGDS gds)
    {
        return gds == null ? string.Empty : I18n.T("gem.class." + gds.GEM_CLASS);
    }

    /// <summary>
    /// The monster whose event drops the equipment group; 0 when none does.
    /// </summary>
    public int getActivityMonsterID(string equipGroup)
    {
        foreach (MonsterGDS monster in GDSManager.Instance.monsterGDS.Values)
        {
            if (monster.EQUIP_GROUP == equipGroup)
            {
                return monster.ID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Three parallel lists, a line per property either gem has: its name, the value now and the
    /// value after fusing (0 where a gem lacks it); percents show one decimal.
    /// </summary>
    public StringBuilder[] diffGemBuffsString(float[][] from, float[][] to)
    {
        List<int> types = new List<int>();
        foreach (float[][] buffs in new[] { from, to })
        {
            foreach (float[] buff in buffs)
            {
                if ((int)buff[0] > 0 && !types.Contains((int)buff[0]))
                {
                    types.Add((int)buff[0]);
                }
            }
        }
        StringBuilder[] sbs = { new StringBuilder(), new StringBuilder(), new StringBuilder() };
        foreach (int type in types)
        {
            string suffix = PropertyProxy.Instance.getPercent(type) == 0 ? "%" : string.Empty;
            sbs[0].Append(Utils.getPropertyName(type)).Append("\n");
            sbs[1].Append(string.Format("{0:N1}", BuffValue(from, type))).Append(suffix).Append("\n");
            sbs[2].Append(string.Format("{0:N1}", BuffValue(to, type))).Append(suffix).Append("\n");
        }
        return sbs;
    }

    private static float BuffValue(float[][] buffs, int type)
    {
        foreach (float[] buff in buffs)
        {
            if ((int)buff[0] == type)
            {
                return buff[1];
            }
        }
        return 0;
    }
}
