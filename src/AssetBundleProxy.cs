using System;
using SELSAVIO.MVC;
using SELSAVIO.AssetBundles;

/// <summary>
/// Drives the asset bundles: reads the version list once game data is loaded, then pumps the
/// downloads and loads every frame of the main scene.
/// </summary>
public class AssetBundleProxy : Proxy
{
    public new const string NAME = "AssetBundleProxy";

    public AssetBundleProxy() : base(NAME, null)
    {
    }

    public static AssetBundleProxy Instance
    {
        get
        {
            return Facade.Instance.RetrieveProxy(NAME) as AssetBundleProxy;
        }
    }

    public void LoadAssetBundle(Action callback)
    {
        VersionManager.Instance.Init();
        callback();
    }

    public void UpdateBundle()
    {
        LoadManager.Instance.OnUpdate();
        Bundles.Instance.OnUpdate();
        Bundles.Instance.HeartBeat();
    }
}
