/*
 * Displays a map cell that holds a monster or a tower: a loaded model parented under this object,
 * plus name, level, HP and countdown bars. Show stores the cell data, loads the model through
 * MonsterProxy while a placeholder is shown, and lays out the bars. Hiding decides whether the
 * model must go, then returns this object to MapCache. A dead monster's model stays for
 * MONSTER_ATTACK_TIME seconds through Invoke, and isDelayRemoveMonster marks that pending removal
 * so later calls can flush or skip it. Move raises or lowers the model along local z.
 */
using SELSAVIO;
using GKClient;
using UnityEngine;

public class MapMonsterObj : MonoBehaviour, IMapBaseObj, IMoveObj
{
    /// <summary>
    /// Seconds a dead monster's model stays on the map before delayDestroyMonster removes it.
    /// </summary>
    public const float MONSTER_ATTACK_TIME = 3.4f;
    public UIProgressBar monsterHP;
    public UILabel monsterName;
    public UILabel monsterCountDown;
    public UILabel lblMonsterLevel;
    public UISprite flag;
    public GameObject proxy;
    /// <summary>
    /// Set while a delayDestroyMonster call is pending. ReadyRemoveMonster then skips the immediate
    /// destroy, and initAddMonster flushes the removal at once.
    /// </summary>
    private bool isDelayRemoveMonster;
    private Monster monster;
    public UISprite monsterNameBg;
    public UISprite monsterHPBg;
    private UISprite monsterClock;
    /// <summary>
    /// This and preMonsterTypeID hold the ids seen by the last ReadyRemoveMonster check; a change
    /// means the cell now holds a different monster.
    /// </summary>
    private long preMonsterID;
    private int preMonsterTypeID;
    /// <summary>
    /// Avatar id requested by the latest model load in AddMonster.
    /// </summary>
    private int preAvatar;

    /// <summary>
    /// Padding added on each side of the name background; see the width sum in setMonsterProgress.
    /// </summary>
    private const int NAME_BG_WIDTH_MIN = 24;

    protected MapCellVO vo;

    protected MonsterVO monsterVO;

    #region unity call

    /// <summary>
    /// Adjusts the prefab layout once: the HP background moves down by 2 and becomes 8 high, and
    /// the countdown label moves by -3 on z. It also caches the clock sprite under the countdown
    /// label and hides the flag and the placeholder.
    /// </summary>
    public void Awake()
    {
        // to set bottom
        Vector3 monsterBarPos = monsterHPBg.transform.localPosition;
        monsterBarPos.y += -2.0f;
        monsterHPBg.transform.localPosition = monsterBarPos;
        monsterHPBg.height = 8;
        // The foreground is 8 - 4 = 4 high, leaving 2 units of background above and below.
        monsterHP.foregroundWidget.height = monsterHPBg.height - 4;

        // to set time position
        Vector3 lbTimepos = monsterCountDown.transform.localPosition;
        lbTimepos.z -= 3;
        monsterCountDown.transform.localPosition = lbTimepos;

        // to set color
        monsterCountDown.color = ColorConstants.COST_WHITE_COLOR_TINT;
        monsterCountDown.effectColor = ColorConstants.COST_WHITE_COLOR_OUTLINE;

        monsterClock = monsterCountDown.GetComponentInChildren<UISprite>();

        flag.gameObject.SetActive(false);

        // disable proxy
        if (proxy != null)
        {
            proxy.gameObject.SetActive(false);
        }
    }

    #endregion

    #region interface

    /// <summary>
    /// initAddMonster runs first because setMonsterProgress activates the flag for towers, and the
    /// flag is recoloured only while active.
    /// </summary>
    public void Show(MapCellVO vo, int moveState = -1)
    {
        this.vo = vo;

        this.gameObject.SetActive(true);

        initAddMonster();

        if (flag != null && flag.gameObject.activeInHierarchy)
        {
            // Green when the player holds the cell, blue for the same alliance, red otherwise.
            if (vo.IsBySelfOccupy)
            {
                flag.spriteName = "common_green_p";
            }
            else if (vo.IsSameAlliance)
            {
                flag.spriteName = "common_blue_point";
            }
            else
            {
                flag.spriteName = "common_red_point";
            }
        }

        // The bars are hidden when the cell is neither in view nor under dragon view; the model is
        // still added.
        if (!vo.IsView && !vo.HaveDragonView)
        {
            hideMonsterProgress();
        }
    }

