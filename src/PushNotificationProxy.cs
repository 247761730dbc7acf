using System;
using System.Collections.Generic;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine.iOS;

/// <summary>
/// The device's notifications: the app registers for them once the first-time experience is done,
/// and schedules local ones for what the player chose in the settings the server keeps (each kind
/// on or off, and after how many seconds it comes).
/// </summary>
public class PushNotificationProxy : Proxy
{
    public new const string NAME = "PushNotificationProxy";
    public const int CMD_NOTIFICATION_SETTINGS = 17071;
    public const string COLLECT_RESOURCE = "collect_resource";
    public const string DRAGON_UPGRADE = "dragon_upgrade";
    public const string DRAGON_BORN = "dragon_born";
    public const string BONUS_TIMER = "bonus_timer";
    public const string STAMINA_FINISHED = "stamina_finished";
    public const string ACTION_FINISHED = "action_finished";
    private const string KIND = "kind";

    public Dictionary<string, NotificationSettingVO> settings = new Dictionary<string, NotificationSettingVO>();

    public PushNotificationProxy() : base(NAME, null)
    {
    }

    public static PushNotificationProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as PushNotificationProxy; }
    }

    /// <summary>
    /// Registers for alerts, badges and sounds; what was scheduled in an earlier run is dropped.
    /// </summary>
    public void initPushNotification()
    {
        NotificationServices.RegisterForNotifications(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
        NotificationServices.CancelAllLocalNotifications();
    }

    /// <summary>
    /// The reply holds each kind's setting under its name.
    /// </summary>
    public void initNotificationsSettings()
    {
        GKNet.Instance.Send<Dictionary<string, NotificationSettingVO>>(NetAPI.GAME_SERVER, CMD_NOTIFICATION_SETTINGS, new Dictionary<string, object>(), receive => {
            settings = receive;
        });
    }

    /// <summary>
    /// Tells the player to come back and collect the city's resources, when that kind is on.
    /// </summary>
    public void AddCollectResourceNotification()
    {
        Schedule(COLLECT_RESOURCE);
    }

    /// <summary>
    /// Tells the player the dragon's upgrade is done, when that kind is on.
    /// </summary>
    public void AddDragonUpgradeNotification()
    {
        Schedule(DRAGON_UPGRADE);
    }

    public void AddDragonBornNotification()
    {
        Schedule(DRAGON_BORN);
    }

    public void AddBonusTimerNotification(BuffNotication notification)
    {
        Schedule(BONUS_TIMER);
    }

    public void AddStaminaFinishedTimerNotification()
    {
        Schedule(STAMINA_FINISHED);
    }

    public void AddActionFinishedTimerNotification()
    {
        Schedule(ACTION_FINISHED);
    }

    /// <summary>
    /// Replaces the kind's earlier notification with one due its setting's seconds from now, by
    /// the device's clock.
    /// </summary>
    private void Schedule(string kind)
    {
        NotificationSettingVO setting;
        if (!settings.TryGetValue(kind, out setting) || !setting.on)
        {
            return;
        }
        foreach (LocalNotification old in NotificationServices.scheduledLocalNotifications)
        {
            if (kind.Equals(old.userInfo[KIND]))
            {
                NotificationServices.CancelLocalNotification(old);
            }
        }
        LocalNotification notification = new LocalNotification();
        notification.fireDate = DateTime.Now.AddSeconds(setting.seconds);
        notification.alertBody = SELSAVIO.I18N.I18n.T("push." + kind, null);
        notification.userInfo[KIND] = kind;
        NotificationServices.ScheduleLocalNotification(notification);
    }

    public class NotificationSettingVO
    {
        public bool on;
        public int seconds;
    }
}
