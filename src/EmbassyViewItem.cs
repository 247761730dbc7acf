/*
 * Expandable card for one reinforcing player, showing the name, avatar and troop total, plus a
 * grid of troop cells when open. Any change in height is reported to the parent through
 * SendMessageUpwards("adjusPosition"), and the parent then re-lays out the columns using
 * getPosition. Recall confirmation is sent upward as "OnReCall" with the job id.
 */
using System;
using SELSAVIO;
using SELSAVIO.I18N;
using UnityEngine;

public class EmbassyViewItem : ViewListItem
{
    public UILabel lblName;
    public UILabel lblTroopNum;
    public UILabel lblCallBtntext;
    public GameObject openSprite;
    public GameObject closeSprite;
    public UITexture ico;
    public UIButton recallBtn;
    public UIGrid grid;
    public UISprite gridBG;

    public EmbassyVIewLittleItem littleEmbassyItem;

    public GameObject extendGroup;

    //the item  cell width and cell height
    public int CELL_WIDTH;//the item width
    public int CELL_HEIGHT;//the item height
    private bool isOpen = false;
    /// <summary>
    /// Vertical gap added below an open card in getPosition.
    /// </summary>
    private int OFFSET_VALUE = 20;//item 之间间隔
    private EmbassyReinforceVO embassyVo;

    //初始化 派兵数据
    public void SetData(EmbassyReinforceVO data)
    {
        lblCallBtntext.text = I18n.T("embassy.send.back");
        embassyVo = data;
        //刷新界面
        refreshUI();
        setState();
    }

    //刷新数据
    private void refreshUI()
    {
        lblName.text = embassyVo.player_name;
        lblTroopNum.text = ExtraMethods.FormatWithComma(embassyVo.TroopNums);
        // The avatar is assigned when the loader calls back, which may happen after other UI
        // updates.
        PlayerProxy.Instance.loadIconTexture(embassyVo.player_icon, (Texture2D obj) =>
        {
            ico.mainTexture = obj;
        });
    }

    private void setState()
    {
        openSprite.SetActive(isOpen);
        closeSprite.SetActive(!isOpen);
    }

    //点击条目显示隐藏
    public void OnClickItem()
    {
        isOpen = !isOpen;
        setState();
        extendGroup.SetActive(isOpen);
        if (isOpen)
        {
            setGrid();
            setGridBG();
            setButton();
        }
        else
        {
            // Collapses the background to the same 130 base that setGridBG starts from.
            gridBG.height = 130;
        }
        SendMessageUpwards("adjusPosition");
    }

    //外部刷新数据
    public void UpdateData(EmbassyReinforceVO data)
    {
        embassyVo = data;
        refreshUI();
        // The grid is rebuilt even while the card is closed, so it is current when the card opens;
        // the background and button only depend on it when open.
        setGrid();
        if (isOpen)
        {
            setGridBG();
            setButton();
        }
        SendMessageUpwards("adjusPosition");
    }

