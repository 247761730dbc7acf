/*
 * Switches the view to the city. From the map, it sends hideMapNotification carrying a callback
 * that hides the circle menu, starts city music, shows the city and calls randomShowPaymentDialog.
 * Otherwise it shows the city at once, hides the menu and stops the map music itself.
 */
using SELSAVIO.MVC;

public class CityCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        if (MainGame.Instance.map.gameObject.activeInHierarchy)
        {
            SendNotification(new CloudNotication("hideMapNotification", () =>
            {
                CircleMenuProxy.Instance.HideMenu();
                SoundManager.Instance.PlaySound("mx_city", "bgm", 0, true);
                SendNotification(new DefaultNotication("showCityNotification"));
				PaymentProxy.Instance.randomShowPaymentDialog();//Check the first recharge
            }));
        }
        else
        {
            SendNotification(new DefaultNotication("showCityNotification"));
			CircleMenuProxy.Instance.HideMenu();
			SoundManager.Instance.StopSound("mx_map");
			SoundManager.Instance.PlaySound("mx_city", "bgm", 0, true);
        }
    }
}
