/*
 * Acts as a facade-registered proxy for map monsters, reached through the static Instance lookup
 * by NAME. It builds MonsterVO values from a type id and sorts types into fog tower, merchant or
 * merchant station by their type field. It loads monster prefabs through the bundle loader,
 * falling back to a local resource, then instantiates them. It also works out attack-streak time
 * and bonus from GDS tables and property modifiers, and sends a reused map-update notification
 * while the map is active.
 */
using System;

using UnityEngine;

using GKClient;
using SELSAVIO.MVC;
using SELSAVIO.AssetBundles;

public class MonsterProxy : Proxy
{
	public new const string NAME = "MonsterProxy";
	/// <summary>
	/// Same unit as Settings.ServerTime, since getHeroAttackStreakLeftTime subtracts one from the
	/// other.
	/// </summary>
	public const int ATTACK_STREAK_DURATION = 3600;
	private UpdateMapNotication updateMapNoti;
	public const int AVATAR_DEFAULT = 10;
	/// <summary>
	/// Avatars with their own prefab; getRealAvatar maps any other value, such as 6, to
	/// AVATAR_DEFAULT (10).
	/// </summary>
	public readonly int[] avatars = new int[] {
		2,	3,	4,	5,	7,	8,	9,	10,	13 
	};

	public MonsterProxy() : base(MonsterProxy.NAME, null)
	{
	}

	public override void OnRegister()
	{
	}

	public override void OnRemove()
	{
	}

	public static MonsterProxy Instance {
		get {
			return Facade.Instance.RetrieveProxy(MonsterProxy.NAME) as MonsterProxy;
		}
	}

	public MonsterVO getMonster(long id, int typeId) {
		return new MonsterVO(id, typeId);
	}

	public string getMonsterDesc(MonsterVO monster) {
		if (monster != null) {
			return monster.desc;
		}
		return "None";
	}

	public void loadAvatarAnimator(int avatar, UnityEngine.Object obj, GameObject indictor, System.Action<GameObject> callback) {
		string textureName = "monster_level_" + avatar;
		Bundles.Instance.LoadAsset(obj, textureName, typeof(UnityEngine.GameObject), delegate(UnityEngine.Object receive) {
			//check if still valid request
			if (textureName != ("monster_level_" + avatar))
				return;
			// If the bundle gives nothing, the default avatar's prefab is loaded from local
			// Resources, so the callback still gets an object when possible.
			if (receive == null)
				receive = Resources.Load<GameObject>("Textures/localbundle/monster_level_" + AVATAR_DEFAULT);
			if (callback != null) {
				callback(receive as GameObject);
			}
			return;
		}, string.Empty, false);
	}

	public Texture2D loadFogTowerTexture(int level = 0)
	{
		Texture2D texture2D = Resources.Load<Texture2D>("Textures/Building/mapfog/fogtower_" + level);
		if (texture2D == null)
		{
			// Levels without their own texture use the generic tower texture.
			texture2D = Resources.Load<Texture2D>(this.DefaultTower);
		}
		return texture2D;
	}

	public string DefaultTower
	{
		get {
			return "Textures/Building/mapfog/fogtower";
		}
	}

	public int getHeroAttackStreakLeftTime(int attackTime) {
		// An attackTime of 0 means no streak is running.
		if (attackTime == 0)
			return 0;
		// With attackTime 1000, ServerTime 2000 gives 3600 - 2000 + 1000 = 2600 left; ServerTime
		// 5000 gives -400, clamped to 0.
		return Math.Max(MonsterProxy.ATTACK_STREAK_DURATION - Settings.ServerTime + attackTime, 0);
	}

