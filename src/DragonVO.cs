/*
 * Client-side model of the player's dragon. Seed copies a DragonInfoApi reply into fields and
 * registers skill effects with PropertyProxy, and the properties derive UI values from those
 * fields plus the dragonGDS config table. The level-keyed row is cached in _gds and cleared when
 * Seed sees a new level, while stage-keyed values look the table up on every read. These include
 * limitLevel and the upgrade, talent and stone properties. Timers are stored as server end times
 * and turned into remaining seconds against Settings.ServerTime. DragonSkill wraps one skill
 * config row for a given dragon and reads the dragon's skill array to find its current star.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GKServer;
using GKClient;
using SELSAVIO.I18N;

public class DragonVO : GKClientVO
{
    public DragonStatus status;
    private int endTime;
    private int touchEndTime;
    private int talkEndTime;
    private string _name;
    private int _loveValue;
    private int _maxLoveValue;
    private int _power;
    private List<int[]> ids;
    private int[][] travelRewards;
    private int _have_summon_rewards;
    public long[][] talent;
    private int stage_status; //成长阶段
    public long stage_jw_id; //加速任务
    public int stage;
    public int[][] skill;
    private int start_time;
    private int dragon_type;
    private long dragon_id;
    private int xp;     // 经验值
    public Dictionary<string, object> talentEffects;
    private DragonTravalRewardStatus travalRewardStatus;
    
    #region 属性
    private DragonGDS _gds;

    /// <summary>
    /// Lazily finds the config row whose DRAGON_LEVEL equals level. If no row matches, the cache
    /// stays null and the search is repeated on each read.
    /// </summary>
    private DragonGDS GDS 
    {
        get
        {
            if (_gds == null)
            {
                _gds = GDSManager.Instance.dragonGDS.Find(g => g.DRAGON_LEVEL == level);
            }

            return _gds;
        }
    }

    public int playerId;
    public int level;
    #endregion

    //解析
    public void Seed(DragonInfoApi info)
    {
        travalRewardStatus = (DragonTravalRewardStatus)info.travel_reward_status;
        travelRewards = info.travel_reward;
        touchEndTime = info.touch_cd_end_time;
        talkEndTime = info.talk_cd_end_time;
        talent = info.talent;             //info.talent返回的格式[[TALENT_ID, STAGE, TALENT_UPGRADE_STATUS, TALENT_ACTIVE_END_TIME]]
        status = (DragonStatus)info.state;
        stage_status = info.stage_status; //成长阶段
        stage_jw_id = info.stage_jw_id;   //加速任务
        stage = info.stage;
        skill = info.skill;
        _power = info.power;
        _name = info.name;
        _maxLoveValue = info.max_friendship;
        start_time = info.job_start_time;
        endTime = info.job_end_time;
        _have_summon_rewards = info.have_summon_rewards;
        _loveValue = info.friendship;
        dragon_type = info.dragon_type;
        dragon_id = info.dragon_id;
        xp = info.exp;

        // 当前等级和info.level不同步的话
        if (level != info.level)
        {
            level = info.level;
            _gds = null;
        }
        // Each skill entry is [skillId, star], and the effect is registered at star + 1, the same
        // offset skillBonusDic applies.
        if (skill != null)
        {
            foreach (var s in skill)
            {
                PropertyProxy.Instance.addUpdateEffect(s[0], s[1] + 1, PropertySourceConstants.DRAGON_SKILL);
            }
        }
        talentEffects = info.talent_apply_effects;
    }

    // 龙技能和对应的技能等级 Dictionary<int, int> (龙技能1~5, 技能等级1)
    public Dictionary<int, int> skillBonusDic
    {
        get
        {
            var dic = new Dictionary<int, int>();
            // Requires skill to be non-null and its ids to be unique, since Dictionary.Add throws
            // on a duplicate key. For example, [[109, 0]] gives {109: 1}.
            foreach (var s in skill)
            {
                dic.Add(s[0], s[1]+1);  //比如{109, 1}说明{技能Id, 技能等级}
            }
            return dic;
        }
    }

    /// <summary>
    /// 当前等级经验
    /// </summary>
    public int currentXP
    {
        get
        {
            return xp;
        }
    }

    public int maxXP
    {
        get
        {
            // The current level's DRAGON_EXP comes from the cached row; reading it when no row
            // matches level throws.
            return GDS.DRAGON_EXP;
        }
    }

    public string icoXp
    {
        get
        {
            return string.Empty;
        }
    }

    public string icoSoul
    {
        get
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 拥有碎片
    /// </summary>
    public int soulStoreCount
    {
        get
        {
            // Both soul stone counts come from NextNeedUpgradeItem, which parses the stone
            // requirement for the current stage's top level. This one returns how many of that
            // item the player owns.
            return ItemProxy.Instance.getPlayerItemCount(NextNeedUpgradeItem.id);
        }
    }

    /// <summary>
    /// 所需要的碎片
    /// </summary>
    public int maxSoulStoreCount
    {
        get
        {
            return NextNeedUpgradeItem.count;
        }
    }

    public string soulStoreName
    {
        get
        {
            ItemVO itemVO = new ItemVO(ItemProxy.ID_DRAGON_SOUL_STONE);
            return itemVO.name;
        }
    }

    public string soulStoreDesc
    {
        get
        {
            ItemVO itemVO = new ItemVO(ItemProxy.ID_DRAGON_SOUL_STONE);
            return itemVO.desc;
        }
    }

    public int touchPoint 
    {
        get
        {
            // Friendship gained per touch, and per talk below, comes from the level row, with 0
            // used when no row matches level.
            return GDS == null ? 0 : GDS.TOUCH_ADD_CLOSE;
        }
    }

    public int talkPoint
    {
        get
        {
            return GDS == null ? 0 : GDS.DIALOG_ADD_CLOSE;
        }
    }

    public bool IsPaymentCall
    {
        get 
        {
             // The server sends pending summon rewards as the integer 1; changePrepare clears the
             // flag to 0 locally.
             return _have_summon_rewards == 1;
        }
    }

    public DragonTravalRewardStatus TravalRewardStatus { get { return travalRewardStatus; } }

    #region 隐藏或者影藏（有建筑过后）
    public bool HaveBuilding
    {
        get
        {
            return true;
        }
    }
    #endregion

    
    public bool IsNotOpen
    {
        get
        {
            return status == DragonStatus.NONE;
        }
    }
    
    public bool IsEgg
    {
        get
        {
            return status == DragonStatus.EGG;
        }
    }

    public bool IsDragon
    {
        get
        {
            // Only IDLE and TRAVALING count as a hatched dragon; NONE, EGG and PREPARE have their
            // own checks.
            return status == DragonStatus.IDLE || status == DragonStatus.TRAVALING;
        }
    }

    /// <summary>
    /// 改变到准备形态
    /// </summary>
    public void changePrepare()
    {
        // Only an egg moves to PREPARE. The local summon-reward flag is cleared and
        // update_dragon_gift is sent, so listeners can refresh without waiting for a new server
        // reply.
        if (IsEgg)
        {
            status = DragonStatus.PREPARE;
            _have_summon_rewards = 0;
            DragonProxy.Instance.SendNotification(new DefaultNotication("update_dragon_gift"));
        }
    }

    public bool IsPrePare
    {
        get
        {
            return status == DragonStatus.PREPARE;
        }
    }

    public int bornTime
    {
        get
        {
            // Gives the seconds left until job_end_time, which turn negative once it has passed,
            // so HasBornTime is true at zero or below. travalTime computes the same value from the
            // same field.
            return endTime - Settings.ServerTime;
        }
    }

    public bool HasBornTime
    {
        get
        {
            return bornTime <= 0;
        }
    }

    public int upgradeTime
    {
        get
        {
            // Looks up the row for limitLevel, the top level of the current stage, and reads its
            // stage-up time; the read throws if no row matches.
            return GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_NEED_TIME;
        }
    }

    public int upgradeGold
    {
        get
        {
            int seconds = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_NEED_TIME;
            // The stage-up seconds are converted to gold by res2Gold, passed through
            // getDiscountGold, then floored to an int.
            return Utils.floorToInt(Utils.getDiscountGold(Utils.res2Gold("Time", seconds)));
        }
    }

    public string talentName
    {
        get
        {
            // Uses the talent unlocked by the current stage's top-level row. Keys are built as
            // dragontalent.<id>.name and .desc, so id 5 gives dragontalent.5.name.
            int talentId = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_UNLOCK_TALENT;

            return I18n.T("dragontalent." + talentId + ".name", null);
        }
    }

    public string talentDesc
    {
        get
        {
            int talentId = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_UNLOCK_TALENT;
            return I18n.T("dragontalent." + talentId + ".desc", null);
        }
    }

    public string talentIco
    {
        get
        {
            int talentId = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_UNLOCK_TALENT;
            return "Textures/Item/dragontalent_" + talentId + "_ico";
        }
    }

    public DragonTalentVO talentVO
    {
        get
        {
            // Returns null when GetTalentList has no entry with this talent id.
            int talentId = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel).STAGE_UNLOCK_TALENT;
            var talentList = GetTalentList();
            return talentList.Find(t => t.talent_id == talentId);
        }
    }


    public string DragonTypeName
    {
        get
        {
            // The localized type name is keyed by the cached level row's DRAGON_TYPE, as
            // dragon.<type>.name.
            return I18n.T("dragon." + GDS.DRAGON_TYPE + ".name", null); 
        }
    }
    
    public int GetLevelByStage(int stage)
    {
        // FindAll keeps table order and the last row's level is taken as the stage's top level, so
        // this relies on rows being ordered by level within a stage. An empty result throws.
        var list = GDSManager.Instance.dragonGDS.FindAll(d => d.DRAGON_STAGE == stage);
        return list[list.Count-1].DRAGON_LEVEL;
    }

    public ItemVO NextNeedUpgradeItem
    {
        get
        {
            var gds = GDSManager.Instance.dragonGDS.Find(d => d.DRAGON_LEVEL == limitLevel);
            string itemString = gds.STAGE_NEED_DRAGON_STONE;
            // Strips braces and brackets, splits on commas, and takes the first two values as item
            // id and count. For example, "[[2001,10]]" becomes id 2001 and count 10.
            string[] strs = itemString.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(new char[] { ',' });
            return new ItemVO(Convert.ToInt32(strs[0]), Convert.ToInt32(strs[1]));
        }
    }

    public string name
    {
        get
        {
            if (string.IsNullOrEmpty(_name))
            {
                return I18n.T("dragon.default.name");
            }
            return _name;
        }
    }

    public string stageName
    {
        get
        {
            // Stage names use the common.dragonstage.<n> key. At stage 2 this reads
            // common.dragonstage.2, and nextStageName reads common.dragonstage.3.
            return I18n.T("common.dragonstage." + stage);
        }
    }

    public string nextStageName
    {
        get
        {
            return I18n.T("common.dragonstage." + (stage+1));
        }
    }

    public int nextLimitLevel
    {
        get
        {
            // Gives the top level of the next stage, found the same way as limitLevel.
            var list = GDSManager.Instance.dragonGDS.FindAll(d => d.DRAGON_STAGE == stage + 1);
            return list[list.Count - 1].DRAGON_LEVEL;
        }
    }

    public bool hasMaxStage
    {
        get
        {
            int count = GDSManager.Instance.dragonGDS.Count;
            // Compares stage with the last table row's stage plus one. For example, if the last
            // row has stage 4, this is true only when stage is 5.
            return stage == GDSManager.Instance.dragonGDS[count-1].DRAGON_STAGE + 1;
        }
    }

    public int limitLevel
    {
        get
        {
            var list = GDSManager.Instance.dragonGDS.FindAll(d => d.DRAGON_STAGE == stage);
            return list[list.Count - 1].DRAGON_LEVEL;
        }
    }

    public int preLimitLevel
    {
        get
        {
            var list = GDSManager.Instance.dragonGDS.FindAll(d => d.DRAGON_STAGE == (stage - 1));
            // FindAll returns an empty list rather than null, so a stage with no preceding rows,
            // such as stage 1, yields 0 instead of throwing.
            if (list == null || list.Count == 0)
                return 0;
            return list[list.Count - 1].DRAGON_LEVEL;
        }
    }

    public bool hasMaxLevel
    {
        get
        {
            // Treats the row count as the highest level, which holds only if the table has one row
            // per level starting at 1.
            return level >= GDSManager.Instance.dragonGDS.Count;
        }
    }

    public bool HasMaxLimitLevel
    {
        get
        {
            // True once level reaches the top level configured for the current stage.
            return level >= limitLevel;
        }
    }

    public bool IsStaging
    {
        get
        {
            // stage_status is compared with 1 here and with 2 in IsStagingNeedConfirm; any other
            // value makes both false.
            return stage_status == 1;
        }
    }

    public bool HasPlayerLevel 
    {
        get 
        {
            // True when the dragon's level is equal to or higher than the player's own level.
            return level >= PlayerProxy.Instance.playerVO.level;
        }
    }

    public int travalTime
    {
        get
        {
            return endTime - Settings.ServerTime;
        }
    }

    public bool IsTravaling
    {
        get
        {
            // Needs both the TRAVALING state and time left on the shared end timer, so a trip
            // whose end time has passed reads as not travelling even before the next Seed.
            return status == DragonStatus.TRAVALING && travalTime > 0;
        }
    }

    public List<int[]> travelItemIds
    {
        get
        {
            // Rebuilds and reassigns the ids field on every read. An idle dragon with PENDING
            // travel rewards shows the server's reward list; otherwise the list parsed from the
            // dragon_traval_items config is used. From each entry only indexes 1 and 2 are kept,
            // as a pair.
            ids = new List<int[]>();
            int[][] travelitems = null;
            if(IsIdle && TravalRewardStatus == DragonTravalRewardStatus.PENDING)
            {
                travelitems = travelRewards;
            }
            else
            {
                string csv = Utils.ParseCSVArray(GameConfigGDS.dragon_traval_items);
                travelitems = JsonUtil.ToObject<int[][]>(csv);
            }

            if (travelitems != null && travelitems.Length > 0)
            {
                foreach (var item in travelitems)
                {
                    ids.Add(new int[] { item[1], item[2] });
                }
            }
            return ids;
        }
    }

    /// <summary>
    /// 龙的好感度
    /// </summary>
    public int loveValue
    {
        get
        {
            // The server's friendship value, as the last reply gave it.
            return _loveValue;
        }
    }

    /// <summary>
    /// 摸摸龙剩余的时间
    /// </summary>
    public int touchTime
    {
        get
        {
            // Gives the remaining cooldown seconds, which are zero or negative once the end time
            // has passed; talkTime works the same way.
            return touchEndTime - Settings.ServerTime;
        }
    }

    /// <summary>
    /// 对话剩余的时间
    /// </summary>
    public int talkTime
    {
        get
        {
            return talkEndTime - Settings.ServerTime;
        }
    }

    /// <summary>
    /// 好感度是否满了
    /// </summary>
    public bool LoveFull
    {
        get
        {
            return loveValue >= maxLoveValue;
        }
    }

    /// <summary>
    /// 最大好感度
    /// </summary>
    public int maxLoveValue
    {
        get
        {
            return _maxLoveValue;
        }
    }

    public int power
    {
        get
        {
            return _power;
        }
    }

    public long id
    {
        get
        {
            return dragon_id;
        }
    }

    public bool IsTransforming
    {
        get
        {
            return false;
        }
    }

    public bool IsStagingNeedConfirm
    {
        get
        {
            return stage_status == 2;
        }
    }

    public bool _isEgg = false;

    /// <summary>
    /// 孵化出来
    /// </summary>
    public void transform()
    {
        _isEgg = false;
    }

    public bool IsIdle
    {
        get
        {
            return status == DragonStatus.IDLE;
        }
    }

    public List<DragonTalentVO> GetTalentList()
    {
        List<DragonTalentVO> list = new List<DragonTalentVO>();
        foreach (DragonTalentGDS talent in GDSManager.Instance.dragonTalentGDS)
        {
            // A talent is listed only if some dragon config row unlocks it through
            // STAGE_UNLOCK_TALENT, and each DragonTalentVO is built with this dragon.
            if (GDSManager.Instance.dragonGDS.Find(d => d.STAGE_UNLOCK_TALENT == talent.DRAGON_TALENT_ID) != null)
            {
                list.Add(new DragonTalentVO(this, talent));
            }
        }
        return list;
    }

    /// <summary>
    /// 技能列表
    /// </summary>
    public List<DragonSkill> GetDragonSkillList()
    {
        List<DragonSkill> list = new List<DragonSkill>();
        foreach (var skill in GDSManager.Instance.dragonSkillGDS)
        {
            // dragonSkillGDS has one row per skill star, so only the first row seen for each
            // DRAGON_SKILL_ID is kept. Each check scans the list built so far.
            if (list.Find(s => s.gds.DRAGON_SKILL_ID == skill.DRAGON_SKILL_ID) == null)
            {
                list.Add(new DragonSkill(this, skill));
            }
        }

        return list;
    }
}

/// <summary>
/// Wraps the first config row of one skill for a specific dragon. Star-dependent values are looked
/// up again by DRAGON_SKILL_ID together with the dragon's current star.
/// </summary>
public class DragonSkill
{
    public DragonSkillGDS gds;
    public string unlockDesc;  // 技能功能含义
    private DragonVO dragon;

    public DragonSkill(DragonVO dragon, DragonSkillGDS gds)
    {
        this.dragon = dragon;
        this.gds = gds;
    }

    public bool IsLock
    {
        get
        {
            // Finds the dragon level whose LEVEL_UNLOCK_SKILL matches this row's ID for the same
            // dragon type. The skill is locked while the dragon is below that level, and
            // IsUnLocking is true exactly at it.
            int level = GDSManager.Instance.dragonGDS.Find(d => d.LEVEL_UNLOCK_SKILL == gds.ID && d.DRAGON_TYPE == gds.DRAGON_TYPE).DRAGON_LEVEL;
            return level > dragon.level;
        }
    }

    public bool IsUnLocking
    {
        get
        {
            int level = GDSManager.Instance.dragonGDS.Find(d => d.LEVEL_UNLOCK_SKILL == gds.ID && d.DRAGON_TYPE == gds.DRAGON_TYPE).DRAGON_LEVEL;
            return level == dragon.level;
        }
    }

    public string name
    {
        get
        {
            return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".name");
        }
    }

    public string desc
    {
        get
        {
            return I18n.T("dragonskill." + gds.DRAGON_SKILL_ID + ".desc");
        }
    }

    public string ico
    {
        get
        {
            // The icon name offsets the skill id by 99, so id 101 gives skill_2.
            return "skill_" + (gds.DRAGON_SKILL_ID - 99);
        }
    }

    public string effectName
    {
        get
        {
            // The first parsed value of SKILL_EFFECT is the property key passed to
            // getPropertyName.
            string[] strs = gds.SKILL_EFFECT.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(new char[] { ',' });
            int key = Convert.ToInt32(strs[0]);
            int value = Convert.ToInt32(strs[1]);
            return Utils.getPropertyName(key);
        }
    }

    public float effectValue(int star)
    {
        // Reads the effect row for the requested star and returns its second number; the read
        // throws if that star has no row.
        string effect = GDSManager.Instance.dragonSkillGDS.Find(s => s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID && s.DRAGON_SKILL_STAR == star).SKILL_EFFECT;
        string[] strs = effect.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(new char[] { ',' });
        return Convert.ToSingle(strs[1]);
    }

    public Dictionary<int, float> buffDic
    {
        get 
        {
            Dictionary<int, float> dic = new Dictionary<int, float>();
            // Builds a single-entry map from the property key to the value at the current Star.
            // For example, "{[3,1.5]}" gives {3: 1.5}.
            string effect = GDSManager.Instance.dragonSkillGDS.Find(s => s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID && s.DRAGON_SKILL_STAR == Star).SKILL_EFFECT;
            string[] strs = effect.Replace("{", string.Empty).Replace("}", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Split(new char[] { ',' });
            dic[Convert.ToInt32(strs[0])] = Convert.ToSingle(strs[1]);
            return dic;
        }
    } 

    public string GetReqDesc()
    {
        int level = GDSManager.Instance.dragonGDS.Find(d => d.LEVEL_UNLOCK_SKILL == gds.ID && d.DRAGON_TYPE == gds.DRAGON_TYPE).DRAGON_LEVEL;
        return string.Format(I18n.T("common.level.value"), level);
    }

    /// <summary>
    /// 下一级要消耗的技能石
    /// </summary>
    public ItemVO NeedSkillStone
    {
        get
        {
            // The cost comes from the row for Star + 1, so at the top star there is no row to
            // read; check HasMaxStar first.
            string itemString = GDSManager.Instance.dragonSkillGDS.Find(s => s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID && s.DRAGON_SKILL_STAR == Star+1).NEED_SKILL_STONE;
            string[] strs = itemString.Replace("{", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty).Replace("}", string.Empty).Split(new char[] { ',' });
            int itemId = Convert.ToInt32(strs[0]);
            int itemCount = Convert.ToInt32(strs[1]);
            return new ItemVO(itemId, itemCount);
        }
    }

    /// <summary>
    /// 技能当前等级
    /// </summary>
    public int Star
    {
        get
        {
            // Star is the second value of the matching [skillId, star] entry, or 0 when the skill
            // is absent. This raw server value is one less than the level Seed registers.
            int[][] skills = dragon.skill;
            int star = 0;

            //龙技能gds和龙等级绑定，而刚刚孵化的时候，等级为1，没有skillId这项[]，为空
            foreach (var ss in skills)
            {
                if (ss[0] == gds.DRAGON_SKILL_ID)
                {
                    star = ss[1];
                    break;
                }
            }
            return star;
        }
    }

    /// <summary>
    /// 技能是否满级
    /// </summary>
    public bool HasMaxStar
    {
        get
        {
            int maxStar = GDSManager.Instance.dragonSkillGDS.FindAll(s => s.DRAGON_SKILL_ID == gds.DRAGON_SKILL_ID).Count;
            // Stars run from 0 to the row count minus 1, so with 5 rows for a skill, star 4 is the
            // maximum.
            return Star >= maxStar - 1;
        }
    }
}