    /// <summary>
    /// A killed monster still waiting for its delayed removal is removed at once, so the cell now
    /// shown gets its own model and bars.
    /// </summary>
    protected virtual void initAddMonster()
    {
        if (isDelayRemoveMonster)
        {
            CancelInvoke("delayDestroyMonster");
            DestroyMonster();
            isDelayRemoveMonster = false;
        }
        AddMonster();
        showMonsterProgress();
        setMonsterProgress();
    }

    /// <summary>
    /// Keeps the current model when the avatar is unchanged and replaces it only when the avatar
    /// differs. The load callback may run later; it reads the monsterVO field at that time and
    /// builds the model only if this object is still active, so a hide before the load finishes
    /// creates nothing.
    /// </summary>
    protected virtual void AddMonster()
    {
        monsterVO = MonsterProxy.Instance.getMonster(vo.obj_id, vo.obj_typeid);

        if (monster != null && monster.monsterVO != null && monster.monsterVO.avatar != monsterVO.avatar)
        {
            Destroy(monster.gameObject);
            monster = null;
        }

        if (monster == null)
        {
            preAvatar = monsterVO.avatar;

            if (proxy != null)
            {
                proxy.gameObject.SetActive(true);
            }

            MonsterProxy.Instance.loadAvatarAnimator(preAvatar, this, null, delegate (GameObject obj)
            {
                if (this.gameObject.activeInHierarchy)
                {
                    GameObject go = GameObject.Instantiate(obj) as GameObject;
                    // The loaded prefab must carry a Monster component; the instance is reset to
                    // this object's origin with identity rotation and unit scale.
                    monster = go.GetComponent<Monster>();
                    monster.gameObject.SetActive(true);
                    monster.transform.parent = transform;
                    monster.transform.localPosition = Vector3.zero;
                    monster.transform.localRotation = Quaternion.identity;
                    monster.transform.localScale = Vector3.one;
                    monster.monsterVO = monsterVO;

                    if (proxy != null)
                    {
                        proxy.gameObject.SetActive(false);
                    }
                }
            });
        }
    }

