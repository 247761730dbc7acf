// Plain stand-in for Unity's UnityEngine.SceneManagement.SceneManager: scenes are built by the code the start registered.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static string s_active = "";
        static string s_pending;

        internal static void Register(string name, Action build) { s_scenes[name] = build; }

        // Inside a frame the load happens at the frame's end; between frames, at once.
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !s_scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (Runtime.s_inFrame) s_pending = sceneName;
            else Load(sceneName);
        }

        public static Scene GetActiveScene() { return new Scene(s_active); }

        internal static void RunPendingLoad()
        {
            var name = s_pending;
            s_pending = null;
            if (name != null) Load(name);
        }

        static void Load(string name)
        {
            Runtime.ClearScene(false);
            s_active = name;
            try { s_scenes[name](); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Reset()
        {
            s_scenes.Clear();
            s_active = "";
            s_pending = null;
        }
    }

    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name; } }
        /// <summary>
        /// Any non-empty name counts as valid here, so GetActiveScene before any load gives an
        /// invalid scene; Unity checks the scene handle instead.
        /// </summary>
        public bool IsValid() { return !string.IsNullOrEmpty(m_Name); }
    }
}