	public int getHeroAttackStreakValue(int attackStreakLevel) {
		if (attackStreakLevel <= 0)
			return 0;
		int attackStreak = 0;
		try {
			// A level missing from the table uses the last row. An empty table makes that index -1
			// fail, and the catch then returns 0.
			HeroAttackStreakGDS heroAttackStreakGDS = GDSManager.Instance.heroAttackStreakGDS.Find((HeroAttackStreakGDS a) =>  a.ATTACK_STREAK_LEVEL == attackStreakLevel);
			if (heroAttackStreakGDS == null) {
				heroAttackStreakGDS = GDSManager.Instance.heroAttackStreakGDS[GDSManager.Instance.heroAttackStreakGDS.Count - 1];
			}

			attackStreak = heroAttackStreakGDS.ATTACK_BONUS_RATE;

			// The table rate is passed through the property modifiers and floored. If this throws,
			// the unmodified table rate is returned.
			attackStreak =  Mathf.FloorToInt( PropertyProxy.Instance.GetProperty( PropertyConstants.HERO_ATTACK_STREAK, attackStreak));
		}
		catch {
			Debug.LogWarning("-----No Attack Streak Level: "  +attackStreakLevel);
		}
		return attackStreak;
	}

	public void CheckMonsterProgress() {
		// Only notifies while the map object is active. The notification is created once and
		// reused.
		if (MainGame.Instance != null && MainGame.Instance.map.gameObject.activeSelf) {
			if (updateMapNoti == null)
				updateMapNoti = new UpdateMapNotication("update_map_monster", null);
			this.SendNotification(updateMapNoti);
		}
	}

	public int getStaminaCost(float baseValue) {
		return System.Convert.ToInt32(PropertyProxy.Instance.GetProperty( PropertyConstants.HERO_STAMINA_COST, baseValue));
	}

	public bool isFogTower(int typeID) {
		// A throwaway VO with id 0 is built only to read its type.
		int type = getMonster(0, typeID).type;
		return type == MonsterConstants.TOWER_MONSTER;
	}

	public void InstantiateMonster(int avatar, System.Action<Monster> callBack) {
		loadAvatarAnimator(avatar, MainGame.Instance, null, delegate(GameObject obj) {
			GameObject m = (GameObject)GameObject.Instantiate(obj);
			Monster monster = m.GetComponent<Monster>();
			if (callBack != null) {
				callBack(monster);
			}
		});
	}

	public void setMonsterTransform(Transform obj, Transform parent) {
		// Reparents the object and resets its local transform so the monster sits at the parent's
		// origin with unit scale.
		obj.parent = parent;
		obj.localPosition = Vector3.zero;
		obj.localRotation = Quaternion.identity;
		obj.localScale = Vector3.one;
	}

	public int getRealAvatar(int avatar) {
		foreach (int ava in avatars) {
			if (ava == avatar)
				return avatar;
		}
		return MonsterProxy.AVATAR_DEFAULT;
	}

	public bool isMapMerchant(int typeID) {
		int type = getMonster(0, typeID).type;
		return type == MonsterConstants.MERCHANT;
	}

	public bool isMapMerchantStation(int typeID) {
		int type = getMonster(0, typeID).type;
		return type == MonsterConstants.MERCHANT_STATION;
	}

	public string getMonsterName(MonsterGDS _monstergds)
	{
		return SELSAVIO.I18N.I18n.T("monster.name." + _monstergds.NAME, null);
	}

	public bool isMonsterDeath(int obj_type, int hp)
	{
		bool result = false;

		// Only monster map objects with hp exactly 0 count as dead.
		if (obj_type == (int)MapTypeConstants.MONSTER && hp == 0) {
			result = true;
		}

		return result;
	}

	public string GetMonsterNameByResourceLevel(int type, int kind, int level) {
		// Resource-level rows are matched on ID == type - 3, so type 5 looks up ID 2. An empty
		// string is returned when no row matches or MONSTER_ID is not positive.
		ResourcesLevelGDS res = GDSManager.Instance.resourceLevelGDS.Find((ResourcesLevelGDS r) => r.ID == type - 3 && r.RESOURCE_TYPE == kind && r.LEVEL == level);
		string name = string.Empty;
		if (res != null && res.MONSTER_ID > 0) {
			MonsterVO monster = Instance.getMonster(0, res.MONSTER_ID);
			if (monster != null) {
				name = monster.name;
			}
		}

		return name;
	}
}
