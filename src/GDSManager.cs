using System;
using System.Collections.Generic;

using UnityEngine;

using SELSAVIO.MVC;

/// <summary>
/// The game's static data: Load reads each table the code uses from Resources/GDS/&lt;table
/// name&gt;.json (a JSON array of rows) and gives the current language's localisation table (a
/// JSON object of key and text) to I18n.
/// </summary>
public class GDSManager : Proxy
{
	public new const string NAME = "GDSManager";
	public const string FOLDER = "GDS/";

	public Dictionary<int, ItemGDS> itemGDS;
	public List<BuildingGDS> buildingGDS;
	public Dictionary<int, string> gameconfigGDS;
	public List<HeroGDS> heroGDS;
	public List<HeroAttackStreakGDS> heroAttackStreakGDS;
	public Dictionary<ResourceConstants, ResourcesGDS> gatheringResource;
	public Dictionary<int, MonsterGDS> monsterGDS;
	public Dictionary<string, ResearchGDS> researchGDS;
	public List<ResourcesLevelGDS> resourceLevelGDS;
	public List<StoreGDS> storeGDS;
	public List<UnitsGDS> unitsGDS;
	public List<ViewConfigGDS> viewPointsGDS;
	public List<EquipGemGDS> equipGemGDS;
	public Dictionary<int, CampsiteGDS> campsiteGDS;
	public List<DragonGDS> dragonGDS;
	public List<DragonTalentGDS> dragonTalentGDS;
	public List<DragonSkillGDS> dragonSkillGDS;
	public List<BuffGDS> buffGDS;
	public List<AllianceResearchGDS> allianceResearchGDS;
	public List<RuneGDS> runeGDS;

	public GDSManager() : base(GDSManager.NAME, null)
	{
	}

	public static GDSManager Instance {
		get {
			return Facade.Instance.RetrieveProxy(GDSManager.NAME) as GDSManager;
		}
	}

	public void Load(Action onDone)
	{
		itemGDS = new Dictionary<int, ItemGDS>();
		foreach (ItemGDS row in Read<ItemGDS>(GDS.GDS_items)) {
			itemGDS[row.ID] = row;
		}
		buildingGDS = Read<BuildingGDS>(GDS.GDS_buildings);
		gameconfigGDS = new Dictionary<int, string>();
		foreach (GameConfigGDS row in Read<GameConfigGDS>(GDS.GDS_gameconfig)) {
			gameconfigGDS[row.ID] = row.VALUE;
			GameConfigGDS.Seed(row);
		}
		heroGDS = Read<HeroGDS>(GDS.GDS_hero);
		heroAttackStreakGDS = Read<HeroAttackStreakGDS>(GDS.GDS_hero_attack_streak);
		gatheringResource = new Dictionary<ResourceConstants, ResourcesGDS>();
		foreach (ResourcesGDS row in Read<ResourcesGDS>(GDS.GDS_resources)) {
			gatheringResource[(ResourceConstants)row.ID] = row;
		}
		monsterGDS = new Dictionary<int, MonsterGDS>();
		foreach (MonsterGDS row in Read<MonsterGDS>(GDS.GDS_monster)) {
			monsterGDS[row.ID] = row;
		}
		researchGDS = new Dictionary<string, ResearchGDS>();
		foreach (ResearchGDS row in Read<ResearchGDS>(GDS.GDS_research)) {
			researchGDS[row.ID.ToString()] = row;
		}
		resourceLevelGDS = Read<ResourcesLevelGDS>(GDS.GDS_resource_levels);
		storeGDS = Read<StoreGDS>(GDS.GDS_store);
		unitsGDS = Read<UnitsGDS>(GDS.GDS_units_levels);
		viewPointsGDS = Read<ViewConfigGDS>(GDS.GDS_view_config);
		equipGemGDS = Read<EquipGemGDS>(GDS.GDS_equip_gem);
		campsiteGDS = new Dictionary<int, CampsiteGDS>();
		foreach (CampsiteGDS row in Read<CampsiteGDS>(GDS.GDS_campsite)) {
			campsiteGDS[row.ID] = row;
		}
		// DragonVO takes the last row of a stage as its top level, so the rows are kept by level.
		dragonGDS = Read<DragonGDS>(GDS.GDS_dragon);
		dragonGDS.Sort((a, b) => a.DRAGON_LEVEL.CompareTo(b.DRAGON_LEVEL));
		dragonTalentGDS = Read<DragonTalentGDS>(GDS.GDS_dragon_talent);
		dragonSkillGDS = Read<DragonSkillGDS>(GDS.GDS_dragon_skill);
		buffGDS = Read<BuffGDS>(GDS.GDS_buffs);
		allianceResearchGDS = Read<AllianceResearchGDS>(GDS.GDS_alliance_research);
		runeGDS = Read<RuneGDS>(GDS.GDS_rune);

		SELSAVIO.I18N.I18n.Init(JsonUtil.ToObject<Dictionary<string, string>>(Text(GDS.GDS_language)));

		onDone();
	}

	/// <summary>
	/// Null for an id the item table does not have.
	/// </summary>
	public ItemGDS GetItemGDS(int id)
	{
		ItemGDS item = null;
		itemGDS.TryGetValue(id, out item);
		return item;
	}

	/// <summary>
	/// Null for a building type the building table does not have.
	/// </summary>
	public BuildingGDS GetBuildingGDS(int id)
	{
		return buildingGDS.Find(b => b.ID == id);
	}

	private List<T> Read<T>(string table)
	{
		return JsonUtil.ToObject<List<T>>(Text(table));
	}

	private string Text(string table)
	{
		return Resources.Load<TextAsset>(FOLDER + table).text;
	}
}
