/*
 * Fills a building's upgrade or build panel with its icon, cost, time, effect block, rewards and
 * requirement checks, and raises events carrying the next-level building when a build button is
 * pressed. Awake clones the cost prefab into the scrolling content and wires the shadow's position
 * callbacks. SetData then lays out the panel, and SetEffect places the cost block under the effect
 * block and stores the total height that the shadow reads. CheckRequiremnts runs last and can hide
 * the build group in favour of a note and a Goto button, whose event carries the first unmet
 * required building type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using GKClient;

[ContentIDAttribute("buildingdetail")]
[SELSAVIO.MVC.RegisterAttribute(typeof(BuildDetailMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class BuildDetail : GKContent {
    public UITexture ico;

    public UIButton btnBuildNow;
    public UIButton btnBuild;
    public UILabel lblBuildNow;
    public UISprite goldContainer;
    public UILabel lblBuildGold;
    public UISprite icoGold;
    public UILabel lblBuild;
    public UISprite timeContainer;
    public UILabel lblBuildTime;
    public UISprite icoTime;
    public UILabel lblOriginalTime;
    public UILabel lblNote;
    public UIButton btnGoTo;
    public UILabel lblGoto;


    public UILabel lblEffect;
    public BuildEffect effect;
	public BuildInfoEffect infoEffect;
	
    public BuildReward reward;
	public BuildCost cost;

	public UILabel labelbusy;

	public event Action<BuildingVO> OnBuildNowHandler;
	public event Action<BuildingVO> OnBuildHandler;
	public event Action<int> OnGotoHandler;

    public GameObject group;
    public GameObject noBuildGroup;
    public GKListViewShadow shadow;
    public GameObject content;
	public UIScrollView scrollView;

    /// <summary>
    /// Content height measured down from the top, set by SetEffect and handed to the shadow through
    /// GetBottomHeight.
    /// </summary>
    private float height;

    private BuildingVO buildVO;
    public BuildingVO nextBuildVO;
    /// <summary>
    /// Type id of the first unmet required building, set by CheckRequiremnts and sent by OnGoto.
    /// </summary>
    private int needBuildType;
    public int instantBuildingGold { get; set; }

    public void Awake()
    {
        lblGoto.text = SELSAVIO.I18N.I18n.T("common.goto");
		labelbusy.text = SELSAVIO.I18N.I18n.T("common.busy");
		// Replaces the prefab reference with a clone parented under content, so every later use of
		// cost works on that instance; SetEffect later moves its y.
		cost =  Instantiate(cost);
        cost.transform.parent =  content.transform;
        cost.transform.Reset();
        cost.transform.localPosition = new Vector3(10f, -296.7f, 0f);


        // The top and bottom callbacks both return the content's local y, and only the height
        // field differs between them.
        shadow.GetTopItemY = GetTopItemY;
        shadow.GetBottomItemY = GetBottomItemY;
        shadow.GetBottomItemHeight = GetBottomHeight;
    }
	
	float GetTopItemY()
    {
        return content.transform.localPosition.y;
    }

    float GetBottomItemY()
    {
        return content.transform.localPosition.y;
    }

    float GetBottomHeight()
    {
        return height;
    }

    /// <summary>
    /// At max level only the checks (the busy label, the max-level note) and the button labels
    /// change. Everything else is filled in only while an upgrade is possible.
    /// </summary>
    public void SetData(BuildingVO buildVO, BuildingVO nextBuildVO)
    {
        this.buildVO = buildVO;
        if (this.buildVO.level < this.buildVO.maxLevel)
        {
            this.nextBuildVO = nextBuildVO;

            InitUI();
            SetIco();
            SetCost();
            SetEffect();
            SetReward();
        }
        // Runs even at max level, because it is the step that hides the build group and shows the
        // max-level note.
        CheckRequiremnts();
        // Level 0 means not built yet, so the labels say build instead of upgrade; this overwrites
        // the texts InitUI set a moment earlier.
        if (this.buildVO.level > 0)
        {
            lblBuildNow.text = SELSAVIO.I18N.I18n.T("common.upgradenow");
			lblBuild.text = SELSAVIO.I18N.I18n.T("common.upgrade");
        }
        else
        {
            lblBuildNow.text = SELSAVIO.I18N.I18n.T("common.buildnow");
            lblBuild.text = SELSAVIO.I18N.I18n.T("common.build");
        }
        Utils.ConnectLabelAndIco(goldContainer.width, icoGold, lblBuildGold);
        Utils.ConnectLabelAndIco(timeContainer.width, icoTime, lblBuildTime);
    }

    private void  InitUI()
    {
        // The displayed time is the base COST_TIME passed through the BUILDING_SPEED property and
        // floored, while lblOriginalTime shows the unmodified base time.
        int timeUsed = Mathf.FloorToInt(PropertyProxy.Instance.GetProperty(PropertyConstants.BUILDING_SPEED, nextBuildVO.cost[CostConstants.COST_TIME]));
        lblOriginalTime.text = SELSAVIO.I18N.I18n.T("common.cost_time") + ": " + Formatter.FormatTime(nextBuildVO.cost[CostConstants.COST_TIME]);

        lblBuildNow.text = SELSAVIO.I18N.I18n.T("common.upgradenow");
        // Reads nextBuildVO, which SetData assigns before calling InitUI.
        setInstantBuildingGold();
        lblBuild.text = SELSAVIO.I18N.I18n.T("common.build");

        lblBuildTime.text = Formatter.FormatTime(timeUsed);

        // Resets the panel to the buildable state; CheckRequiremnts may hide the group again right
        // after.
        group.gameObject.SetActive(true);
        noBuildGroup.gameObject.SetActive(false);
        lblNote.gameObject.SetActive(false);
        btnGoTo.gameObject.SetActive(false);
        
        btnBuild.isEnabled = true;
        btnBuildNow.isEnabled = true;
    }

    public void setInstantBuildingGold()
    {
        instantBuildingGold = CityProxy.Instance.City.instantBuildingCostGold(nextBuildVO);
        lblBuildGold.text = instantBuildingGold.FormatWithComma();
    }

    private void SetIco()
    {
        // The icon is the next level's picture, and MakePixelPerfect sizes it to the texture
        // before the walls case overrides that size.
        ico.mainTexture = Resources.Load<Texture2D>(nextBuildVO.picPath);
        ico.MakePixelPerfect();
        
        // The walls get a fixed size and y instead of their pixel-perfect size.
        if (buildVO.type_id == (int)BuildingConstants.WALLS)
        {
            ico.width = 364;
            ico.height = 354;
            Vector3 pos = ico.transform.localPosition;
            pos.y = -184f;
            ico.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Exactly one of three effect displays is shown, chosen by building type, and topy and hei
    /// record its top y and height. Types not listed leave both at zero, so the cost block lands at
    /// y = -26.
    /// </summary>
    private void SetEffect()
    {
        effect.gameObject.SetActive(false);
        infoEffect.gameObject.SetActive(false);
        lblEffect.gameObject.SetActive(false);
        int hei = 0;
        float  topy = 0;
        switch ((BuildingConstants)this.buildVO.type_id)
        {
            case BuildingConstants.CASTLE:
            case BuildingConstants.WALLS:
            case BuildingConstants.DEPOT:
            case BuildingConstants.MARKET:
            case BuildingConstants.EMBASSY:
            case BuildingConstants.BLACKSMITH:
            case BuildingConstants.HALLOFWAR:
            case BuildingConstants.DRILLGROUNDS:
            case BuildingConstants.COLLEGE:
            case BuildingConstants.HOSPITAL:
            case BuildingConstants.FARM:
            case BuildingConstants.LOGGINGCAMP:
            case BuildingConstants.QUARRY:
            case BuildingConstants.MINE:
            case BuildingConstants.MILITARYTENT:
            case BuildingConstants.MIRACLE:
                this.effect.gameObject.SetActive(true);
                topy = this.effect.transform.localPosition.y;
                hei = this.effect.SetData(this.buildVO);
                break;
            case BuildingConstants.BARRACKS:
            case BuildingConstants.STABLES:
            case BuildingConstants.RANGE:
            case BuildingConstants.CHARIOT:
                this.infoEffect.gameObject.SetActive(true);
                topy = this.infoEffect.transform.localPosition.y;
                hei = this.infoEffect.SetData(this.buildVO);
                break;
            case BuildingConstants.WATCHTOWER:
                this.lblEffect.gameObject.SetActive(true);
                this.lblEffect.text = SELSAVIO.I18N.I18n.T("dialogs.upgradebuilding.watchtower");
                // The watchtower text is moved to y = -10, and that 10 of spacing is added to its
                // height so the cost block clears it.
                int space = 10;
                Vector3 pos = lblEffect.transform.localPosition;
                pos.y = -space;
                lblEffect.transform.localPosition = pos;
                topy = this.lblEffect.transform.localPosition.y;
                hei = this.lblEffect.height + space; 
                break;
        }

        // The cost block sits 26 below the bottom of the effect block. For example, topy -20 and
        // hei 200 give y = -20 - 226 = -246, and height becomes 246 plus the cost background
        // height.
        Vector3 vec = cost.transform.localPosition;
        vec.y = topy - (hei + 26f);
        cost.transform.localPosition = vec;
        height = -vec.y + (cost.bg.height);
        // Called after height changes so the shadow reads the new value through GetBottomHeight.
        shadow.UpdateShadow();
        Debug.LogWarning("height:==>" + height);
    }

    private void SetReward()
    {
        reward.SetData(buildVO, nextBuildVO);
    }
	
	

	  /// <summary>
	  /// Orders the two required item ids by the next level and by which ids are non-zero, and
	  /// toright tells cost.SetData the order was swapped. Level 31 with ids 5 and 7 gives [7, 5]
	  /// and true; level 10 gives [5, 7] and false. If neither test passes, the list stays empty.
	  /// </summary>
	  private void SetCost()
    {
		 bool toright = false;
        List<int> listOfItemId = new List<int>();
        if (nextBuildVO.needItemID == 0 || (nextBuildVO.level > 30 && nextBuildVO.needItemID2 > 0))
        {
			toright = true;
			listOfItemId.Add(nextBuildVO.needItemID2);
			listOfItemId.Add (nextBuildVO.needItemID);
        }
        else if (nextBuildVO.needItemID2 == 0 || (nextBuildVO.level <= 30 && nextBuildVO.needItemID > 0))
        {
			toright = false;
			listOfItemId.Add(nextBuildVO.needItemID);
			listOfItemId.Add (nextBuildVO.needItemID2);
        }
		
		cost.SetData(nextBuildVO.cost, listOfItemId, toright);
    }
    private void CheckRequiremnts()
    {
		//检测是否在建造中
		bool busy = buildVO.city.IsWorkersBusy(WorkerType.BUILDING) != null ? true : false;
		// The busy state only shows a label; the build buttons stay enabled.
		labelbusy.gameObject.SetActive(busy);
        
        
        // Max level, or an unbuilt building already at its max count, ends the check with a note
        // and no build or Goto buttons.
        if (buildVO.level >= buildVO.maxLevel || (buildVO.ReachMaxCount && buildVO.level <= 0))
        {
            group.gameObject.SetActive(false);
            noBuildGroup.gameObject.SetActive(true);
            lblNote.gameObject.SetActive(true);
            btnGoTo.gameObject.SetActive(false);
            // When both cases hold, the max-level note takes precedence over the max-count note.
            lblNote.text =buildVO.level >= buildVO.maxLevel
                ? SELSAVIO.I18N.I18n.T("common.maxlevel")
                : SELSAVIO.I18N.I18n.T("common.reachmaxcount");
            return;
        }

		
        // Checks the required building types in order and stops at the first one for which the
        // city has no building at or above the required level. errorflag is overwritten on each
        // pass, so after the loop it is true only for that first failure.
        bool errorflag = false;
        string note = String.Empty;
        foreach (KeyValuePair<int, int> dicNode in nextBuildVO.require.buildings)
        {
            int requiredType = dicNode.Key;
            int requiredLevel = dicNode.Value;
			 
            List<BuildingVO> buildings = nextBuildVO.city.FindBuildingsByType(requiredType);
            if (buildings == null)
            {
                errorflag = true;
            }
            else
            {
                buildings = buildings.FindAll(b => b.level >= requiredLevel);
                errorflag = (buildings.Count == 0);
            }
            if (errorflag)
            {
                needBuildType = requiredType;
                // The building name comes from a key built from the lowercased enum name, in the
                // form building.<name>.name.
                note = SELSAVIO.I18N.I18n.T("building.levelrequire", 
				                   new Dictionary<string, object>(){{"name", SELSAVIO.I18N.I18n.T("building." + ((BuildingConstants)requiredType).ToString().ToLower() + ".name")}, {"level", requiredLevel}});
                break;
            }
        }
        if (errorflag)
        {
            group.gameObject.SetActive(false);
            noBuildGroup.gameObject.SetActive(true);
            lblNote.gameObject.SetActive(true);
            // The Goto button is shown when the player's city has any building of the needed type,
            // whatever its level.
            List<BuildingVO> buildings = CityProxy.Instance.City.FindBuildingsByType(needBuildType);
            if (buildings == null || buildings.Count <= 0)
            {
                btnGoTo.gameObject.SetActive(false);
            }
            else
            {
                btnGoTo.gameObject.SetActive(true);
            }
            lblNote.text = note;
        }
    }

    /// <summary>
    /// Both build events carry nextBuildVO, the target level, not the current building.
    /// </summary>
    public void OnBuildNow()
    {
        if (this.OnBuildNowHandler != null)
        {
            this.OnBuildNowHandler(this.nextBuildVO);
        }
    }

    public void OnBuild()
    {
        if (this.OnBuildHandler != null)
        {
            this.OnBuildHandler(this.nextBuildVO);
        }
    }

    /// <summary>
    /// needBuildType is only assigned when a requirement fails; otherwise it keeps its earlier
    /// value, or zero.
    /// </summary>
    public void OnGoto()
    {
        if (this.OnGotoHandler != null)
        {
            this.OnGotoHandler(this.needBuildType);
        }
    }
}
