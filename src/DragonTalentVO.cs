/*
 * Builds one dragon talent's state from its config row and the dragon's server data. The
 * constructor takes the cooldown end from the talent's row in dragon.talent and, when
 * talentEffects holds an entry under the talent id, Parse turns it into one of three nested effect
 * objects chosen by talent type. Display text comes from localization keys built from the id, and
 * lock state comes from the dragon config table. LeftTime, percent, IsActive and IsCoolDown are
 * worked out again from Settings.ServerTime on every read.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using GKServer;

/// <summary>
/// One dragon talent, combining its config row with the dragon's cooldown and active effect from
/// the server.
/// </summary>
public class DragonTalentVO
{
    private DragonTalentGDS gds;
    public DragonVO dragon;
    /// <summary>
    /// Stays 0 when the dragon has no row for this talent, so LeftTime is negative and the talent
    /// is not cooling down.
    /// </summary>
    private int endTime; //天赋使用的截止时间

    public PlayerResource resource;
    public PlayerBuff buff;
    public WareHouseProtect protect;
    
    

    public DragonTalentVO(DragonVO dragon, DragonTalentGDS gds)
    {
        this.gds = gds;
        this.dragon = dragon;
       //下面解析时间
        foreach (var talent in this.dragon.talent)
        {
            // Element 0 holds the talent id and element 3 the cooldown end time; the first
            // matching row wins because of the break.
            if (talent[0] == this.gds.DRAGON_TALENT_ID)
            {
                endTime = Convert.ToInt32(talent[3]);
                break;
            }
        }

        // The null check lets dragons without any effects skip parsing, and the id is turned into
        // a string because effect keys are strings.
        if (this.dragon.talentEffects != null && this.dragon.talentEffects.ContainsKey(this.gds.DRAGON_TALENT_ID.ToString()))
        {
            var rawData = this.dragon.talentEffects[this.gds.DRAGON_TALENT_ID.ToString()];
            Parse(rawData as Dictionary<string, object>);
        }
    }

    public int talent_id
    {
        get
        {
            return gds.DRAGON_TALENT_ID;
        }
    }

    public string icoPath
    {
        get
        {
            return "Textures/Item/dragontalent_" + gds.DRAGON_TALENT_ID + "_ico";
        }
    }


    public string name
    {
        get
        {
            return SELSAVIO.I18N.I18n.T("dragontalent." + gds.DRAGON_TALENT_ID + ".name");
        }
    }

    public string desc
    {
        get
        {
            return SELSAVIO.I18N.I18n.T("dragontalent." + gds.DRAGON_TALENT_ID + ".desc");
        }
    }


    public bool isLock
    {
        get
        {
            // Uses the first dragon config row that unlocks this talent. For example, with
            // unlocking stage 2, a dragon at stage 2 is locked and one at stage 3 is not.
            int stage = GDSManager.Instance.dragonGDS.Find(d => d.STAGE_UNLOCK_TALENT == gds.DRAGON_TALENT_ID).DRAGON_STAGE;
            // Unlocked only once the dragon's stage is beyond the unlocking stage, which is why
            // reqDesc names stage + 1.
            return dragon.stage <= stage;
        }
    }
    
    public string reqDesc
    {
        get
        {
            // Uses the same lookup as isLock, so the stage named in the text is the first one at
            // which the talent unlocks.
            int stage = GDSManager.Instance.dragonGDS.Find(d => d.STAGE_UNLOCK_TALENT == gds.DRAGON_TALENT_ID).DRAGON_STAGE;
            var tempDic = new Dictionary<string, object>();
            tempDic["stage"] = SELSAVIO.I18N.I18n.T("common.dragonstage." + (stage + 1));
            return SELSAVIO.I18N.I18n.T("dragontalent.unlock.stage", tempDic);
        }
    }

    public int LeftTime
    {
        get
        {
            // For example, endTime 5000 and server time 4100 give 900; the result turns negative
            // once the cooldown has passed.
            return endTime - Settings.ServerTime;
        }
    }

    public float percent
    {
        get
        {
            // Fraction of the cooldown already passed, e.g. 3600 cooldown with 900 left gives
            // 0.75; goes above 1 once the cooldown has ended.
            return (gds.USE_COOL_DOWN - LeftTime * 1f) / gds.USE_COOL_DOWN;
        }
    }

    public bool IsActive
    {
        get
        {
            int time = 0;
            // Talent ids outside the three handled types leave time at 0, so they also read as
            // inactive.
            switch ((DragonTalentType)gds.DRAGON_TALENT_ID)
            {
                // The harvest talent has no lasting effect, so it never counts as active.
                case DragonTalentType.HARVEST:
                    time = 0;
                    break;
                case DragonTalentType.GATHERING :
                    if (buff != null)
                    {
                        // buff is only filled by Parse for gathering talents, so it stays null
                        // when the server sent no effect.
                        time = buff.end_time - Settings.ServerTime;
                    }
                    break;
                case DragonTalentType.DEPOT_PROTECT :
                    if (protect != null)
                    {
                        time = protect.end_time - Settings.ServerTime;
                    }
                    break;
            }

            // An effect whose end time equals the current server time already counts as inactive.
            return time > 0;
        }
    }

    public bool IsCoolDown
    {
        get
        {
            // A LeftTime of exactly 0 counts as not cooling down.
            return LeftTime > 0;
        }
    }

    private void Parse(Dictionary<string, object> content)
    {
        Dictionary<string, object> effectObj = null;
        switch ((DragonTalentType)gds.DRAGON_TALENT_ID)
        {
            case DragonTalentType.HARVEST:
                // Indexing the dictionary throws KeyNotFoundException if the server leaves out the
                // key expected for this talent type.
                effectObj = content["player_resource"] as Dictionary<string, object>;
                resource = GetContent<PlayerResource>(effectObj);
                break;
            case DragonTalentType.GATHERING:
                effectObj = content["player_buff"] as Dictionary<string, object>;
                buff = GetContent<PlayerBuff>(effectObj);
                break;
            case DragonTalentType.DEPOT_PROTECT:
                effectObj = content["warehouse_protect"] as Dictionary<string, object>;
                protect = GetContent<WareHouseProtect>(effectObj);
                break;
        }
    }

    private T GetContent<T>(Dictionary<string, object> content)
    {
        // Round-trips through JSON to turn the loosely typed dictionary into the typed class.
        return JsonUtil.ToObject<T>(JsonUtil.ToJson(content));
    }

    /// <summary>
    /// Resource amounts from a harvest effect, filled by GetContent.
    /// </summary>
    public class PlayerResource
    {
        public int wood;
        public int stone;
        public int ore;
        public int food;
    }

    public class PlayerBuff
    {
        public int type;
        public int sub_type;
        public int status;
        public int start_time;
        public int is_show;
        public int end_time;
        public int buff_id;
    }

    public class WareHouseProtect
    {
        public int end_time;
    }
}
