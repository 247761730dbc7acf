/*
 * Keeps the player's item counts and the static item table in memory, and runs buying and using
 * items through the server. SeedGdsItems fills the table from GDSManager. SeedPlayerItem(s) update
 * the owned counts from server data and flag an item as new when its count rose past the count
 * last stored in PlayerPrefs. A buy or use request goes netItem → checkUse → an optional confirm
 * dialog → setItem, which calls the matching NetProxy method; on success setItemCallback shows a
 * toaster and runs the caller's callback. The request is stored in instance fields that
 * setItemCallback and confirmCallback read back later, so those fields hold whichever request came
 * last. The remaining methods build id lists for item pickers, load icons and pool grid cells by
 * type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using SELSAVIO;
using SELSAVIO.AssetBundles;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

using GKClient;
using GKServer;

/// <summary>
/// A proxy registered with the MVC facade under NAME. Other code reaches it through Instance, so
/// there is one shared copy of the item dictionaries and of the request fields below.
/// </summary>
public class ItemProxy : Proxy
{
    /// <summary>
    /// Hides the base NAME with new; the constructor and Instance both use this value, so they must
    /// keep using the same string.
    /// </summary>
    public new const string NAME = "ItemProxy";

    /// <summary>
    /// Item ids used as switch labels in setItem, isShowUseInPlayerItem and
    /// getSpeedupItemConvertTime. checkUse also treats some families as numeric ranges (stamina
    /// 20301..20305, campsite action 20311..20313, alliance building 41116..41120, dragon feed
    /// 41301..41304), so a new id in one of those families must fall inside its range.
    /// </summary>
    public const int ID_CHANGE_NAME = 40101;
    public const int ID_CHANGE_AVATAR = 40102;
    public const int ID_SKILL_RESET = 20401;
    public const int ID_MONSTER_SKILL_RESET = 20402;
    public const int ID_ADD_STAMINA_10 = 20301;
    public const int ID_ADD_STAMINA_20 = 20302;
    public const int ID_ADD_STAMINA_50 = 20303;
    public const int ID_ADD_STAMINA_100 = 20304;
    public const int ID_ADD_STAMINA_500 = 20305;
    public const int ID_MARCH_SPEED_UP_25 = 20101;
    public const int ID_MARCH_SPEED_UP_50 = 20102;
    public const int ID_MARCH_RECALL = 20201;
    public const int ID_RANDOM_TELEPORT_CITY = 20001;
    public const int ID_ADVANCED_TELEPORT_CITY = 20002;
    public const int ID_BEGINNER_TELEPORT_CITY = 20003;
    public const int ID_ALLIANCE_REGION_RELOCATE = 20004;
    public const int ID_CROSS_KINGDOM = 20005;
    public const int ID_CROSS_ALLIANCE_CITY = 20006;
    public const int ID_ADD_MARCH_MAX_25P_4H = 30201;
    public const int ID_ADD_MARCH_MAX_50P_4H = 30202;
    public const int ID_ADD_MARCH_MAX_75P_4H = 30203;
    public const int ID_FILL_UP_DURABILITY = 40301;
    public const int ID_FILL_UP_DEFENSE = 40302;
    public const int ID_RALLY_WARRANT = 40601;
    public const int ID_TERRITORY_WARRANT = 40602;
    public const int ID_HALLOFWAR_WARFLAG = 40401;
    public const int ID_MEDAL_OF_HONOR = 40402;
    public const int ID_CAMPSITE_ACTION_10 = 20311;
    public const int ID_CAMPSITE_ACTION_50 = 20312;
    public const int ID_CAMPSITE_ACTION_500 = 20313;
    public const int ID_SPEED_UP_1 = 40001;
    public const int ID_SPEED_UP_2 = 40002;
    public const int ID_SPEED_UP_3 = 40003;
    public const int ID_SPEED_UP_4 = 40004;
    public const int ID_SPEED_UP_5 = 40005;
    public const int ID_SPEED_UP_6 = 40006;
    public const int ID_SPEED_UP_7 = 40007;
    public const int ID_SPEED_UP_8 = 40008;
    public const int ID_SPEED_UP_9 = 40009;
    public const int ID_SPEED_UP_10 = 40010;
    public const int ID_SPEED_UP_11 = 40011;
    public const int ID_PROTECT_8H = 30001;
    public const int ID_PROTECT_24H = 30002;
    public const int ID_PROTECT_3D = 30003;
    public const int ID_UP_WOOD_100P_24H = 31001;
    public const int ID_UP_WOOD_100P_7D = 31002;
    public const int ID_UP_FOOD_100P_24H = 31101;
    public const int ID_UP_FOOD_100P_7D = 31102;
    public const int ID_UP_STONE_100P_24H = 31201;
    public const int ID_UP_STONE_100P_7D = 31202;
    public const int ID_UP_ORE_100P_24H = 31301;
    public const int ID_UP_ORE_100P_7D = 31302;
    public const int SECOND_BUILDING_JOB_8H = 42001;
    public const int SECOND_BUILDING_JOB_48H = 42002;
    public const int ID_VIP_POINT_5 = 40701;
    public const int ID_VIP_POINT_10 = 40702;
    public const int ID_VIP_POINT_100 = 40703;
    public const int ID_VIP_POINT_300 = 40704;
    public const int ID_VIP_POINT_1000 = 40705;
    public const int ID_VIP_ACTIVE_30MIN = 40801;
    public const int ID_VIP_ACTIVE_1H = 40802;
    public const int ID_VIP_ACTIVE_1D = 40803;
    public const int ID_VIP_ACTIVE_7D = 40804;
    public const int ID_VIP_ACTIVE_30D = 40805;
    public const int ID_ALLIANCE_TASK_REFRESH = 41102;
    public const int ID_PERSONAL_TASK_REFRESH = 41103;
    public const int ID_VIP_TASK_REFRESH = 41104;
    public const int ID_VIEW_POINT_10 = 41001;
    public const int ID_VIEW_POINT_100 = 41002;
    public const int ID_VIEW_POINT_1000 = 41003;
    public const int ID_LOGIN_CHEST_1D = 40901;
    public const int ID_LOGIN_CHEST_3D = 40902;
    public const int ID_LOGIN_CHEST_6D = 40903;
    public const int ID_LOGIN_CHEST_7D = 40904;
    public const int ID_LOGIN_CHEST_15D = 40905;
    public const int ID_LOGIN_CHEST_30D = 40906;
    public const int ID_LOGIN_CHEST_90D = 40907;
    public const int ID_LOGIN_CHEST_180D = 40908;
    public const int ID_LOGIN_CHEST_365D = 40909;
    /// <summary>
    /// These two hold the same values as ID_LOGIN_CHEST_90D and ID_LOGIN_CHEST_180D. A switch can
    /// therefore list only one name of each pair as a case label, and the two names select the same
    /// item.
    /// </summary>
    public const int ID_SILVER_CHEST_KEY = 40907;
    public const int ID_GOLD_CHEST_KEY = 40908;
    public const int ID_COST_TRAINING_STONE = 40404;
    public const int ID_BROADCASR_ITEM = 41201;
    public const int ID_CHEST_GREEN = 81101;
    public const int ID_CHEST_BLUE = 81102;
    public const int ID_CHEST_PURPLE = 81103;
    public const int ID_CHEST_RED = 81104;
    public const int ID_CHEST_MONSTER_WHITE = 81201;
    public const int ID_CHEST_MONSTER_GREEN = 81202;
    public const int ID_CHEST_MUST_WHITE = 81301;
    public const int ID_CHEST_MUST_GREEN = 81302;
    public const int ID_CHEST_MUST_BLUE = 81303;
    public const int ID_CHEST_SMALL_WAR = 85001;
    public const int ID_CHEST_SMALL_DEFENSE = 85002;
    public const int ID_PACKS_HERO = 82001;
    public const int ID_PACKS_BRAVE = 82002;
    public const int ID_PACKS_LOYALTY = 82003;
    public const int ID_MONSTER_SWORD_ADD_10 = 41105;
    public const int ID_MONSTER_SWORD_ADD_100 = 41106;
    public const int ID_MONSTER_SWORD_ADD_500 = 41107;
    public const int ID_MONSTER_SWORD_ADD_1000 = 41108;
    public const int ID_MONSTER_SWORD_ADD_2000 = 41109;
    public const int ID_BALANCE_0 = 41110;
    public const int ID_BALANCE_1 = 41111;
    public const int ID_BALANCE_2 = 41112;
    public const int ID_BALANCE_3 = 41113;
    public const int ID_BALANCE_4 = 41114;
    public const int ID_2ND_JACKPOT = 41115;
    public const int ID_ALLIANCE_BUILDING_10 = 41116;
    public const int ID_ALLIANCE_BUILDING_100 = 41117;
    public const int ID_ALLIANCE_BUILDING_500 = 41118;
    public const int ID_ALLIANCE_BUILDING_1000 = 41119;
    public const int ID_ALLIANCE_BUILDING_10000 = 41120;
    public const int ID_FEED_DRAGON_5 = 41301;
    public const int ID_FEED_DRAGON_10 = 41302;
    public const int ID_FEED_DRAGON_50 = 41303;
    public const int ID_FEED_DRAGON_100 = 41304;
    public const int ID_CHANGE_DRAGON_NAME = 40103;
    public const int ID_DURABLE_ASH = 43001;
    public const int ID_ADVANCED_REDEMPTION = 43002;
    /// <summary>
    /// These hold the same values as ID_CHEST_GREEN and ID_CHEST_BLUE, so getMaterialChestItemData
    /// offers those two items.
    /// </summary>
    public const int ID_CHEST_MATERIAL1 = 81101;
    public const int ID_CHEST_MATERIAL2 = 81102;
    public const int ID_PRIMARY_LUCKY = 44001;
    public const int ID_MIDDLE_LUCKY = 44002;
    public const int ID_HIGH_LUCKY = 44003;
    public const int ID_PRIMARY_REMOVE = 44004;
    public const int ID_MIDDLE_REMOVE = 44005;
    public const int ID_HIGH_REMOVE = 44006;
    public const int ID_RANDOM_SOCKET = 44007;
    public const int ID_UNIVERSAL_SOCKET = 44008;
    public const int ID_SENDGIFT = 45001;
    public const int ID_JACKPOT = -88888;
    public const int ID_CASTLE_SKIN_1 = 200000;
    public const int ID_CASTLE_SKIN_2 = 200001;
    public const int ID_CASTLE_SKIN_3 = 200002;
    public const int ID_CASTLE_SKIN_4 = 200003;
    public const int ID_IAP_MERCHANT = 62001;
    public const int ID_GEM_CHEST_1 = 86002;
    public const int ID_GEM_CHEST_2 = 86003;
    public const int ID_GEM_CHEST_3 = 86004;
    public const int ID_DRAGON_XP_100 = 20601;
    public const int ID_DRAGON_XP_1000 = 20602;
    public const int ID_DRAGON_XP_10000 = 20603;
    public const int ID_DRAGON_SOUL_STONE = 20701;
    public const int ID_EQUIPSET_MATERIAL_CHEST_5 = 81401;
    public const int ID_EQUIPSET_MATERIAL_CHEST_15 = 81402;
    public const int ID_EQUIPSET_MATERIAL_CHEST_25 = 81403;
    /// <summary>
    /// Return codes of checkUse. netItem treats 0 as "go ahead", opens a confirm dialog for the
    /// codes it lists, and sends every other positive code to the error callback. The values do not
    /// follow declaration order: OVER_ACTION is 17 and sits between 10 and 11.
    /// </summary>
    public const int USE_STATE_OK = 0;
    public const int USE_STATE_FULL_WARNING = 1;
    public const int USE_STATE_BUFF_CONFIRM = 2;
    public const int USE_STATE_SKILLRESET_WARNING = 3;
    public const int USE_STATE_MONSTERSKILLRESET_WARNING = 4;
    public const int USE_STATE_TELEPORT_CITY_CONFIRM = 5;
    public const int USE_STATE_NO_FARM_WARNING = 6;
    public const int USE_STATE_NO_LOGGINGCAMP_WARNING = 7;
    public const int USE_STATE_NO_QUARRY_WARNING = 8;
    public const int USE_STATE_NO_MINE_WARNING = 9;
    public const int USE_STATE_OVER_STAMINA_WARNING = 10;
    public const int USE_STATE_OVER_ACTION_WARNING = 17;
    public const int USE_STATE_BEGINNER_TELEPORT_CITY_CONFIRM = 11;
    public const int USE_STATE_OVER_VIEWPOINT_WARNING = 12;
    public const int USE_STATE_OVER_ALLIANCE_BUILDING_WARNING = 13;
    public const int USE_STATE_OVER_FEED_DRAGON_WARNING = 14;
    public const int USE_STATE_OVER_XP_DRAGON_WARNING = 15;
    public const int USE_STAGE_OVER_XP_LEVEL_DRAGON_WARNING = 16;
    public const int ID_UNLOCK_STORAGEBOX_SLOT = 40501;
    /// <summary>
    /// Fallback value that getBuildingFreeTime uses when the BUILDING_FREESPEED property has no
    /// value of its own.
    /// </summary>
    public const int BUILDING_FREE_TIME = 300;
    /// <summary>
    /// Inclusive bounds that cover the five ten-id arrays below, 40021 to 40070. setItem,
    /// isShowUseInPlayerItem and getSpeedupItemConvertTime test against this range instead of
    /// listing the ids, so a new special speed-up id must fall inside it.
    /// </summary>
    public const int SPEED_UP_SPECIAL_MIN = 40021;
    public const int SPEED_UP_SPECIAL_MAX = 40070;
    /// <summary>
    /// Largest number of pooled grid cells kept for one cell type; cacheGridItem destroys any extra
    /// cells.
    /// </summary>
    private const int CACHE_MAX = 8;

    /// <summary>
    /// Static lock object shared by netItem, setItemCallback and confirmCallback around the request
    /// fields. C# locks are re-entrant, so confirmCallback can run setItem, and setItem can run
    /// setItemCallback synchronously, on the same thread without deadlocking.
    /// </summary>
    private static object Locker = new object();

    /// <summary>
    /// Snapshot of the latest netItem call. setItemCallback reads it for the toaster text and
    /// confirmCallback replays it after the user confirms. A second request made before the first
    /// one's response arrives overwrites it.
    /// </summary>
    private int currentItemID;
    private int currCount;
    private bool isBuy;
    private bool isUse;
    private object currObj;

	/// <summary>
	/// Owned items by id, created on first access. SeedPlayerItem adds and updates entries and
	/// removePlayerItem deletes them; an entry exists only while its count is non-zero.
	/// </summary>
	private Dictionary<int, ItemVO> __playItems;
	private Dictionary<int, ItemVO> _playItems
	{
		get
		{
			if (__playItems == null)
			{
                __playItems = new Dictionary<int, ItemVO>();
			}
			return __playItems;
		}
	}

	/// <summary>
	/// Static item table from SeedGdsItems, keyed by long; int ids passed to ContainsKey or the
	/// indexer widen to long implicitly.
	/// </summary>
	private Dictionary<long, ItemVO> __gdsItems;
	private Dictionary<long, ItemVO> _gdsItems
	{
		get
		{
			if (__gdsItems == null)
			{
				__gdsItems = new Dictionary<long, ItemVO>();
			}
			return __gdsItems;
		}
	}

	/// <summary>
	/// Useable table items grouped by id / 100, cast to ItemTypeConstants. The lists are filled
	/// once by SeedGdsItems and returned to callers as is.
	/// </summary>
	private Dictionary<ItemTypeConstants, List<ItemVO>> __typeItems;
	private Dictionary<ItemTypeConstants, List<ItemVO>> _typeItems
	{
		get
		{
			if (__typeItems == null)
			{
				__typeItems = new Dictionary<ItemTypeConstants, List<ItemVO>>();
			}
			return __typeItems;
		}
	}

	/// <summary>
	/// Normal price text colour, RGB 211/141/18 scaled to 0..1; setPrice switches to red when gold
	/// is short.
	/// </summary>
	private readonly Color PRICE_COLOR = new Color(211f / 255f, 141f / 255f, 18f / 255f, 1f);

	/// <summary>
	/// Generic speed-up ids in the order getPlayerSpeedupItem searches them: 1, then 11, then 2 to
	/// 10. getSpeedUpItemArray appends this list after the ids for a worker type.
	/// </summary>
	public readonly int[] SPEED_UP_ARRAY = new int[] { 
		ID_SPEED_UP_1, 
		ID_SPEED_UP_11, 
		ID_SPEED_UP_2, 
		ID_SPEED_UP_3, 
		ID_SPEED_UP_4, 
		ID_SPEED_UP_5, 
		ID_SPEED_UP_6, 
		ID_SPEED_UP_7, 
		ID_SPEED_UP_8, 
		ID_SPEED_UP_9, 
		ID_SPEED_UP_10 };

	/// <summary>
	/// Speed-up ids for one worker type, ten per array, all inside SPEED_UP_SPECIAL_MIN..MAX. Their
	/// times come from the last digit in getSpeedupItemConvertTime.
	/// </summary>
	public readonly int[] BUILDING_SPEED_UP_ARRAY = new int[] { 
		40021, 
		40022, 
		40023, 
		40024, 
		40025, 
		40026, 
		40027, 
		40028, 
		40029, 
		40030 };
	public readonly int[] RESEARCH_SPEED_UP_ARRAY = new int[] { 
		40031, 
		40032, 
		40033, 
		40034, 
		40035, 
		40036, 
		40037, 
		40038, 
		40039, 
		40040 };

	public readonly int[] TRAIN_SPEED_UP_ARRAY = new int[] { 
		40041, 
		40042, 
		40043, 
		40044, 
		40045, 
		40046, 
		40047, 
		40048, 
		40049, 
		40050 };

	public readonly int[] HEAL_SPEED_UP_ARRAY = new int[] { 
		40051, 
		40052, 
		40053, 
		40054, 
		40055, 
		40056, 
		40057, 
		40058, 
		40059, 
		40060 };
	public readonly int[] EQUIP_SPEED_UP_ARRAY = new int[] { 
		40061, 
		40062, 
		40063, 
		40064, 
		40065, 
		40066, 
		40067, 
		40068, 
		40069, 
		40070 };

    public ItemProxy() : base(NAME)
    {
    }

    /// <summary>
    /// No setup or teardown runs on registration; the dictionaries are created lazily by their
    /// properties instead.
    /// </summary>
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

	/// <summary>
	/// Looks the proxy up in the facade by NAME. The as-cast gives null if the proxy registered
	/// under that name is not an ItemProxy.
	/// </summary>
	public static ItemProxy Instance
	{
		get
		{
			return Facade.Instance.RetrieveProxy(NAME) as ItemProxy;
		}
	}
	
	/// <summary>
	/// Applies a server snapshot of id→count pairs. A null map is ignored. Keys are decimal id
	/// strings, and Convert.ToInt32 throws FormatException on a key that is not a number.
	/// </summary>
	public void SeedPlayerItems(Dictionary<string, int> items)
	{
		if (items == null) {
			return;
		}
        foreach (KeyValuePair<string, int> kv in items) {
			int id = Convert.ToInt32(kv.Key);
			int count = kv.Value;
			SeedPlayerItem(id, count);
        }		
	}

	/// <summary>
	/// Same as SeedPlayerItem for one server item. Its id is converted with Convert.ToInt32, which
	/// accepts a numeric string or a number.
	/// </summary>
	public void seedPlayerItem(GKServer.ApiItemVO item){
		if (item == null) {
			return;
		}
		SeedPlayerItem(Convert.ToInt32(item.id),item.count);
	}

    /// <summary>
    /// Brings one owned entry in line with a server count. A count of 0 removes a known item
    /// together with its PlayerPrefs record. A changed non-zero count overwrites the stored one and
    /// rechecks the new flag. An unknown id is added only when its count is positive and the static
    /// table has it. A count of 0 or below for an unknown id is dropped.
    /// </summary>
    public void SeedPlayerItem(int id, int count)
    {
        if (_playItems.ContainsKey(id)) {
			if (count == 0) {
				removePlayerItem(id);
			} else if (_playItems[id].count != count) {
				_playItems[id].count = count;
				// The new flag is set only if the count rose above the one stored in PlayerPrefs.
				// Example: stored 3 and new 5 sets it; new 2 leaves the flag as it was.
				addNewPlayerItem(_playItems[id]);
			}
		} else if (count > 0) {
			// The static table must be seeded first; without it every new id is rejected with a
			// warning.
			ItemVO gdsItem = getGdsItemVO(id);
			if (gdsItem == null) {
				Debug.LogWarning("Player item: " + id + " is not exists in gds!");
				return;
			}
			ItemVO newPlayerItem = new ItemVO(id, count);
            // The new flag is marked before the entry goes into the dictionary, so an item that
            // has no PlayerPrefs record yet shows as new.
            addNewPlayerItem(newPlayerItem);
            _playItems.Add(id, newPlayerItem);
		}
    }
    
    /// <summary>
    /// Seeds the counts, then sends one "player_item_change" notification for each entry. For an
    /// entry sent with count 0 the item is gone from the dictionary, so a throwaway ItemVO with
    /// count 0 is sent so listeners see the removal. Entries that are still missing with a non-zero
    /// count, such as ids absent from the static table, send no notification.
    /// </summary>
    public void ChangePlayerItems(Dictionary<string, int> items)
    {
        SeedPlayerItems(items);
        if(items != null)
        {
            foreach (KeyValuePair<string, int> kv in items)
            {
                int id = Convert.ToInt32(kv.Key);
                ItemVO item = getPlayerItemVO(id);
                if (item == null)
                {
                    if (kv.Value == 0)
                    {
                        item = new ItemVO(id, kv.Value);
                    }
                    else
                    {
                        continue;
                    }
                }
                SendNotification(new ItemNotication("player_item_change", item));
            }
        }
    }
	
	/// <summary>
	/// Goes through the registered Instance rather than this object; the isUse flag picks
	/// buy-and-use or a plain buy when the window confirms.
	/// </summary>
	public void buyItem (int id, bool isUse, System.Action callback = null, System.Action error = null)
	{
		Instance.showBuyItemWindow(id, isUse, callback, error);
	}
	
	/// <summary>
	/// GDS ID
	/// </summary>
	public void showBuyItemWindow (int id, bool isUse = false, System.Action callback = null, System.Action error = null)
	{
		// Fills the buy window model for a table id. Price, affordable count and gold balance are
		// read once, when the window opens.
		BuyItemVO vo = new BuyItemVO ();
		vo.itemId = id;
		vo.use = isUse ? 1 : 0;
		vo.price = StoreProxy.Instance.getStorePrice (id);
		// Integer division gives the whole units the gold covers: 1,050 gold at price 100 gives
		// 10.
		vo.total = PlayerProxy.Instance.Gold / vo.price;
		vo.totalCoin = PlayerProxy.Instance.Gold;
		vo.icoSign = "ico_gold";
		// The window calls this handler with the chosen id and count. isUse, callback and error
		// are captured from this call, and showWarning is passed as true.
		vo.BuyItemHandler = delegate (int itemId, int count) {
			if (isUse) {
				getAndUseItem (itemId, count, null, true, callback, error);
			} else {
				buyItem (itemId, count, null, true, callback, error);	
			}
		};
		
		QuickWindow.instance.Show ("buyitem_window_content", vo);
	}
	/// <summary>
	/// Buy item
	/// GDS ID
	/// </summary>
	public void buyItem (int currentItemID, int currCount, object obj, bool showWarning = true, System.Action callback = null, System.Action error = null)
	{
		netItem (currentItemID, currCount, obj, true, false, showWarning, callback, error);
	}
	
	/// <summary>
	/// Use Item
	/// GDS ID
	/// </summary>
	public void useItem (int currentItemID, int currCount, object obj, bool showWarning = true, System.Action callback = null, System.Action error = null)
	{
		netItem (currentItemID, currCount, obj, false, true, showWarning, callback, error);
	}

	public void getAndUseItem (int currentItemID, int currCount, object obj, bool showWarning = true, System.Action callback = null, System.Action error = null)
	{
		netItem (currentItemID, currCount, obj, true, true, showWarning, callback, error);
	}
	
	#region buy and use functions

	/// <summary>
	/// Common entry for buy, use and buy-and-use. It stores the request in the shared fields, runs
	/// checkUse for uses, and either shows a confirm dialog whose confirm button replays the
	/// request through confirmCallback, calls error, or goes straight to setItem. The cancel button
	/// of every dialog runs the caller's callback, not error.
	/// </summary>
	private void netItem (int currentItemID, int currCount, object obj, bool buy, bool use, bool showWarning = true, System.Action callback = null, System.Action error = null)
	{
        lock (ItemProxy.Locker)
        {
            // The fields are written before any dialog opens because confirmCallback rebuilds the
            // request from them later, not from these parameters.
            this.currentItemID = currentItemID;
            this.currCount = currCount;
            this.isBuy = buy;
            this.isUse = use;
            this.currObj = obj;

            if (use)
            {
                // checkUse shows its own alert for the codes it refuses (full stats, missing
                // resource building). Those codes reach the final else below, which only calls
                // error.
                int res = checkUse(currentItemID, currCount, obj);
                if (res > 0)
                {
                    if (res == ItemProxy.USE_STATE_BUFF_CONFIRM)
                    {
                        showUseItemWarning(I18n.T("alert.notice.buff.effect.simu"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback);
                    }
                    else if (res == ItemProxy.USE_STATE_TELEPORT_CITY_CONFIRM)
                    {
                        if (showWarning)
                        {
                            string con = string.Empty;
                            // The "without" text is used when the map being viewed (CurrentKid) is
                            // not the home kingdom (kid), unless the item is the advanced
                            // teleport.
                            if (GKGameVO.CurrentKid != GKGameVO.kid && currentItemID != ItemProxy.ID_ADVANCED_TELEPORT_CITY)
                            {
                                con = I18n.T("alert.notice.use.teleport.without");
                            }
                            else
                            {
                                con = I18n.T("alert.notice.use.teleport.within");
                            }
                            showUseItemWarning(con, I18n.T("common.warning"), delegate {
                                confirmTeleportCallback(callback, error);
                            }, callback, I18n.T("common.yes"), I18n.T("common.no"), ALERT_LEVEL.WARNING);
                        }
                        else
                        {
                            // With showWarning off the teleport runs without a dialog, going
                            // through confirmTeleportCallback.
                            confirmTeleportCallback(callback, error);
                        }
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_STAMINA_WARNING)
                    {
                        Dictionary<string, object> attr = new Dictionary<string, object>();
                        attr.Add("name", I18n.T("common.stamina"));
                        showUseItemWarning(I18n.T("alert.notice.add_stamina_over", attr), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_ACTION_WARNING)
                    {
                        Dictionary<string, object> attr = new Dictionary<string, object>();
                        attr.Add("name", I18n.T("common.action"));
                        showUseItemWarning(I18n.T("alert.notice.add_stamina_over", attr), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_VIEWPOINT_WARNING)
                    {
                        showUseItemWarning(I18n.T("alert.notice.add_viewpoint_over"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_ALLIANCE_BUILDING_WARNING)
                    {
                        showUseItemWarning(I18n.T("alert.notice.add_alliancebuilding_over"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_FEED_DRAGON_WARNING)
                    {
                        showUseItemWarning(I18n.T("alert.notice.add_dragonlove_over"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STATE_OVER_XP_DRAGON_WARNING)
                    {
                        showUseItemWarning(I18n.T("alert.notice.add_dragonxp_over"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else if (res == ItemProxy.USE_STAGE_OVER_XP_LEVEL_DRAGON_WARNING)
                    {
                        showUseItemWarning(I18n.T("alert.notice.add_dragonlevel_over"), I18n.T("common.notice"), delegate
                        {
                            confirmCallback(callback);
                        }, callback, I18n.T("common.continue"), I18n.T("common.cancel"), ALERT_LEVEL.NOTICE);
                    }
                    else
                    {
                        // Every positive code not handled above, such as USE_STATE_FULL_WARNING or
                        // USE_STATE_NO_FARM_WARNING, ends here.
                        if (error != null)
                        {
                            error();
                        }
                    }
                }
                else
                {
                    setItem(currentItemID, currCount, obj, buy, use, callback, error);
                }
            }
            else
            {
                // Plain buys skip checkUse entirely, so fullness and buff checks apply only to
                // requests with use set.
                setItem(currentItemID, currCount, obj, buy, use, callback, error);
            }
        }
	}

	/// <summary>
	/// Sends one request to the server. A buy is first priced and checked against gold; then a
	/// switch on the item id picks the NetProxy call. Most cases send a plain buy when use is false
	/// and an item-specific call that takes needCost as the price when use is true. On success most
	/// paths end in setItemCallback. obj must match the type each case casts it to.
	/// </summary>
	private void setItem (int currentItemID, int currCount, object obj, bool buy, bool use, System.Action callback, System.Action error = null)
	{
		#region 价格校验
		int needCost = 0;
		if (buy)
		{
			// Total price is the store price times the count: 50 gold × 3 = 150. For a use without
			// a buy, needCost stays 0 and is sent as 0 to the use calls.
			needCost = StoreProxy.Instance.getStorePrice(currentItemID) * currCount;

		}
		// On short gold the caller's callback, not error, runs before the "gold_not_enough"
		// notification, and no server call is made.
		if (buy && !PlayerProxy.Instance.HasEnoughGold(needCost))
		{
			if (callback != null)
			{
				callback();
			}
			SendNotification(new DefaultNotication("gold_not_enough"));
			return;
		}
		#endregion
		int[] args = null;
        #region 状态
        RallyAttackLockedItem rallyVO = null;

		#endregion
		
		switch (currentItemID)
		{
		case ID_PROTECT_8H:
		case ID_PROTECT_24H:
		case ID_PROTECT_3D:
            if(use)
            {
                // Builds a map cell from the city's coordinates and the home kingdom id, then
                // looks that cell's world position up in the loaded map. The protection item is
                // refused while that cell is iced, with an alert and the callback.
                GKClient.MapCellVO cityCell = new MapCellVO(CityProxy.Instance.City.xCoord, CityProxy.Instance.City.yCoord, GKGameVO.kid);
                GKClient.MapCellVO cell = MapProxy.Instance.MapVO.GetCell(cityCell.worldx, cityCell.worldy);
                if (cell != null && cell.IsIce)
                {
                    GKAlert.Show(I18n.T("alert.warning.use.item.ice"), I18n.T("common.warning"), GKClient.ALERT_LEVEL.WARNING, ButtonFlag.LEFT);
                    if (callback != null)
                    {
                        callback();
                    }
                    return;
                }
				if (buy) {
                    NetProxy.Instance.OnBuyAndUseItem(currentItemID, currCount, delegate
                    {
                        setItemCallback(callback);
                    }, error);
				} else {
                    NetProxy.Instance.OnUseItem(currentItemID, currCount, delegate
                    {
                        setItemCallback(callback);
                    }, error);
                }
            }
            else
            {
                // With neither buy nor use set, nothing is sent and no callback runs.
                if (buy)
                {
				    NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate
					{
						setItemCallback(callback);
					}, error);
                }
            }
			break;
		
		// The skill-reset uses send reset kind 1 here and kind 2 in the next case, along with
		// needCost. currCount is not sent, and no error callback is passed.
		case ID_SKILL_RESET:
			if (use) {
				NetProxy.Instance.OnResetSkill (1, needCost, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;
		
		case ID_MONSTER_SKILL_RESET:
			if (use) {
				NetProxy.Instance.OnResetSkill (2, needCost, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;
		
		case ID_CHANGE_AVATAR:
			if (use) {
				// obj must be a boxed int avatar id; the unboxing cast throws InvalidCastException
				// for any other type, including null.
				NetProxy.Instance.OnChangePlayerAvatar ((int)obj, needCost, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;

        case ID_SPEED_UP_1:
        case ID_SPEED_UP_2:
        case ID_SPEED_UP_3:
        case ID_SPEED_UP_4:
        case ID_SPEED_UP_5:
        case ID_SPEED_UP_6:
        case ID_SPEED_UP_7:
        case ID_SPEED_UP_8:
        case ID_SPEED_UP_9:
        case ID_SPEED_UP_10:
        case ID_SPEED_UP_11:
        case ID_MARCH_SPEED_UP_25:
        case ID_MARCH_SPEED_UP_50:
            {
                // The generic and march speed-ups share useBuySpeedupItem, which treats obj as the
                // Worker to speed up.
                useBuySpeedupItem(currentItemID, currCount, obj, use, needCost, callback, error);
                break;
            }
        case ID_MARCH_RECALL:
            if (use) {
                // obj must be the Worker whose march is recalled.
                NetProxy.Instance.OnMarchCallBack((Worker)obj, currentItemID, currCount, needCost, delegate {
                    setItemCallback (callback);
                });
            } else {
                NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
                    setItemCallback (callback);
                }, error);
            }
            break;
		
		case ID_CROSS_ALLIANCE_CITY:
            if (use)
            {
                // Using this item places the alliance's territory city and closes both alliance
                // dialogs when placement succeeds. This branch sends no item request and does not
                // run callback.
                if (AllianceTerritoryProxy.Instance.PlaceBuilding(AllianceTerritoryProxy.Instance.territory.city))
                {
                    GKFrameManager.Instance.Hide("alliance_dialog");
                    GKFrameManager.Instance.Hide("alliance_territory_dialog");
                }
            }
            else
            {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
            break;

        case ID_ADVANCED_TELEPORT_CITY:
        case ID_BEGINNER_TELEPORT_CITY:
            if(use)
            {
                // obj is int[]: {x, y, extra}. The third value goes as the last argument of
                // OnRelocateCity. When the map allows relocating back, only x and y are sent
                // through CrossBackServer, and the callback is not run.
                args = (int[])obj;
                if (MapProxy.Instance.canRelocateBack())
                    NetProxy.Instance.CrossBackServer(needCost, args[0], args[1]);
                else
                {
                    args = (int[])obj;
                    NetProxy.Instance.OnRelocateCity(CityProxy.Instance.City.id, args[0], args[1], currentItemID, 1, needCost, delegate
                    {
                        setItemCallback(callback);

                    }, args[2]);
                }
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate
                {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_ALLIANCE_REGION_RELOCATE:
            // A plain buy only buys it. A null obj means "go to the alliance leader's area first".
            // checkUse returns OK for that, so no confirm is shown. With coordinates, it relocates
            // like a teleport.
            if (!use)
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            else if (obj == null)
            {
                RelocateAllianceLeaderRegion();
            }
            else
            {
                args = (int[])obj;
                NetProxy.Instance.OnRelocateCity(CityProxy.Instance.City.id, args[0], args[1], currentItemID, 1, needCost, delegate {
                    setItemCallback(callback);
                }, args[2]);
            }
            break;

        case ID_CROSS_KINGDOM:
            if (use) {
                // UseCrossItem shows its own confirm dialog and sends the cross request only on
                // confirm. The callback is not run on this path.
                UseCrossItem(needCost);
            } else {
                NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
                    setItemCallback (callback);
                }, error);
            }
            break;
        case ID_RANDOM_TELEPORT_CITY:
            if (use)
            {
                // Random relocation always sends a count of 1 and needs no coordinates.
                NetProxy.Instance.OnRandomRelocateCity(CityProxy.Instance.City.id, currentItemID, 1, needCost, delegate {
                    setItemCallback (callback);
                });
            }
            else
            {
                NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
                    setItemCallback (callback);
                }, error);
            }
            break;
		
		case ID_FILL_UP_DURABILITY:
			if (use) {
				NetProxy.Instance.OnFillUpDurability (CityProxy.Instance.City.id, needCost, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;
		
		case ID_FILL_UP_DEFENSE:
			if (use) {
				NetProxy.Instance.OnFillUpDefense (CityProxy.Instance.City.id, needCost, delegate {
					setItemCallback (callback);
				}, error);
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;

        case ID_ALLIANCE_BUILDING_10:
        case ID_ALLIANCE_BUILDING_100:
        case ID_ALLIANCE_BUILDING_500:
        case ID_ALLIANCE_BUILDING_1000:
        case ID_ALLIANCE_BUILDING_10000:
            if (use)
            {
                // obj must be the AllianceBuildingVO being topped up. After the server accepts, a
                // push chat naming the building's type id is posted to the alliance channel.
                var building = obj as AllianceBuildingVO;
                NetProxy.Instance.OnAddAllianceBuildingValue(building, currentItemID, currCount, needCost, delegate {
                    setItemCallback(callback);
                    NetProxy.Instance.OnSendChatMessage((int)CHAT_TYPE.ALLIANCE, Utils.CreatePushChat(PushChatConstants.ADD_BUILDING_DEFENSE, building.typeid.ToString()), null, null);
                });
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_FEED_DRAGON_5:
        case ID_FEED_DRAGON_10:
        case ID_FEED_DRAGON_50:
        case ID_FEED_DRAGON_100:
            if (use)
            {
                // Feeding passes no dragon object (null), while the XP and soul stone cases below
                // pass the dragon's id taken from obj.
                NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.FEED, null, currentItemID, currCount, needCost, delegate {
                    setItemCallback(callback);
                });

            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate
                {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_DRAGON_XP_100:
        case ID_DRAGON_XP_1000:
        case ID_DRAGON_XP_10000:
            if (use)
            {
                // obj must be a DragonVO; its id is sent last, after an empty string argument.
                DragonVO vo = obj as DragonVO;
                NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.USE_EXP_INVENTORY, null, currentItemID, currCount, needCost, delegate
                {
                    setItemCallback(callback);
                }, "", vo.id);
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;
        case ID_DRAGON_SOUL_STONE:
            if (use)
            {
                DragonVO vo = obj as DragonVO;
                NetProxy.Instance.SetDragonInfo((int)DRAGON_ACTION.USE_STONE_INVENTORY, null, currentItemID, currCount, needCost, delegate
                {
                    setItemCallback(callback);
                }, "", vo.id);
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_TERRITORY_WARRANT:
        case ID_RALLY_WARRANT:
            if (use) {
                // obj must be a RallyAttackLockedItem. The slot is 1 when checkbox1 is ticked and
                // 0 otherwise. A ticked box on a rally whose cantUnlockSelf() is true shows a
                // notice, runs callback and leaves slot at -1, so nothing is sent.
                rallyVO = (RallyAttackLockedItem)obj;
                int slot = -1;
                if (rallyVO.checkbox1 != null && rallyVO.checkbox1.value)
                {
                    if (rallyVO.rallyVO != null && rallyVO.rallyVO.cantUnlockSelf())
                    {
                        GKAlert.Show(I18n.T("alert.notice.occupied.war.slot"), I18n.T("common.notice"), ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                        if(callback != null)
                        {
                            callback();
                        }
                    }
                    else
                    {
                        slot = 1;
                    }
                }
                else
                {
                    slot = 0;
                }
                if (slot >= 0)
                {
                    long jobid = -1;
                    long marchid = -1;
                    if (rallyVO.rallyVO != null)
                    {
                        jobid = rallyVO.rallyVO.job_id;
                        marchid = rallyVO.rallyVO.march_id;
                    }
                    // A territory warrant on a rally whose d_objtype equals 13, the value held by
                    // USE_STATE_OVER_ALLIANCE_BUILDING_WARNING, unlocks a slot on that target
                    // object through OnAllianceBuildingUnlockSlot instead of the war-rally call.
                    if (rallyVO.rallyVO != null && rallyVO.rallyVO.d_objtype == USE_STATE_OVER_ALLIANCE_BUILDING_WARNING && currentItemID == ID_TERRITORY_WARRANT)
                    {
                        NetProxy.Instance.OnAllianceBuildingUnlockSlot(currentItemID, 
                         currCount, 
                        rallyVO.rallyVO.d_obj_id,
                        (int)WarSlotTypeConstants.ATTACK_MONSTER_SLOT,
                        needCost, 
                        rallyVO.callback, 
                        delegate {
                            setItemCallback (callback);
                        });
                    }
                    else if (jobid != -1 && marchid != -1)
                    {
                        NetProxy.Instance.OnWarRallyUnlockSlot(currentItemID, currCount, jobid, marchid, slot, needCost, rallyVO.callback, delegate {
                            setItemCallback (callback);
                        });
                    }
                    else if (callback != null)
                    {
                        callback ();
                    }
                }
            } else {
                NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
                    setItemCallback (callback);
                }, error);
            }
            break;

        case ID_VIP_POINT_5:
		case ID_VIP_POINT_10:
		case ID_VIP_POINT_100:
		case ID_VIP_POINT_300:
		case ID_VIP_POINT_1000:
			if (use) {
				NetProxy.Instance.OnVIPPointItem (currentItemID, needCost, currCount, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;
		
		case ID_VIP_ACTIVE_30MIN:
		case ID_VIP_ACTIVE_1H:
		case ID_VIP_ACTIVE_1D:
		case ID_VIP_ACTIVE_7D:
		case ID_VIP_ACTIVE_30D:
			if (use) {
				NetProxy.Instance.OnVIPStartItem (currentItemID, needCost, delegate {
					setItemCallback (callback);
				});
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;

        case ID_LOGIN_CHEST_1D:
		case ID_LOGIN_CHEST_3D:
		case ID_LOGIN_CHEST_6D:
		case ID_LOGIN_CHEST_7D:
		case ID_LOGIN_CHEST_15D:
		case ID_LOGIN_CHEST_30D:
        case ID_LOGIN_CHEST_90D:
        case ID_LOGIN_CHEST_180D:
        case ID_LOGIN_CHEST_365D:
			if (use) {
				// When no chest type is given, obj defaults to 3 before ActivityLoginProxy unlocks
				// that chest.
				if (obj == null) {
					obj = 3;
				}
				ActivityLoginProxy.Instance.UnLockChest ((int)obj, currentItemID, delegate {
					setItemCallback (callback);
				}, error);
			} else {
				NetProxy.Instance.OnBuyItem (currentItemID, currCount, delegate {
					setItemCallback (callback);
				}, error);
			}
			break;
            
        case ID_ALLIANCE_TASK_REFRESH:
        case ID_PERSONAL_TASK_REFRESH:
        case ID_VIP_TASK_REFRESH:
            // This notification is sent before anything else for every task-refresh request, even
            // a use. A use only runs callback here; no use request is sent.
            SendNotification(new DefaultNotication("alliance_task_refresh_begin"));
            if (!buy)
            {
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_UNLOCK_STORAGEBOX_SLOT:
            if (use)
            {
                NetProxy.Instance.OnUnLockEquipmentSlot(currentItemID, 1, needCost, delegate {
                    setItemCallback(callback);
                });
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_BROADCASR_ITEM:
            if (use)
            {
                NetProxy.Instance.OnSendChatMessage((int)CHAT_TYPE.KINGDOM, (string)obj, null, delegate {
                    setItemCallback(callback);
                }, error);
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case SECOND_BUILDING_JOB_8H:
        case SECOND_BUILDING_JOB_48H:
            // Buy-and-use opens the payment view instead of sending a request. Every other
            // combination, including a plain buy, goes to OnUseItem.
            if (buy && use) {
                Utils.ShowPaymentView (IAPViewTypeConstants.ANY);
            } else {
                NetProxy.Instance.OnUseItem(currentItemID, currCount, delegate {
                    setItemCallback (callback);
                }, error);
            }
            break;

        case ID_2ND_JACKPOT:
            if (use)
            {
                // Gold is checked again here. When it is short, nothing is sent and callback does
                // not run.
                if (PlayerProxy.Instance.HasEnoughGold(needCost))
                {
                    NetProxy.Instance.activeWheelGame2ndJackpot(delegate(ActiveWheelGame2ndJackpotVO receive) {
                        // obj must be an ActiveWheelGame2ndJackpotVO[] with at least one slot; the
                        // server result is written into slot 0 before the callback, which is how
                        // the caller receives it.
                        var results = (obj as ActiveWheelGame2ndJackpotVO[]);
                        results[0] = receive;
                        setItemCallback(callback);
                    });
                }
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;
        case ID_RANDOM_SOCKET:
        case ID_UNIVERSAL_SOCKET:
            if(use)
            {
                // obj must be long[] {equipment item id, hole index}; the index is narrowed to
                // int.
                long[] openargs = (long[])obj;
                long itemid = openargs[0];
                int index = (int)openargs[1];
                NetProxy.Instance.OnEquipOpenHole(itemid, index, currentItemID, needCost, delegate {
                    setItemCallback(callback);
                });
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;
        case ID_PRIMARY_REMOVE:
        case ID_MIDDLE_REMOVE:
        case ID_HIGH_REMOVE:
            if (use)
            {
                // Same long[] {equipment item id, gem hole index} layout as the socket case.
                long[] removeargs = (long[])obj;
                long itemid = removeargs[0];
                int index = (int)removeargs[1];
                NetProxy.Instance.OnGemUnInlay(itemid, index, currentItemID, needCost, delegate {
                    setItemCallback(callback);
                });
            }
             else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;
        case ID_PRIMARY_LUCKY:
        case ID_MIDDLE_LUCKY:
        case ID_HIGH_LUCKY:

            if (use)
            {
                // Unlike the two cases above, obj here is int[] {owner id, index}; passing a
                // long[] throws InvalidCastException.
                int[] openargs = (int[])obj;
                int ownerid = openargs[0];
                int index = openargs[1];
                NetProxy.Instance.OnGemCombine(ownerid, index, currentItemID, needCost, null, delegate {
                    setItemCallback(callback);
                }, error);
            }
            else
            {
                NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                    setItemCallback(callback);
                }, error);
            }
            break;

        case ID_CHEST_GREEN:
        case ID_CHEST_BLUE:
        case ID_CHEST_PURPLE:
        case ID_CHEST_RED:
        case ID_ADD_MARCH_MAX_25P_4H:
        case ID_ADD_MARCH_MAX_50P_4H:
        case ID_ADD_MARCH_MAX_75P_4H:
        case ID_CHEST_MUST_WHITE:
        case ID_CHEST_MUST_GREEN:
        case ID_CHEST_MUST_BLUE:
        case ID_DURABLE_ASH:
        case ID_ADVANCED_REDEMPTION:
        case ID_CHEST_MONSTER_WHITE:
        case ID_CHEST_MONSTER_GREEN:
        case ID_CHEST_SMALL_WAR:
        case ID_CHEST_SMALL_DEFENSE:
        // The listed ids share the default branch on purpose. Apart from special speed-ups, ids
        // land here and map buy/use flags straight onto the three generic calls.
        default:
            // Ids 40021 to 40070 have no case labels of their own and are caught by this range
            // test.
            if (currentItemID >= SPEED_UP_SPECIAL_MIN && currentItemID <= SPEED_UP_SPECIAL_MAX)
            {
                useBuySpeedupItem(currentItemID, currCount, obj, use, needCost, callback, error);
            }
            else
            {
                if (buy && use)
                {
                    NetProxy.Instance.OnBuyAndUseItem(currentItemID, currCount, delegate {
                        setItemCallback(callback);
                    }, error);
                }
                else if (use)
                {
                    NetProxy.Instance.OnUseItem(currentItemID, currCount, delegate {
                        setItemCallback(callback);
                    }, error);
                }
                else if (buy)
                {
                    NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
                        setItemCallback(callback);
                    }, error);
                }
            }
            break;
		}
	}

	/// <summary>
	/// Success handler shared by the NetProxy calls. It shows a toaster built from the last stored
	/// request, then runs callback. The stored id must exist in the static table; a missing entry
	/// makes itemVO null and the name lookup throws.
	/// </summary>
	private void setItemCallback (System.Action callback)
	{
        lock (ItemProxy.Locker)
        {
            ItemVO itemVO = getGdsItemVO(currentItemID);
            string itemName = itemVO.name;
            string ico = itemVO.getIcoPath();

            if (isBuy)
            {
                if (isUse)
                {
                    // Positional format: {0} is the item name and {1} the count. The same text is
                    // used for buy-and-use and for plain use.
                    string toasterText = string.Format(I18n.T("toaster.item.apply.successfully"), itemName, currCount);
                    ToasterProxy.Instance.ShowToaster(toasterText, ico);
                }
                else
                {
                    // The purchase text uses named arguments "itemname" and "count" through I18n
                    // instead of positional formatting.
                    Dictionary<string, object> arg = new Dictionary<string, object>();
                    arg["itemname"] = itemName;
                    arg["count"] = currCount;
                    string toasterText = I18n.T("toaster.item.purchase.successfully", arg);
                    ToasterProxy.Instance.ShowToaster(toasterText, ico);
                }
            }
            else if (isUse)
            {
                string toasterText = string.Format(I18n.T("toaster.item.apply.successfully"), itemName, currCount);
                ToasterProxy.Instance.ShowToaster(toasterText, ico);
            }

            if (callback != null)
            {
                callback();
            }
       }
	}

	/// <summary>
	/// Replays the stored request after the user confirms. It goes straight to setItem, so checkUse
	/// is not run a second time, and no error callback is passed.
	/// </summary>
	private void confirmCallback (System.Action callback)
	{
        lock (ItemProxy.Locker)
        {
            setItem(currentItemID, currCount, currObj, isBuy, isUse, callback);
        }
	}
	
	/// <summary>
	/// Teleport confirms go through the same replay; the error argument is not used.
	/// </summary>
	private void confirmTeleportCallback (System.Action callback, System.Action error)
	{
		confirmCallback (callback);
	}
	
	/// <summary>
	/// Returns 0 when the item may be used at once, or a USE_STATE code. Teleport ids always ask
	/// for a confirm. Stat items are compared against their cap. Resource boosts need the matching
	/// building. Last, an item that is also a buff with an active player buff of the same subtype
	/// asks for a confirm. The branches that refuse show their own alert before returning.
	/// </summary>
	private int checkUse (int currentItemID, int count, object obj = null)
	{
		if (currentItemID == ID_BEGINNER_TELEPORT_CITY || currentItemID == ID_ADVANCED_TELEPORT_CITY 
            || currentItemID == ID_RANDOM_TELEPORT_CITY 
            )
            return USE_STATE_TELEPORT_CITY_CONFIRM;
        else if(currentItemID == ID_ALLIANCE_REGION_RELOCATE)
        {
            // A null obj means the leader-region lookup, which runs without a confirm; with
            // coordinates it confirms like a teleport.
            return obj == null ? USE_STATE_OK : USE_STATE_TELEPORT_CITY_CONFIRM;
        }
        else if (currentItemID >= ID_ADD_STAMINA_10 && currentItemID <= ID_ADD_STAMINA_500)
        {
            if (PlayerProxy.Instance.CurrentStamina >= PlayerProxy.Instance.TotalStamina)
            {
				Dictionary<string, object> arg = new Dictionary<string, object>();
				arg.Add("name", I18n.T("common.stamina"));
                GKAlert.Show(I18n.T("alert.notice.add_stamina_full", arg), I18n.T("common.notice"), GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return USE_STATE_FULL_WARNING;
            }
            // Warns when the total would pass the cap: 95 of 100 stamina plus one 10-stamina item
            // gives 105 > 100, so the over-stamina code is returned and the user may still
            // continue.
            if (PlayerProxy.Instance.CurrentStamina + getAddStaminaValue(currentItemID) * count > PlayerProxy.Instance.TotalStamina)
            {
                return ItemProxy.USE_STATE_OVER_STAMINA_WARNING;
            }
        }
        else if (currentItemID >= ID_CAMPSITE_ACTION_10 && currentItemID <= ID_CAMPSITE_ACTION_500)
        {
            if (PlayerProxy.Instance.CurrentAction >= PlayerProxy.Instance.TotalAction)
            {
				Dictionary<string, object> arg = new Dictionary<string, object>();
				arg.Add("name", I18n.T("common.action"));
                GKAlert.Show(I18n.T("alert.notice.add_stamina_full", arg), I18n.T("common.notice"), GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return USE_STATE_FULL_WARNING;
            }
            if (PlayerProxy.Instance.CurrentAction + getAddActionValue(currentItemID) * count > PlayerProxy.Instance.TotalAction)
            {
                return ItemProxy.USE_STATE_OVER_ACTION_WARNING;
            }
        }
        else if (currentItemID >= ID_ALLIANCE_BUILDING_10 && currentItemID <= ID_ALLIANCE_BUILDING_10000)
        {
            // obj must be the AllianceBuildingVO; a null or other type makes building null and the
            // next line throws.
            var building = obj as AllianceBuildingVO;
            if (building.leftBuildValue >= building.TotalDefenseValue)
            {
				GKAlert.Show(I18n.T("alert.notice.add_alliance_building_full"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return USE_STATE_FULL_WARNING;
            }
            if (building.leftBuildValue + getAddAllianceBuildingValue(currentItemID) * count > building.TotalDefenseValue)
            {
                return ItemProxy.USE_STATE_OVER_ALLIANCE_BUILDING_WARNING;
            }
        }
        else if (currentItemID >= ID_FEED_DRAGON_5 && currentItemID <= ID_FEED_DRAGON_100)
        {
            // obj must be a DragonVO here as well; LoveFull refuses the item outright, while a
            // partial overflow only warns.
            DragonVO vo = obj as DragonVO;
            if (vo.LoveFull)
            {
                GKAlert.Show(I18n.T("alert.notice.add_dragon_love_full"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return USE_STATE_FULL_WARNING;
            }
            if (vo.loveValue + getAddDragonLoveData(currentItemID) * count > vo.maxLoveValue)
            {
                return ItemProxy.USE_STATE_OVER_FEED_DRAGON_WARNING;
            }
        }
        else if (currentItemID == ID_UP_FOOD_100P_24H || currentItemID == ID_UP_FOOD_100P_7D)
        {
            // Resource boosts are refused when the city has no building of the matching type. The
            // other three resource checks below work the same way.
            if (!CityProxy.Instance.City.FindBuildingByType((int)BuildingConstants.FARM))
            {
                GKAlert.Show(I18n.T("alert.notice.up.food.no.building"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return ItemProxy.USE_STATE_NO_FARM_WARNING;
            }
        }
        else if (currentItemID == ID_UP_WOOD_100P_24H || currentItemID == ID_UP_WOOD_100P_7D)
        {
            if (!CityProxy.Instance.City.FindBuildingByType((int)BuildingConstants.LOGGINGCAMP))
            {
                GKAlert.Show(I18n.T("alert.notice.up.wood.no.building"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return ItemProxy.USE_STATE_NO_LOGGINGCAMP_WARNING;
            }
        }
        else if (currentItemID == ID_UP_STONE_100P_24H || currentItemID == ID_UP_STONE_100P_7D)
        {
            if (!CityProxy.Instance.City.FindBuildingByType((int)BuildingConstants.QUARRY))
            {
                GKAlert.Show(I18n.T("alert.notice.up.stone.no.building"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return ItemProxy.USE_STATE_NO_QUARRY_WARNING;
            }
        }
        else if (currentItemID == ID_UP_ORE_100P_24H || currentItemID == ID_UP_ORE_100P_7D)
        {
            if (!CityProxy.Instance.City.FindBuildingByType((int)BuildingConstants.MINE))
            {
                GKAlert.Show(I18n.T("alert.notice.up.ore.no.building"), I18n.T("common.notice"),
                    GKClient.ALERT_LEVEL.NOTICE, ButtonFlag.LEFT);
                return ItemProxy.USE_STATE_NO_MINE_WARNING;
            }
        }

		// This lookup runs only when no branch above returned. It treats the item id as a buff id;
		// an item with no buff entry returns 0.
		BuffGDS buff = GDSManager.Instance.buffGDS.Find (delegate(BuffGDS b) {
			return b.ID == currentItemID;
		});
		if (buff != null)
		{
			BuffVO playerBuff = BuffProxy.Instance.getAllPlayerBuffs().Find(delegate(BuffVO b)
			{
				return b.subType == buff.SUBTYPE;
			});
			// status 1 marks the player's buff of that subtype as the one that counts for the
			// confirm; any other status lets the item be used without a confirm.
			if(playerBuff != null && playerBuff.status == 1)
			{
				return USE_STATE_BUFF_CONFIRM;
			}
		}
		return USE_STATE_OK;
	}
	
	/// <summary>
	/// Decides whether the backpack shows a Use button. The item must be unlocked and marked
	/// useable, and it must not be one of the listed ids or a special speed-up.
	/// </summary>
	public bool isShowUseInPlayerItem (ItemVO itemVO)
	{
		if (!isItemUnlock (itemVO.id)) {
			return false;
		}
		bool res = itemVO.useable == 1;
		switch (itemVO.id) {
		case ID_SPEED_UP_1:
		case ID_SPEED_UP_2:
		case ID_SPEED_UP_3:
		case ID_SPEED_UP_4:
        case ID_SPEED_UP_5:
        case ID_SPEED_UP_6:
        case ID_SPEED_UP_7:
        case ID_SPEED_UP_8:
        case ID_SPEED_UP_9:
        case ID_SPEED_UP_10:
        case ID_SPEED_UP_11:
		case ID_PRIMARY_LUCKY:
		case ID_MIDDLE_LUCKY:
		case ID_HIGH_LUCKY:
		case ID_RANDOM_SOCKET:
		case ID_UNIVERSAL_SOCKET:
		case ID_PRIMARY_REMOVE:
		case ID_MIDDLE_REMOVE:
		case ID_HIGH_REMOVE:
		case ID_VIP_TASK_REFRESH:
		case ID_PERSONAL_TASK_REFRESH:
		case ID_ALLIANCE_TASK_REFRESH:
		case ID_BEGINNER_TELEPORT_CITY:
		case ID_ADVANCED_TELEPORT_CITY:
		case ID_MARCH_SPEED_UP_25:
		case ID_MARCH_SPEED_UP_50:
		case ID_MARCH_RECALL:
		case ID_CHANGE_AVATAR:
		case ID_COST_TRAINING_STONE:
        case ID_2ND_JACKPOT:
            res = false;
            break;
		}
		// Special speed-ups, 40021 to 40070, are excluded by range like the listed generic ones.
		if (itemVO.id >= SPEED_UP_SPECIAL_MIN && itemVO.id <= SPEED_UP_SPECIAL_MAX)
		{
			res = false;
		}
		return res;
	}

	/// <summary>
	/// Speed-up path for both generic and special ids. obj must be the Worker being sped up. On
	/// success, a second toaster follows the one from setItemCallback.
	/// </summary>
	public void useBuySpeedupItem(int currentItemID, int currCount, object obj, bool use, int price, System.Action callback, System.Action error = null)
	{
		if (use)
		{
			NetProxy.Instance.OnJobWorkerSpeedupByItems((Worker)obj, currentItemID, currCount, price, delegate {
				setItemCallback (callback);
				ToasterProxy.Instance.ShowToaster(I18n.T("toaster.speedup_success"), "common_tanhao");
			}, error);
		}
		else
		{
			NetProxy.Instance.OnBuyItem(currentItemID, currCount, delegate {
				setItemCallback (callback);
			}, error);
		}
	}
	#endregion

	#region Player Item

	/// <summary>
	/// Returns the live dictionary; changes made by callers change this proxy's state.
	/// </summary>
	public Dictionary<int, ItemVO> getAllPlayerItems()
	{
		return _playItems;
	}

	public Dictionary<int, ItemVO> getBackPackShowItems ()
	{
		// Builds a new dictionary of backpack-displayed items; the ItemVO objects are shared with
		// _playItems.
		return _playItems.Where(f => f.Value.display_attr == (int)ITEM_DISPLAY_ATTR.BACKPACK).ToDictionary(kv => kv.Key, kv => kv.Value);
	}
	
	public ItemVO getPlayerItemVO (int itemId)
	{
		if (_playItems.ContainsKey (itemId)) {
			return _playItems [itemId];
		}
		return null;
	}
	
	public int getPlayerItemCount (int itemId)
	{
		if (_playItems.ContainsKey (itemId)) {
			return _playItems [itemId].count;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns the live list from SeedGdsItems, or null when the type has no group. Callers must
	/// test for null.
	/// </summary>
	public List<ItemVO> GetItemListByType (ItemTypeConstants type)
	{
		if (_typeItems.ContainsKey (type)) {
			return _typeItems [type];
		}
		return null;
	}

	public List<ItemVO> GetItemListByTypeValue(int value)
	{
		return GetItemListByType((ItemTypeConstants)value);
	}

	/// <summary>
	/// Returns false for any building.
	/// </summary>
	public bool HaveSpeedUpBuilding(BuildingVO buildVO)
	{
		return false;
	}

	public bool isPlayerItem (ItemVO item)
	{
		return isPlayerItem (item.id);
	}
	
	public bool isPlayerItem (int id)
	{
		return _playItems.ContainsKey (id);
	}
	#endregion
	#region Tabs
	/// <summary>
	/// 根据ItemId  获取tab类型 
	/// </summary>
	public ItemConstants getPlayerItemTab (int id)
	{
		// Picks the tab from id / 100. Example: 20301 / 100 = 203, which is in 200..299, so WAR.
		// 31001 gives 310, so BUFF. 40001 gives 400, so OTHER.
		int iType = id / 100;
		if (iType >= 100 && iType <= 199) {
			return ItemConstants.RESOURCE;
		} else if (iType >= 200 && iType <= 299) {
			return ItemConstants.WAR;
		} else if (iType >= 300 && iType <= 399) {
			return ItemConstants.BUFF;
		} else {
			return ItemConstants.OTHER;
		}
	}
	#endregion
	
	#region Player item's new item record
	
	/// <summary>
	/// Drops the entry and its seen-count record, so the item shows as new again if it returns
	/// later.
	/// </summary>
	public void removePlayerItem(int id)
	{
		_playItems.Remove(id);
		PlayerPrefs.DeleteKey(itemPrefsKey(id));
	}
	
	/// <summary>
	/// An item is new when no seen count is stored or the stored count is lower. Stored 2 with
	/// count 4 is new; stored 4 with count 4 is not.
	/// </summary>
	public bool isNewPlayerItem(int id, int count)
	{
		string key = itemPrefsKey(id);
		bool hasRecord = PlayerPrefs.HasKey(key);
		return !hasRecord || PlayerPrefs.GetInt(key) < count;
	}
	
	/// <summary>
	/// Records the current count only when the item is new, so the stored value is the highest
	/// count seen while flagged. The flag is never cleared here.
	/// </summary>
	public void addNewPlayerItem(ItemVO item)
	{
		if (isNewPlayerItem(item.id, item.count)) {
			PlayerPrefs.SetInt(itemPrefsKey(item.id), item.count);
			item.isNew = true;
		}
	}

	/// <summary>
	/// Clears the flag and stores the present count, so the item becomes new again only when its
	/// count rises above that.
	/// </summary>
	public void removePlayerItemNewFlag(ItemVO item)
	{
		item.isNew = false;
		PlayerPrefs.SetInt(itemPrefsKey(item.id), item.count);
	}
	
	public void removeItemPlayerPrefs(int id)
	{
		PlayerPrefs.DeleteKey(itemPrefsKey(id));
	}
	
	/// <summary>
	/// Records are per player: player 7 and item 20301 give "7_20301". PlayerProxy must already
	/// know the player id.
	/// </summary>
	public string itemPrefsKey(int id)
	{
		int playerid = PlayerProxy.Instance.playerId;
		return string.Format("{0}_{1}", playerid, id);
	}
	
	#endregion

	#region gds items

	/// <summary>
	/// Builds _gdsItems from every table row and groups useable items into _typeItems by id / 100.
	/// Grouping follows the table's enumeration order, so all ids of one type must come in one run.
	/// If a type shows up again after another, or the method runs twice, Dictionary.Add throws
	/// ArgumentException on the repeated key.
	/// </summary>
	public void SeedGdsItems()
	{
		Dictionary<int, ItemGDS> gdsItems = GDSManager.Instance.itemGDS;
		List<ItemVO> rows = null;
		int typeValue = 0;
        foreach (var itemGds in gdsItems.Values)
        {
            ItemVO item = new ItemVO(itemGds.ID, 0);
            _gdsItems.Add(item.id, item);

            // Ids below 100 give type 0. They stay in _gdsItems but join no group, and they do not
            // end the group in progress.
            int type = item.id / 100;
            if (type == 0)
            {
                continue;
            }

            // A new type closes the previous group. A closed group is added even when it is empty;
            // only the final group is skipped when empty, by the check after the loop.
            if (type != typeValue)
            {
                if (rows != null)
                {
                    _typeItems.Add((ItemTypeConstants)typeValue, rows);
                }
                rows = new List<ItemVO>();
                typeValue = type;
            }
            if (item.useable == 1)
            {
                rows.Add(item);
            }
        }
		
		if (rows != null && rows.Count > 0) {
			_typeItems.Add((ItemTypeConstants)typeValue, rows);
		}
	}

	public Dictionary<long, ItemVO> getAllGdsItems()
	{
		return _gdsItems;
	}
	
	public ItemVO getGdsItemVO (int itemId)
	{
		if (_gdsItems.ContainsKey (itemId)) {
			return _gdsItems [itemId];
		}
		return null;
	}

	/// <summary>
	/// An enum value that is not defined prints as its number, so the strings match exactly for
	/// types that ItemTypeConstants does not name. Those ids return 0, and named types return id /
	/// 100.
	/// </summary>
	public int getItemTypeValue(int itemId)
	{
		int type = itemId / 100;
		if (((ItemTypeConstants)type).ToString () != type.ToString()) {
			return type;
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Same test as getItemTypeValue, returning the enum value instead of the int.
	/// </summary>
	public ItemTypeConstants getItemType (int itemId)
	{
		int type = itemId / 100;
		if (((ItemTypeConstants)type).ToString () != type.ToString()) {
			return (ItemTypeConstants)type;
		} else {
			return (ItemTypeConstants)0;
		}
	}
	
	/// <summary>
	/// Ids missing from the table give the literal text "None" instead of null.
	/// </summary>
	public string getItemDesc (long itemId)
	{
		if (_gdsItems.ContainsKey (itemId)) {
			return _gdsItems [itemId].desc;
		}
		return "None";
	}
	
	/// <summary>
	/// Only materials and gems get a background. A texture that fails to load falls back to the
	/// default background, and every other item type gets null.
	/// </summary>
	public Texture2D loadIcoBGTexture (ItemVO item)
	{
        if (item != null && (item.IsMaterial || item.IsGem))
        {
            Texture2D texture = loadItemTexture2D(item.getIcoBGPath());
            if (texture == null)
            {
                texture = loadItemDefaultBGIcon();
            }
            return texture;
        }
		return null;
	}
	
	/// <summary>
	/// Works from the table row: materials use their own ICON_BG name, gems use the default
	/// material background, and other types return null.
	/// </summary>
	public Texture2D loadIcoBGTexture (int itemID)
	{
		ItemGDS item = GDSManager.Instance.GetItemGDS(itemID);
		if(item != null)
        {
            string path = null;
            if (item.TYPE == (int)ItemClassConstants.MATERIAL)
            {
                path = getItemIconBGPath(item.ICON_BG);
            }
            else if (item.TYPE == (int)ItemClassConstants.GEM)
            {
                path = getDefaultIcoBGPath;
            }
            if (path != null)
            {
			    Texture2D texture = loadItemTexture2D (path);
			    if (texture == null)
			    {
				    texture = loadItemDefaultBGIcon ();
			    }
			    return texture;
            }
        }
		return null;
	}

	public string getItemIconPath(string iconName)
	{
		return String.Format("Textures/Item/{0}", iconName);
	}
	public string getItemIconBGPath(string iconBgName)
	{
		return String.Format("Textures/Item/{0}", iconBgName);
	}

	public string getDefaultIcoPath
	{
		get
		{
			return String.Format("Textures/Item/default");
		}
	}

	public string getDefaultIcoBGPath
	{
		get
		{
			return String.Format("Textures/Item/material_icon_bg");
		}
	}

	/// <summary>
	/// Loads from a Resources folder. A path that does not resolve gives null, and the cast passes
	/// null through.
	/// </summary>
	public Texture2D loadItemTexture2D (string path)
	{
		return (Texture2D)Resources.Load(path, typeof(Texture2D));
	}
	
	/// <summary>
	/// Calls callback at once with the default icon, then again once the bundle asset or its
	/// Resources fallback loads, so callers must accept two calls. The asset name is the text after
	/// the last '/': "Textures/Item/abc" gives "abc". The load is tied to uobj, or to MainGame's
	/// chrome when none is given.
	/// </summary>
	public void loadItemIconTexture2D (string path, System.Action<Texture2D> callback, UnityEngine.Object uobj = null)
	{
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
        if (callback != null)
        {
            callback(loadItemDefaultIcon());
        }
		int index = path.LastIndexOf('/') + 1;
		if (index < 0)
		{
			return;
		}
		string assetName = path.Substring(index, path.Length - index);
		// If the bundle has no such asset, the full path is tried from Resources. When both fail,
		// the callback does not run a second time and the default icon stays.
		Singleton<Bundles>.Instance.LoadAsset((uobj == null ? MainGame.Instance.chrome : uobj), assetName, typeof(Texture2D), delegate(UnityEngine.Object obj) {
			if (obj == null)
			{
				obj = loadItemTexture2D(path);
			}
			else
			{
				Debug.Log("obj.name:" + obj.name);
			}
			if (callback != null && obj != null)
			{
				callback(obj as Texture2D);
			}
		});
        
	}
	
	public Texture2D loadItemDefaultIcon ()
	{
		return loadItemTexture2D (getDefaultIcoPath);
	}

	public Texture2D loadItemDefaultBGIcon ()
	{
		return loadItemTexture2D (getDefaultIcoBGPath);
	}
	#endregion

	#region Use

	public string AnyItemPath
	{
		get
		{
			return String.Format("Textures/Item/any");
		}
	}
	public string MonsterGiftPath
	{
		get
		{
			return String.Format("Textures/Item/gift_Brone");
		}
	}

	public string ItemIconFolder
	{
		get
		{
			return String.Format("Textures/Item/");
		}
	}
	#endregion

	#region Grid Item

	private Dictionary<Type, Stack<Transform>> _gridItemCache;
	private Dictionary<Type, Stack<Transform>> gridItemCache {
		get {
			if (_gridItemCache == null) {
				_gridItemCache = new Dictionary<Type, Stack<Transform>> ();
			}
			return _gridItemCache;
		}
	}

	/// <summary>
	/// Only forgets the pooled cells; the inactive Transforms stay in the scene under the parent
	/// they were cached under.
	/// </summary>
	public void clearGridItemCache ()
	{
        gridItemCache.Clear();
	}

	/// <summary>
	/// Returns cells to the pool for type. Each cell is reparented under parent and deactivated
	/// until the pool holds CACHE_MAX. Cells beyond that are destroyed at once, so with 6 pooled
	/// and 4 returned, 2 are kept and 2 destroyed.
	/// </summary>
	public void cacheGridItem (Type type, List<Transform> childList, Transform parent)
	{
		// Locks on the dictionary itself, as the five get*Object methods do, so pooling and reuse
		// are serialised against each other.
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (type)) {
				itemCache = gridItemCache [type];
			} else {
				itemCache = new Stack<Transform> (CACHE_MAX);
				gridItemCache.Add (type, itemCache);
			}
			foreach (Transform child in childList) {
				if (itemCache.Count < CACHE_MAX) {
					child.parent = parent;
					child.gameObject.SetActive (false);
					itemCache.Push (child);
				} else {
					UnityEngine.Object.DestroyImmediate (child.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// The five set* methods share one pattern: get a pooled or new cell of the prefab's type, then
	/// hand it data. Only fresh cells get initUI; reused ones get only setData.
	/// </summary>
	public StoreItem setStoreItem (Transform parent, GridItem item, GKClientVO clientVO)
	{
		StoreItem child = getStoreItemObject (parent, item);
		child.setData (parent, clientVO);
		return child;
	}
	
	public PlayerItem setPlayerItem (Transform parent, GridItem item, GKClientVO clientVO)
	{
		PlayerItem child = getPlayerItemObject (parent, item);
		child.setData (parent, clientVO);
		return child;
	}

	public BuffItem setBuffItem(Transform parent, GridItem item, GKClientVO clientVO)
	{
		BuffItem child = getBuffItemObject (parent, item);
		child.setData (parent, clientVO);
		return child;
	}

	public HospitalItem setHospitalItem(Transform parent, GridItem item, GKClientVO clientVO, bool isDisable)
	{
		HospitalItem child = getHospitalItemObject (parent, item);
		child.setData (parent, clientVO, isDisable);
		return child;
	}

	public StorageBoxItem setStorageBoxItem(Transform parent, GridItem item, GKClientVO clientVO)
	{
		StorageBoxItem child = getStorageBoxItemObject (parent, item);
		child.setData (parent, clientVO);
		return child;
	}

	/// <summary>
	/// Reuses a pooled cell keyed by the prefab's runtime type, which must match the type key
	/// cacheGridItem was given. Otherwise it instantiates the prefab and runs initUI once. A reused
	/// cell is returned as it was pooled and is not reactivated here.
	/// </summary>
	private StoreItem getStoreItemObject (Transform parent, GridItem item)
	{
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (item.GetType())) {
				itemCache = gridItemCache [item.GetType()];
			}
			Transform child = null;
			// Pops until a cell is found or the stack is empty. Unity's == treats destroyed
			// objects as null, so destroyed pooled cells are skipped.
			for (int i = (itemCache == null ? 0 : itemCache.Count); child == null && i > 0; --i) {
				child = itemCache.Pop ();
			}
			StoreItem retItem = null;
			if (child == null) {
				retItem = UnityEngine.Object.Instantiate (item) as StoreItem;
				retItem.initUI (parent);
			} else {
				retItem = child.GetComponent (typeof(StoreItem)) as StoreItem;
			}
			return retItem;
		}
	}

	private PlayerItem getPlayerItemObject (Transform parent, GridItem item)
	{
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (item.GetType())) {
				itemCache = gridItemCache [item.GetType()];
			}
			Transform child = null;
			for (int i = (itemCache == null ? 0 : itemCache.Count); child == null && i > 0; --i) {
				child = itemCache.Pop ();
			}
			PlayerItem retItem = null;
			if (child == null) {
				retItem = UnityEngine.Object.Instantiate (item) as PlayerItem;
				retItem.initUI (parent);
			} else {
				retItem = child.GetComponent (typeof(PlayerItem)) as PlayerItem;
			}
			return retItem;
		}
	}

	private BuffItem getBuffItemObject (Transform parent, GridItem item)
	{
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (item.GetType())) {
				itemCache = gridItemCache [item.GetType()];
			}
			Transform child = null;
			for (int i = (itemCache == null ? 0 : itemCache.Count); child == null && i > 0; --i) {
				child = itemCache.Pop ();
			}
			BuffItem retItem = null;
			if (child == null) {
				retItem = UnityEngine.Object.Instantiate (item) as BuffItem;
				retItem.initUI (parent);
			} else {
				retItem = child.GetComponent (typeof(BuffItem)) as BuffItem;
			}
			return retItem;
		}
	}

	private HospitalItem getHospitalItemObject (Transform parent, GridItem item)
	{
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (item.GetType())) {
				itemCache = gridItemCache [item.GetType()];
			}
			Transform child = null;
			for (int i = (itemCache == null ? 0 : itemCache.Count); child == null && i > 0; --i) {
				child = itemCache.Pop ();
			}
			HospitalItem retItem = null;
			if (child == null) {
				retItem = UnityEngine.Object.Instantiate (item) as HospitalItem;
				retItem.initUI (parent);
			} else {
				retItem = child.GetComponent (typeof(HospitalItem)) as HospitalItem;
			}
			return retItem;
		}
	}

	private StorageBoxItem getStorageBoxItemObject (Transform parent, GridItem item)
	{
		lock (gridItemCache) {
			Stack<Transform> itemCache = null;
			if (gridItemCache.ContainsKey (item.GetType())) {
				itemCache = gridItemCache [item.GetType()];
			}
			Transform child = null;
			for (int i = (itemCache == null ? 0 : itemCache.Count); child == null && i > 0; --i) {
				child = itemCache.Pop ();
			}
			StorageBoxItem retItem = null;
			if (child == null) {
				retItem = UnityEngine.Object.Instantiate (item) as StorageBoxItem;
				retItem.initUI (parent);
			} else {
				retItem = child.GetComponent (typeof(StorageBoxItem)) as StorageBoxItem;
			}
			return retItem;
		}
	}
	#endregion
	#region uilabel color

	/// <summary>
	/// Shows the price with thousands separators, red when the player's gold is below it and
	/// PRICE_COLOR otherwise; a price equal to the gold counts as affordable.
	/// </summary>
	public void setPrice (UILabel priceLabel, int price)
	{
		priceLabel.text = price.FormatWithComma ();
		if (PlayerProxy.Instance.Gold < price) {
			priceLabel.color = Color.red;
		} else {
			priceLabel.color = PRICE_COLOR;
		}
	}
	
	/// <summary>
	/// Green tint and outline when enough, red otherwise; the outline style is set each time so a
	/// reused label looks the same either way.
	/// </summary>
	public void setResourceTextColor (UILabel label, bool isEnough)
	{
		label.color = isEnough ? ColorConstants.COST_GREEN_COLOR_TINT : ColorConstants.COST_RED_COLOR_TINT;
		label.effectColor = isEnough ? ColorConstants.COST_GREEN_COLOR_OUTLINE : ColorConstants.COST_RED_COLOR_OUTLINE;
		label.effectStyle = UILabel.Effect.Outline;
	}
	
	public void setAddTextColor (UILabel label)
	{
		label.color = ColorConstants.COST_GREEN_COLOR_TINT;
		label.effectColor = ColorConstants.COST_GREEN_COLOR_OUTLINE;
		label.effectStyle = UILabel.Effect.Outline;
	}
	
	public void setSubTextColor (UILabel label)
	{
		label.color = ColorConstants.COST_RED_COLOR_TINT;
		label.effectColor = ColorConstants.COST_RED_COLOR_OUTLINE;
		label.effectStyle = UILabel.Effect.Outline;
	}

	#endregion

	public void showUseItemWarning (string content
	                                , string title = null
	                                , Action confirmCallback = null
	                                , Action cancelCallback = null
	                                , string confirm = null
	                                , string cancel = null
									, GKClient.ALERT_LEVEL alertLevel = GKClient.ALERT_LEVEL.NOTICE)
	{
		// The confirm handler hides the "alert" frame before running confirmCallback, so a dialog
		// opened by that callback is not hidden. Null title, confirm and cancel fall back to empty or
		// the common texts.
		GKAlert.Show(content, title == null ? string.Empty : title
				, alertLevel, 
				ButtonFlag.RIGHT, 
				confirm == null ? I18n.T ("common.confirm") : confirm, 
				delegate {
			GKFrameManager.Instance.Hide ("alert");
			if (confirmCallback != null)
			{
				confirmCallback ();
			}
		}, cancelCallback, cancel == null ? I18n.T ("common.cancel") : cancel, NGUIText.Alignment.Center);
	}

    /// <summary>
    /// With no list, the item is picked by thresholds in seconds. Example: 100,000 s is over 86400,
    /// so it gives ID_SPEED_UP_7. With a list, it picks the item whose single-use time is closest
    /// to Lefttime; of equally close items the first one wins. The list must hold ItemVOs and must
    /// not be empty.
    /// </summary>
    public int getNearSpeedupItemID(int Lefttime, List<GKClientVO> datas = null)
    {
        int res;
        if (datas == null)
        {
            // Each threshold is strict: exactly 86400 s is not above 86400, so it falls to the
            // next test and gives ID_SPEED_UP_6.
            if (Lefttime > 2592000)
            {
                res = ID_SPEED_UP_10;
            }
            else if (Lefttime > 604800)
            {
                res = ID_SPEED_UP_9;
            }
            else if (Lefttime > 259200)
            {
                res = ID_SPEED_UP_8;
            }
            else if (Lefttime > 86400)
            {
                res = ID_SPEED_UP_7;
            }
            else if (Lefttime > 54000)
            {
                res = ID_SPEED_UP_6;
            }
            else if (Lefttime > 28800)
            {
                res = ID_SPEED_UP_5;
            }
            else if (Lefttime > 18000)
            {
                res = ID_SPEED_UP_11;
            }
            else if (Lefttime > 10800)
            {
                res = ID_SPEED_UP_4;
            }
            else if (Lefttime > 3600)
            {
                res = ID_SPEED_UP_3;
            }
            else if (Lefttime > 900)
            {
                res = ID_SPEED_UP_2;
            }
            else
            {
                res = ID_SPEED_UP_1;
            }
        }
        else
        {
            // Keeps the item with the smallest |Lefttime − single-use time|. The strict < keeps
            // the earlier of two equally close items. A list that is not null but empty leaves
            // minTimeDifItem null, and the read after the loop throws.
            int minTimeDif = 0;
            ItemVO minTimeDifItem = null;
            foreach (GKClientVO data in datas)
            {
                ItemVO item = (ItemVO)data;
                int itemTime = getSpeedupItemConvertTime(item.id, 1);
                if (minTimeDifItem == null || Math.Abs(Lefttime - itemTime) < minTimeDif)
                {
                    minTimeDif = Math.Abs(Lefttime - itemTime);
                    minTimeDifItem = item;
                }
            }
            res = minTimeDifItem.id;
        }
        return res;
    }

    /// <summary>
    /// Returns the first owned id of the type's own ten speed-ups, then of the generic ones in
    /// SPEED_UP_ARRAY order, or 0 when none is owned.
    /// </summary>
    public int getPlayerSpeedupItem(WorkerType type)
	{
		int[] items = getSpeedUpItemArray (type);
		for (int i = 0; i < items.Length; i++) {
			if (isPlayerItem(items[i])){
				return items[i];
			}
		}
		return 0;
	}

    /// <summary>
    /// True when the player owns at least one of the four castle skins.
    /// </summary>
    public bool HaveCastleSkin
    {
        get
        {
            return CastleSkinList.FindAll(id => {
               return Instance.getPlayerItemCount(id) > 0;
            }).Count > 0;
        }
    }
    /// <summary>
    /// Returns a new list on each read, so changing it has no effect on the proxy.
    /// </summary>
    public List<int> CastleSkinList
    {
        get
        {
            return new List<int>() { ID_CASTLE_SKIN_1, ID_CASTLE_SKIN_2, ID_CASTLE_SKIN_3, ID_CASTLE_SKIN_4 };
        }
    }
	/// <summary>
	/// Returns the seconds count uses of an item take off a job. The generic ids use a fixed table.
	/// Ids 40021 to 40070 use their last digit: 40024 ends in 4, so 86400 × count. Other ids give
	/// 0. The product is a plain int, so count must keep it within int range; for a last digit of
	/// 0, at most 6.
	/// </summary>
	public int getSpeedupItemConvertTime (int currentItemID, int count)
	{
		int res = 0;
		switch (currentItemID)
		{
		case ID_SPEED_UP_11:
			res = 300 * count;
			break;
		case ID_SPEED_UP_10:
			res = 2592000 * count;
			break;
		case ID_SPEED_UP_9:
			res = 604800 * count;
			break;
		case ID_SPEED_UP_8:
			res = 259200 * count;
			break;
		case ID_SPEED_UP_7:
			res = 86400 * count;
			break;
		case ID_SPEED_UP_6:
			res = 54000 * count;
			break;
		case ID_SPEED_UP_5:
			res = 28800 * count;
			break;
		case ID_SPEED_UP_4:
			res = 10800 * count;
			break;
		case ID_SPEED_UP_3:
			res = 3600 * count;
			break;
		case ID_SPEED_UP_2:
			res = 900 * count;
			break;
		case ID_SPEED_UP_1:
			res = 60 * count;
			break;
		}
		if (currentItemID >= ItemProxy.SPEED_UP_SPECIAL_MIN && currentItemID <= ItemProxy.SPEED_UP_SPECIAL_MAX)
		{
			switch (currentItemID % 10)
			{
			case 1:
				res = 300 * count;
				break;
			case 2:
				res = 3600 * count;
				break;
			case 3:
				res = 28800 * count;
				break;
			case 4:
				res = 86400 * count;
				break;
			case 5:
				res = 259200 * count;
				break;
			case 6:
				res = 604800 * count;
				break;
			case 7:
				res = 2592000 * count;
				break;
			case 8:
				res = 15552000 * count;
				break;
			case 9:
				res = 31104000 * count;
				break;
			case 0:
				res = 311040000 * count;
				break;
			}
		}
		return res;
	}

	/// <summary>
	/// Stamina per item; ids not listed give 1. checkUse multiplies this by the count to test the
	/// cap.
	/// </summary>
	private int getAddStaminaValue (int itemID)
	{
		int res = 1;
		switch (itemID)
		{
		case ID_ADD_STAMINA_10:
			res = 10;
			break;
		case ID_ADD_STAMINA_20:
			res = 20;
			break;
		case ID_ADD_STAMINA_50:
			res = 50;
			break;
		case ID_ADD_STAMINA_100:
			res = 100;
			break;
		case ID_ADD_STAMINA_500:
			res = 500;
			break;
		}
		return res;
	}

	/// <summary>
	/// Action points per campsite item used in checkUse's cap test; ids not listed give 1.
	/// </summary>
	private int getAddActionValue (int itemID)
	{
		int res = 1;
		switch (itemID)
		{
		case ID_CAMPSITE_ACTION_10:
			res = 10;
			break;
		case ID_CAMPSITE_ACTION_50:
			res = 50;
			break;
		case ID_CAMPSITE_ACTION_500:
			res = 100;
			break;
		}
		return res;
	}

	private int getAddViewPointValue(int itemID)
	{
		int res = 1;
		switch (itemID)
		{
		case ID_VIEW_POINT_10:
			res = 10;
			break;
		case ID_VIEW_POINT_100:
			res = 100;
			break;
		case ID_VIEW_POINT_1000:
			res = 1000;
			break;
		}
		return res;
	}

    /// <summary>
    /// Defense per alliance building item, multiplied by the count in checkUse's cap test; ids not
    /// listed give 1.
    /// </summary>
    private int getAddAllianceBuildingValue(int itemID)
    {
        int res = 1;
        switch (itemID)
        {
            case ID_ALLIANCE_BUILDING_10:
                res = 10;
                break;
            case ID_ALLIANCE_BUILDING_100:
                res = 100;
                break;
            case ID_ALLIANCE_BUILDING_500:
                res = 500;
                break;
            case ID_ALLIANCE_BUILDING_1000:
                res = 1000;
                break;
            case ID_ALLIANCE_BUILDING_10000:
                res = 10000;
                break;
        }
        return res;
    }

    /// <summary>
    /// Love points per feed item for checkUse's cap test; ids not listed give 1.
    /// </summary>
    private int getAddDragonLoveData(int itemId)
    {
        int res = 1;
        switch (itemId)
        {
            case ID_FEED_DRAGON_5:
                res = 5;
                break;
            case ID_FEED_DRAGON_10:
                res = 10;
                break;
            case ID_FEED_DRAGON_50:
                res = 50;
                break;
            case ID_FEED_DRAGON_100:
                res = 100;
                break;
        }
        return res;
    }

    private int getAddDragonXPData(int itemid)
    {
        int res = 1;
        switch (itemid)
        {
            case ID_DRAGON_XP_100:
                res = 100;
                break;
            case ID_DRAGON_XP_1000:
                res = 1000;
                break;
            case ID_DRAGON_XP_10000:
                res = 10000;
                break;
        }
        return res;
    }

    /// <summary>
    /// Reads BUILDING_FREESPEED with BUILDING_FREE_TIME as the default and truncates the result to
    /// int.
    /// </summary>
    public int getBuildingFreeTime()
    {
        return (int)(PropertyProxy.Instance.GetProperty(PropertyConstants.BUILDING_FREESPEED, ItemProxy.BUILDING_FREE_TIME));
    }

    #region 获得，使用 专用接口
    /// <summary>
    /// These builders return a new GetAndUseItemData listing ids in display order. The second
    /// argument carries the context object, matching the type that setItem's case for those ids
    /// casts obj to: a Worker, DragonVO, AllianceBuildingVO or boxed chest type.
    /// </summary>
    public GetAndUseItemData getDragonSoulStone()
    {
        return new GetAndUseItemData(new int[] { ItemProxy.ID_DRAGON_SOUL_STONE }, null, string.Empty, null, null, null, true);
    }

	public int[] getAddStaminaItemData()
	{
		return new int[]{ID_ADD_STAMINA_10, ID_ADD_STAMINA_20, ID_ADD_STAMINA_50, ID_ADD_STAMINA_100, ID_ADD_STAMINA_500};
	}

	public int[] getAddActionItemData()
	{
		return new int[] { ID_CAMPSITE_ACTION_10, ID_CAMPSITE_ACTION_50, ID_CAMPSITE_ACTION_500 };
	}

	public GetAndUseItemData getAddExplorePointItemData(System.Action callBack, Func<bool> customHideWindowHandler)
	{
		return new GetAndUseItemData(new int[] { ID_VIEW_POINT_10, ID_VIEW_POINT_100, ID_VIEW_POINT_1000 }, null, string.Empty, callBack, null, customHideWindowHandler);
	}

    public GetAndUseItemData getAddAllianceTerritoryDefenseData(AllianceBuildingVO building, System.Action callBack, Func<bool> customHideWindowHandler)
    {
        int[] data = new int[] { ID_ALLIANCE_BUILDING_10, ID_ALLIANCE_BUILDING_100, ID_ALLIANCE_BUILDING_500, ID_ALLIANCE_BUILDING_1000, ID_ALLIANCE_BUILDING_10000 };
        return new GetAndUseItemData(data, building, string.Empty, callBack, null, customHideWindowHandler);
    }

	public GetAndUseItemData getCastleSkinData(System.Action<int> selectItem)
	{
		int[] data = new int[] {ID_CASTLE_SKIN_1, ID_CASTLE_SKIN_2, ID_CASTLE_SKIN_3 , ID_CASTLE_SKIN_4};
		return new GetAndUseItemData(data, null, string.Empty, null, null, null, true, selectItem);
	}

    public GetAndUseItemData getAddDragonLoveData(DragonVO dragon, System.Action callBack, Func<bool> customHideWindowHandler)
    {
        int[] data = new int[] { ID_FEED_DRAGON_5, ID_FEED_DRAGON_10, ID_FEED_DRAGON_50, ID_FEED_DRAGON_100 };
        return new GetAndUseItemData(data, dragon, string.Empty, callBack, null, customHideWindowHandler);
    }

    public GetAndUseItemData getAddDragonXPData(DragonVO dragon, System.Action callBack, Func<bool> customHideWindowHandler)
    {
        var data = GetDragonXpItemList();
        return new GetAndUseItemData(data, dragon, string.Empty, callBack, null, customHideWindowHandler);
    }

    public int[] GetDragonXpItemList()
    {
        return new int[] { ID_DRAGON_XP_100, ID_DRAGON_XP_1000, ID_DRAGON_XP_10000 };
    }

	public GetAndUseItemData getAddVIPPointItemData()
	{
		return new GetAndUseItemData(new int[] { ID_VIP_POINT_5, ID_VIP_POINT_10, ID_VIP_POINT_100, ID_VIP_POINT_300, ID_VIP_POINT_1000 }, null, string.Empty, null, null, null, true);
	}

	public GetAndUseItemData getActiveVIPItemData()
	{
		return new GetAndUseItemData(new int[] { ID_VIP_ACTIVE_30MIN, ID_VIP_ACTIVE_1H, ID_VIP_ACTIVE_1D, ID_VIP_ACTIVE_7D, ID_VIP_ACTIVE_30D }, null, string.Empty, null, null, null, true);
	}

	/// <summary>
	/// Speed-ups offered are the worker type's own ten ids followed by the generic ones; the worker
	/// is the object that useBuySpeedupItem casts obj to.
	/// </summary>
	public GetAndUseItemData getSpeedupItemData(Worker worker)
	{
		int[] items = getSpeedUpItemArray (worker.type);
		return new GetAndUseItemData (items, worker, string.Empty, null, null, null, true);
	}

    public GetAndUseItemData getAddSwordItemData()
    {
        return new GetAndUseItemData(new int[] { ID_MONSTER_SWORD_ADD_10, ID_MONSTER_SWORD_ADD_100, ID_MONSTER_SWORD_ADD_500, ID_MONSTER_SWORD_ADD_1000, ID_MONSTER_SWORD_ADD_2000 }, null, string.Empty, null, null, null, true);
    }

    public GetAndUseItemData getAddBalanceItemData()
    {
        return new GetAndUseItemData(new int[] { ID_BALANCE_0, ID_BALANCE_1, ID_BALANCE_2, ID_BALANCE_3, ID_BALANCE_4 }, null, string.Empty, null, null, null, true);
    }

    /// <summary>
    /// chest_type is carried as the context object; setItem's login chest case unboxes it as an int
    /// and uses 3 when it is null. The silver and gold key names share values with the 90- and
    /// 180-day chests.
    /// </summary>
    public GetAndUseItemData getLoginChestItemData(int chest_type)
	{
        return new GetAndUseItemData(new int[] { ID_LOGIN_CHEST_1D, ID_LOGIN_CHEST_3D, ID_LOGIN_CHEST_6D, ID_LOGIN_CHEST_7D, ID_LOGIN_CHEST_15D, ID_LOGIN_CHEST_30D, ID_SILVER_CHEST_KEY, ID_GOLD_CHEST_KEY, ID_LOGIN_CHEST_365D }, chest_type, string.Empty, null, null, null, true);
	}

    public GetAndUseItemData getSecondBuildingJobItemData()
	{
		return new GetAndUseItemData(new int[] { SECOND_BUILDING_JOB_8H, SECOND_BUILDING_JOB_48H }, null, string.Empty, null, null, null, true);
	}

    /// <summary>
    /// 素材箱
    /// </summary>
    /// <returns></returns>
    public GetAndUseItemData getMaterialChestItemData()
    {
        return new GetAndUseItemData(new int[] { ID_CHEST_MATERIAL1, ID_CHEST_MATERIAL2 }, null, string.Empty, null, null, null, true);
    }

	public GetAndUseItemData getEquipOpenHoleItemData (object data)
	{
		return new GetAndUseItemData(new int[] { ID_RANDOM_SOCKET, ID_UNIVERSAL_SOCKET }, data, string.Empty, null, null, null, true);
	}

	public GetAndUseItemData getUninlayItemData (object data, int level)
	{
		// Higher gem levels allow fewer removal items: level 2 or below offers all three, 3 to 4
		// offers middle and high, and 5 or above offers high only.
		int[] itemids = null;
		if (level <= 2) {
			itemids = new int[] { ID_PRIMARY_REMOVE, ID_MIDDLE_REMOVE, ID_HIGH_REMOVE };
		} else if (level <= 4) {
			itemids = new int[] { ID_MIDDLE_REMOVE, ID_HIGH_REMOVE };
		} else {
			itemids = new int[] {ID_HIGH_REMOVE };
		}
		return new GetAndUseItemData(itemids, data, string.Empty, null, null, null, true);
	}

	public GetAndUseItemData getGemChestItemData (System.Action callback)
	{
		return new GetAndUseItemData (new int[] {ID_GEM_CHEST_1, ID_GEM_CHEST_2, ID_GEM_CHEST_3}, null, string.Empty, callback, null, null, true);
	}

	/// <summary>
	/// 获取强化打造箱子
	/// </summary>
	public GetAndUseItemData getEquipSetMaterialChestItemData (int level, System.Action callback)
	{
		// Picks one chest by level: 25 and up gives the 25 chest, 15 to 24 the 15 chest, and
		// anything lower, including 0 or less, the 5 chest.
		int[] itemids = null;
		if (level >= 25) {
			itemids = new int[] { ID_EQUIPSET_MATERIAL_CHEST_25 };
		} else if (level >= 15) {
			itemids = new int[] { ID_EQUIPSET_MATERIAL_CHEST_15 };
		} else {
			itemids = new int[] { ID_EQUIPSET_MATERIAL_CHEST_5 };
		}
		return new GetAndUseItemData(itemids, null, string.Empty, callback, null, null, true);
	}
	
	public bool isShowSecondBuildingWindow ()
	{
		// Shown when the player owns either second-building-job item, whatever the count recorded
		// for it.
		return isPlayerItem (SECOND_BUILDING_JOB_8H) || isPlayerItem (SECOND_BUILDING_JOB_48H);
	}
	
#endregion

	/// <summary>
	/// An item is unlocked when the castle's level is at least the table's unlockLevel. An id
	/// missing from the table is logged and counted as locked.
	/// </summary>
	public bool isItemUnlock(int itemID)
	{
		ItemVO itemVO = Instance.getGdsItemVO(itemID);
		if (itemVO == null)
		{
			Debug.Log("Item: " + itemID + " can't find!");
			return false;
		}
		return CityProxy.Instance.City.getCastleBuilding().level >= Instance.getGdsItemVO(itemID).unlockLevel;
	}

	/// <summary>
	/// 是否显示获取或者使用
	/// </summary>
	/// <returns>true显示获取按钮，反之false</returns>
	public bool isShowGetOrUseItem(int itemID)
	{
		// An item is offered when it is sold in the store, forced, or owned, and it must also be
		// in the table and unlocked. The store test is a linear search of storeGDS.
		Dictionary<long, ItemVO> gdsItems = Instance.getAllGdsItems();
		List<StoreGDS> storeItems = GDSManager.Instance.storeGDS;
		return (storeItems.Find(delegate(StoreGDS s)
			{
				return s.ID == itemID;
			}) != null
			|| isForceShowItem(itemID) 
			|| Instance.isPlayerItem(itemID)) 
			&& gdsItems.ContainsKey(itemID)
			&& isItemUnlock(itemID);
	}

	/// <summary>
	/// 特殊处理需要强制显示的道具
	/// </summary>
	public bool isForceShowItem(int itemID)
	{
		// No item is forced at present; this is the single place to add such ids.
		return false;
	}


	/// <summary>
	/// True as soon as one id passes isShowGetOrUseItem; an empty array gives false.
	/// </summary>
	public bool HaveLoginChestItem (int[] ids)
	{
		Dictionary<long, ItemVO> gdsItems = Instance.getAllGdsItems ();
		bool HaveChest = false;
		foreach (int item in ids){
			if (Instance.isShowGetOrUseItem(item)) {
				HaveChest = true;
				break;
			}
		}
		return HaveChest;
	}

	/// <summary>
	/// Drives the backpack badge: true when any backpack-displayed item still carries the new flag.
	/// </summary>
	public bool isShowItemPoint()
	{
		foreach (KeyValuePair<int, ItemVO> pair in _playItems)
		{
			if (pair.Value.display_attr == (int)ITEM_DISPLAY_ATTR.BACKPACK && pair.Value.isNew)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns what each entry would add to current holdings: owning 3 with 5 incoming gives 2, and
	/// owning 5 with 3 incoming is skipped. Unowned ids are listed with the full count. A null map
	/// throws.
	/// </summary>
	public List<ItemVO> ItemsDValue(Dictionary<string, int> items)
	{
		List<ItemVO> dvalueItems = new List<ItemVO>();
        foreach (var item in items)
        {
            int id = Convert.ToInt32(item.Key);
            int count = item.Value;
            if (_playItems.ContainsKey(id))
            {
                ItemVO playerItemVO = _playItems[id];
                int remainCount = count - playerItemVO.count;
                if (remainCount > 0)
                {
                    dvalueItems.Add(new ItemVO(id, count - playerItemVO.count));
                }
            }
            else
            {
                dvalueItems.Add(new ItemVO(id, count));
            }
        }
        return dvalueItems;
	}
	
	/// <summary>
	/// Wraps every pair as given, with no comparison to holdings; keys must be numeric strings.
	/// </summary>
	public List<ItemVO> ItemsAdd(Dictionary<string, int> items)
	{
		List<ItemVO> newItems = new List<ItemVO>();
		foreach (var item in items)
		{
			int id = Convert.ToInt32(item.Key);
			newItems.Add(new ItemVO(id, item.Value));
		}
		return newItems;
	}

	/// <summary>
	/// Gives the translated name, or an empty string when the id is not in the table.
	/// </summary>
	public string getItemName(int id)
	{
		ItemGDS itemGDS = GDSManager.Instance.GetItemGDS(id);
		if(itemGDS != null)
		{
			return getItemName(itemGDS);
		}
		return string.Empty;
	}

	public string getItemName(ItemGDS itemGDS)
	{
		return I18n.T(itemGDS.NAME);
	}

	public string getItemIconName(int id)
	{
		ItemGDS itemGDS = GDSManager.Instance.GetItemGDS(id);
		if(itemGDS != null)
		{
			return getItemIconName(itemGDS);
		}
		return string.Empty;
	}
	/// <summary>
	/// Returns the raw icon file name from the table row; a null row gives an empty string.
	/// </summary>
	public string getItemIconName(ItemGDS itemGDS)
	{
		return itemGDS == null ? string.Empty : itemGDS.ICON_NAME;
	}

	/// <summary>
	/// Builds a new array with the type's ten ids first, then the eleven generic ones: 21 entries
	/// for BUILDING. The four troop worker types share the training list. Any other type returns
	/// the SPEED_UP_ARRAY field itself, not a copy.
	/// </summary>
	private int[] getSpeedUpItemArray(WorkerType type)
	{
		int[] items = null;
		switch (type)
		{
		case WorkerType.BUILDING:
			items = new int[BUILDING_SPEED_UP_ARRAY.Length + SPEED_UP_ARRAY.Length];
			Array.Copy(BUILDING_SPEED_UP_ARRAY, items, BUILDING_SPEED_UP_ARRAY.Length);
			Array.ConstrainedCopy(SPEED_UP_ARRAY, 0, items, BUILDING_SPEED_UP_ARRAY.Length, SPEED_UP_ARRAY.Length);
			break;
		case WorkerType.RESEARCH:
			items = new int[RESEARCH_SPEED_UP_ARRAY.Length + SPEED_UP_ARRAY.Length];
			Array.Copy(RESEARCH_SPEED_UP_ARRAY, items, RESEARCH_SPEED_UP_ARRAY.Length);
			Array.ConstrainedCopy(SPEED_UP_ARRAY, 0, items, RESEARCH_SPEED_UP_ARRAY.Length, SPEED_UP_ARRAY.Length);
			break;
		case WorkerType.BARRACKS:
		case WorkerType.RANGE:
		case WorkerType.STABLES:
		case WorkerType.CHAIOT:
			items = new int[TRAIN_SPEED_UP_ARRAY.Length + SPEED_UP_ARRAY.Length];
			Array.Copy(TRAIN_SPEED_UP_ARRAY, items, TRAIN_SPEED_UP_ARRAY.Length);
			Array.ConstrainedCopy(SPEED_UP_ARRAY, 0, items, TRAIN_SPEED_UP_ARRAY.Length, SPEED_UP_ARRAY.Length);
			break;
		case WorkerType.HOSPITAL:
			items = new int[HEAL_SPEED_UP_ARRAY.Length + SPEED_UP_ARRAY.Length];
			Array.Copy(HEAL_SPEED_UP_ARRAY, items, HEAL_SPEED_UP_ARRAY.Length);
			Array.ConstrainedCopy(SPEED_UP_ARRAY, 0, items, HEAL_SPEED_UP_ARRAY.Length, SPEED_UP_ARRAY.Length);
			break;
		case WorkerType.EQUIPMENT:
			items = new int[EQUIP_SPEED_UP_ARRAY.Length + SPEED_UP_ARRAY.Length];
			Array.Copy(EQUIP_SPEED_UP_ARRAY, items, EQUIP_SPEED_UP_ARRAY.Length);
			Array.ConstrainedCopy(SPEED_UP_ARRAY, 0, items, EQUIP_SPEED_UP_ARRAY.Length, SPEED_UP_ARRAY.Length);
			break;
		default:
			items = SPEED_UP_ARRAY;
			break;
		}
		return items;
	}

	/// <summary> 物品包 - 专用接口获取所有可开启/不可开启的材料箱 </summary>
	public List<ItemVO> GetMaterialsList()
	{
		// Collects owned material items and sorts them for the item bag.
		List<ItemVO> materialBoxes = new List<ItemVO>();
        foreach (var item in _playItems)
        {
            if (item.Value.IsMaterial)
            {
                materialBoxes.Add(item.Value);
            }
        }
        // Items of the same type sort by descending id; items of different types sort by ascending
        // id.
        materialBoxes.Sort(delegate(ItemVO x, ItemVO y) {
            if (x.type == y.type)
            {
                return -1 * (x.id - y.id);
            }
			return x.id - y.id;
		});
		return materialBoxes;
	}

    /// <summary> 物品包 - 获取数字范围内的材料信息 </summary>
    public Dictionary<int, ItemVO> GetMaterilasByType(int type)
    {
        // Returns a new dictionary of owned materials whose materialType equals type; the ItemVOs
        // are shared with _playItems.
        return _playItems.Where(f => f.Value.IsMaterial && f.Value.materialType == type).ToDictionary(kv => kv.Key, kv => kv.Value);
    }

	/// <summary>
	/// 获取宝石
	/// </summary>
	public List<EquipGemVO> GetPlayerGemList()
	{
		// Wraps each owned gem that has a table row in a new EquipGemVO and sorts by ascending gem
		// ID. Gems with no gem data are logged and left out. Each call builds the list again.
		var list = new List<EquipGemVO>();
        foreach (var item in _playItems)
        {
            var rawItem = item.Value;
            if (rawItem.IsGem && rawItem.itemGDS != null)
            {
                var gem = new EquipGemVO(rawItem.id, rawItem.count);
                if (gem.gds != null)
                {
                    list.Add(gem);
                }
                else
                {
                    Debug.Log("Gem ID: " + rawItem.id + " is not exist!");
                }
            }
        }
        list.Sort(delegate(EquipGemVO x, EquipGemVO y) {
			return x.ID - y.ID;
		});
		return list;
	}

	public List<EquipGemVO> GetPlayerGemsByClassShape(int gemClass, int shape)
	{
		var gems = GetPlayerGemList();
		return gems.FindAll(g => g.gds.GEM_CLASS == gemClass && g.gds.SHAPE == shape);
	}

	public List<EquipGemVO> GetPlayerGemsByShape(int shape)
	{
		var gems = GetPlayerGemList();
		// The ROUND shape returns every gem unfiltered; other shapes keep only exact matches.
		return shape == (int)GemShapeTypeIDConstants.ROUND ? gems : gems.FindAll(g => g.gds.SHAPE == shape);
	}

	/// <summary>
	/// Asks the server for the alliance leader's position, closes the item navigation dialog, moves
	/// the map to the recommended coordinates, and then applies the relocation rules for the
	/// alliance-region item on that cell. The coordinates are read after the server reply, so they
	/// reflect that reply.
	/// </summary>
	public void RelocateAllianceLeaderRegion()
	{
		NetProxy.Instance.OnGetAllianceLeaderPos(delegate() {
			GKFrameManager.Instance.Hide("itemnavigationdialog");
			int localX = AllianceProxy.Instance.RecommendX;
			int localY = AllianceProxy.Instance.RecommendY;
			MapProxy.Instance.GoToMap(localX, localY, -1, false, delegate {
				GKClient.MapCellVO cell = MapProxy.Instance.MapVO.GetCell(localX, localY);
				MapProxy.Instance.RelocateCityRules(cell, true, ItemProxy.ID_ALLIANCE_REGION_RELOCATE);
			});
		});
	}

	/// <summary>
	/// Looks up "MapMediator" through the facade and returns its Map view's hexLayer. If the
	/// mediator or view is missing or of another type, an as-cast gives null and the member access
	/// throws NullReferenceException.
	/// </summary>
	private HexLayer HexLayer
	{
		get
		{
			return ((Facade.RetrieveMediator("MapMediator") as MapMediator).ViewComponent as Map).hexLayer;
		}
	}

	/// <summary>
	/// Shows a cross-kingdom warning. Only confirm sends CrossToServer with the price and a null
	/// callback; cancel does nothing.
	/// </summary>
	public void UseCrossItem(int price)
	{
		GKAlert.Show(I18n.T("redconfirm.warning.kvk.teleport"), I18n.T("common.warning"),
			GKClient.ALERT_LEVEL.WARNING, 
			ButtonFlag.RIGHT, 
			I18n.T("common.confirm"), delegate () {
			NetProxy.Instance.CrossToServer(price,null);
		}, null, I18n.T("common.cancel"), NGUIText.Alignment.Center);
	}
}
