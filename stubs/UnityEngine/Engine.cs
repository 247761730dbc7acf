// Stand-in only (no such class in Unity): the frame loop that the start and the tests drive in place of Unity's player.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        // The fixed length of one frame in game time.
        public const float FrameTime = 1f / 30f;

        // A clean world: every object destroyed (DontDestroyOnLoad ones too), no timers, coroutines or scenes, time 0,
        // settings back to their environment defaults, prefs read again from their file.
        public static void Reset()
        {
            Runtime.Reset();
            SceneManagement.SceneManager.Reset();
            Time.Reset();
            Resources.Reset();
            Application.ResetSettings();
            Debug.ResetSettings();
            PlayerPrefs.Forget();
            Screen.Reset();
            Input.Reset();
            Random.InitState(0);
            iOS.NotificationServices.Reset();
        }

        // Names the code that builds a scene's root objects (scenes are not written; the start builds them).
        public static void RegisterScene(string name, Action build) { SceneManagement.SceneManager.Register(name, build); }

        public static string ActiveSceneName { get { return SceneManagement.SceneManager.s_active; } }

        // One frame: pending Starts, Update, coroutines, Invokes, LateUpdate, then the frame's Destroys and a scene load.
        public static void Step() { Runtime.Step(); }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        // Frames for that long of game time, letting ~2 ms of real time pass each frame for replies from other threads.
        public static void RunFor(float seconds)
        {
            int frames = Frames(seconds);
            for (int i = 0; i < frames; i++)
            {
                Step();
                Thread.Sleep(2);
            }
        }

        // As RunFor, stopping once done() is true; says whether it became true.
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            int frames = Frames(maxSeconds);
            for (int i = 0; i < frames; i++)
            {
                if (done()) return true;
                Step();
                Thread.Sleep(2);
            }
            return done();
        }

        // Live objects: each root, then its children, in hierarchy order.
        public static IEnumerable<GameObject> AllGameObjects { get { return Runtime.AllGameObjects(); } }

        static int Frames(float seconds) { return Math.Max(0, (int)Math.Ceiling(seconds / FrameTime - 1e-4)); }
    }
}
