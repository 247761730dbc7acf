using System;
using System.IO;
using SELSAVIO.AssetBundles;
using UnityEngine;
using Xunit;

public class AssetBundleTests
{
    // A start: the CDN folder holds one 10-byte bundle; the version list names it with that size.
    static void Start(string cdn, long size, string more = "", string server = null)
    {
        Engine.Reset();
        // The persistent folder sits inside the CDN folder. A second Start on the same folder
        // therefore finds the earlier cache, while a fresh Cdn folder starts with an empty one.
        Application.persistentDataPath = Path.Combine(cdn, "persistent");
        Bundles.Instance.Clear();
        LoadManager.Instance.Clear();
        PostProcessor.Instance.ClearBundleCache();
        // The static CDN fail count is set to zero so that failures from an earlier start or test
        // don't carry into this one.
        LoadProcessor.CurrentLoadCDNFailCount = 0;
        // The more text is spliced in right after the size, so it must begin with a comma:
        // ,"variant":true gives "size":10,"variant":true,"assets":[...]. When server is null, the
        // backup server is the CDN folder itself.
        VersionManager.Instance.Init(JsonUtil.ToObject<BundleVO>("{\"cdn_url\":\"file://" + cdn + "\",\"server_url\":\"file://" + (server ?? cdn) +
            "\",\"bundles\":[{\"name\":\"hero/avatars\",\"hash\":\"h1\",\"size\":" + size + more + ",\"assets\":[{\"name\":\"hero_avatar_1\",\"type\":\"Texture2D\"}]}]}"));
    }

    static string Cdn()
    {
        // The N format gives the GUID's 32 hex digits with no dashes, so every call gets its own
        // folder.
        var cdn = Path.Combine(Path.GetTempPath(), "gk-ab-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(cdn, "hero"));
        // The bundle is 10 zero bytes, which matches a Start size of 10 and mismatches 11.
        File.WriteAllBytes(Path.Combine(cdn, "hero", "avatars"), new byte[10]);
        return cdn;
    }

    // Runs the loader each frame, as the asset-bundle proxy does, until the callback comes.
    static UnityEngine.Object Load(string name, Type type)
    {
        UnityEngine.Object got = null;
        bool done = false;
        Bundles.Instance.LoadAsset(null, name, type, o => { got = o; done = true; });
        // Assert.True fails the test when RunUntil reports that the callback never came within the
        // limit of 60.
        Assert.True(Engine.RunUntil(() => { LoadManager.Instance.OnUpdate(); return done; }, 60));
        return got;
    }

    [Fact]
    public void ABundleInTheVersionListIsDownloadedCachedAndHandsOverItsAsset()
    {
        var cdn = Cdn();
        Start(cdn, 10);
        var asset = Load("hero_avatar_1", typeof(Texture2D));
        Assert.IsType<Texture2D>(asset);
        Assert.Equal("hero_avatar_1", asset.name);
        Assert.True(Engine.RunUntil(() => CacheManager.Instance.IsCached("hero/avatars", "h1"), 60));
        // The cache file's name is the hash, a dash, then the bundle name with its slash turned
        // into a double underscore: h1 and hero/avatars give h1-hero__avatars.
        Assert.True(File.Exists(Path.Combine(cdn, "persistent", "WWWCache", "h1-hero__avatars")));

        // The next start finds it in the cache, with the CDN gone.
        File.Delete(Path.Combine(cdn, "hero", "avatars"));
        Start(cdn, 10);
        Assert.Equal("hero_avatar_1", Load("hero_avatar_1", typeof(Texture2D)).name);
    }

    [Fact]
    public void ASizeMismatchIsRejectedAndUnlistedNamesComeFromResources()
    {
        var cdn = Cdn();
        // A size of 11 against the 10-byte file on the CDN makes the load give null and leaves
        // nothing cached.
        Start(cdn, 11);
        Assert.Null(Load("hero_avatar_1", typeof(Texture2D)));
        Assert.False(CacheManager.Instance.IsCached("hero/avatars", "h1"));
        // GetFiles throws if the folder is missing, so this also requires the WWWCache folder to
        // exist while holding no file.
        Assert.Empty(Directory.GetFiles(Path.Combine(cdn, "persistent", "WWWCache")));

        // Neither name is in the version list, yet both loads must still hand over an asset.
        Assert.IsType<TextAsset>(Load("Json/i18n", typeof(TextAsset)));
        Assert.Equal("monster_level_1", Load("monster_level_1", typeof(GameObject)).name);
    }

    [Fact]
    public void LoadCacheVariantAndBackupServerLoadsEndWithTheAssetOrOneFailure()
    {
        var cdn = Cdn();
        UnityEngine.Object got = null;
        for (int i = 0; i < 2; i++) // downloaded, then from the cache
        {
            Start(cdn, 10);
            got = null;
            LoadManager.Instance.Load("hero_avatar_1", typeof(Texture2D), o => got = o, LoadManager.LoadType.LoadCache);
            // The wait needs both the callback and the cache entry, so the second round begins
            // with the bundle already cached.
            Assert.True(Engine.RunUntil(() => { LoadManager.Instance.OnUpdate(); return got != null && CacheManager.Instance.IsCached("hero/avatars", "h1"); }, 60));
        }
        // An extra variant flag in the list entry must not stop the same asset from loading.
        Start(cdn, 10, ",\"variant\":true");
        Assert.Equal("hero_avatar_1", Assert.IsType<Texture2D>(Load("hero_avatar_1", typeof(Texture2D))).name);

        // Missing on the CDN and the backup server: the load fails once, and the CDN stays in use.
        cdn = Cdn();
        var bundle = Path.Combine(cdn, "hero", "avatars");
        File.Move(bundle, bundle + ".away");
        // The backup server points at a folder that doesn't exist, so both sources miss.
        Start(cdn, 10, "", Path.Combine(cdn, "none"));
        Assert.Null(Load("hero_avatar_1", typeof(Texture2D)));
        File.Move(bundle + ".away", bundle);
        // Once the file is back, the very next load succeeds without a new Start.
        Assert.NotNull(Load("hero_avatar_1", typeof(Texture2D)));
        Assert.True(Engine.RunUntil(() => CacheManager.Instance.IsCached("hero/avatars", "h1"), 60));
    }

    [Fact]
    public void BackgroundLoadFillsTheCacheFromTheShippedOrGivenList()
    {
        Engine.Reset();
        // Init with no list leaves hero_avatar_1 out of the version.
        VersionManager.Instance.Init();
        Assert.False(VersionManager.Instance.IsInVersion("hero_avatar_1"));

        var cdn = Cdn();
        Start(cdn, 10);
        // No asset is requested here; only OnUpdate is pumped while BackgroundLoad fills the
        // cache.
        VersionManager.Instance.BackgroundLoad();
        Assert.True(Engine.RunUntil(() => { LoadManager.Instance.OnUpdate(); return CacheManager.Instance.IsCached("hero/avatars", "h1"); }, 60));
    }
}
