/*
 * After GDSManager finishes loading, loads the main scene and starts the asset-bundle load with an
 * empty callback. It then sends initBuildingNotification without waiting for the bundles.
 */
using SELSAVIO.MVC;
using GKClient;

public class GDSCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        GDSManager.Instance.Load(() =>
        {
            //Load MainScene
            StartUp.instance.LoadMainScene();
            AssetBundleProxy.Instance.LoadAssetBundle(()=>
            {

            });
            SendNotification(new DefaultNotication("initBuildingNotification"));//加载Building
        });
    }

}
