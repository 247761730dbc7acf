/*
 * Switches the view to the world map. If the city is active, it asks for the city to be hidden and
 * sends showMapNotification only from that hide callback; otherwise it sends it at once. All the
 * fields of the incoming SearchMapNotification are forwarded unchanged.
 */
using SELSAVIO.MVC;
using UnityEngine;

public class MapCommand : SimpleCommand
{
    public MapCommand () : base(){}

    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The as-cast gives null for any other notification type, and the field reads then throw;
        // in the city branch they throw inside the callback.
        SearchMapNotification noti = notification as SearchMapNotification;

        if (MainGame.Instance.city.gameObject.activeInHierarchy) {
            // hide city if city showing
            SendNotification (new CloudNotication ("hideCityNotification",
                () => {
                    SendNotification (new SearchMapNotification ("showMapNotification",
                        noti.localX, noti.localY, noti.isShowMenu, noti.fromUI, noti.callback, noti.kid));
                }));
            
        } else {
            // show map!!
            SendNotification (new SearchMapNotification ("showMapNotification",
                noti.localX, noti.localY, noti.isShowMenu, noti.fromUI, noti.callback, noti.kid));
        }
        // Runs straight away, before the deferred map show in the city branch.
        CircleMenuProxy.Instance.HideMenu();

        SoundManager.Instance.StopSound("mx_city");
        SoundManager.Instance.PlaySound("mx_map", "bgm", 0, true);
    }
}
