// Plain stand-in for Unity's UnityEngine.Screen: a phone's screen in landscape (settable for tests).
namespace UnityEngine
{
    public static class Screen
    {
        public const int DefaultWidth = 1280, DefaultHeight = 720;

        public static int width { get; set; } = DefaultWidth;
        public static int height { get; set; } = DefaultHeight;
        public static float dpi { get { return 320f; } }

        internal static void Reset()
        {
            width = DefaultWidth;
            height = DefaultHeight;
        }
    }
}