    private void showMonsterProgress()
    {
        monsterHP.transform.parent.gameObject.SetActive(true);
        monsterHP.gameObject.SetActive(true);
        monsterName.gameObject.SetActive(true);
        monsterCountDown.gameObject.SetActive(true);
        lblMonsterLevel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns early without a cell or with a type id of 0 or less. A tower shows its owner's name,
    /// coloured by ownership; any other type shows the monster name in the default colour. The bars
    /// are then sized around the name.
    /// </summary>
    public virtual void setMonsterProgress()
    {
        if (vo == null || vo.obj_typeid <= 0)
        {
            return;
        }

        MonsterVO monsterVO = MonsterProxy.Instance.getMonster(vo.obj_id, vo.obj_typeid);

        if (monsterVO.type == MonsterConstants.TOWER_MONSTER)
        {// player
            monsterName.text = vo.playerName;

            if (vo.isSelfTower)
            {
                monsterName.color = new Color(143f / 255f, 175f / 255f, 193f / 255f);
                monsterName.effectColor = new Color(7f / 255f, 27f / 255f, 39f / 255f);
            }
            else if (vo.IsSameAlliance)
            {
                monsterName.color = ColorConstants.COST_GREEN_COLOR_TINT;
                monsterName.effectColor = ColorConstants.COST_GREEN_COLOR_OUTLINE;
            }
            else
            {
                monsterName.color = ColorConstants.COST_RED_COLOR_TINT;
                monsterName.effectColor = ColorConstants.COST_RED_COLOR_OUTLINE;
            }

        }
        else
        {
            monsterName.text = monsterVO.name;
            monsterName.color = new Color(143f / 255f, 175f / 255f, 193f / 255f);
            monsterName.effectColor = new Color(7f / 255f, 27f / 255f, 39f / 255f);
        }

        // Example: a name 100 wide and a tower flag 20 wide give a background of 20 + 100 + 24*2 =
        // 168, an HP background of 148 and an HP foreground of 142.
        int namePanelWidth = monsterName.width;
        int flagWidth = 0;

        // Types other than tower and common monster leave the flag as it was, with a width of 0.
        if (monsterVO.type == MonsterConstants.TOWER_MONSTER)
        {
            flag.gameObject.SetActive(true);
            flagWidth = flag.width;
        }
        else if (monsterVO.type == MonsterConstants.COMMON_MONSTER)
        {//monster
            flag.gameObject.SetActive(false);
            flagWidth = 0;
        }

        // Without a name background, the method stops before the level, HP, countdown and flag
        // layout.
        if (monsterNameBg == null)
        {
            return;
        }
        monsterNameBg.width = flagWidth + namePanelWidth + NAME_BG_WIDTH_MIN * 2;
        monsterHPBg.width = monsterNameBg.width - 20;

        lblMonsterLevel.text = monsterVO.level.ToString();
        Vector3 lvlLblPos = monsterName.transform.localPosition;
        // The level label sits 5 left of the background's left edge; a name at x 0 with a
        // background of 168 gives -84 - 5 = -89.
        float lvlLabelLPos = lvlLblPos.x - (monsterNameBg.width >> 1) - 5;
        lvlLblPos = lblMonsterLevel.transform.localPosition;
        lvlLblPos.x = lvlLabelLPos;
        lblMonsterLevel.transform.localPosition = lvlLblPos;

        // Both values are cast to float, so for example 300 hp of 1200 gives a fill of 0.25.
        monsterHP.value = (float)vo.extraInfo.hp / (float)monsterVO.maxHP;
        monsterHP.foregroundWidget.width = monsterHPBg.width - 6;

        // Snaps the bar to the background's world position, then shifts it left by half the
        // background width minus 3 (148 gives 71) and by half the foreground height on z (4 gives
        // 2).
        monsterHP.transform.position = monsterHPBg.transform.position;
        Vector3 position = monsterHP.transform.localPosition;
        position.x -= (monsterHPBg.width >> 1) - 3;
        position.z += monsterHP.foregroundWidget.height >> 1;
        monsterHP.transform.localPosition = position;

        monsterCountDown.text = SELSAVIO.Formatter.FormatTime(monsterVO.getLeftTime(vo.extraInfo.start_time, vo.extraInfo.end_time), false);

        if (monsterClock != null)
        {
            Vector3 lbLocalPos = monsterClock.transform.localPosition;
            // Puts the clock at the left edge of the countdown label, then hides it.
            lbLocalPos.x = -(monsterCountDown.width >> 1);
            monsterClock.transform.localPosition = lbLocalPos;
            monsterClock.gameObject.SetActive(false);
        }

        if (flag != null && flag.gameObject.activeInHierarchy)
        {
            Vector3 flagPos = flag.transform.localPosition;
            // With a background of 168 and a flag 20 wide, the flag's x is -84 + 20 + 6 = -58.
            flagPos.x = -(monsterNameBg.width >> 1) + flag.width + 6;
            flag.transform.localPosition = flagPos;
        }
    }

    protected virtual void hideMonsterProgress()
    {
        monsterHP.gameObject.SetActive(false);
        monsterName.gameObject.SetActive(false);
        monsterCountDown.gameObject.SetActive(false);
        lblMonsterLevel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The model is handled only if one exists. The bars, the placeholder and this object are
    /// hidden and returned to MapCache in every case, even while a delayed removal is pending.
    /// </summary>
    protected virtual void RemoveMoster(bool isForce)
    {
        if (monster != null)
        {
            ReadyRemoveMonster(isForce);
        }

        hideMonsterProgress();
        if (proxy != null)
        {
            proxy.gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
        MapCache.Instance.DeSpawn(this.transform);
    }

    /// <summary>
    /// For a monster cell, removal is needed when the monster is dead or its ids changed since the
    /// last check; the new ids are then recorded. Any other cell type always needs removal. A dead
    /// monster turns the cell into a normal tile and restarts the delayed destroy. Otherwise the
    /// model goes at once, unless a delayed removal is already pending.
    /// </summary>
    protected virtual void ReadyRemoveMonster(bool isForce)
    {
        bool needRemove = false;
        if (vo.obj_type == (int)MapTypeConstants.MONSTER)
        {
            if (
            MonsterProxy.Instance.isMonsterDeath(vo.obj_type, vo.extraInfo.hp))
            {
                needRemove = true;
            }
            else
            {
                // 如果地图上怪物变更 立马移除 变怪关系处理
                if (preMonsterID != vo.obj_id || preMonsterTypeID != vo.obj_typeid)
                {
                    preMonsterID = vo.obj_id;
                    preMonsterTypeID = vo.obj_typeid;
                    needRemove = true;
                }
            }
        }
        else
        {
            needRemove = true;
        }
        // isForce can only turn removal on, never off.
        if (!needRemove && isForce)
        {
            needRemove = isForce;
        }
        if (needRemove)
        {
            if (MonsterProxy.Instance.isMonsterDeath(vo.obj_type, vo.extraInfo.hp))
            {
                vo.ToNormalTile();
                // 设置为延时移除怪物实例
                isDelayRemoveMonster = true;
                // Restarting the timer means the latest death decides when the model is removed.
                if (IsInvoking("delayDestroyMonster"))
                {
                    this.CancelInvoke("delayDestroyMonster");
                }
                Invoke("delayDestroyMonster", MONSTER_ATTACK_TIME);
            }
            else
            {
                if (!isDelayRemoveMonster)
                {
                    DestroyMonster();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when no model is loaded.
    /// </summary>
    protected virtual void DestroyMonster()
    {
        if (monster == null)
        {
            return;
        }
        int avatar = preAvatar == 0 ? monsterVO.avatar : preAvatar;
        Destroy(monster.gameObject);
        monster = null;
    }

    /// <summary>
    /// Runs MONSTER_ATTACK_TIME seconds after a death. If the cell data holds a monster again by
    /// then, the model and bars are rebuilt for it.
    /// </summary>
    protected virtual void delayDestroyMonster()
    {
        DestroyMonster();
        isDelayRemoveMonster = false;
        if (vo.obj_type == (int)MapTypeConstants.MONSTER)
        {
            initAddMonster();
        }
    }

    /// <summary>
    /// Passes the start coordinates and this cell's local coordinates to the model; does nothing
    /// before the model has loaded.
    /// </summary>
    public virtual void SetMonsterState(int startX, int startY, int state)
    {
        if (monster != null)
        {
            monster.ShowState(startX, startY, vo.localX, vo.localY, state);
        }
    }

    public void Hide()
    {
        RemoveMoster(false);
    }

    public void Hide(bool isForce)
    {
        RemoveMoster(isForce);
    }

    /// <summary>
    /// Each call shifts the model from where it is now, so a raise (state 1) must be matched by a
    /// lower (state 0) to restore it. Only a raise plays the click trigger; other states are
    /// ignored.
    /// </summary>
    public virtual void Move(int state, float time = 0.3f, float height = 10f)
    {
        if (monster == null)
        {
            return;
        }

        Vector3 pos = monster.transform.localPosition;

        if (state == 1)
        {
            monster.transform.localPosition = new Vector3(pos.x, pos.y, pos.z + height);
            PlayOnMove();
        }
        else if (state == 0)
        {
            monster.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - height);
        }
    }

    /// <summary>
    /// Needs a loaded model; Move checks for one before calling this.
    /// </summary>
    public virtual void PlayOnMove()
    {
        monster.animator.SetTrigger("click");
    }

    #endregion
}
