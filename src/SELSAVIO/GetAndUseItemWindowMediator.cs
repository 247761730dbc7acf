/*
 * Mediates the get-and-use item window. OnCreate passes the opening GetAndUseItemData to the view
 * and sets the title when one is given. While registered, the mediator forwards the item id of
 * each player_item_change notification to the view.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using System;
using SELSAVIO;
using GKClient;

namespace SELSAVIO
{
	public class GetAndUseItemWindowMediator : GKContentMediator
	{
			/// <summary>
			/// Hides the base NAME and is passed to the base constructor as this mediator's name.
			/// </summary>
			public new const string NAME = "GetAndUseItemWindowMediator";

			public GetAndUseItemWindowMediator (object viewComponent) : base (NAME, viewComponent)
			{
			}

			/// <summary>
			/// data is the GetAndUseItemData every opener passes.
			/// </summary>
			protected override void OnCreate (object data)
			{
					GetAndUseItemData itemData = (GetAndUseItemData)data;
					// A null or empty title leaves the window's title as it is.
					if (!string.IsNullOrEmpty(itemData.title)) {
							SetTitle(itemData.title);
					}
					view.initData(itemData);
			}

			public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
			{
					var rets = new Dictionary<string, Action<INotification>> ();
					rets.Add("player_item_change", ChangePlayerItem);
					return rets;
			}

			public void ChangePlayerItem(INotification obj)
			{
				ItemNotication notification = (ItemNotication)obj;
				// view is null when the view component is not a GetAndUseItemWindow, and
				// notifications without an item are ignored.
				if(view != null && notification.item != null){
						view.ChangePlayerItem(notification.item.id);
				}
			}

			public GetAndUseItemWindow view
			{
					get
					{
							return this.ViewComponent as GetAndUseItemWindow;
					}
			}
	}
}
