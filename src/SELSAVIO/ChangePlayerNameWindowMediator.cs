/*
 * The mediator for the rename window. On creation it casts the data to GetAndUseItemData and
 * passes it to the window's initData. It subscribes to no notifications.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using System;
using SELSAVIO;

namespace SELSAVIO
{
		public class ChangePlayerNameWindowMediator : GKContentMediator
		{
			public new const string NAME = "ChangePlayerNameWindowMediator";

			public ChangePlayerNameWindowMediator (object viewComponent) : base (NAME, viewComponent)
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
			    // Any non-null data of another type throws InvalidCastException here.
			    GetAndUseItemData itemData = (GetAndUseItemData)data;
				ChangePlayerNameWindow.initData(itemData);
			}


			public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
			{
				var rets = new Dictionary<string, Action<INotification>> ();

				return rets;
			}

			public new ChangePlayerNameWindow ChangePlayerNameWindow {
				get {
					// Yields null when the view component is not a ChangePlayerNameWindow.
					return ViewComponent as ChangePlayerNameWindow;
				}
			}

		}
}
