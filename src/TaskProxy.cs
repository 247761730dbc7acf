/*
 * Holds a player's quests on the client: one list of main tasks and three timed lists (personal,
 * alliance, VIP), chosen by an integer task type. It also turns quest data into description text,
 * icon sprite names and navigation targets. Server payloads come in through the init and update
 * methods, which rebuild or reseed those lists; the bulk updates then send a notification so views
 * can refresh. Every quest definition seen in a main-task payload is also cached in taskGDS, so a
 * completion toaster can later find a description by mission id. Navigation maps a mission type
 * and target to a building, a city slot, a map cell found by a server query, or a dialog.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;
using GKServer;
using UnityEngine;
using System.Linq;

public class TaskProxy : Proxy
{
	/// <summary>
	/// Hides the base NAME; the proxy is registered and retrieved under this key.
	/// </summary>
	public new const string NAME = "TaskProxy";

	/// <summary>
	/// A const int, so it can be a case label in IsBanGoto, where the parameter named MissionType
	/// hides the enum.
	/// </summary>
	private const int SPEED_UP_MISSION_TYPE = (int)MissionType.SPEED_UP;

	public TaskProxy() : base(NAME)
	{
	}

	public override void OnRegister()
	{
	}

	public override void OnRemove()
	{
	}

	/// <summary>
	/// Casts whatever the facade holds under NAME, so the result is null if that entry is not a
	/// TaskProxy.
	/// </summary>
	public static TaskProxy Instance
	{
		get
		{
			return Facade.Instance.RetrieveProxy(NAME) as TaskProxy;
		}
	}

	/// <summary>
	/// Backing field for _taskList; the getter creates the list on first use, so it never yields
	/// null. The three timed lists below follow the same pattern.
	/// </summary>
	private List<TaskVO> __taskList;

	private List<TaskVO> _taskList
	{
		get
		{
			return __taskList ?? (__taskList = new List<TaskVO>());
		}
	}

	private List<AllianceTaskVO> __personalTaskList;

	private List<AllianceTaskVO> _personalTaskList
	{
		get
		{
			return __personalTaskList ?? (__personalTaskList = new List<AllianceTaskVO>());
		}
	}

	private List<AllianceTaskVO> __allianceTaskList;

	private List<AllianceTaskVO> _allianceTaskList
	{
		get
		{
			return __allianceTaskList ?? (__allianceTaskList = new List<AllianceTaskVO>());
		}
	}

	private List<AllianceTaskVO> __vipTaskList;

	private List<AllianceTaskVO> _vipTaskList
	{
		get
		{
			return __vipTaskList ?? (__vipTaskList = new List<AllianceTaskVO>());
		}
	}

	/// <summary>
	/// Cache of quest definitions filled by updateTaskGDS. The getter creates the list lazily, but
	/// _taskGDS is public, so code that reads the field directly can see null before the getter has
	/// first run.
	/// </summary>
	public List<TaskGDS> taskGDS
	{
		get
		{
			return _taskGDS ?? (_taskGDS = new List<TaskGDS>());
		}
	}

	public List<TaskGDS> _taskGDS;

	/// <summary>
	/// One refresh time shared by every timed list type; the type arguments of
	/// updateTimeTaskRefreshTime and getTimeTaskRefreshTime are not used.
	/// </summary>
	public int refreshTime;
	/// <summary>
	/// Cached config value read by getBaseRefreshMissionQuest; 0 means it has not been loaded yet.
	/// </summary>
	private int baseRefreshMissionQuest;

	/// <summary>
	/// Appends one TaskVO per payload entry and never clears the list first, so it expects
	/// _taskList to be empty. It caches both the current and the prize definitions, and it sends no
	/// notification.
	/// </summary>
	public void initPlayerTasks(List<ApiTaskVO> datas)
	{
		foreach (ApiTaskVO apiTask in datas)
		{
			if (apiTask.current_gds != null)
			{
				updateTaskGDS(apiTask.current_gds);
			}
			if (apiTask.prize_gds != null)
			{
				updateTaskGDS(apiTask.prize_gds);
			}
			_taskList.Add(new TaskVO(apiTask));
		}
	}

	/// <summary>
	/// Reuses existing TaskVO objects by position instead of rebuilding. With 3 stored and 5
	/// incoming, entries 0–2 are reseeded and 2 are added. With 5 stored and 2 incoming, entries
	/// 0–1 are reseeded and RemoveRange(2, 3) drops the last three. An empty payload clears the
	/// list.
	/// </summary>
	public void updatePlayerTasks(List<ApiTaskVO> datas)
	{
		int counter = 0;
		int total = _taskList.Count;

		foreach (ApiTaskVO data in datas)
		{
			if (data.current_gds != null)
			{
				updateTaskGDS(data.current_gds);
			}
			if (data.prize_gds != null)
			{
				updateTaskGDS(data.prize_gds);
			}
			if (counter < total)
			{
				_taskList[counter].Seed(data);
			}
			else
			{
				_taskList.Add(new TaskVO(data));
			}
			counter++;
		}
		if (counter < total)
		{
			_taskList.RemoveRange(counter, total - counter);
		}

		// Sent only after the list has its final length, so listeners never see a half-updated
		// list.
		this.SendNotification(new DefaultNotication("updateTaskListNotification"));
	}

	/// <summary>
	/// Matches on ApiTaskVO.type, so at most one task per type is kept. The first match is
	/// reseeded; with no match the task is appended. No notification is sent.
	/// </summary>
	public void updatePlayerTimeTask(ApiTaskVO data)
	{
		TaskVO task = _taskList.Find(t => t.ApiTaskVO.type == data.type);
		if (task == null)
		{
			_taskList.Add(new TaskVO(data));
		}
		else
		{
			task.Seed(data);
		}
	}

	/// <summary>
	/// Duplicate detection relies on TaskGDS equality. Whether two separately received definitions
	/// count as the same depends on how TaskGDS defines Equals.
	/// </summary>
	private void updateTaskGDS(TaskGDS data)
	{
		if (!taskGDS.Contains(data))
		{
			taskGDS.Add(data);
		}
	}

	/// <summary>
	/// Returns the live list, not a copy; changes made by callers alter the proxy's state.
	/// </summary>
	public List<TaskVO> getPlayerTasks()
	{
		return _taskList;
	}
    #region 任务箱

    /// <summary>
    /// When set, getPlayerRecommendedTask returns this and skips all selection logic.
    /// </summary>
    public TaskVO RecommencedTaskOverride = null;


    // recommendedQuest
    public TaskVO getPlayerRecommendedTask(bool isTaskCompleted = false)
    {
        // Among tasks classified as recommended, picks the first whose completion state equals the
        // flag. When a completed one is asked for and none exists, it falls back to the first
        // uncompleted task with a positive getCompletedTaskId. Failing both, it takes the first
        // recommended task. It returns null only when no task is recommended.
        if (RecommencedTaskOverride != null)
            return RecommencedTaskOverride;

        TaskVO reommendedTask = null;
        // Example: recommended tasks [A uncompleted, B completed]; asking for completed gives B,
        // asking for uncompleted gives A.
        List<TaskVO> list = getPlayerTasks().FindAll(t => isRecommend(t.TaskGDS));

        if (list != null && list.Count > 0)
        {
            reommendedTask = list.Find(t => (t.isTaskCompleted() == isTaskCompleted));
            if (isTaskCompleted && reommendedTask == null)
            {
                reommendedTask = list.Find(t => !t.isTaskCompleted() && t.getCompletedTaskId() > 0);
            }
            if (reommendedTask == null)
            {
                reommendedTask = list[0];
            }
        }
        return reommendedTask;
    }

    #endregion

    public string getTaskDesc(TaskVO taskVO, bool isPrizeOptimize = true)
	{
		// Describes the definition chosen by getTaskGDS, so a completed task can show its prize
		// quest's text.
		return getTaskDesc(getTaskGDS(taskVO, isPrizeOptimize));
	}

	/// <summary>
	/// Uses the prize definition only when prize optimization is on, the task reports itself
	/// completed and its prizeId is valid (0 &lt; prizeId &lt; id). It falls back to TaskGDS if the
	/// prize definition is null. Example: prizeId 5, id 8 uses PrizeTaskGDS; prizeId 0 uses
	/// TaskGDS.
	/// </summary>
	public TaskGDS getTaskGDS(TaskVO taskVO, bool isPrizeOptimize = true)
	{
		TaskGDS taskGDS = null;
		if (isPrizeOptimize && taskVO.isTaskCompleted())
		{
			if (isPrizedID(taskVO))
			{
				taskGDS = taskVO.PrizeTaskGDS;
			}
			if (taskGDS == null)
			{
				taskGDS = taskVO.TaskGDS;
			}
		}
		else
		{
			taskGDS = taskVO.TaskGDS;
		}
		return taskGDS;
	}

	public void taskGoto(TaskVO taskVO)
	{
		// Requires taskVO.TaskGDS to be non-null; it is dereferenced directly.
		taskGoto(taskVO.TaskGDS.mission_type, taskVO.TaskGDS.type_target);
	}

	public void achievementGoto(int mission_type, int target_type)
	{
		// Broadcasts the mission and target pair before navigating, so listeners react before the
		// view changes.
		this.SendNotification(new AchievementNotification(new int[2] { mission_type, target_type }));
		taskGoto(mission_type, target_type);
	}

	public void recommendedGoto(TaskVO taskVO)
	{
		// Sends a "taskGoto" notification with no body before navigating.
		this.SendNotification(new Notification("taskGoto", null));
		taskGoto(taskVO.TaskGDS.mission_type, taskVO.TaskGDS.type_target);
	}

	public void taskGoto(int mission_type, int target_type)
	{
		// buildingGDS stays null in every branch; gotoBuilding does not read it.
		BuildingVO buildingVO = null;
		BuildingGDS buildingGDS = null;

		int type = 0;
		switch (mission_type)
		{
		case (int)MissionType.UPGRADE_BUILDING:
			// Goes to the highest-level building of the target type and opens its menu only if
			// that building has level > 0. If none exists, a busy builder constructing that type
			// supplies a placeholder BuildingVO carrying only its slot, so the view goes to the
			// construction site with the menu. If both fail, gotoBuilding falls back to an empty
			// ground slot.
			buildingVO = CityProxy.Instance.City.FindHighLevelBuildingByType(target_type);
			bool isShowMenu = (buildingVO != null && buildingVO.level > 0);
			if (buildingVO == null)
			{
				List<Worker> builders = CityProxy.Instance.GetWorkers(WorkerType.BUILDING);
				if (builders != null && builders.Count > 0)
				{
					Worker builder = builders.Find(w => w.isBusy == true && w.buildingWorker != null && w.buildingWorker.b_type == target_type);
					if (builder != null)
					{
						buildingVO = new BuildingVO(CityProxy.Instance.City);
						buildingVO.slot = builder.buildingWorker.slot;
						isShowMenu = true;
					}
				}
			}
			gotoBuilding(buildingVO, buildingGDS, target_type, isShowMenu);
			break;
		case (int)MissionType.TRAIN_UNITS:
		case (int)MissionType.TRAIN_TRAP:
			// Target ids are grouped by hundreds. Example: 203 gives 2 and the range; 512 gives 5,
			// so any value of 500 or more goes to the walls. Values under 100 give 0, which
			// matches no case, so nothing happens.
			type = target_type / 100;
			if (type < 5)
			{
				switch (type)
				{
				case 1:
					buildingVO = CityProxy.Instance.City.FindBarracksBuilding();
					gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.BARRACKS, true);
					break;
				case 2:
					buildingVO = CityProxy.Instance.City.FindRangeBuilding();
					gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.RANGE, true);
					break;
				case 3:
					buildingVO = CityProxy.Instance.City.FindStablesBuilding();
					gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.STABLES, true);
					break;
				case 4:
					buildingVO = CityProxy.Instance.City.FindChariotBuilding();
					gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.CHARIOT, true);
					break;
				}
			}
			else
			{
				buildingVO = CityProxy.Instance.City.getWallsBuilding();
				gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.WALLS, true);
			}
			break;
		case (int)MissionType.RESEARCH_TECHNOLOGY:
		case (int)MissionType.ACHIEVEMENT_UPGRADE_TECHNOLOGY:
			buildingVO = CityProxy.Instance.City.FindCollegeBuilding();
			gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.COLLEGE, true);
			break;
		case (int)MissionType.MONSTER_ATTACK:
			taskGotoMonster(target_type);
			break;
		case (int)MissionType.HERO_UPGRADE:
			// Hero upgrade, and speed-up below, deliberately navigate nowhere.
			break;
		case (int)MissionType.COIN_BATTLE:
			taskGotoMap();
			break;
		case (int)MissionType.CASTLE_VICTORY:
			taskGotoMap();
			break;
		case (int)MissionType.JOIN_ALLIANCE:
			Utils.PressAllianceButton();
			break;
		case (int)MissionType.RESOURCE_PRODUCTION:
			// target_type is read as a resource constant. When the city has no matching resource
			// building, it moves to slot 100, the first farm slot in m_SlotsMap.
			buildingVO = GetBuildingVObyResrouceType((ResourceConstants)target_type);
			if (buildingVO != null)
				gotoBuilding(buildingVO, buildingGDS, target_type);
			else
				gotoSlot(100);
			break;
		case (int)MissionType.RESOURCE_COLLECT:
			taskGotoResource(target_type);
			break;
		case (int)MissionType.WALL_DEFENSE:
			buildingVO = CityProxy.Instance.City.getWallsBuilding();
			gotoBuilding(buildingVO, buildingGDS, (int)BuildingConstants.WALLS);
			break;
		case (int)MissionType.MAP_SCOUT:
			taskGotoMap();
			break;
		case (int)MissionType.BOSS_ATTACK:
			taskGotoMonster(target_type);
			break;
		case (int)MissionType.BUILD_BUILDING:
			buildingVO = null;
			gotoBuilding(buildingVO, buildingGDS, target_type);
			break;
		case (int)MissionType.SPEED_UP:
			break;
		case (int)MissionType.BUY_ITEM:
			// Expects target_type to be an ID in storeGDS; TAB is read from the Find result
			// without a null check.
			int tab = GDSManager.Instance.storeGDS.Find(f => f.ID == target_type).TAB;
			GKFrameManager.Instance.Show("itemnavigationdialog", "item_navigation", tab, "popbigtabwindow");
			break;
		case (int)MissionType.OPEN_BUFF:
			GKFrameManager.Instance.Show("playerbuffdialog", "player_buff_sub", target_type, "popwindow");
			break;
		case (int)MissionType.WISH:
			SendNotification(new WishingTreeNotifaction("move_to_wishtree"));
			break;
		case (int)MissionType.BUFF_USE_ITEM:
			// If the player already owns the item, the dialog opens without a tab; otherwise it
			// opens on the store tab that sells the item.
			if (ItemProxy.Instance.getPlayerItemVO(target_type) != null)
			{
				GKFrameManager.Instance.Show("itemnavigationdialog", "item_navigation", null, "popbigtabwindow");
			}
			else
			{
				GKFrameManager.Instance.Show("itemnavigationdialog", "item_navigation", GDSManager.Instance.storeGDS.Find(f => f.ID == target_type).TAB, "popbigtabwindow");
			}
			break;
		case (int)MissionType.ATTACK_CAMP:
			taskGotoCamp(target_type);
			break;
		default:
			// Any mission type not listed shows a notice alert instead of navigating.
			GKAlert.Show(SELSAVIO.I18N.I18n.T("alert.notice.task.no.type"), SELSAVIO.I18N.I18n.T("common.notice"), ALERT_LEVEL.NOTICE, ButtonFlag.LEFT, string.Empty, null, null, string.Empty, NGUIText.Alignment.Center);
			break;
		}
	}

	public void taskGotoMonster(int target_type)
	{
		// The cell lookup is asynchronous, and the callback gets coordinates as [x, y]. If either
		// is -999 it switches to the map scene instead, and a null result does nothing.
		NetProxy.Instance.FindEntityCell(delegate (int[] arg)
		{
			if (arg != null)
			{
				if (arg[0] != -999 && arg[1] != -999)
				{
					MapProxy.Instance.GoToMap(arg[0], arg[1]);
				}
				else
				{
					taskGotoMap();
				}
			}
		}, (int)MapSceneEntityType.MONSTER, target_type);
	}

	public void taskGotoResource(int target_type)
	{
		// Maps a resource constant to a map cell type. Any resource not listed, such as ANY,
		// leaves -1, and the query is still sent with it.
		int type = -1;
		switch ((ResourceConstants)target_type)
		{
		case ResourceConstants.FOOD:
			type = (int)MapTypeConstants.FOOD;
			break;
		case ResourceConstants.WOOD:
			type = (int)MapTypeConstants.WOOD;
			break;
		case ResourceConstants.STONE:
			type = (int)MapTypeConstants.STONE;
			break;
		case ResourceConstants.ORE:
			type = (int)MapTypeConstants.ORE;
			break;
		case ResourceConstants.GOLD:
			type = (int)MapTypeConstants.GOLD;
			break;
		}
		NetProxy.Instance.FindEntityCell(delegate (int[] arg)
		{
			if (arg != null)
			{
				if (arg[0] != -999 && arg[1] != -999)
				{
					MapProxy.Instance.GoToMap(arg[0], arg[1]);
				}
				else
				{
					taskGotoMap();
				}
			}
		}, type);
	}

	public void taskGotoCamp(int target_type)
	{
		// Same callback handling as taskGotoMonster, but it looks up a camp entity.
		NetProxy.Instance.FindEntityCell(delegate (int[] arg)
		{
			if (arg != null)
			{
				if (arg[0] != -999 && arg[1] != -999)
				{
					MapProxy.Instance.GoToMap(arg[0], arg[1]);
				}
				else
				{
					taskGotoMap();
				}
			}
		}, (int)MapSceneEntityType.CAMP, target_type);
	}

	public static bool IsBanGoto(int MissionType)
	{
		// Returns false only for speed-up missions and true for every other type.
		switch (MissionType)
		{
		case SPEED_UP_MISSION_TYPE:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Maps a reward type to an icon sprite name. CLAN reuses the gold icon, and any type not
	/// listed falls back to the food icon.
	/// </summary>
	public string getRewardIcoString(TaskRewardType type)
	{
		switch (type)
		{
		case TaskRewardType.EXP:
			return "ico_xp";
		case TaskRewardType.FOOD:
			return "ico_food";
		case TaskRewardType.WOOD:
			return "ico_wood";
		case TaskRewardType.STONE:
			return "ico_stone";
		case TaskRewardType.ORE:
			return "ico_ore";
		case TaskRewardType.SILVER:
			return "ico_sliver";
		case TaskRewardType.GOLD:
			return "ico_gold";
		case TaskRewardType.CLAN:
			return "ico_gold";
		case TaskRewardType.ALLIANCE_GIFT:
			return "ico_store";
        case TaskRewardType.LOYALTY:
            return "common_sliver";
        case TaskRewardType.FUND:
            return "common_gold";
        default:
			return "ico_food";
		}
	}

	//TaskGDS 寻找满足条件的mission.icon name
	public string getTaskIcoSpriteName(TaskVO taskVO, bool isPrizeOptimize = true)
	{
		// Uses the same prize-aware definition choice as getTaskDesc, so the icon matches the
		// text.
		return getTaskIconSpriteName(getTaskGDS(taskVO, isPrizeOptimize));
	}

	private string getTaskIconSpriteName(TaskGDS taskGDS)
	{
		// A missing definition gets the building icon rather than failing.
		if (taskGDS == null) { return "ico_task_building"; }
		return getTaskIcoSpriteName(taskGDS.mission_type);
	}

	/// <summary>
	/// Several mission types share the building icon. A type not listed returns "write_recommend".
	/// </summary>
	public string getTaskIcoSpriteName(int miss_type)
	{
		string tempSpriteName = null;
		switch (miss_type)
		{
		case (int)MissionType.UPGRADE_BUILDING:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.TRAIN_UNITS:
		case (int)MissionType.TRAIN_TRAP:
			tempSpriteName = "ico_task_troop";
			break;
		case (int)MissionType.RESEARCH_TECHNOLOGY:
		case (int)MissionType.ACHIEVEMENT_UPGRADE_TECHNOLOGY:
			tempSpriteName = "ico_task_research";
			break;
		case (int)MissionType.MONSTER_ATTACK:
			tempSpriteName = "ico_task_killmonster";
			break;
		case (int)MissionType.HERO_UPGRADE:
			tempSpriteName = "ico_task_herolevel";
			break;
		case (int)MissionType.COIN_BATTLE:
			tempSpriteName = "ico_task_killenemy";
			break;
		case (int)MissionType.JOIN_ALLIANCE:
			tempSpriteName = "ico_task_joinalliance";
			break;
		case (int)MissionType.RESOURCE_PRODUCTION:
			tempSpriteName = "ico_task_resproduction";
			break;
		case (int)MissionType.RESOURCE_COLLECT:
			tempSpriteName = "ico_task_rescollect";
			break;
		case (int)MissionType.CASTLE_VICTORY:
			tempSpriteName = "ico_task_castlevictory";
			break;
		case (int)MissionType.WALL_DEFENSE:
			tempSpriteName = "ico_task_walldefense";
			break;
		case (int)MissionType.MAP_SCOUT:
			tempSpriteName = "ico_task_scottimes";
			break;
		case (int)MissionType.BOSS_ATTACK:
			tempSpriteName = "ico_task_killmonster";
			break;
		case (int)MissionType.SPEED_UP:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.BUILD_BUILDING:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.BUY_ITEM:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.OPEN_BUFF:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.WISH:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.BUFF_USE_ITEM:
			tempSpriteName = "ico_task_building";
			break;
		case (int)MissionType.ATTACK_CAMP:
			tempSpriteName = "ico_task_camp";
			break;
		default:
			tempSpriteName = "write_recommend";
			break;
		}
		return tempSpriteName;
	}

	/// <summary>
	/// Builds a named-parameter dictionary for the localized template of each mission type; each
	/// key must match a placeholder in that template. A type not listed returns a plain string,
	/// e.g. target 7 and count 3 give "error 7--3".
	/// </summary>
	public string getTaskDesc(int MISSION_TYPE, int TYPE_TARGET, int COUNT)
	{
		BuildingGDS buildingGDS = null;
		UnitsGDS unitsGDS = null;
		ResearchGDS researchGDS = null;
		string desc = null;
		var parms = new Dictionary<string, object>();
		switch (MISSION_TYPE)
		{
		case (int)MissionType.UPGRADE_BUILDING:
			buildingGDS = GDSManager.Instance.GetBuildingGDS(TYPE_TARGET);
			parms["building"] = getBuildingName(buildingGDS);
			parms["level"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.building", parms);
			break;
		case (int)MissionType.TRAIN_UNITS:
		case (int)MissionType.TRAIN_TRAP:
			// Expects TYPE_TARGET to match a unit ID; unitsGDS.ID is read from the Find result
			// without a null check.
			unitsGDS = GDSManager.Instance.unitsGDS.Find(u => u.ID == TYPE_TARGET);
			parms["count"] = COUNT;
			parms["unitname"] = SELSAVIO.I18N.I18n.T(string.Concat("troops.", unitsGDS.ID, ".name"));
			// Uses the same hundreds rule as taskGoto: targets under 500 are troops, the rest are
			// traps.
			if (TYPE_TARGET / 100 < 5)
			{
				desc = SELSAVIO.I18N.I18n.T("task.desc.troop", parms);
			}
			else
			{
				desc = SELSAVIO.I18N.I18n.T("task.desc.trap", parms);
			}
			break;
		case (int)MissionType.RESEARCH_TECHNOLOGY:
		case (int)MissionType.ACHIEVEMENT_UPGRADE_TECHNOLOGY:
			// Research definitions are keyed by the id as a string.
			researchGDS = GDSManager.Instance.researchGDS[TYPE_TARGET.ToString()];
			parms["research"] = SELSAVIO.I18N.I18n.T(researchGDS.NAME);
			parms["level"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.research", parms);
			break;
		case (int)MissionType.MONSTER_ATTACK:
			parms["level"] = TYPE_TARGET;
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.kill_monster", parms);
			break;
		case (int)MissionType.HERO_UPGRADE:
			parms["level"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.hero_level", parms);
			break;
		case (int)MissionType.COIN_BATTLE:
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.kill_enemy", parms);
			break;
		case (int)MissionType.CASTLE_VICTORY:
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.castle_victory", parms);
			break;
		case (int)MissionType.JOIN_ALLIANCE:
			desc = string.Format(SELSAVIO.I18N.I18n.T("task.desc.join_alliance"));
			break;
		case (int)MissionType.RESOURCE_PRODUCTION:
			parms["building"] = Utils.getResourceTypeName(TYPE_TARGET);
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.resource_production", parms);
			break;
		case (int)MissionType.RESOURCE_COLLECT:
			parms["count"] = COUNT;
			parms["resource"] = Utils.getResourceTypeName(TYPE_TARGET);
			desc = SELSAVIO.I18N.I18n.T("task.desc.resource_collect", parms);
			break;
		case (int)MissionType.WALL_DEFENSE:
			parms["defense"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.wall_defense", parms);
			break;
		case (int)MissionType.MAP_SCOUT:
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.scout_times", parms);
			break;
		case (int)MissionType.BOSS_ATTACK:
			parms["level"] = TYPE_TARGET;
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.attack_monster", parms);
			break;
		case (int)MissionType.BUILD_BUILDING:
			buildingGDS = GDSManager.Instance.GetBuildingGDS(TYPE_TARGET);
			parms["building"] = getBuildingName(buildingGDS);
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.build_building", parms);
			break;
		case (int)MissionType.SPEED_UP:
			// Speed-up, item and wish counts are passed as strings, while the other cases pass
			// ints.
			parms["minute"] = (COUNT).ToString();
			desc = SELSAVIO.I18N.I18n.T("task.desc.speed_up", parms);
			break;
		case (int)MissionType.BUY_ITEM:
			parms["count"] = (COUNT).ToString();
			parms["item"] = ItemProxy.Instance.getGdsItemVO(TYPE_TARGET).name;
			desc = SELSAVIO.I18N.I18n.T("task.desc.buy_item", parms);
			break;
		case (int)MissionType.OPEN_BUFF:
			parms["buff"] = BuffProxy.Instance.getBuffName(TYPE_TARGET);
			desc = SELSAVIO.I18N.I18n.T("task.desc.open_buff", parms);
			break;
		case (int)MissionType.WISH:
			parms["count"] = (COUNT).ToString();
			desc = SELSAVIO.I18N.I18n.T("task.desc.wish", parms);
			break;
		case (int)MissionType.BUFF_USE_ITEM:
			parms["count"] = (COUNT).ToString();
			parms["item"] = ItemProxy.Instance.getGdsItemVO(TYPE_TARGET).name;
			desc = SELSAVIO.I18N.I18n.T("task.desc.use_item", parms);
			break;
		case (int)MissionType.ATTACK_CAMP:
			parms["level"] = TYPE_TARGET;
			parms["count"] = COUNT;
			desc = SELSAVIO.I18N.I18n.T("task.desc.camp", parms);
			break;
		default:
			desc = "error " + TYPE_TARGET + "--" + COUNT;
			break;
		}
		return desc;
	}

	public string getTaskDesc(TaskGDS taskGDS)
	{
		// A missing definition yields the literal "Error Quest" instead of an exception.
		if (taskGDS == null) { return "Error Quest"; }
		return getTaskDesc(taskGDS.mission_type, taskGDS.type_target, taskGDS.count);
	}

	/// <summary>
	/// The flag picks the notification. GotoSlotNotication is sent when the menu should open;
	/// otherwise MoveSlotNotication is sent with 1 and an empty callback.
	/// </summary>
	public void taskGotoBuilding(int slot, bool isShowMenu = false)
	{
		if (isShowMenu)
		{
			this.SendNotification(new GotoSlotNotication(slot));
		}
		else
		{
			this.SendNotification(new MoveSlotNotication(slot, 1, delegate
			{
			}));
		}
	}

	/// <summary>
	/// Main quests are found in the cached definitions by mission_id and described with
	/// getTaskDesc. If none matches, the toaster uses the timed-task type label, where type
	/// defaults to the alliance list.
	/// </summary>
	public void showTaskCompleteToaster(int mission_finish_id, bool isSpecialTask = false, int type = (int)TaskType.ALLIANCE)
	{
		Dictionary<string, object> parms = new Dictionary<string, object>();
		TaskGDS t = Instance.taskGDS.Find(delegate (TaskGDS t1)
		{
			return t1.mission_id == mission_finish_id;
		});
		// The cache is filled only by main-task payloads, so timed tasks reach the label branch.
		if (t != null)
		{
			parms["quest"] = getTaskDesc(t);
		}
		else
		{
			parms["quest"] = getTimeTaskType(isSpecialTask, type);
		}
		if (parms.Count > 0)
		{
			ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.quest.quest_finished", parms), "ico_quest");
		}
	}

    public void taskGotoMap()
	{
		SceneProxy.Instance.ChangeScene(SceneState.MAP);
	}

	public void gotoBuilding(BuildingVO buildingVO, BuildingGDS buildingGDS, int type_id, bool isShowMenu = false)
	{
		// With no building, it looks for empty ground through GetTargetSlot (isUpgrade false) and
		// moves there. If no slot is found, nothing happens.
		if (buildingVO == null)
		{
			Slot targetSlot = GetTargetSlot(type_id);
			if (targetSlot != null)
			{
				SendNotification(new MoveSlotNotication(targetSlot.Id, 1, delegate
				{
				}));
			}
		}
		else
		{
			taskGotoBuilding(buildingVO.slot, isShowMenu);
		}
	}

	private void gotoSlot(int slotIndex)
	{
		// Moves the view to a fixed slot index without opening a menu.
		SendNotification(new MoveSlotNotication(slotIndex, 1, delegate
		{
		}));
	}

	/// <summary>
	/// Groups slot indexes by city area. The first dictionary holds inner slots 0–15, one per
	/// building; the second holds outer resource slots from 100 up. A building's group decides
	/// which slots count as valid for it, and its own list marks the preferred ones. Quarry and
	/// mine have none.
	/// </summary>
	private static readonly List<Dictionary<string, List<int>>> m_SlotsMap = new List<Dictionary<string, List<int>>>()
    {
        new Dictionary<string, List<int>>()
        {
            {"castle", new List<int>() {0}},
            {"walls", new List<int>() {1}},
            {"watchtower", new List<int>() {2}},
            {"drillgrounds", new List<int>() {3}},
            {"chariot", new List<int>() {4}},
            {"range", new List<int>() {5}},
            {"barracks", new List<int>() {6}},
            {"market", new List<int>() {7}},
            {"blacksmith", new List<int>() {8}},
            {"depot", new List<int>() {9}},
            {"college", new List<int>() {10}},
            {"hospital", new List<int>() {11}},
            {"stables", new List<int>() {12}},
            {"embassy", new List<int>() {13}},
            {"hallofwar", new List<int>() {14}},
            {"miracle", new List<int>() {15}}
        },
        new Dictionary<string, List<int>>()
        {
            {"farm", new List<int>() { 100, 101, 102, 103, 104 } },
            {"loggingcamp", new List<int>() { 110, 111, 112, 113, 114 } },
            {"quarry", new List<int>() { } },
            {"mine", new List<int>() { } },
            {"militarytent", new List<int>() { 105, 106, 107, 108, 109 } }
        }
    };

    public Slot GetTargetSlot(int buildingType,bool isUpgrade = false)
    {
        // buildingName must be a key in one of the groups: First throws if no group has it.
        var buildingName = BuildingQuestTutorialTask.GetBuildingNameFromGDS(buildingType);
        // Without isUpgrade it searches slots whose building is plain ground, i.e. empty plots;
        // with it, slots already holding this building type.
        var buildingTypeToSearch = (isUpgrade)? buildingType : (int)BuildingConstants.GROUND;
        var slotMap = m_SlotsMap.First(arg => arg.ContainsKey(buildingName));
        var validSlotIndexes = slotMap.Values.SelectMany(arg => arg);
        var recommendedSlotIndexes = slotMap[buildingName];
        // Scans every Slot object in the scene and keeps those whose name is an integer index,
        // whose building type matches, and whose index is in the building's group.
        var validSlots = 
            UnityEngine.Object.FindObjectsOfType<Slot>().Where(
                arg => Utils.IsInt(arg.name) &&
                       arg.Building.type_id == buildingTypeToSearch &&
                       validSlotIndexes.Contains(int.Parse(arg.name)));
        // Prefers the building's own slots. Example: farm, with ground at 102 and 105 in the
        // scene: 102 is in the farm list, so it wins. If only 105 were free, the result would be
        // null here and the fallback below would run.
        var targetSlot = validSlots.FirstOrDefault(
            arg => recommendedSlotIndexes.Contains(int.Parse(arg.name)));
        if (targetSlot == null && buildingName != null)
        {
            // Fallback by area: 0 means the first ground slot with Id below 100, and 1 means the
            // first with Id 100 or more. Quarry and mine have empty preferred lists, so they
            // always land here.
            var table = new Dictionary<string, int>()
            {
                {"castle", 0},
                {"walls", 0},
                {"watchtower", 0},
                {"drillgrounds", 0},
                {"chariot", 0},
                {"range", 0},
                {"barracks", 0},
                {"market", 0},
                {"blacksmith", 0},
                {"depot", 0},
                {"college", 0},
                {"hospital", 0},
                {"stables", 0},
                {"embassy", 0},
                {"hallofwar", 0},
                {"miracle", 0},
                {"farm", 1},
                {"loggingcamp", 1},
                {"quarry", 1},
                {"mine", 1},
                {"militarytent", 1}
            };
            int result;
            if (table.TryGetValue(buildingName, out result))
            {
                switch (result)
                {
                    case 0:
                        targetSlot =
                            MainGame.Instance.city.Slots.Find(
                                s => s.Id < 100 && s.isGround);
                        break;

                    case 1:
                        targetSlot =
                            MainGame.Instance.city.Slots.Find(
                                s => s.Id >= 100 && s.isGround);
                        break;
                }
            }
        }
        return targetSlot;
    }

    private string getBuildingName(BuildingGDS buildingGDS)
	{
		// Builds the key from the lower-cased TYPE, e.g. TYPE "Farm" gives "building.farm.name".
		return SELSAVIO.I18N.I18n.T("building." + buildingGDS.TYPE.ToLower() + ".name");
	}
	/// <summary>
	///  根据资源类型 找到对应的building
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public BuildingVO GetBuildingVObyResrouceType(ResourceConstants type)
	{
		// ANY tries the logging camp, farm, quarry and mine in that order and takes the first
		// found. GOLD and other values return null, and taskGoto then moves to slot 100.
		BuildingVO tempBVO = null;
		switch (type)
		{
		case ResourceConstants.WOOD:
			tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.LOGGINGCAMP);
			break;
		case ResourceConstants.FOOD:
			tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.FARM);
			break;
		case ResourceConstants.STONE:
			tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.QUARRY);
			break;
		case ResourceConstants.ORE:
			tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.MINE);
			break;
		case ResourceConstants.ANY:
			tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.LOGGINGCAMP);
			if (tempBVO == null)
			{
				tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.FARM);
				if (tempBVO == null)
				{
					tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.QUARRY);
					if (tempBVO == null)
					{
						tempBVO = CityProxy.Instance.City.FindBuildingVOByType((int)BuildingConstants.MINE);
					}
				}
			}
			break;
		}
		return tempBVO;
	}

	#region alliance quest

	/// <summary>
	/// Pairs datas[i] with gds_list[i], so gds_list must be at least as long as datas. It appends
	/// without clearing or notifying. An unknown type gives a null list and the call does nothing.
	/// </summary>
	public void initPlayerTimeTasks(List<ApiAllianceTaskVO> datas, List<GDSAllianceTaskVO> gds_list, int type)
	{
		List<AllianceTaskVO> timeTaskList = getTimeTaskList(type);
		if (timeTaskList == null) { return; }

		int total = datas.Count;
		for (int i = 0; i < total; i++)
		{
			ApiAllianceTaskVO task = datas[i];
			GDSAllianceTaskVO gds = gds_list[i];
			timeTaskList.Add(new AllianceTaskVO(task, gds));
		}
	}

	/// <summary>
	/// Reorders the stored list in place, matching by pos. counter is the next write index: a
	/// matching entry is swapped into it and reseeded, and a new entry is inserted there when a
	/// definition is given. Closed tasks are skipped, so unmatched leftovers fall past counter and
	/// are trimmed.
	/// </summary>
	public void updatePlayerTimeTasks(List<ApiAllianceTaskVO> datas, List<GDSAllianceTaskVO> gds_list, int type)
	{
		List<AllianceTaskVO> timeTaskList = getTimeTaskList(type);
		if (timeTaskList == null) { return; }

		int total = datas.Count;
		AllianceTaskVO taskTemp = null;
		int counter = 0;
		int j = 0;
		for (int i = 0; i < total; i++)
		{
			ApiAllianceTaskVO task = datas[i];
			if(task.status == (int)TaskStatus.CLOSED) continue;

			// gds_list is parallel to datas, including closed entries, so it is indexed by i, not
			// counter.
			GDSAllianceTaskVO gds = (gds_list == null) ? null : gds_list[i];
			// Example: stored [pos1, pos2, pos3], incoming pos3, pos1 (closed), pos4 with gds.
			// pos3 is swapped to index 0, pos1 is skipped, and pos4 is inserted at 1, giving
			// [pos3, pos4, pos2, pos1], trimmed to [pos3, pos4], then sorted.
			j = timeTaskList.FindIndex(t => t.pos == task.pos);
			if (j >= 0)
			{
				if (counter != j)
				{
					taskTemp = timeTaskList[counter];
					timeTaskList[counter] = timeTaskList[j];
					timeTaskList[j] = taskTemp;
				}
				timeTaskList[counter].Seed(task, gds);
			}
			else if (gds != null)
			{
				taskTemp = new AllianceTaskVO(task, gds);
				if (counter >= timeTaskList.Count)
				{
					timeTaskList.Add(taskTemp);
				}
				else
				{
					timeTaskList.Insert(counter, taskTemp);
				}
			}
			counter++;
		}
		if (counter < timeTaskList.Count)
		{
			timeTaskList.RemoveRange(counter, timeTaskList.Count - counter);
		}
		// The list is sorted after the server order has been applied, so the display order follows
		// sortPlayerTimeTasks rather than the payload order.
		sortPlayerTimeTasks(timeTaskList);
        
		this.SendNotification(new DefaultNotication("updateAllianceTaskListNotification"));
	}

	/// <summary>
	/// Handles one pushed change: a closed status removes the task with that pos, an unknown pos is
	/// appended and a known one is reseeded. The list is then sorted, and no notification is sent.
	/// </summary>
	public void updatePlayerTimeTask(ApiAllianceTaskVO data, GDSAllianceTaskVO gds, int type)
	{
		List<AllianceTaskVO> timeTaskList = getTimeTaskList(type);
		if (timeTaskList == null) { return; }

		AllianceTaskVO task = timeTaskList.Find(t => t.pos == data.pos);
		if (data.status == (int)TaskStatus.CLOSED)
		{
			if (task != null)
            {
                timeTaskList.Remove(task);
            }
        }
		else if (task == null)
		{
			timeTaskList.Add(new AllianceTaskVO(data, gds));
		}
		else
		{
			task.Seed(data, gds);
		}
		sortPlayerTimeTasks(timeTaskList);
	}

	public void updateTimeTaskRefreshTime(int time, int type)
	{
		refreshTime = time;
	}

	public int getTimeTaskRefreshTime(int type)
	{
		return refreshTime;
	}

	/// <summary>
	/// Orders a timed list so opened tasks come before closing ones. Among opened tasks, completed
	/// ones come first, then lower pos. Among closing tasks, special ones come first, then higher
	/// Gds.limit_help, then lower pos.
	/// </summary>
	public void sortPlayerTimeTasks(List<AllianceTaskVO> timeTaskList)
	{
        // For two closing tasks the comparer reads Gds.limit_help, so closing tasks must have a
        // non-null Gds.
        timeTaskList.Sort(delegate (AllianceTaskVO t1, AllianceTaskVO t2)
        {
            if (t1.isTaskOpened() && t2.isTaskClosing())
            {
                return -1;
            }
            else if (t1.isTaskClosing() && t2.isTaskOpened())
            {
                return 1;
            }
            else
            {
                #region open
                if (t1.isTaskOpened() && t2.isTaskOpened())
                {
                    //(已领取)优先于(未领取)
                    if (t1.isTaskCompleted() && !t2.isTaskCompleted())
                    {
                        return -1;
                    }
                    else if (!t1.isTaskCompleted() && t2.isTaskCompleted())
                    {
                        return 1;
                    }
                    else if (t1.pos < t2.pos)
                    {
                        return -1;
                    }
                    else if (t1.pos > t2.pos)
                    {
                        return 1;
                    }
                }
                #endregion

                #region closing
                if (t1.isTaskClosing() && t2.isTaskClosing())
                {
                    if (t1.isSpecialTask() && t2.isNormalTask())
                    {
                        return -1;
                    }
                    else if (t1.isNormalTask() && t2.isSpecialTask())
                    {
                        return 1;
                    }

                    if (t1.Gds.limit_help > t2.Gds.limit_help)
                    {
                        return -1;
                    }
                    else if (t1.Gds.limit_help < t2.Gds.limit_help)
                    {
                        return 1;
                    }

                    if (t1.pos < t2.pos)
                    {
                        return -1;
                    }
                    else if (t1.pos > t2.pos)
                    {
                        return 1;
                    }
                }
                #endregion
            }
            // Pairs covered by no rule compare equal, e.g. a task that is neither opened nor
            // closing. List.Sort is not stable, so such pairs may change places.
            return 0;
        });
	}

	public List<AllianceTaskVO> getTimeTaskList(int type)
	{
		// Unknown type values return null, which the timed-list methods treat as "do nothing".
		List<AllianceTaskVO> resultList = null;
		if (type == (int)TaskType.USER)
		{
			resultList = _personalTaskList;
		}
		else if (type == (int)TaskType.ALLIANCE)
		{
			resultList = _allianceTaskList;
		}
		else if (type == (int)TaskType.VIP)
		{
			resultList = _vipTaskList;
		}
		return resultList;
	}

	public List<AllianceTaskVO> getPlayerPersonalTasks()
	{
		return _personalTaskList;
	}

	public List<AllianceTaskVO> getPlayerAllianceTasks()
	{
		return _allianceTaskList;
	}

	public List<AllianceTaskVO> getPlayerVipTasks()
	{
		return _vipTaskList;
	}

	public string getTimeTaskType(AllianceTaskVO taskVO)
	{
		// A task without a definition gets "Error Quest".
		if (taskVO.Gds == null) { return "Error Quest"; }
		return getTimeTaskType(taskVO.isSpecialTask(), taskVO.Gds.type);
	}

	private string getTimeTaskType(bool isSpecialTask, int type)
	{
		if (isSpecialTask)
		{
			return SELSAVIO.I18N.I18n.T("common.special_quest");
		}
		else
		{
			// The key comes from the enum member name in lower case, e.g. a member named X gives
			// "common.x". An int with no matching member formats as its digits.
			return SELSAVIO.I18N.I18n.T("common." + ((AllianceTaskType)type).ToString().ToLower());
		}
	}

	public string getTimeTaskIcoSpriteName(AllianceTaskVO taskVO)
	{
		if (taskVO.Gds == null) { return "ico_task_base_quest"; }
		return getTimeTaskIconSpriteName(taskVO.Gds.type);
	}

	private string getTimeTaskIconSpriteName(int type)
	{
		// Uses the same enum-name rule as getTimeTaskType, giving "ico_task_" plus the lower-cased
		// name.
		return "ico_task_" + ((AllianceTaskType)type).ToString().ToLower();
	}

	public string getTimeTaskBorderSpriteName(AllianceTaskVO taskVO)
	{
		// Only special tasks get the special border; a missing definition gets the common one.
		if (taskVO.Gds == null) { return "ico_task_bg_common"; }
		return (taskVO.isSpecialTask()) ? "ico_task_bg_special" : "ico_task_bg_common";
	}

    #endregion

    public int getBaseRefreshMissionQuest()
    {

        // Loaded lazily from config entry 101010, with a default of 100 when the entry is absent.
        // A failed parse leaves 0 and logs, so the next call tries again; a stored value of 0 is
        // also reread on every call.
        if (baseRefreshMissionQuest == 0)
        {
            if (GDSManager.Instance.gameconfigGDS.ContainsKey(101010))
            {
                if (!int.TryParse(GDSManager.Instance.gameconfigGDS[101010], out baseRefreshMissionQuest))
                {
                    Debug.Log("-----Get Base Refresh Mission Quest error!");
                }
            }
            else
            {
                baseRefreshMissionQuest = 100;
            }
        }
        return baseRefreshMissionQuest;
    }

    public bool HaveClaimTask
    {
        get
        {
            // True if any main task is completed; otherwise it checks only the alliance timed
            // list, not the personal or VIP lists.
            bool haveClaimTask = false;

            TaskVO taskVo = getPlayerTasks().Find(t => t.isTaskCompleted());
            haveClaimTask = (taskVo != null);

            if (taskVo == null)
            {
                AllianceTaskVO allianceTaskVo = getPlayerAllianceTasks().Find(t => t.isTaskCompleted());
                haveClaimTask = (allianceTaskVo != null);
            }
            return haveClaimTask;
        }
    }

    public bool isTaskCompleted(TaskVO taskVO)
	{
		// A valid prize id counts as completed even when the server status is not COMPLETED.
		return (isPrizedID(taskVO) || taskVO.ApiTaskVO.status == (int)TaskStatus.COMPLETED);
	}

	public int getCompletedTaskId(TaskVO taskVO)
	{
		return getCompletedTaskId(taskVO.prizeId, taskVO.id);
	}

	/// <summary>
	/// Example: prizeId 3, id 7 returns 3; prizeId 9, id 7 returns 7; prizeId 0 returns id.
	/// </summary>
	public int getCompletedTaskId(int prizeId, int id)
	{
		return isPrizedID(prizeId, id) ? prizeId : id;
	}

	public bool isPrizedID(TaskVO taskVO)
	{
		return isPrizedID(taskVO.prizeId, taskVO.id);
	}

	public bool isPrizedID(int prizeId, int id)
	{
		// A prize id is valid only when it is positive and lower than the task id.
		return (prizeId > 0 && prizeId < id);
	}

    const bool isTimeQuest = false;

    public bool isRecommend(TaskGDS taskGDS)
    {
        // Null-safe, so callers can pass a task's definition without checking it first.
        return (taskGDS != null && taskGDS.classification == (int)TaskClassification.RECOMMEND);
    }
}
