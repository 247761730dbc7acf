/*
 * Builds the FastUseItemWindow's list from an int[] of ids. Each id that isShowGetOrUseItem
 * accepts becomes the player's own ItemVO, or the catalogue entry when the player does not own it.
 * The mediator closes the window on "action_full" or "stamina_full" and forwards item changes to
 * the view.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using System;
using SELSAVIO;
using GKClient;

namespace SELSAVIO
{
	public class FastUseItemWindowMediator : GKContentMediator
	{
			public FastUseItemWindowMediator (object viewComponent) : base ("GKContentMediator", viewComponent)
			{
			}
			
			public override void OnRegister ()
			{
					base.OnRegister ();

			}

			public override void OnRemove ()
			{
					base.OnRemove ();
			}

			protected override void OnCreate (object data)
			{
					// data has to be an int[]. For any other type, `as` yields null and reading
					// Length throws.
					int[] itemids = data as int[];
					Dictionary<long, ItemVO> map = ItemProxy.Instance.getAllGdsItems();
					List<ItemVO> itemList = new List<ItemVO>();

					 ItemVO playerItem = null;
					for(int i =0; i<itemids.Length; i++ ){
						 
						if(ItemProxy.Instance.isShowGetOrUseItem(itemids[i])){
								playerItem = ItemProxy.Instance.getPlayerItemVO(itemids[i]);
								if( playerItem!= null){
									itemList.Add(playerItem);
								}else{
									// An id missing from the catalogue map throws
									// KeyNotFoundException.
									itemList.Add(map[itemids[i]]);
								}					
						}
					}

					view.SetUI(itemList);
			}

			public override System.Collections.Generic.IDictionary<string, System.Action<SELSAVIO.MVC.INotification>> ListNotificationInterests ()
			{
					var rets = new Dictionary<string, Action<INotification>> ();
					rets.Add("action_full", (args) => {
							QuickWindow.instance.Hide();
					});
					
					rets.Add("stamina_full", (args) => {
							QuickWindow.instance.Hide();
					});

					
					rets.Add("player_item_change", ChangePlayerItem);
					return rets;
			}
			
			public void ChangePlayerItem(INotification obj)
			{
				// Changes that arrive while the window is inactive or gone are dropped.
				if(view != null && view.gameObject.activeSelf){
						ItemNotication notification = (ItemNotication)obj;
						if(notification.item != null){
							// Only the id decides the update. The view does not read the count.
							view.ChangePlayerItem(notification.item.id, notification.item.count);
						}
				}
			}
				
			
			public new FastUseItemWindow view
			{
					get
					{
							return this.ViewComponent as FastUseItemWindow;
					}
			}


	}
}