    //刷新item
    private void setGrid()
    {
        // Grid children are looked up by name, so each must be named with its index as a string
        // ("0", "1", …). When the troop count is odd, one blank cell pads the last row, so the
        // child count can be troops.Count + 1.
        int surplusCount = grid.transform.childCount - embassyVo.troops.Count;
        int index = 0;
        if (surplusCount == 0)
        {
            foreach (var pair in embassyVo.troops)
            {
                Transform oldChild = grid.transform.Find(index.ToString());
                oldChild.GetComponent<EmbassyVIewLittleItem>().setData(pair.Key, pair.Value);
                index++;
            }
        }
        else if (surplusCount > 0)
        {
            foreach (var pair in embassyVo.troops)
            {
                Transform oldChild = grid.transform.Find(index.ToString());
                oldChild.GetComponent<EmbassyVIewLittleItem>().setData(pair.Key, pair.Value);
                index++;
            }

            // In the surplus case the padding cell reuses the existing child at the next index
            // instead of creating a new one.
            if (embassyVo.troops.Count > 0 && embassyVo.troops.Count % 2 == 1)
            {
                Transform oldChild = grid.transform.Find(index.ToString());
                oldChild.GetComponent<EmbassyVIewLittleItem>().setData(string.Empty, 0);
                index++;
            }

            // Removes the leftover children from the highest index down, so each name looked up
            // still exists.
            for (int i = grid.transform.childCount - 1; i >= index; i--)
            {
                Transform oldChild = grid.transform.Find(i.ToString());
                grid.RemoveChild(oldChild);
                GameObject.Destroy(oldChild.gameObject);
            }
        }
        else
        {
            foreach (var pair in embassyVo.troops)
            {
                if (index < grid.transform.childCount)
                {
                    Transform oldChild = grid.transform.Find(index.ToString());
                    oldChild.GetComponent<EmbassyVIewLittleItem>().setData(pair.Key, pair.Value);
                }
                else
                {
                    EmbassyVIewLittleItem itemGird = UnityEngine.GameObject.Instantiate<EmbassyVIewLittleItem>(littleEmbassyItem);
                    itemGird.gameObject.name = index.ToString();
                    grid.AddChild(itemGird.transform);
                    itemGird.setData(pair.Key, pair.Value);
                }

                index++;
            }
        }

        // With no surplus children, the odd-count padding cell must be created new, and it is
        // named after the next free index.
        if (surplusCount == 0 || surplusCount < 0)
        {
            if (embassyVo.troops.Count > 0 && embassyVo.troops.Count % 2 == 1)
            {
                EmbassyVIewLittleItem itemGird = UnityEngine.GameObject.Instantiate<EmbassyVIewLittleItem>(littleEmbassyItem);
                itemGird.gameObject.name = index.ToString();
                grid.AddChild(itemGird.transform);
                itemGird.setData(string.Empty, 0);
            }
        }

        grid.Reposition();
    }

    private void setGridBG()
    {
        // Adds one cell height per row of two troops, then room for the recall button and 15 more.
        // For example, 3 troops with cellHeight 100 and a 60-high collider gives 130 + 200 + 75 =
        // 405.
        gridBG.height = 130 + Mathf.CeilToInt(embassyVo.troops.Count * 0.5f) * Convert.ToInt32(grid.cellHeight);
        gridBG.height += (int)recallBtn.GetComponent<BoxCollider>().size.y + 15;
    }

    private void setButton()
    {
        // Places the button 15 above the bottom edge of the background, measured from the card's
        // origin.
        int length = gridBG.height + Mathf.Abs((int)gridBG.gameObject.transform.localPosition.y) - 15;
        recallBtn.gameObject.transform.localPosition = new Vector3(recallBtn.gameObject.transform.localPosition.x, -length, 0);
    }

    private void setBoxCollider()
    {
        BoxCollider wholeBoxCollider = gameObject.GetComponent<BoxCollider>();

        Vector3 Center = wholeBoxCollider.center;
        Vector3 Size = wholeBoxCollider.size;

        if (isOpen)
        {
            Size.y = gridBG.height;
            Center.y = -Size.y * 0.5f;
        }
        else
        {
            Size.y = CELL_HEIGHT - OFFSET_VALUE;
            Center.y = -Size.y * 0.5f;
        }

        wholeBoxCollider.size = Size;
        wholeBoxCollider.center = Center;
    }

    public Int64 jobTag
    {
        get
        {
            if (embassyVo != null)
            {
                return embassyVo.job_id;
            }
            else
            {
                // -1 marks a card with no data yet.
                return -1;
            }
        }
    }

    /// <summary>
    /// Vertical step to the next card in the same column: CELL_HEIGHT when closed, and the
    /// background's bottom plus OFFSET_VALUE when open.
    /// </summary>
    public Int32 getPosition()
    {
        if (!isOpen)
        {
            return CELL_HEIGHT;
        }
        return gridBG.height + Mathf.Abs((int)gridBG.gameObject.transform.localPosition.y) + OFFSET_VALUE;
    }

    /// <summary>
    /// Height the shadow uses for the bottom card; unlike getPosition, it has no offset and no gap.
    /// </summary>
    public Int32 getItemHeight()
    {
        if (!isOpen)
        {
            return CELL_HEIGHT;
        }
        return gridBG.height;
    }

    //召回派兵
    public void OnRecall()
    {
        GKAlert.Show(I18n.T("alert.notice.send.reinforce"), string.Empty, GKClient.ALERT_LEVEL.NOTICE, GKClient.ButtonFlag.LEFT, I18n.T("common.confirm"),
                    () =>
                    {
                        SendMessageUpwards("OnReCall", embassyVo.job_id);
                    }, null);
    }
}
