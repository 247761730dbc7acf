// Plain stand-in for Unity's UnityEngine.AssetBundle: made of downloaded bytes; its assets are blank placeholders of the type asked for.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Any non-null bytes make a bundle and are never read; each load makes a new placeholder, and
    /// after Unload every load gives null.
    /// </summary>
    public class AssetBundle : Object
    {
        readonly byte[] m_bytes;

        internal AssetBundle(byte[] bytes, string bundleName)
        {
            m_bytes = bytes;
            name = bundleName ?? "";
        }

        public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle(binary, ""); }

        // A prefab placeholder named after the bundle.
        public Object mainAsset { get { return m_destroyed ? null : new GameObject(name, true); } }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            if (m_destroyed || name == null) return null;
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : new GameObject(name, true).AddComponent(type);
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
    }
}
