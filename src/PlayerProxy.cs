/*
 * Keeps the local player's state in one PlayerVO and exposes it through properties that other code
 * reads for display, costs and checks. Server payloads enter through Seed, SeedResource and
 * SeedConfig, which record per-field differences before overwriting the stored values and then
 * send notifications so views can refresh. Derived values such as current stamina and action are
 * computed on each read from a stored amount, its timestamp and a recovery rate, using the hero
 * level table and the property multipliers. Level-up popups, first-login and first-chat flags, and
 * the last seen level are persisted per player id in PlayerPrefs. Icon and avatar textures are
 * loaded from asset bundles with Resources fallbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using GKClient;
using SELSAVIO.AssetBundles;
using GKServer;



public class PlayerProxy : Proxy
{
    public const string NAME = "PlayerProxy";

    /// <summary>
    /// Looked up through the facade on every access rather than cached; the "as" cast yields null
    /// if nothing is registered under NAME or the registered proxy is another type.
    /// </summary>
    public static PlayerProxy Instance
    {
        get{ return Facade.Instance.RetrieveProxy(NAME) as PlayerProxy;}
    }
    /// <summary>
    /// Created in OnRegister and cleared in OnRemove, so almost every getter below assumes the
    /// proxy is registered; FTEStep is the only one here that checks for null.
    /// </summary>
    public PlayerVO playerVO;   
    /// <summary>
    /// One shared instance, filled and returned by both getApiPlayerInfoVO and getOtherPlayerInfo,
    /// so a later call overwrites the fields a caller got from an earlier one.
    /// </summary>
    private ApiPlayerInfoVO apivo = new ApiPlayerInfoVO();
    /// <summary>
    /// Lazily filled from the game config by getBaseStaminaRecovery; 0 means not loaded yet.
    /// </summary>
    private float baseStaminaRecovery = 0;
    /// <summary>
    /// Set while playerLevelup is stepping through level-up notifications, cleared once the saved
    /// level catches up.
    /// </summary>
    public bool isLevelUping = false;
    /// <summary>
    /// Queued level-ups waiting for a dialog to close: player level-ups are queued while the dragon
    /// upgrade dialog is open, and playerLevelup drains the queue up to the first dragon entry.
    /// </summary>
    public List<LevelupData> levelups = new List<LevelupData>();

	public PlayerProxy() : base(NAME, null)
	{
	}

	public override void OnRegister()
	{
		playerVO = new PlayerVO();
	}

    public override void OnRemove()
    {
        playerVO = null;
    }

    #region Player player core props
    public long CurrentExp
    {
        get {
            // Returns the stored cumulative experience as sent by the server, with no per-level
            // subtraction.
            return playerVO.totalExp;
        }
    }

    public long TotalExp
    {
        get{
            // Reads the XP_REQUIRED of the current level's row alone, not a sum over earlier
            // levels; GetTotalExpByLevel clamps the level into the table's range.
            return GetTotalExpByLevel(playerVO.level);
        }
    }

    public int Loyalty
    {
        get{
            return playerVO.loyalty;
        }
    }

    public int Level
    {
        get{
            return playerVO.level;
        }
    }

    public int Title
    {
        get{
            return playerVO.title;
        }
    }

    public int MonsterLevel
    {
        get{
            return playerVO.monsterLevel;
        }
    }

    public int CurrentStamina
    {
        get{
            // Stamina grows linearly from the last server snapshot: e.g. stamina 20, staminaTime
            // 100 s before ServerTime and a recovery of 0.05 per second give floor(100 * 0.05 +
            // 20) = 25.
            int currentStamina = Mathf.FloorToInt((Settings.ServerTime - playerVO.staminaTime) * StaminaRecovery + playerVO.stamina) ;
            // The result is clamped into [0, TotalStamina], so a snapshot above the cap or a clock
            // behind staminaTime never leaks out of range.
            return Mathf.Max(0, Mathf.Min(currentStamina, TotalStamina));
        }
    }

    public int CurrentAction
    {
        get{
            // Same linear recovery as CurrentStamina, but using the campsite action snapshot and
            // the fixed config rate instead of a property-modified one.
            int currentAction = Mathf.FloorToInt((Settings.ServerTime - playerVO.campsite_action_time) * GameConfigGDS.action_recovery + playerVO.campsite_action) ;
            return Mathf.Max(0, Mathf.Min(currentAction, GameConfigGDS.action_total));
        }
    }

    public int TotalAction
    {
        get{
            return GameConfigGDS.action_total;
        }
    }

    public int ActionLeftTime
    {
        get{
            // Seconds from the last action snapshot to a full bar; subtracting the time already
            // elapsed gives what is left, which goes negative once the bar is full.
            float timeToFull = (GameConfigGDS.action_total - playerVO.campsite_action) / GameConfigGDS.action_recovery;

            int elapsed = Settings.ServerTime - playerVO.campsite_action_time;
            // Convert.ToInt32 on a float rounds to the nearest integer, with ties going to the
            // even value, instead of truncating.
            return System.Convert.ToInt32(timeToFull - elapsed);
        }
    }

    public long LordPower
    {
        get{
            // Lord power is the POWER_GAIN of the current level's row in the hero table.
            return GetPowerByLevel(Level);
        }
    }

    public float StaminaRecovery
    {
        // Reading this every time means a buff applied through PropertyProxy takes effect on the
        // next stamina read without re-seeding.
        get{
            // The property multiplier (1.2 with a +20% buff) scales the base rate.
            return PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_STAMINA_RECOVERY, 1) *
                   getBaseStaminaRecovery();
        }
    }

    public int StaminaLeftTime
    {
        get{
            // e.g. TotalStamina 100, stamina 40 and a rate of 0.5 per second give 120 s to full;
            // with 30 s elapsed since staminaTime the result is 90.
            float timeToFull = (TotalStamina - playerVO.stamina) / StaminaRecovery;

            int elapsed = Settings.ServerTime - playerVO.staminaTime;
            return System.Convert.ToInt32(timeToFull-elapsed);
        }
    }

    public int TotalStamina
    {
        get{
            // The max-stamina property is computed with the level's STAMINA_MAX as its base, then
            // rounded to an int.
            return System.Convert.ToInt32(PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_MAX_STAMINA, GetTotalStaminaByLevel(playerVO.level)));
        }
    }

    public float HeroMarchSpeedBuff
    {
        get{
            // Both march speed values use the hero table's speed for the current level as their
            // base; this one asks PropertyProxy for the buff part only.
            return PropertyProxy.Instance.GetAbsBuff(PropertyConstants.HERO_MARCH_SPEED, getGDSHeroMarchSpeed());
        }
    }

    public float HeroMarchSpeed
    {
        get{
            return PropertyProxy.Instance.GetProperty(PropertyConstants.HERO_MARCH_SPEED, getGDSHeroMarchSpeed());
        }
    }

    public int getGDSHeroMarchSpeed()
    {
        // Falls back to 10 when no hero row matches the current level.
        int ms=10;
        HeroGDS h = GDSManager.Instance.heroGDS.Find((HeroGDS hgds)=>{
            // Matches against the registered instance's level, not this object's, which is the
            // same proxy whenever this one is registered.
            return hgds.LEVEL == PlayerProxy.Instance.Level;    
        });
        if(h!=null){
            ms = h.MARCH_SPEED;
        }
        return ms;
    }


    private long GetCurrentExpByTotalExp(long totalExp)
    {
        // Subtracts the experience summed over all levels below the current one: at level 3 that
        // is XP_REQUIRED of levels 1 and 2.
        return totalExp - GetTotalExpToCurrentLevel(playerVO.level-1);
    }

    private long GetTotalExpToCurrentLevel(int level)
    {
        // Clamped into [0, max level]; 0 and anything below short-circuit to 0 without touching
        // the table.
        level = Mathf.Clamp(level, 0, getPlayerMaxLevel());
        if(level == 0)
        {
            return 0;
        }

        long totalExp = 0;
        for(int i = 1; i <= level; i++)
        {
            // Sums the per-level XP_REQUIRED of rows 1 through level, e.g. level 2 gives XP(1) +
            // XP(2).
            totalExp += GetTotalExpByLevel(i);
        }

        return totalExp;
    }

    private long GetTotalExpByLevel(int level)
    {
        // Levels outside the table are clamped to its first or last row before the lookup.
        int lv = Mathf.Clamp(level,1, getPlayerMaxLevel());
        return GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == lv).XP_REQUIRED;
    }

    private long GetCurrentPowerByTotalPower(int totalPower)
    {
        // Same subtraction pattern as GetCurrentExpByTotalExp, built on the running sum below.
        return totalPower - GetTotalPowerToCurrentLevel(playerVO.level-1);
    }

    private long GetTotalPowerToCurrentLevel(int level)
    {
        level = Mathf.Clamp(level, 0, getPlayerMaxLevel());
        if(level == 0)
        {
            return 0;
        }

        long totalPower = 0;
        for(int i = 1; i <= level; i++)
        {
            // Each term is the level's STAMINA_MAX taken from GetTotalStaminaByLevel.
            totalPower += GetTotalStaminaByLevel(i);
        }

        return totalPower;
    }

    private long GetTotalStaminaByLevel(int level)
    {
        level = Mathf.Clamp(level, 1, getPlayerMaxLevel());
        return GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == level).STAMINA_MAX;
    }

    public float getBaseStaminaRecovery()
    {
        // Caches the config rate on first use; a config value of 0 is re-read on every call
        // because 0 also marks the cache as empty.
        if(baseStaminaRecovery == 0) baseStaminaRecovery = GameConfigGDS.stamina_recovery;
        return baseStaminaRecovery;
    }

    public long GetPowerByLevel(int level)
    {
        // The lookups below all clamp the level into [1, max level] and then read one column from
        // the matching hero row.
        level = Mathf.Clamp(level, 1, getPlayerMaxLevel());
        return GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == level).POWER_GAIN;
    }

    public int GetSkillPointByLevel(int level)
    {
        level = Mathf.Clamp(level, 1, getPlayerMaxLevel());
        return GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == level).SKILL_POINT;
    }

    public int GetMonsterSkillPointByLevel(int level)
    {
        level = Mathf.Clamp(level, 1, getPlayerMaxLevel());
        return GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == level).MONSTER_SKILL_POINT;
    }

    public List<ItemVO> GetRewardItemsByLevel(int level)
    {
        // Builds a list of up to four rewards from the level's row, skipping any slot whose item
        // id is 0 or less.
        List<ItemVO> itemList = new List<ItemVO>();

        level = Mathf.Clamp(level, 1, getPlayerMaxLevel());
        HeroGDS hero = GDSManager.Instance.heroGDS.Find(h=>h.LEVEL == level);
        if(hero.REWARD_1 > 0)
        {
            ItemVO vo = new ItemVO(hero.REWARD_1, hero.VALUE1);
            itemList.Add(vo);
        }
        if(hero.REWARD_2 > 0)
        {
            ItemVO vo = new ItemVO(hero.REWARD_2, hero.VALUE2);
            itemList.Add(vo);
        }
        if(hero.REWARD_3 > 0)
        {
            ItemVO vo = new ItemVO(hero.REWARD_3, hero.VALUE3);
            itemList.Add(vo);
        }
        if(hero.REWARD_4 > 0)
        {
            ItemVO vo = new ItemVO(hero.REWARD_4, hero.VALUE4);
            itemList.Add(vo);
        }
        return itemList;
    }

    public int UserId{
        set;get;
    }

	#endregion



	// Getters for corresponding data fields
	public int playerId { get{return playerVO.id;}}
    public string Name { get{return playerVO.name;}}


//    ==== alliance ====

    public long allianceID 
    {
        get{
            return playerVO.allianceID;
        }
    }

    public int alliancePos
    {
        get{
            return playerVO.alliancePos;
        }
    }

    public int equipSlot
    {
        get{
            return playerVO.equip_max_slot;
        }
    }

    public int campsiteAction{
        get{
            return playerVO.campsite_action;
        }
    }

    public int campsiteAttackedLv{
        get{
            return playerVO.campsite_atk_level;
        }
    }

    public void QuitAlliance(){

        // -1 marks no alliance, matching the "> 0" alliance checks in SeedConfig.
        playerVO.allianceID = -1;
        playerVO.alliancePos = 0;
        // Sent after the fields change so listeners read the cleared alliance state.
        SendNotification(new RallyStatusNotication("alliance_change_notifaction",null,null));
    }

    public bool isNewPlayer
    {
        get{ 
            BuildingVO cb = CityProxy.Instance.City.getCastleBuilding();
            // A player counts as new while the castle building is level 5 or below.
            return  cb.level > 5?false:true;
        }
    }

    public string GetStamina()
    {
        // Stamina and the gathered resources use the shortened number format, while gold, silver,
        // power and VIP use comma grouping.
        return ExtraMethods.FormatWithSimlify(CurrentStamina);
    }

    public string GetFood()
    {
        return ExtraMethods.FormatWithSimlify(Food);
    }

    public string GetGold()
    {
        return ExtraMethods.FormatWithComma(Gold);
    }

    public string GetStone()
    {
        return ExtraMethods.FormatWithSimlify(Stone);
    }

    public string GetOre()
    {
        return ExtraMethods.FormatWithSimlify(Ore);
    }

    public string GetWood()
    {
        return ExtraMethods.FormatWithSimlify(Wood);
    }

    public string GetSilver()
    {
        return ExtraMethods.FormatWithComma(Silver);
    }

    public string GetPower()
    {
        return ExtraMethods.FormatWithComma(Power);
    }

    public string GetVip()
    {
        return ExtraMethods.FormatWithComma(VIP);
    }
        
    public int GetResWeightByType(MapTypeConstants type){
        return GetResWeightByType((int)type);
    }

    /// <summary>
    /// Food, wood, stone, ore and gold read their WEIGHT from the gathering table; any other map
    /// type keeps the default weight of 1.
    /// </summary>
    public int GetResWeightByType(int obj_type)
    {
        int weight = 1;
        // The int is cast back to the enum so this overload and the enum overload share one
        // switch.
        switch((MapTypeConstants)obj_type)
        {
            case MapTypeConstants.FOOD:
                weight = GDSManager.Instance.gatheringResource[ResourceConstants.FOOD].WEIGHT;
                break;
            case MapTypeConstants.WOOD:
                weight = GDSManager.Instance.gatheringResource[ResourceConstants.WOOD].WEIGHT;
                break;
            case MapTypeConstants.STONE:
                weight = GDSManager.Instance.gatheringResource[ResourceConstants.STONE].WEIGHT;
                break;
            case MapTypeConstants.ORE:
                weight = GDSManager.Instance.gatheringResource[ResourceConstants.ORE].WEIGHT;
                break;
            case MapTypeConstants.GOLD:
                weight = GDSManager.Instance.gatheringResource[ResourceConstants.GOLD].WEIGHT;
                break;
        }
        return weight;
    }

    #region Property

    public long Food{
        get{ return playerVO.food;}
        set{playerVO.food = value;}
    }

    public long Wood{
        get{ return playerVO.wood;}
        set{playerVO.wood = value;}
    }

    public long Stone{
        get{ return playerVO.stone;}
        set{playerVO.stone = value;}
    }

    public long Ore{
        get{ return playerVO.ore;}
        set{playerVO.ore = value;}
    }

    public int Gold{
        get{ return playerVO.gold;}
        set{playerVO.gold = value;}
    }

    public long Power{
        get{ return playerVO.power;}
        set{playerVO.power = value;}
    }

    public long diffFood{
        // The diff properties are written only by Seed, SeedResource and SeedConfig, each holding
        // new value minus the old stored value from the last update.
        get;private set;
    }

    public int CreateTime
    {
        get { return playerVO.createTime; }
        set { playerVO.createTime = value; }
    }

    public int LevelupTime
    {
        get { return playerVO.levelupTime; }
        set { playerVO.levelupTime = value; }
    }

    public int VIP{
        // Reads never return less than 1, even when the stored VIP level is 0; the setter stores
        // the raw value.
        get{return Mathf.Max(playerVO.vip, 1);}
        set{playerVO.vip = value;}
    }

    public int Silver{
        get{return playerVO.silver;}
        set{playerVO.silver = value;}
    }

    public long diffWood{
        get;private set;
    }
    public long diffStone{
        get;private set;
    }
    public long diffOre{
        get;private set;
    }
    public long diffPower{
        get;private set;
    }
    public int diffGold{
        get;private set;
    }
    public long diffExp{
        get;private set;
    }
    public int diffSilver{
        get;private set;
    }

    public int skillPointNormal{
        get{ return playerVO.skillPointNormal;}
        set{playerVO.skillPointNormal = value;}
    }
    public int skillPointMonster{
        get{ return playerVO.skillPointMonster;}
        set{playerVO.skillPointMonster = value;}
    }
    #endregion

    public long GetTrainNum(TroopVO troop, CostConstants cost)
    {
        // Other cost types, such as gold, fall through and return 0.
        long trainNum = 0;
        switch(cost)
        {
            case CostConstants.COST_FOOD:
                // Integer division gives the whole number of troops the stock pays for, e.g. 1,050
                // food at 100 per troop gives 10.
                trainNum = playerVO.food / troop.cost[CostConstants.COST_FOOD];
                break;
            case CostConstants.COST_WOOD:
                trainNum = playerVO.wood / troop.cost[CostConstants.COST_WOOD];
                break;
            case CostConstants.COST_STONE:
                trainNum = playerVO.stone / troop.cost[CostConstants.COST_STONE];
                break;
            case CostConstants.COST_ORE:
                trainNum = playerVO.ore / troop.cost[CostConstants.COST_ORE];
                break;
        }

        return trainNum;
    }

    public bool IsEnoughRes(ResourceConstants resType, long needRes)
    {
        // Resource types outside the four gathered ones, such as gold, report not enough.
        bool isEnoughRes = false;

        switch(resType)
        {
            case ResourceConstants.FOOD:
                isEnoughRes = needRes <= playerVO.food;
                break;
            case ResourceConstants.WOOD:
                isEnoughRes = needRes <= playerVO.wood;
                break;
            case ResourceConstants.STONE:
                isEnoughRes = needRes <= playerVO.stone;
                break;
            case ResourceConstants.ORE:
                isEnoughRes = needRes <= playerVO.ore;
                break;
        }

        return isEnoughRes;
    }

    public void sendAvatarChangeNotification()
    {
        SendNotification(new DefaultNotication("player_avatar_change"));
    }

    public bool HasEnoughGold(int needGold, bool openPayment=true)
    {
        // When gold is short and openPayment is true, the payment view opens before false is
        // returned.
        bool isEnough = Instance.Gold>= needGold;
        if (isEnough==false&&openPayment)
        Utils.ShowPaymentView(IAPViewTypeConstants.ANY, 0);
        return isEnough;
    }

    public bool IsFristLoginToday{
        get{
            // The first read for a player stores the current time, yet that same read still
            // compares against 0 because the stored value is not read back.
            int currentTime= Settings.ServerTime;
            int fristLoginTime = 0;
            // Keyed by player id so several accounts on one device keep separate first-login
            // times.
            string key = Instance.playerId+"_login_time";
            if(PlayerPrefs.HasKey(key)){
                fristLoginTime = PlayerPrefs.GetInt(key);
            }else{
                PlayerPrefs.SetInt(key,currentTime);
            }
            return Utils.IsNewDay(currentTime,fristLoginTime);
        }
    }

    /// <summary>
    /// Gets the API player info VO.
    /// </summary>
    /// <returns>The API player info VO.</returns>
    public ApiPlayerInfoVO getApiPlayerInfoVO() {

	    // The fields up to avatar come from this proxy's own properties, so stamina and experience
	    // are the live computed values.
	    apivo.id = this.playerId;
		apivo.name = this.Name;
		apivo.level = this.Level;
		apivo.title = this.Title;
		apivo.totalEXP = this.TotalExp;
		apivo.currentEXP = this.CurrentExp;
		apivo.totalStamina = this.TotalStamina;
		apivo.currentStamina = this.CurrentStamina;
		apivo.avatar = this.Avatar;
        
	    // Fetched through Instance, which is the same proxy whenever this one is registered.
	    PlayerVO player = Instance.playerVO;

		apivo.power = this.GetPower();
		apivo.vip = this.GetVip();
		apivo.kills = ExtraMethods.FormatWithComma(player.troops_killed);
		apivo.loyalty = ExtraMethods.FormatWithComma(Instance.Loyalty);

		apivo.LordPower = Instance.LordPower;
		// Each power share is asked from the proxy that owns that part; TotalPower is the server's
		// stored total rather than a sum of the shares.
		apivo.TroopPower = CityProxy.Instance.City.troopPower();
		apivo.BuildingPower = CityProxy.Instance.City.buildingPower();
		apivo.SciencePower = ResearchProxy.Instance.researchPower();
		apivo.TrapPower = CityProxy.Instance.City.trapPower();
		apivo.EquipmentPower = EquipProxy.Instance.equipmentsPower();
		apivo.DragonPower = player.dragonPower;
		apivo.TotalPower = Power;

		// Battles combine attacks and defences for both won and lost counts.
		apivo.battles_won = player.attacks_won + player.defenses_won;
		apivo.battles_lost = player.attacks_lost + player.defenses_lost;
        apivo.attacks_won = player.attacks_won;
        apivo.attacks_lost = player.attacks_lost;
        apivo.defenses_won = player.defenses_won;
        apivo.defenses_lost = player.defenses_lost;
		// Percentage of battles won, guarded against a zero total: 3 won and 1 lost give 300 / 4 =
		// 75.
		apivo.victory_rate = apivo.battles_won + apivo.battles_lost == 0 ? 0 : apivo.battles_won * 100 /(apivo.battles_won + apivo.battles_lost);
		apivo.scout_count = player.scout_count;
		apivo.troops_killed = player.troops_killed;
		apivo.troops_lost = player.troops_lost;
		apivo.troops_healed = player.troops_healed;
		apivo.traps_detroyed = player.traps_detroyed;
		apivo.traps_lost = player.traps_lost;
		apivo.monsters_killed = player.monsters_killed;

		return apivo;

	}

    /// <summary>
    /// Gets the other player info.
    /// </summary>
    /// <returns>The other player info.</returns>
    public ApiPlayerInfoVO getOtherPlayerInfo(ServerResponseOtherPlayerInfo other) {

	    apivo.id = other.player_id;
		apivo.alliance_id = other.alliance_id;
		apivo.name = other.player_name;
		apivo.level = other.level;
		apivo.title = other.title;
		// Total experience and stamina are taken from this client's hero table at the other
		// player's level, because the response carries only their current values.
		apivo.totalEXP = this.GetTotalExpByLevel(other.level);
		apivo.currentEXP = other.exp;
		apivo.totalStamina = GetTotalStaminaByLevel(other.level);
		apivo.currentStamina = other.stamina;
		apivo.avatar = other.avatar;

		apivo.power = ExtraMethods.FormatWithComma(other.power);
		apivo.vip = ExtraMethods.FormatWithComma(other.vip_level);
		apivo.kills = ExtraMethods.FormatWithComma(other.troops_killed);
		apivo.loyalty = ExtraMethods.FormatWithComma(other.clan_point);

		apivo.battles_won = other.attacks_won + other.defenses_won;
		apivo.battles_lost = other.attacks_lost + other.defenses_lost;
        apivo.attacks_won = other.attacks_won;
        apivo.attacks_lost = other.attacks_lost;
        apivo.defenses_won = other.defenses_won;
        apivo.defenses_lost = other.defenses_lost;
		apivo.victory_rate = apivo.battles_won + apivo.battles_lost == 0 ? 0 : apivo.battles_won * 100 /(apivo.battles_won + apivo.battles_lost);
		apivo.scout_count = other.scout_count;
		apivo.troops_killed = other.troops_killed;
		apivo.troops_lost = other.troops_lost;
		apivo.troops_healed = other.troops_healed;
		apivo.traps_detroyed = other.traps_detroyed;
		apivo.traps_lost = other.traps_lost;
		apivo.monsters_killed = other.monsters_killed;

		return apivo;
	}

    /// <summary>
    /// 设置其他玩家装备信息
    /// </summary>
    /// <returns>The other player equip info.</returns>
    public void setOtherPlayerEquipInfo(ApiPlayerInfoVO apivo, OtherPlayerEquipInfo other)
    {   
        // Copies the equipment list into the given object, which is usually the shared one
        // returned by getOtherPlayerInfo.
        apivo.equip_list = other.equip_list;
    }

    public int Avatar{
        get { return playerVO.avatar; }
        set { playerVO.avatar = value; }
    }

    public void loadIconTexture(int avatar, System.Action<Texture2D> callback)
    {
        // The callback may run twice: once right away with the default icon so the view has
        // something to show, and again if the bundle or Resources load succeeds.
        if(callback != null)
            callback(loadDefaultIcon());

        string path = getIcoPath(avatar);
        // The bundle asset is named by the last path segment, e.g. "Textures/hero/ico/hero_ico_3"
        // gives "hero_ico_3".
        int lastChar = path.LastIndexOf('/') + 1;
        if(lastChar < 0)
            return;
        string resourceName = path.Substring(lastChar, path.Length - lastChar);

        Singleton<Bundles>.Instance.LoadAsset(MainGame.Instance.chrome, resourceName, typeof(Texture2D),
            delegate(UnityEngine.Object obj)
            {
                // If the bundle has no such asset, the full path is tried through Resources; if
                // that also yields null, the callback is not called a second time.
                if(obj == null)
                {
                    obj = loadTexture2D(path);
                }
                else
                {
                    Debug.Log("obj.name:" + obj.name);
                }

                if (callback != null && obj != null)
                    callback(obj as Texture2D);
            }, string.Empty, false);
    }
    /// <summary>
    /// Same flow as the avatar-number overload, but for a given path; a null or empty path stops
    /// after the default icon is delivered.
    /// </summary>
    public void loadIconTexture(string path, System.Action<Texture2D> callback){
        if(callback != null)
            callback(loadDefaultIcon());
        if(string.IsNullOrEmpty(path))
            return;
        int lastChar = path.LastIndexOf('/') + 1;
        if(lastChar < 0)
            return;
        string resourceName = path.Substring(lastChar, path.Length - lastChar);

        Singleton<Bundles>.Instance.LoadAsset(MainGame.Instance.chrome, resourceName, typeof(Texture2D),
            delegate(UnityEngine.Object obj)
        {
            if(obj == null)
            {
                obj = loadTexture2D(path);
            }
            else
            {
                Debug.Log("obj.name:" + obj.name);
            }

            if (callback != null && obj != null)
                callback(obj as Texture2D);
        }, string.Empty, false);
    }


    public Texture2D loadIcoTexture(int avatar)
	{
        // Synchronous Resources load with a fallback to the default icon path; the result is null
        // only if the default is missing too.
        Texture2D tex = loadTexture2D(getIcoPath(avatar));
        if(tex == null)
                tex = loadTexture2D(DefaultIco);
        return tex;
	}

	public Texture2D loadAvatarTexture(int avatar)
	{
        // Same as loadIcoTexture, using the avatar path and the default avatar.
        Texture2D tex = loadTexture2D(getAvatarPath(avatar));
        if(tex == null)
            tex = loadTexture2D(DefaultAvatar);
        return tex;
	}

    private Texture2D loadTexture2D(string path)
    {
        return Resources.Load<Texture2D>(path);
    }

    private Texture2D loadDefaultIcon()
    {
        return loadTexture2D(DefaultIco);
    }

    public string getIcoPath(int avatar)
    {
        return string.Format("Textures/hero/ico/hero_ico_{0}", avatar);
    }

    public string getAvatarPath(int avatar)
    {
        // Avatars 5 and 8 map to textures with an extra "_iran" suffix; every other number uses
        // the plain name.
        if(avatar == 5 || avatar == 8)
        {
            return string.Format("Textures/hero/avatar/hero_avatar_{0}_iran", avatar);
        }
        return string.Format("Textures/hero/avatar/hero_avatar_{0}", avatar);
    }

	/// <summary>
	/// Loads the hero avatar.
	/// </summary>
	/// <param name="avatar">Avatar.</param>
    public void loadHeroAvatar(int avatar, UnityEngine.Object obj, GameObject indictor, UITexture texture, System.Action callBack, string indictorName = "hero_avatar", bool multi = true)
    {
        // Builds the bundle asset name with the same suffix rule as getAvatarPath, but without the
        // folder part.
        string avatarString = "hero_avatar_" + avatar;
        if (avatar == 5 || avatar == 8){
            avatarString += "_iran";
        }

        // The indicator is shown before the load and hidden only when a texture arrives and is
        // applied; a null result leaves it visible.
        NetIndicatorManager.Instance.ShowIndicator(indictorName, new NetIndicatorVO
        {
            trigger = indictor,
            POS = INDICATOR_POS.CUSTOM,
            Mask = false
        });
        Debug.Log("-----avatar1:" + avatar + ", textureName1:" + avatarString + ", indictorName1:" + indictorName);

        Singleton<Bundles>.Instance.LoadAsset(obj, avatarString, typeof(Texture2D), delegate (UnityEngine.Object resulut)
        {
            if (resulut != null)
            {
                // With multi set, a load that finishes after the view has switched to another
                // avatar is dropped: the loaded name is compared with the name built from the
                // view's current avatar.
                if (multi)
                {
                    // Stays -1 for any other object type, so the comparison below fails and the
                    // result is ignored.
                    int ava = -1;
                    if (obj != null)
                    {
                        if (obj is PlayerAvatarView)
                        {
                            ava = (obj as PlayerAvatarView).avatar;
                        }
                        else if (obj is ChangePlayerAvatarListView)
                        {
                            ava = (obj as ChangePlayerAvatarListView).avatar;
                        }
                        else if (obj is AttackMonsterView)
                        {
                            ava = (obj as AttackMonsterView).avatar;
                        }
                        else if (obj is PlayerAvatarItem)
                        {
                            ava = (obj as PlayerAvatarItem).avatar;
                        }
                    }

                    // The suffix is chosen from the requested avatar, not from the view's current
                    // one.
                    if (resulut.name != ("hero_avatar_" + ava + (avatar == 5 || avatar == 8 ? "_iran" : string.Empty)))
                    {
                        return;
                    }
                }

                NetIndicatorManager.Instance.HideIndicator(indictorName);
                texture.mainTexture = resulut as Texture2D;
                if (callBack != null)
                {
                    callBack();
                }
            }
        }, string.Empty, false);
    }

    public string DefaultIco{
        get{return "Textures/hero/ico/hero_ico_1";}
    }

    public string DefaultAvatar{
        get{return "Textures/hero/avatar/hero_avatar_1";}
    }

    public void playerLevelup(int desLevel)
    {
        // While the dragon upgrade dialog is open the level-up is only queued, and it is shown
        // later.
        if(GKFrameManager.Instance.GKFrame.HasWindow("dragon_upgrade_success_dialog")==true){
            levelups.Add(new LevelupData(LevelupData.LEVELUP_TYPE.Player,desLevel));
            return;
        }
        int savedPlayerLevel = Instance.getSavedPlayerLevel();
        // A saved level of 0 means nothing has been stored for this player yet, so no level-up
        // popup is shown on first sight.
        if( savedPlayerLevel!= 0 && savedPlayerLevel < desLevel)
        {
            isLevelUping = true;
            // Shows at most the last three level-ups: saved 5 and target 10 give max(5, 7) = 7, so
            // the notification is for level 8.
            savedPlayerLevel = Mathf.Max(savedPlayerLevel, desLevel-3);
            SendNotification(new PlayerLevelupNotication(PlayerLevelupNotication.PLAYER_LEVELUP, savedPlayerLevel+1));
        }
        else
        {
            isLevelUping = false;
            // Once caught up, queued entries are removed in order until the first dragon entry,
            // which is opened; queued player entries before it are dropped.
            while (Instance.levelups.Count>0)
            {
                var levelup = Instance.levelups[0];
                Instance.levelups.RemoveAt(0);
                if (levelup.type == LevelupData.LEVELUP_TYPE.Dragon)
                {
                    DragonProxy.Instance.OpenDragonUpgradeLevel((DragonVO)levelup.obj);
                    break;
                }
            }
        }
        
        if(savedPlayerLevel == 0)
        {
            // Stores the current playerVO level; from SeedConfig this runs before the new level is
            // written, so the stored level is the previous one.
            Instance.savePlayerLevel(Instance.playerVO.level);
        }
    }


    public void savePlayerLevel(int level)
    {
        PlayerPrefs.SetInt(playerLevelPrefsKey(), level);
    }

    public int getSavedPlayerLevel()
    {
        return  PlayerPrefs.GetInt(playerLevelPrefsKey(), 0);
    }

    private string playerLevelPrefsKey()
    {
        // The key is the bare player id, so it is unique only among the keys this proxy writes.
        return Instance.playerId.ToString();
    }

    public void NotifyPlayerMarch(string playerName)
    {
        // An empty name shows no alert; a null name is not equal to string.Empty and still goes on
        // to the alert.
        if (playerName != string.Empty)
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args["name"] = Utils.getDoubleQuotationMarks(playerName);
            string text = SELSAVIO.I18N.I18n.T("alert.warning.marchtotarget", args);
            GKAlert.Show(text);
        }
    }

    public int FTEStep
    {
        get
        {
            if (playerVO != null)
            {
                return playerVO.fte_step;
            }
            return 0;
        }
    }

    public bool FTEComplete
    {
        get
        {
            if (PlayerProxy.Instance != null)
            {
                // Counts as complete when skipping is on or the step equals 100; no other step
                // value does.
                if (FTECommand.SkipFTE || PlayerProxy.Instance.FTEStep == 100)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public void SearchPlayer(string playerName, int page = 0)
    {
        // Sends the name and page to the game server; the callback receives a dictionary holding
        // "list" and "count".
        SELSAVIO.Net.GKNet.Instance.Send<object>(NetAPI.GAME_SERVER, 13103, new Dictionary<string, object>
        {
            { "s_name", playerName },
            { "page",   page}
        }, delegate (object arg)
        {
            IDictionary<string, object> para = arg as IDictionary<string, object>;
            // Each entry carries short keys for id, name, power and icon; every value is parsed
            // from its string form, so a missing key or a non-number throws inside the callback.
            List<PlayerVO> list = (para["list"] as System.Collections.IList).Cast<IDictionary<string, object>>().Select(dic => new PlayerVO()
            {
                id = int.Parse(dic["id"].ToString()),
                name = dic["na"].ToString(),
                power = int.Parse(dic["po"].ToString()),
                avatar = int.Parse(dic["ic"].ToString())
            }).ToList();
            // The last argument tells listeners whether this is a page past the first, e.g. to
            // append rather than replace.
            this.SendNotification(new SearchPlayerResultNotification(list, int.Parse(para["count"].ToString()),page > 1));
        }, null, false);
    }

    public bool IsExistFirstAttr(FIRST_ATTR attr)
    {
        // States are a list of int codes; a null list means the player has no state set.
        if (playerVO.states == null)
            return false;
        int attrInt = (int) attr;
        foreach (int e in playerVO.states)
        {
            if (e == attrInt)
                return true;
        }
        return false;
    }


    private int getPlayerMaxLevel()
    {
        // Treats the last row's LEVEL as the cap, so the hero table must end with its highest
        // level.
        return GDSManager.Instance.heroGDS.Last().LEVEL;
    }

    public bool VerifyPlayerName(string name)
    {
        // Emoji are filtered out before measuring, so a name made only of emoji counts as empty.
        name = Utils.FilterEmoji(name);

        int length = Utils.GetLength(name);

        if (length == 0)
        {
            GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.input.name.nothing"), SELSAVIO.I18N.I18n.T("common.notice"));
            return false;
        }
        else if (length < 3 || length > 16)
        {
            GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.input.name.range"), SELSAVIO.I18N.I18n.T("common.notice"));
            return false;
        }
        return true;
    }

    public bool CheckIsSilence()
    {
        bool isSilence =  IsSilence();
        if (isSilence)
        {
            ShowSilence();
        }
        return isSilence;
    }

    public int banEndtime = 0;

    public void SeedBan(int type,int ornot,int endtime)
    {
        // The end time is stored whatever the type and on/off value, and IsSilence reads it later.
        banEndtime = endtime;
        // Any nonzero int converts to true.
        bool isOn = System.Convert.ToBoolean(ornot);
        // Type 1 toggles a blocking alert whose buttons open the support conversation or quit the
        // app; type 2 turning on only shows the silence toaster.
        if (type == 1)
        {
            if (isOn)
            {
            // 封
            string text = SELSAVIO.I18N.I18n.T("common.ban.msg", new Dictionary<string, object>
                {
                    { "time",Utils.formatterTimestampToLocal(banEndtime)}
                });
                GKAlert.Show(text, SELSAVIO.I18N.I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, GKClient.ButtonFlag.LEFT, SELSAVIO.I18N.I18n.T("common.contact"), () =>
                {
                    HelpshiftProxy.Instance.showConversation();
                }, () =>
                {
                    Application.Quit();
                }, SELSAVIO.I18N.I18n.T("common.quit.game"));
            }
            else
            {
            // 解
                GKFrameManager.Instance.Hide("alert");
            }
        }
        else if (type == 2)
        {
            if (isOn)
            { 
                ShowSilence();
            }
        }    
    }

    public bool IsSilence()
    {
        // Silenced while the stored end time, in Unix seconds, is later than the current UTC time.
        return banEndtime > ExtraMethods.ToUnixTime(System.DateTime.UtcNow) ? true : false;
    }

    public void ShowSilence()
    {
        ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.silence.msg", new Dictionary<string, object>
            {
                { "time",Utils.formatterTimestampToLocal(banEndtime)}
            }), "common_tanhao");
    }

    /// <summary>
    /// 是否拥有某个头衔
    /// </summary>
    /// <param name="title"></param>
    /// <returns></returns>
    public bool HaveTitle(int title)
    {
        // Accepts only values from 1 to 17 inclusive; it does not look at playerVO.title.
        return ((title < 1)|| ( title>17))?false:true;
    }

    public List<long[]> GetDiffResources()
    {
        // Returns [resource type, amount] pairs for gathered resources and gold that grew since
        // the last update; losses, silver, power and experience are left out.
        List<long[]> list = new List<long[]>();
        if (diffFood > 0)
            list.Add(new long[] { (long)ResourceConstants.FOOD, diffFood });
        if (diffWood > 0)
            list.Add(new long[] { (long)ResourceConstants.WOOD, diffWood });
        if (diffOre > 0)
            list.Add(new long[] { (long)ResourceConstants.ORE, diffOre });
        if (diffStone > 0)
            list.Add(new long[] { (long)ResourceConstants.STONE, diffStone });
        if (diffGold > 0)
            list.Add(new long[] { (long)ResourceConstants.GOLD, diffGold });
        return list;
    }


    /// <summary>
    /// All players on the device share one JSON dictionary under a fixed key, with entries keyed by
    /// player id.
    /// </summary>
    public void saveFirstChatToPlayerPrefs(){
        string key = getFirstChatPlayerPrefsKey();
        string prefs = PlayerPrefs.GetString(key);
        Dictionary<string,object> dic = Utils.getPrefsArgs(prefs);
        string pIdStr = Instance.playerId.ToString();
        // Writes only when the flag is missing or false, so PlayerPrefs is not rewritten on every
        // chat.
        if(!dic.ContainsKey(pIdStr) || (bool)dic[pIdStr] != true){
            dic[pIdStr] = true;
            PlayerPrefs.SetString(key,JsonUtil.ToJson(dic));
        }
    }

    public bool getFirstChatFromPlayerPrefs(){
        bool hasChatted = false;
        string key = getFirstChatPlayerPrefsKey();
        string prefs = PlayerPrefs.GetString(key);
        Dictionary<string,object> dic = Utils.getPrefsArgs(prefs);
        string pIdStr = Instance.playerId.ToString();
        if(dic.ContainsKey(pIdStr)){
            hasChatted = (bool)dic[pIdStr];
        }
        return hasChatted;
    }

    /// <summary>
    ///获取获取第一次聊过天的用户
    ///</summary>
    private string getFirstChatPlayerPrefsKey(){
        return "GOK_UNITY_FIRST_CHAT_KEY";
    }

    public IEnumerator delaySeedResource(ApiResourceVO player_resource, float seconds)
    {
        // Waits the given seconds and then applies the resources, so it must run as a coroutine on
        // a MonoBehaviour.
        yield return new WaitForSeconds(seconds);
        SeedResource(player_resource);
    }

    public void Seed(ReceiveInitPlayerVO obj)
    {
        // ...量变
        diffFood = obj.food - playerVO.food;
        // Each difference is taken before the matching field is overwritten below; moving these
        // lines after the assignments would make every diff 0.
        diffWood = obj.wood - playerVO.wood;
        diffStone = obj.stone - playerVO.stone;
        diffOre = obj.ore - playerVO.ore;
        diffPower = obj.power - playerVO.power;
        diffGold = obj.gold - playerVO.gold;
        diffExp = obj.exp - playerVO.totalExp;
        diffSilver = obj.silver - playerVO.silver;

        int fte_step = playerVO.fte_step;
        // The old values are captured so the checks at the end can tell whether they changed.
        int oldStamina = playerVO.stamina;
        int oldAction = playerVO.campsite_action;
        int oldLevel = playerVO.level;

        // ...值变
        playerVO.id = obj.player_id;
        playerVO.name = obj.player_name;
        playerVO.avatar = obj.avatar;

        //        昵称、头像、等级、称号、经验、体力、总战力、VIP、金币、食物、木材、石头、铁、银币

        playerVO.level = obj.level;
        playerVO.title = obj.title;
        playerVO.totalExp = obj.exp;
        playerVO.stamina = obj.stamina;
        playerVO.staminaTime = obj.stamina_update;
        playerVO.power = obj.power;
        playerVO.vip = obj.vip_level;

        playerVO.gold = obj.gold;
        playerVO.food = obj.food;
        playerVO.wood = obj.wood;
        playerVO.stone = obj.stone;
        playerVO.ore = obj.ore;
        playerVO.silver = obj.silver;

        playerVO.monsterLevel = obj.monster_level;
        playerVO.skillPointNormal = obj.hero_skill_point;
        playerVO.skillPointMonster = obj.hero_monster_point;

        playerVO.allianceID = obj.alliance_id;
        playerVO.alliancePos = obj.alliance_pos;
        playerVO.loyalty = obj.clan_point;
        playerVO.fte_step = obj.fte_step;

        playerVO.attacks_won = obj.attacks_won;
        playerVO.attacks_lost = obj.attacks_lost;
        playerVO.defenses_won = obj.defenses_won;
        playerVO.defenses_lost = obj.defenses_lost;

        playerVO.scout_count = obj.scout_count;
        playerVO.troops_killed = obj.troops_killed;
        playerVO.troops_lost = obj.troops_lost;
        playerVO.troops_healed = obj.troops_healed;
        playerVO.traps_detroyed = obj.traps_detroyed;
        playerVO.traps_lost = obj.traps_lost;
        playerVO.monsters_killed = obj.monsters_killed;


		playerVO.vip_exp = obj.vip_exp;
		playerVO.vip_continu_day = obj.vip_continu_day;
		playerVO.states = obj.states;

		playerVO.currentViewPoint = obj.view_point;
		playerVO.last_view_update_time = obj.last_view_update_time;

		playerVO.equip_max_slot = obj.equip_max_slot;
		playerVO.activeRuneID = obj.active_rune_group_id;
		playerVO.dragonPower = obj.dragon_power;

		playerVO.campsite_action = obj.campsite_action;
		playerVO.campsite_atk_level = obj.campsite_atk_level;

        playerVO.campsite_action_time = obj.campsite_action_time;
        playerVO.createTime = obj.create_time;
        playerVO.levelupTime = obj.levelup_time;
        
        SendNotification(new DefaultNotication("resource_change"));
        SendNotification(new DefaultNotication("init_player_status"));
        // A previous value of 0 skips the timer and leaderboard calls, e.g. on the first seed.
        if(oldStamina != 0 && playerVO.stamina != oldStamina)
            PushNotificationProxy.Instance.AddStaminaFinishedTimerNotification();
        if(oldAction != 0 && playerVO.campsite_action != oldAction)
            PushNotificationProxy.Instance.AddActionFinishedTimerNotification();
        if (oldLevel != 0 && playerVO.level != oldLevel)
        {
            // Posts the score to the leaderboard only when the level actually changed.
            GKGoogle.PostingScoretoLeaderboard();
        }
        MapFogProxy.Instance.UpdateExploerPoint();

        // Chat ban end time from the server, read later by IsSilence.
        Instance.banEndtime = obj.forbid_chat_endtime;
    }

    public void SeedResource(ApiResourceVO player_source)
    {
        // A null payload is ignored, leaving the stored values and diffs unchanged.
        if(player_source == null) return;

        diffFood = player_source.food - playerVO.food;
        diffWood = player_source.wood - playerVO.wood;
        diffStone = player_source.stone - playerVO.stone;
        diffOre = player_source.ore - playerVO.ore;

        diffGold = player_source.gold - playerVO.gold;
        diffSilver = player_source.silver - playerVO.silver;
        // Power is not part of this payload, so its diff is reset to 0 rather than left from an
        // earlier update.
        diffPower = 0;

        playerVO.food = player_source.food;
        playerVO.wood = player_source.wood;
        playerVO.stone = player_source.stone;
        playerVO.ore = player_source.ore;

        playerVO.gold = player_source.gold;
        playerVO.silver = player_source.silver;

        SendNotification(new DefaultNotication("resource_change"));
    }

    public void SeedConfig(ApiPlayerConfig player_config)
    {
        if (player_config == null) return;
        
        // Saved so the alliance join or leave checks below can compare before and after.
        long oldAllianceID=playerVO.allianceID;

        // Runs before playerVO.level is overwritten, so playerLevelup still sees the old level
        // when it saves the first one.
        Instance.playerLevelup(player_config.level);

        // ...量变
        diffFood = 0;
        diffWood = 0;
        diffStone = 0;
        diffOre = 0;
        diffGold = 0;
        diffSilver = 0;
        diffPower = player_config.power - playerVO.power;
        diffExp = player_config.exp - playerVO.totalExp;

        int oldVip = playerVO.vip;
        int fte_step = playerVO.fte_step;
        int oldStamina = playerVO.stamina;
        int oldAction = playerVO.campsite_action;
        int oldLevel = playerVO.level;

        // ...值变
        playerVO.id = player_config.id;
        playerVO.name = player_config.name;
        playerVO.title = player_config.title;
        playerVO.avatar = player_config.avatar;
        playerVO.totalExp = player_config.exp;
        playerVO.stamina = player_config.stamina;
        playerVO.power = player_config.power;
        playerVO.vip = player_config.vip_level;
        playerVO.level = player_config.level;
        playerVO.status = player_config.status;
        playerVO.monsterLevel = player_config.monster_level;
        playerVO.skillPointNormal = player_config.hero_skill_point;
        playerVO.skillPointMonster = player_config.hero_monster_point;
        playerVO.staminaTime = player_config.stamina_update;
        playerVO.allianceID = player_config.alliance_id;

        playerVO.alliancePos = player_config.alliance_pos;
        playerVO.loyalty = player_config.clan_point;
        playerVO.fte_step = player_config.fte_step;
		playerVO.vip_exp = player_config.vip_exp;
		playerVO.vip_continu_day = player_config.vip_continu_day;
		playerVO.states = player_config.states;

		playerVO.currentViewPoint = player_config.view_point;
		playerVO.last_view_update_time = player_config.last_view_update_time;

		playerVO.equip_max_slot = player_config.equip_max_slot;
		playerVO.activeRuneID = player_config.active_rune_group_id;

		playerVO.campsite_action = player_config.campsite_action;
		playerVO.campsite_atk_level = player_config.campsite_atk_level;

        playerVO.campsite_action_time = player_config.campsite_action_time;
        playerVO.createTime = player_config.create_time;
        playerVO.levelupTime = player_config.levelup_time;
        
        SendNotification(new DefaultNotication("player_status_change"));
        // Joining an alliance, going from 0 or less to above 0, also fetches that alliance's info.
        if (oldAllianceID <= 0 && playerVO.allianceID > 0)
        {
            NetProxy.Instance.OnGetAllianceInfo(playerVO.allianceID, null);
        }
        // Any switch between having and not having an alliance notifies listeners; moving straight
        // from one alliance to another does not.
        if ((oldAllianceID <= 0 && playerVO.allianceID > 0) || (oldAllianceID > 0 && playerVO.allianceID <= 0))
        {
            SendNotification(new RallyStatusNotication("alliance_change_notifaction",null,null));
        }
        // A VIP change shows a toaster and reports it to the platform SDK, unless the previous
        // value was 0.
        if(oldVip != 0 && player_config.vip_level != oldVip)
        {
            ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.vip.vip_levelup"),"common_tanhao");
            GKHuawei.upLoadUserGameDataVIPLevelUp();
        }
        if (oldStamina != 0 && playerVO.stamina != oldStamina)
            PushNotificationProxy.Instance.AddStaminaFinishedTimerNotification();
        if (oldAction != 0 && playerVO.campsite_action != oldAction)
            PushNotificationProxy.Instance.AddActionFinishedTimerNotification();
        // A level change posts the leaderboard score and sends level events to the platform
        // trackers.
        if (oldLevel != 0 && playerVO.level != oldLevel)
        {
            GKGoogle.PostingScoretoLeaderboard();
            GKPlatform.Instance.TrackHeroleLevelEvent(playerVO.level);
            GKHuawei.upLoadUserGameDataLevelUp();
        }

        MapFogProxy.Instance.UpdateExploerPoint();


    }
}
