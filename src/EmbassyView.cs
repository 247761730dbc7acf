/*
 * Garrison screen listing the reinforcements stationed here, arranged as expandable cards in two
 * columns. UpdateData and RemoveReinforce replace or trim reinforceList, then UpdateScrollView
 * reuses, adds or destroys cards to match it and lays them out again. Recall requests leave
 * through the OnRecallAllHandle event, which the mediator turns into network calls. The server's
 * reply then comes back as a RemoveReinforce or UpdateData call.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

//驻防界面
[ContentID("embassy_content")]
[Register(typeof(EmbassyViewMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class EmbassyView : GKContent
{
    /// <summary>
    /// Raised once per job id to be recalled, from both the single recall and the recall-all path.
    /// </summary>
    public event Action<Int64> OnRecallAllHandle;
    public UISprite lblTips;
    public UILabel lblRecalltext;
    public UILabel lblTroopDesc;
    public UIScrollView scrollView;
    public GKListViewShadow shadow;
    public EmbassyViewItem embassyItemPrefab;
    public UIButton sendBack;
    //show the embassy empty warning
    public UILabel lblEmptyWarning;

    private List<EmbassyReinforceVO> reinforceList = new List<EmbassyReinforceVO>();
    private List<EmbassyViewItem> itemList = new List<EmbassyViewItem>();

    public void initData()
    {
        // lblTips is hidden at the end of this method even though UpdateTip has just set its
        // visibility.
        window.head.lblTitle.text = I18n.T("common.reinforce");
        lblRecalltext.text = I18n.T("embassy.send.back.all");
        lblEmptyWarning.text = I18n.T("dialog.empty.embassy");

        UpdateTip();
        UpdateLabel();

        // The shadow reads the first card's and the last card's y and height through these
        // delegates; with no cards each one returns 0.
        shadow.GetTopItemY = GetTopItemY;
        shadow.GetBottomItemY = GetBottomItemY;
        shadow.GetBottomItemHeight = GetBottomItemHeight;
        shadow.UpdateShadow();

        lblTips.gameObject.SetActive(false);
    }

    private float GetTopItemY()
    {
        if (itemList.Count > 0)
        {
            return itemList[0].transform.localPosition.y;
        }

        return 0;
    }

    private float GetBottomItemY()
    {
        if (itemList.Count > 0)
        {
            return itemList[itemList.Count - 1].transform.localPosition.y;
        }
        return 0;
    }

    private float GetBottomItemHeight()
    {
        if(itemList.Count > 0)
        {
            return itemList[itemList.Count - 1].getItemHeight();
        }
        return 0;
    }

    //召回所有的派兵
    public void OnRecallAll()
    {
        // Runs only after the player confirms the alert.
        GKAlert.Show(I18n.T("alert.notice.send.reinforce"), string.Empty, GKClient.ALERT_LEVEL.NOTICE, GKClient.ButtonFlag.LEFT, I18n.T("common.confirm"),
                     () =>
                     {
                         if (OnRecallAllHandle != null)
                         {
                             // The job ids are copied first, so that handlers which lead to
                             // reinforceList being changed do not break the enumeration.
                             List<Int64> _removeList = new List<Int64>();
                             foreach (EmbassyReinforceVO _vo in this.reinforceList)
                             {
                                 _removeList.Add(_vo.job_id);
                             }

                             foreach (Int64 _id in _removeList)
                             {
                                 OnRecallAllHandle(_id);
                             }
                             
                         }
                     }, null);
    }

    //召回单个的派兵ID
    public void OnReCall(Int64 JobID)
    {
        if (OnRecallAllHandle != null)
        {
            OnRecallAllHandle(JobID);
        }
    }

   

    //更新驻防界面的数据
    public void UpdateData(List<EmbassyReinforceVO> list)
    {
        this.reinforceList = list;
        UpdateScrollView();
    }

    //收到召回派兵的通知
    public void RemoveReinforce(long jobID)
    {
        // The matching job id must be present in the list, because FindIndex returns -1 otherwise.
        this.reinforceList.RemoveAt(this.reinforceList.FindIndex((EmbassyReinforceVO F) =>
        {
            return F.job_id == jobID;
        }));
        this.scrollView.ResetPosition();
        this.UpdateScrollView();
    }

    //更新列表
    public void UpdateScrollView()
    {
        // Reconciles cards with data. When they are equal in number, every card is refreshed. When
        // there are surplus cards, the first ones are refreshed and the rest destroyed. When cards
        // are short, new ones are created from the prefab under the scroll view.
        int surplusCount = itemList.Count - this.reinforceList.Count;
        if (surplusCount == 0)
        {
            for (int indexI = 0; indexI < itemList.Count; indexI++)
            {
                itemList[indexI].UpdateData(reinforceList[indexI]);
            }
        }
        else if (surplusCount > 0)
        {
            int index = 0;
            for (index = 0; index < reinforceList.Count; index++)
            {
                itemList[index].UpdateData(reinforceList[index]);
            }

            // Each pass removes the card at the fixed position index, so the tail is trimmed one
            // card at a time until itemList.Count equals reinforceList.Count.
            for (int i = itemList.Count - 1; i >= index; i--)
            {
                GameObject.Destroy(itemList[index].gameObject);
                itemList.RemoveAt(index);
            }
        }
        else
        {
            int index = 0;
            for (index = 0; index < reinforceList.Count; index++)
            {
                if (index < itemList.Count)
                {
                    itemList[index].UpdateData(reinforceList[index]);
                }
                else
                {
                    EmbassyViewItem _item = UnityEngine.GameObject.Instantiate<EmbassyViewItem>(embassyItemPrefab);
                    _item.transform.parent = scrollView.transform;
                    _item.transform.localScale = Vector3.one;
                    _item.SetData(reinforceList[index]);
                    itemList.Add(_item);
                }
            }
        }

        UpdateTip();
        UpdateLabel();
        adjusPosition();
        shadow.UpdateShadow();
    }

    /// <summary>
    /// Even indices go in the left column at x 0 and odd ones in the right column at x CELL_WIDTH.
    /// Each column moves down by the card's getPosition. For example, closed cards of height 200
    /// put card 0 at (0,0), card 1 at (W,0) and card 2 at (0,-200). Cards also call this method by
    /// name through SendMessageUpwards when they expand or collapse.
    /// </summary>
    private void adjusPosition()
    {
        int leftColumnY = 0;
        int rightColumnY = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i % 2 == 0)
            {
                itemList[i].transform.localPosition = new Vector3(i % 2 * itemList[i].CELL_WIDTH, leftColumnY, 0);
                leftColumnY -= itemList[i].getPosition();
            }
            else
            {
                itemList[i].transform.localPosition = new Vector3(i % 2 * itemList[i].CELL_WIDTH, rightColumnY, 0);
                rightColumnY -= itemList[i].getPosition();
            }
        }
        shadow.UpdateShadow();
    }


    private void UpdateLabel()
    {
        // Shown as troops stationed over capacity, for example "1,200/5,000".
        lblTroopDesc.text = I18n.T("embassy.troop.desc") + ": " + string.Format("{0}/{1}", ExtraMethods.FormatWithComma(reinforceNum), ExtraMethods.FormatWithComma(total));
    }

    private void UpdateTip()
    {
        bool hasReinforcements = reinforceList.Count > 0 ? true : false;
        lblTips.gameObject.SetActive(!hasReinforcements);
        sendBack.gameObject.SetActive(hasReinforcements);
        scrollView.gameObject.SetActive(hasReinforcements);

        // lblEmptyWarning is optional here, because it is null-checked before use.
        if(lblEmptyWarning != null)
        {
            lblEmptyWarning.gameObject.SetActive(!hasReinforcements);
        }
    }

    //驻防容量
    private int total
    {
        get
        {
            // The embassy building's summed effect is passed as the base value to PropertyProxy,
            // whose result is the capacity shown.
            int totalValue = (int)BuildingProxy.Instance.GetBuildingsEffects((int)BuildingConstants.EMBASSY, PropertyConstants.REINFORCE_TOTAL);
            return (int)PropertyProxy.Instance.GetProperty(PropertyConstants.REINFORCE_TOTAL, totalValue);
        }
    }

    //派兵总量
    private int reinforceNum
    {
        get
        {
            int troopTotal = 0;
            foreach (EmbassyReinforceVO _arm in reinforceList)
            {
                troopTotal += _arm.TroopNums;
            }
            return troopTotal;
        }
    }
}
