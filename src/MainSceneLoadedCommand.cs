/*
 * Runs once the main scene has loaded. It fires StartFTE, calls the platform and network hooks
 * directly, and then schedules a long series of startup requests by method name through
 * MonoBehaviour.Invoke on MainGame.Instance. Each scheduled call is due one fixed step later than
 * the one before, so the requests run in listed order, spread over a couple of seconds rather than
 * in one frame. Push setup and the throne query happen only once PlayerProxy reports FTEComplete.
 */
using UnityEngine;
using SELSAVIO.MVC;

public class MainSceneLoadedCommand : SimpleCommand
{
    public MainSceneLoadedCommand(){}

    public override void Execute (INotification notification)
    {
        base.Execute(notification);

        SendNotification(new DefaultNotication("StartFTE"));

		GKPlatform.Instance.EntranceSceneHandler();

        #region handle reconnect login sign----
		// Registers the game server broadcast handling, the same call NetRTS.ActiveSocket makes
		// after reopening the socket.
		NetProxy.Instance.ReceiveServerBroadCast (NetAPI.GAME_SERVER);
        #endregion

        //check payment info
        GKPlatform.Instance.ReceivePaymentRefresh();

        if (PlayerProxy.Instance.FTEComplete) {
            PushNotificationProxy.Instance.initPushNotification();
        }

        // seem every signal MainGame.Instance should be delayed a litter witch no buggle, don't question me why
        float delay = 0;
        // Invoke takes seconds, so the step is 0.081 s. Because delay += delayStep passes the
        // updated total, the first request is due at 0.081 s, the second at 0.162 s, and so on.
        float delayStep = 81f / 1000f;

        #region REQUEST IAP LIST----
        // Invoke finds its target by string name on MainGame, so renaming a method there stops it
        // from being called. The position of each Invoke in this list sets when it runs.
        MainGame.Instance.Invoke("MainSceneLoadedCommandOnIapList", delay += delayStep);
        #endregion

        #region GET TIP LIST----
        MainGame.Instance.Invoke("MainSceneLoadedCommandGetTipList", delay += delayStep);
        #endregion

        #region INIT MESSAGE DATE----
        MainGame.Instance.Invoke("MainSceneLoadedCommandInitMessageMaxId", delay += delayStep);
        #endregion

        #region GET_VIP_CONFIG----
        MainGame.Instance.Invoke("MainSceneLoadedCommandInitVIPConfig", delay += delayStep);
        #endregion

        #region Signin_info----
        MainGame.Instance.Invoke("MainSceneLoadedCommandAccountSignin", delay += delayStep);
        #endregion

        #region PLAYER_STATUS_INIT----
        MainGame.Instance.Invoke("MainSceneLoadedCommandINIT_PLAYER_STATUS", delay += delayStep);
        #endregion

        #region VIEWPOINT_INIT----
        MainGame.Instance.Invoke("MainSceneLoadedCommandInitViewpoints", delay += delayStep);
        #endregion

        #region GET_SERVER_GIFT----
        MainGame.Instance.Invoke("MainSceneLoadedCommandGetServerGift", delay += delayStep);
        #endregion

        #region GET LOGIN CHEST----
        MainGame.Instance.Invoke("MainSceneLoadedCommandGetLoginChestList", delay += delayStep);
        #endregion

        #region get events info----
        MainGame.Instance.Invoke("MainSceneLoadedCommandGetEvents", delay += delayStep);
        #endregion

        #region get chat block list info----
        MainGame.Instance.Invoke("MainSceneLoadedCommandBlockList", delay += delayStep);
        #endregion

        #region init load chat----
        MainGame.Instance.Invoke("MainSceneLoadedCommandInitChat", delay += delayStep);
		#endregion

		#region get notifications settings----
		MainGame.Instance.Invoke("MainSceneLoadedCommandNotificationsSettings", delay += delayStep);
		#endregion

        #region cave monster----
		MainGame.Instance.Invoke("MainSceneLoadedCommandCaveMonsterInfo", delay += delayStep);
		#endregion

        #region get init task----
		MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_TASK_LIST", delay += delayStep);
		#endregion

        #region RESOURCE CHANGE----
        MainGame.Instance.Invoke("MainSceneLoadedCommandRESOURCE_CHANGE", delay += delayStep);
        #endregion

        #region ALLIANCE WAR CHANGE----
        MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateAllianceWar", delay += delayStep);
        #endregion

        #region INIT FORGE DATA----
        MainGame.Instance.Invoke("MainSceneLoadedCommandOnEquipmentList", delay += delayStep);
        #endregion

        #region INIT ALLIANCE RESEARCH----
        MainGame.Instance.Invoke("MainSceneLoadedCommandAllianceResearch", delay += delayStep);
        #endregion

        #region UPDATE_CITY_DEFENSE----
        MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_CITY_DEFENSE", delay += delayStep);
        #endregion

        #region BUFF_ITEMS----
        MainGame.Instance.Invoke("MainSceneLoadedCommandBUFF_ITEM_CHANGE", delay += delayStep);
        #endregion

        #region UPDATE WORKER BAR INFO----
        MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateWorkerBarTable", delay += delayStep);
		#endregion

        #region GET ALL ALLIANCE BUILDINGS----
        MainGame.Instance.Invoke("MainSceneLoadedCommandGetAllianceBuildings", delay += delayStep);
        #endregion

		#region PEDDLER_ITEM_LIST----
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetPeddlerItems", delay += delayStep);
		#endregion

		#region MERCHANT_ITEM_LIST----
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetMerchantItemListInCity", delay += delayStep);
		#endregion

        MainGame.Instance.Invoke("MainSceneLoadedCommandGetDragonInfo", delay += delayStep);

        // Scheduled on the city object rather than MainGame, but on the same delay timeline. As
        // the 27th step it is due at about 27 × 0.081 = 2.187 s, after every request above.
        MainGame.Instance.city.Invoke("DelayAddCollectResourceNotification", delay += delayStep);

        // Runs at once, unlike the scheduled requests, so it does not wait for any of them.
        RuneProxy.Instance.AddEffect();

        // The callback fires throne_state_change once the throne info arrives. Like push setup,
        // this is skipped until FTE is complete.
        if (PlayerProxy.Instance.FTEComplete)
            ThroneBattleProxy.Instance.GetThroneInfo(() => SendNotification(new DefaultNotication("throne_state_change")));
    }
}
