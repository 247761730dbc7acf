using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using GKServer;

/// <summary>
/// Mediator of the profile: shows the player it was opened with, and follows a change of one's own
/// avatar.
/// </summary>
public class PlayerInfoViewMediator : GKContentMediator
{
	public new const string NAME = "PlayerInfoViewMediator";

	public PlayerInfoViewMediator (object viewComponent) : base (NAME, viewComponent)
	{
	}

	public PlayerInfoView View {
		get{ return ViewComponent as PlayerInfoView; }
	}

	protected override void OnCreate (object data)
	{
		View.initData (data as ApiPlayerInfoVO);
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests ()
	{
		var interests = new Dictionary<string, Action<INotification>> ();
		interests.Add ("player_avatar_change", AvatarChange);
		return interests;
	}

	private void AvatarChange (INotification notification)
	{
		View.avatarView.setPlayerName ();
		View.avatarView.setPlayerAvatar ();
	}
}
