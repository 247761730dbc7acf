/*
 * Throne tower cell built on the tile base. It swaps the base layout for a safe-zone mask and uses
 * a fixed texture. It also drives a time label updated once per second through InvokeRepeating. In
 * peace, UpdateTime counts down to the next battle, and at zero it switches to battle status and
 * starts the battle through ThroneBattleProxy. In battle, UpdateOccupyTime shows the occupation
 * time until it reaches zero, then stops. Hide unloads the tile texture, cancels both timers and
 * returns the object to MapCache.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using UnityEngine;

public class MapThroneTowerObj : MapRenderObj
{

    public MeshRenderer safeMask;

    public GameObject peace;
    public UILabel lblTime;
    public UILabel lblKingName;
    public AllianceBadge badge;

    public MapThroneTowerObj()
    {

    }

    public void Awake()
    {
        // The tile stays hidden until Show turns it on.
        tile.gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the base layout entirely, so LayoutWithMove and the tile's scale and position
    /// round-trip do not run; the mask is placed at a fixed offset and scaled to 256 by 256.
    /// </summary>
    protected override void Layout()
    {
        //安全区
        safeMask.gameObject.SetActive(true);

        safeMask.material.mainTexture = Resources.Load<Texture2D>("Textures/Map/map_resourcesite_safety");
        safeMask.transform.localPosition = new Vector3(4.4f, 2f, 70);
        safeMask.transform.localScale = new Vector3(256, 1f, 256);
    }

    protected override void DisplayName()
    {
        base.DisplayName();
        // Renames this GameObject after the base has named the tile.
        name = "thronetower";
    }

    protected override void DisplayPath()
    {
    }

    protected override void DisplayTexture()
    {
        MapProxy.Instance.setMainTexture(tile.material, "Textures/Map/thronetower/attack_tower");
    }

    //设置材质颜色
    public override void UpdateColor(Color color)
    {
        safeMask.material.color = color;
    }

    public override void Show(MapCellVO vo, int moveState = -1)
    {
        base.Show(vo, moveState);

        tile.gameObject.SetActive(true);

        if (vo.throne.IsPeace)
        {//和平状态
            peace.gameObject.SetActive(true);
            safeMask.gameObject.SetActive(true);
            UpdateTime();
            // Cancelling first keeps repeated Show calls from stacking timers; the direct call
            // fills the label at once, and it may already switch to battle status if the time is
            // 0.
            if (IsInvoking("UpdateTime"))
            {
                CancelInvoke("UpdateTime");
            }
            InvokeRepeating("UpdateTime", 0, 1);
        }
        else
        {
            UpdateBattleStatus();
        }


        if (vo.throne.king != null)
        {
            lblKingName.text = Utils.AddBrackets(vo.throne.king.allianceTag, vo.throne.king.playerName);
            badge.gameObject.SetActive(true);
            badge.SetBadge(vo.throne.king.badgeVO);
        }
        else
        {
            lblKingName.text = string.Empty;
            badge.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The peace object stays active in both states; only the safe mask is hidden during battle.
    /// </summary>
    private void UpdateBattleStatus()
    {
        //不是和平状态
        peace.gameObject.SetActive(true);
        safeMask.gameObject.SetActive(false);
        UpdateOccupyTime();
        if (IsInvoking("UpdateOccupyTime"))
        {
            CancelInvoke("UpdateOccupyTime");
        }
        InvokeRepeating("UpdateOccupyTime", 0, 1);
    }

    /// <summary>
    /// Reads vo.throne each tick, so the label changes only as that data is updated; at zero it
    /// shows the open state and stops its own timer.
    /// </summary>
    private void UpdateOccupyTime()
    {
        if (vo.throne.occupyTime > 0)
        {
            lblTime.text = I18n.T("common.throneopenstate", null) + "\n" + I18n.T("common.occupythronetime", null) + ": " + Formatter.FormatTime(vo.throne.occupyTime, false);
        }
        else
        {
            lblTime.text = I18n.T("common.throneopenstate", null);
            CancelInvoke("UpdateOccupyTime");
        }
    }

    private void UpdateTime()
    {
        if (vo.throne.nextBattleTime > 0)
        {
            lblTime.text = I18n.T("common.throneclosestate", null) + "\n" + Formatter.FormatTime(vo.throne.nextBattleTime, false);
        }
        else
        {
            CancelInvoke("UpdateTime");
            UpdateBattleStatus();
            ThroneBattleProxy.Instance.StartThroneBattle();
        }
    }

    public override void Hide()
    {
        base.Hide();

        // Unloads the texture to release it; the next Show sets it again through DisplayTexture.
        if (tile.material.mainTexture != null)
        {
            Resources.UnloadAsset(tile.material.mainTexture);
            tile.material.mainTexture = null;
        }

        safeMask.gameObject.SetActive(false);
        badge.gameObject.SetActive(false);
        // Both timers are cancelled because either may be running, depending on the last state
        // shown.
        CancelInvoke("UpdateTime");
        CancelInvoke("UpdateOccupyTime");
        MapCache.Instance.DeSpawn(this.transform);
    }
}
