// Plain stand-in for Unity's UnityEngine.PlayerPrefs: a file under Application.persistentDataPath, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// This lock serializes calls from any thread. Unity throws when PlayerPrefs is used off
        /// the main thread.
        /// </summary>
        static readonly object s_lock = new object();
        static Dictionary<string, object> s_values;
        static string s_loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        static Dictionary<string, object> Values
        {
            get
            {
                var path = FilePath;
                if (s_values == null || s_loadedFrom != path)
                {
                    s_values = Load(path);
                    s_loadedFrom = path;
                }
                return s_values;
            }
        }

        // One line each: type letter (i, f, s), tab, escaped key, tab, escaped value.
        static Dictionary<string, object> Load(string path)
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(path)) return d;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Unescape(parts[1]);
                var v = Unescape(parts[2]);
                if (parts[0] == "i") d[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") d[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else d[key] = v;
            }
            return d;
        }

        public static void Save()
        {
            lock (s_lock)
            {
                var sb = new StringBuilder();
                foreach (var kv in Values)
                {
                    string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                    sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
                }
                var path = FilePath;
                var tmp = path + ".tmp";
                File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                File.Move(tmp, path, true);
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Put(string key, object value)
        {
            lock (s_lock) Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_lock)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, value); }
        public static void SetString(string key, string value) { Put(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key) { lock (s_lock) return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            lock (s_lock) Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            lock (s_lock) Values.Clear();
            Save();
        }

        // Values are read from the file again when next asked for.
        internal static void Forget() { lock (s_lock) { s_values = null; s_loadedFrom = null; } }
    }
}
