// Plain stand-in for Unity's UnityEngine.Resources: text assets from the Resources folder beside the program, blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // Without a type: a text file gives a TextAsset; else a placeholder, a Texture2D under a Textures folder, a prefab elsewhere.
        public static Object Load(string path)
        {
            if (TextFile(path) != null) return Load(path, typeof(TextAsset));
            bool texture = path.Replace('\\', '/').ToLowerInvariant().Contains("texture");
            return Load(path, texture ? typeof(Texture2D) : typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(Object)) return Load(path);
            string key = type.FullName + "|" + path;
            lock (s_cache)
            {
                Object o;
                if (s_cache.TryGetValue(key, out o) && o) return o;
                o = Make(path, type);
                if (o != null) s_cache[key] = o;
                return o;
            }
        }

        static string TextFile(string path)
        {
            var baseName = Path.Combine(Folder, path.Replace('\\', '/'));
            foreach (var ext in TextExtensions)
                if (File.Exists(baseName + ext)) return baseName + ext;
            return File.Exists(baseName) ? baseName : null;
        }

        static Object Make(string path, Type type)
        {
            string shortName = Path.GetFileName(path.Replace('\\', '/'));
            if (type == typeof(TextAsset))
            {
                var file = TextFile(path);
                if (file == null) return null;
                return new TextAsset(File.ReadAllBytes(file)) { name = shortName };
            }
            // A GameObject, a component or another asset is made here even when no file exists at
            // the path, whereas Unity's Resources.Load gives null for a path with no asset.
            if (type == typeof(GameObject)) return Prefab(path, new GameObject(shortName, true));
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                return new GameObject(shortName, true).AddComponent(type);
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = shortName;
            return asset;
        }

        // A "<path>.prefab" file beside the art names the prefab's components by class, one a line.
        static GameObject Prefab(string path, GameObject go)
        {
            var file = Path.Combine(Folder, path.Replace('\\', '/') + ".prefab");
            if (!File.Exists(file)) return go;
            foreach (var line in File.ReadAllLines(file))
            {
                var t = line.Trim().Length > 0 ? Views.FindType(line.Trim()) : null;
                if (t != null) go.AddComponent(t);
            }
            return go;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // This gives at most the single asset at the path itself, whereas Unity's LoadAll
            // gives every asset in the folder at that path.
            var one = Load<T>(path);
            return one == null ? new T[0] : new[] { one };
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Only cache entries whose objects were destroyed are dropped here, whereas Unity also
            // unloads live assets that nothing references any more.
            lock (s_cache)
            {
                var dead = new List<string>();
                foreach (var kv in s_cache) if (!kv.Value) dead.Add(kv.Key);
                foreach (var k in dead) s_cache.Remove(k);
            }
            return new AsyncOperation();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (s_cache)
            {
                foreach (var kv in new List<KeyValuePair<string, Object>>(s_cache))
                    if (ReferenceEquals(kv.Value, assetToUnload)) s_cache.Remove(kv.Key);
            }
        }

        internal static void Reset() { lock (s_cache) s_cache.Clear(); }
    }
}
