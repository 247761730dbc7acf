/*
 * A popup listing items that refill stamina or action. The mediator passes a list to SetUI, which
 * reloads the GKListView through the two delegates wired in Awake and selects the first item. If
 * the first item's id falls in the stamina range or the action range, SetUI also styles the bar
 * and starts a label refresh once per second. clickItem keeps the selection in preItemID and shows
 * the description, the price and either the Use or the buy-and-use button. ChangePlayerItem
 * updates the list when the mediator reports an item change.
 */
using UnityEngine;
using SELSAVIO;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKClient;

/// <summary>
/// 快捷补充资源时的弹出层
/// </summary>
[ContentID("fast_use_item_window")]
[RegisterAttribute(typeof(FastUseItemWindowMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class FastUseItemWindow : GKContent
{
	public  UILabel lblProgress;
	public  UISprite ico;
	public UIProgressBar slider;
	public  UISprite slider_fore;
	
	public GKListView listView;
	public GetAndUseItem  itemTemplate;
	public UILabel lblDecs;
	
	
	public UIButton use;
	public UILabel lbblUse;
	public UIButton getUse;
	public UILabel lblgetUse;

	public UILabel lblGold;
	
	//物品列表
	public List<ItemVO> itemList;
	
	
	//上次点击的物品
	int preItemID = -1;

	/// <summary>
	/// The delegates have to be set before SetUI calls ReloadData, because the list view pulls its
	/// rows and row count through them.
	/// </summary>
	void Awake(){
		lbblUse.text = (I18n.T ("common.use"));	
		lblgetUse.text = (I18n.T ("common.buyanduse"));

		this.listView.itemForRowAtIndexPath = ItemForRowAtIndexPath;
		this.listView.numOfRows = GetTotalNum;
	}
	
	IListItem ItemForRowAtIndexPath (GKListView listView ,int  index)
	{		
		// A pooled row is reused when one exists, and a new row is made from itemTemplate only
		// when the pool is empty.
		GetAndUseItem item = listView.DequeueReusableItem(GetAndUseItem.TypeName ) as GetAndUseItem;
		if (item ==  null) {
			item = listView.CreateNewItem (itemTemplate) as GetAndUseItem;
		}
		
		// Both init calls run on every row, because a recycled row still holds the previous item's
		// data.
		item.initUI (); 
		item.initData (itemList[index], true);
		return item;
	}
	
	
	int GetTotalNum (GKListView listView)
	{	
		return itemList.Count;
	}

	public void SetUI(List<ItemVO> list){
		itemList  = list;
		listView.ReloadData();

		// SetUI needs a non-empty list, since list[0] is read here and again in isStamia and
		// isAction.
		this.clickItem(list[0].id.ToString());
		
		
		if(isStamia()){
			slider_fore.spriteName = "lvtiao";
			slider.value = (float)(PlayerProxy.Instance.CurrentStamina/ PlayerProxy.Instance.TotalStamina);
			ico.spriteName = "ico_stamina";
			lblProgress.color = ColorConstants.COST_GREEN_COLOR_TINT;
			// A delay of 0 makes SetStamina run at once and then every second, so it overwrites
			// the slider value set above.
			InvokeRepeating ("SetStamina", 0.0f, 1.0f);
		}else if(isAction()){
			slider_fore.spriteName = "huangse";
			slider.value = (float)(PlayerProxy.Instance.CurrentAction/ PlayerProxy.Instance.TotalAction);
			lblProgress.color = new Color(252f/255f,255f/255f,204f/255f);
			ico.spriteName = "ico_action";
			InvokeRepeating ("SetAction", 0.0f, 1.0f);
		}
	}
	
	
	public void clickItem(string id){
		
		int itemId = int.Parse(id);
		ItemVO itemVO = ItemProxy.Instance.getPlayerItemVO(itemId);
		// The player's own item is tried first, then the catalogue entry. An id found in neither
		// leaves the window unchanged.
		if(itemVO == null){
			itemVO = ItemProxy.Instance.getGdsItemVO(itemId);
			if(itemVO == null){
				return;
			}
		}	
		lblDecs.text = itemVO.desc;
	
		// A repeated click only refreshes the description and skips the selection and button work
		// below.
		if(preItemID == itemId){
			return ;
		}

		// On the first click preItemID is -1, so this deselect matches no row unless a row's ID is
		// -1.
		setSelcet(preItemID, false);
		preItemID = itemId;
		setSelcet(itemId, true);

		int storePrice = StoreProxy.Instance.getStorePrice(itemId);
		ItemProxy.Instance.setPrice (lblGold, storePrice);
		// Example: a count of 3 shows Use, while a count of 0 shows only the buy-and-use button.
		if(itemVO.count > 0){
			use.gameObject.SetActive(true);
			getUse.gameObject.SetActive(false);
		}else{
			use.gameObject.SetActive(false);
			getUse.gameObject.SetActive(true);
		}
	}
			
	
	private void SetStamina(){
		lblProgress.text = string.Format (ExtraMethods.FormatWithComma (PlayerProxy.Instance.CurrentStamina) + "/"
		+ ExtraMethods.FormatWithComma (PlayerProxy.Instance.TotalStamina) + "  {0}", (Formatter.FormatTime(PlayerProxy.Instance.StaminaLeftTime, false)));
		slider.value = (float)PlayerProxy.Instance.CurrentStamina /  PlayerProxy.Instance.TotalStamina;
		// The "stamina_full" notification makes the mediator hide this window.
		if(PlayerProxy.Instance.StaminaLeftTime <= 0){
			Facade.Instance.SendNotification(new DefaultNotication("stamina_full"));
		}
		
	}
	
	private void SetAction(){
		lblProgress.text = string.Format (ExtraMethods.FormatWithComma (PlayerProxy.Instance.CurrentAction) + "/"
			+ ExtraMethods.FormatWithComma (PlayerProxy.Instance.TotalAction) + "  {0}", (Formatter.FormatTime(PlayerProxy.Instance.ActionLeftTime, false)));
		// Both operands are cast to float, so 30 of 120 gives 0.25 rather than integer 0.
		slider.value = (float)PlayerProxy.Instance.CurrentAction /  (float)PlayerProxy.Instance.TotalAction;
		if(PlayerProxy.Instance.ActionLeftTime <= 0){
			Facade.Instance.SendNotification(new DefaultNotication("action_full"));
		}
		
	}
	
	
	public void setSelcet(int itemID, bool isSelcet){

		// Only visible rows are searched, so a row scrolled out of view keeps its old highlight.
		List<IListItem> list = listView.VisibleItems;
		foreach(var item in list){
			GetAndUseItem useItem = (GetAndUseItem)item;
			if(useItem.ID == itemID){
				useItem.setSelect(isSelcet);
				break;
			}
		}
	}

	public ItemVO getItem(int id){
		foreach(var item in itemList){
			if(item.id == id){
				return item;
			}
		}

		return null;
	}
	
	public void Use(){
		
		// The button stays disabled until one of the two callbacks runs. The `this != null` test
		// uses Unity's overloaded equality, which reports a destroyed component as null.
		Utils.disabledButton(use);
		ItemProxy.Instance.useItem(preItemID, 1, null, true, () => {
			if(this != null && use.gameObject != null)
				Utils.enabledButton(use);
		},()=>{
			if(this != null && use.gameObject != null)
				Utils.enabledButton(use);
		});
		setWindowHide ();
	}
	
	
	public void GetAndUse(){
		
		Utils.disabledButton(getUse);
		ItemProxy.Instance.getAndUseItem(preItemID, 1, null, true, () => {
			if(this != null && getUse.gameObject != null)
				Utils.enabledButton(getUse);
		},()=>{
			if(this != null && getUse.gameObject != null)
				Utils.enabledButton(getUse);
		});
		setWindowHide ();
	}
	
	private void setWindowHide(){
	
	}
	
	
	private bool isStamia(){
		
		// Only the first listed item decides the mode. Ids from ID_ADD_STAMINA_10 through
		// ID_ADD_STAMINA_500 inclusive count as stamina.
		if(itemList[0].id >= ItemProxy.ID_ADD_STAMINA_10 && itemList[0].id <= ItemProxy.ID_ADD_STAMINA_500){
			return true;
		}
		
		return false;
	}
	
	
	private bool isAction(){
		if(itemList[0].id >= ItemProxy.ID_CAMPSITE_ACTION_10 && itemList[0].id <= ItemProxy.ID_CAMPSITE_ACTION_500 ){
			return true;
		}
		
		return false;
	}
	
	
	public void resetSelection(){
		if(itemList.Count > 0){
			var itemVo = itemList[0];
			this.clickItem(itemVo.id.ToString ());
		}
	}
	
	public void ChangePlayerItem(int id, int count)
	{
		// Changes to items that are not in the list are ignored.
		if (itemList.Find(f => f.id == id) == null)
						return;

		if(!ItemProxy.Instance.isShowGetOrUseItem(id)){
			foreach(var item in itemList){
				if(item.id == id){
					// The loop breaks straight after Remove, because changing a List during
					// foreach throws on the next iteration.
					itemList.Remove(item);
					if (itemList.Count > 0)
					{
						listView.ReloadData();
						listView.ResetPosition();
						resetSelection();
					}
					else
					{
						// Removing the last entry closes the window instead of showing an empty
						// list.
						QuickWindow.instance.Hide();
					}
					break;
					
				}
			}
		}else{
			var listedItem = getItem(id);
			if(listedItem == null){
				if(ItemProxy.Instance.isShowGetOrUseItem(id)){
					itemList.Add(ItemProxy.Instance.getGdsItemVO(id));
					listView.ReloadData();
					listView.ResetPosition();
					resetSelection();
				}
				return;
			}
			
			List<IListItem> list = listView.VisibleItems;
			foreach(var item in list){
				GetAndUseItem listItem = (GetAndUseItem)item;
				if(listItem.ID == id){
					// The row is refreshed with the ItemVO already held in itemList.
					listItem.initData(listedItem, true);
					if(preItemID == id){
						ItemVO itemVO = ItemProxy.Instance.getPlayerItemVO(preItemID);
						if(itemVO == null){
							itemVO = ItemProxy.Instance.getGdsItemVO(preItemID);
							if(itemVO == null){
								break;
							}
						}	
						// Resetting preItemID to -1 stops clickItem from returning early, so the
						// price and buttons refresh for the new count.
						preItemID = -1;
						clickItem(id.ToString());
					}
					break;
				}
			}
		}
	}
}
