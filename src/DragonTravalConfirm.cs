/*
 * Shows one of two panels for a dragon's trip and forwards the button click to a subscriber.
 * SetData picks the panel from the dragon's state. An idle dragon gets the reward item list and a
 * button that either starts a trip or confirms a finished one. A travelling dragon gets a
 * countdown that updatetime refreshes every second, and the window closes when the time runs out.
 * UpdateListView fills the items list that the list view reads through GetItems and GetTotal.
 * OnClick passes the dragon to ClickHandler, which the mediator below subscribes to.
 */
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;

[SELSAVIO.ContentID("dragon_traval_confirm")]
[SELSAVIO.MVC.Register(typeof(DragonTravalConfirmMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class DragonTravalConfirm : GKContent
{
  /// <summary>
  /// OnClick invokes this with the current dragon; while it is null, clicks do nothing.
  /// </summary>
  public System.Action<DragonVO> ClickHandler;
  
  public GameObject travalGroup;
  public UILabel lblDesc;
  public GKListView listView;
  public GameObject empty;
  public AttackMonsterItem itemTemplate;

  public GameObject travalingGroup;
  public UILabel lblTravalDesc;
  public UILabel lblBtn;
  public UILabel lblCenterDesc;

  DragonVO dragon;
  
  /// <summary>
  /// Row data for the list view, cleared and rebuilt on each UpdateListView; GetItems indexes into
  /// it and GetTotal returns its count.
  /// </summary>
  List<AttackMonsterItemVo> items = new List<AttackMonsterItemVo>();

  /// <summary>
  /// The list's full clip region and local position, saved on the first idle SetData; a zero
  /// clipRegion means they have not been saved yet.
  /// </summary>
  Vector4 clipRegion = Vector4.zero;
  Vector4 clipPosition = Vector4.zero;
  
  public void SetData(DragonVO dragon)
  {
    this.dragon = dragon;
    // Stops any running countdown first, so a repeat call or a switch to idle cannot leave a
    // second repeat or stale time text behind.
    if (IsInvoking("updatetime"))
    {
      CancelInvoke("updatetime");
    }

    if (dragon.IsIdle)
    {
      travalGroup.SetActive(true);
      travalingGroup.SetActive(false);
      lblCenterDesc.text = string.Empty;

      // PENDING marks a finished trip with rewards to claim, so the button reads confirm; any
      // other status lets the button start a new trip.
      if (dragon.TravalRewardStatus != DragonTravalRewardStatus.PENDING)
      {
        lblDesc.text = I18n.T("dialogs.dragontraval.desc");
        lblBtn.text = I18n.T("common.dragontraval");
      } else {
        lblDesc.text = I18n.T("dialogs.dragontraval.finish.desc");
        lblBtn.text = I18n.T("common.confirm");
      }
      
      // The row callbacks are set before UpdateListView, whose ReloadData uses them.
      listView.itemForRowAtIndexPath = GetItems;
      listView.numOfRows = GetTotal;
      // Saved only once, before UpdateListView shrinks the clip region, so later calls can always
      // restore the full layout from these values.
      if (clipRegion == Vector4.zero)
      {
        clipRegion = listView.dragPanel.panel.baseClipRegion;
        clipPosition = listView.transform.localPosition;
      }

      UpdateListView();

    } else {
      travalGroup.SetActive(false);
      travalingGroup.SetActive(true);
      lblTravalDesc.text = I18n.T("dialogs.dragontraval.travaling");
      lblDesc.text = string.Empty;
      lblBtn.text = I18n.T("common.finishdragontraval");

      // A zero delay shows the time at once, then it refreshes every second.
      InvokeRepeating("updatetime", 0, 1);
    }
  }

  void UpdateListView()
  {
    items.Clear();
    // With no reward entries, the empty marker and a centred notice replace the list, and the
    // description falls back to the plain travel text.
    if (dragon.travelItemIds.Count == 0)
    {
      //Empty
      empty.gameObject.SetActive(true);
      lblDesc.text = I18n.T("dialogs.dragontraval.desc");
      // In the Arabic build the text is converted with GKRTL, the label's own rtlConvert is
      // switched off, and the colour tag stays outside the converted part.
      if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
      {
    	lblCenterDesc.rtlConvert = false;
    	lblCenterDesc.text = "[242217]" + GKRTL.Convert(I18n.T("dialogs.dragontraval.noitems.desc"));
      }else 
    	lblCenterDesc.text = "[242217]" + I18n.T("dialogs.dragontraval.noitems.desc");
      listView.gameObject.SetActive(false);
    } else {
      empty.gameObject.SetActive(false);
      listView.gameObject.SetActive(true);

      // Each entry is a pair: index 0 is the item id that is looked up in item data, and index 1
      // is the count shown on the row.
      foreach (int[] idAndCount in dragon.travelItemIds)
      {
        ItemVO item = ItemProxy.Instance.getGdsItemVO(idAndCount[0]);
        AttackMonsterItemVo itemVo = new AttackMonsterItemVo();
        itemVo.item = item;
        itemVo.ico = item.getIcoPath();
        itemVo.count = idAndCount[1];
        itemVo.type = RewardTypeConstants.ITEM;
        items.Add(itemVo);
      }
      
      int count = items.Count;
      //设置背景框大小
      if (count <= 5) {
        // With five items or fewer the list may be narrower than the frame, so the clip area and
        // collider are shrunk and centred; with more the saved full layout is restored and scrolls.
        Vector4 baseClipRegion = listView.dragPanel.panel.baseClipRegion;
        // Example: cellWidth 100 and 3 items give itemLen 300; with a saved width of 600 the else
        // branch shrinks the clip area to 300.
        float itemLen = count * listView.cellWidth;
        if (itemLen >= clipRegion.z) {
          //设置完整显示
          listView.transform.localPosition = clipPosition;
          listView.dragPanel.panel.baseClipRegion = clipRegion;
          BoxCollider c = listView.GetComponent<BoxCollider>();
          // The collider is sized to the same width and height as the clip area, so drags register
          // over the whole visible strip.
          c.center = new Vector3(clipRegion.z * 0.5f, clipRegion.y, 0);
          c.size = new Vector3(clipRegion.z, clipRegion.w, 1);
        }
        else {
          float w = itemLen * 0.5f;
          Vector3 pos = listView.transform.localPosition;
          // The shift uses the current clip width and current position, so repeated calls stay
          // centred: 600 to 300 shifts by 150, then 300 to 200 shifts by 50 more, giving 200,
          // which equals (600-200)/2.
          pos.x = pos.x + (baseClipRegion.z - itemLen) * 0.5f;
          listView.transform.localPosition = pos;
          listView.dragPanel.panel.baseClipRegion = new Vector4(w, baseClipRegion.y, itemLen, baseClipRegion.w);
          BoxCollider c = listView.GetComponent<BoxCollider>();
          c.center = new Vector3(w, baseClipRegion.y, 0);
          c.size = new Vector3(itemLen, baseClipRegion.w, 1);
        }
      } else {
        listView.transform.localPosition = clipPosition;
        listView.dragPanel.panel.baseClipRegion = clipRegion;
        BoxCollider c = listView.GetComponent<BoxCollider>();
        c.center = new Vector3(clipRegion.z * 0.5f, clipRegion.y, 0);
        c.size = new Vector3(clipRegion.z, clipRegion.w, 1);
      }

      // The reload happens after the layout is set, so rows are built for the new clip region.
      listView.ReloadData();
    }
  }

  /// <summary>
  /// Reads dragon.travalTime on every tick and never changes it itself; once it is zero or less,
  /// the repeat stops and the window closes.
  /// </summary>
  void updatetime()
  {
    if (dragon.travalTime > 0)
    {
      if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
      {
    	lblCenterDesc.rtlConvert = false;
    	// The Arabic layout puts the time before the label and converts each part separately.
    	lblCenterDesc.text = "[00519c]" + GKRTL.Convert(Formatter.FormatTime(dragon.travalTime, false)) + " [242217]" + GKRTL.Convert(I18n.T("dialogs.dragontraval.travaling.time"));
      }else
      lblCenterDesc.text = "[242217]" + I18n.T("dialogs.dragontraval.travaling.time") + " [00519c]" + Formatter.FormatTime(dragon.travalTime, false);
    } else {
      CancelInvoke("updatetime");
      window.CloseWindow();
    }
  }

  public void OnClick()
  {
    if (ClickHandler != null)
    {
      ClickHandler(dragon);
    }
  }

  public void GotoMap()
  {
    // Both dragon dialogs are hidden, and the scene switches to the map only when the player is in
    // the city.
    GKFrameManager.Instance.Hide("dragon_traval_dialog");
    GKFrameManager.Instance.Hide("dragon_dialog");
    if (SceneProxy.Instance.inCity())
    {
      SceneProxy.Instance.ChangeScene(SceneState.MAP, true);
    }
  }

  /// <summary>
  /// Reuses a pooled row when one is available, otherwise clones itemTemplate; the third initData
  /// argument is true only for an idle dragon with a pending reward.
  /// </summary>
  private IListItem GetItems(GKListView listView, int index)
  {
    AttackMonsterItem item = listView.DequeueReusableItem(AttackMonsterItem.TypeName) as AttackMonsterItem;
    if (item == null)
    {
      item = listView.CreateNewItem(itemTemplate) as AttackMonsterItem;
    }
    if (dragon.IsIdle && dragon.TravalRewardStatus == DragonTravalRewardStatus.PENDING)
      item.initData(items[index], true, true);
    else {
      item.initData(items[index], true, false);
    }
    return item;
  }
  
  private int GetTotal(GKListView listView)
  {
    return items.Count;
  }

  /// <summary>
  /// The list's world position, which the mediator uses as the start point of the reward fly
  /// effect.
  /// </summary>
  public Vector3 GetFlyPos()
  {
    return listView.transform.position;
  }
}
