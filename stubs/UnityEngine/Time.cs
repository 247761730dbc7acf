// Plain stand-in for Unity's UnityEngine.Time: game time moves by Engine.FrameTime each frame.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static float time { get { return (float)s_time; } }
        /// <summary>
        /// This is always Engine.FrameTime, the same as unscaledDeltaTime; Unity scales deltaTime
        /// by timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float unscaledTime { get { return (float)s_time; } }
        /// <summary>
        /// Unlike Unity, this is never reset when a scene loads.
        /// </summary>
        public static float timeSinceLevelLoad { get { return (float)s_time; } }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            s_time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0;
            frameCount = 0;
        }
    }
}
