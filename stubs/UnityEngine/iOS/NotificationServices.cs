// Stands in for Unity's device notifications (UnityEngine.iOS.NotificationServices and
// LocalNotification): the app registers for notifications and schedules local ones, which the
// device would show at their time; here they are kept in the schedule for code to read back.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
    [Flags]
    public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

    public class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody;
        public IDictionary userInfo = new Dictionary<string, object>();
    }

    public static class NotificationServices
    {
        static readonly List<LocalNotification> s_scheduled = new List<LocalNotification>();

        public static NotificationType enabledNotificationTypes { get; private set; }

        public static LocalNotification[] scheduledLocalNotifications { get { return s_scheduled.ToArray(); } }

        public static void RegisterForNotifications(NotificationType types) { enabledNotificationTypes = types; }

        public static void ScheduleLocalNotification(LocalNotification notification) { s_scheduled.Add(notification); }

        public static void CancelLocalNotification(LocalNotification notification) { s_scheduled.Remove(notification); }

        public static void CancelAllLocalNotifications() { s_scheduled.Clear(); }

        internal static void Reset() { s_scheduled.Clear(); enabledNotificationTypes = NotificationType.None; }
    }
}
