// Plain stand-in for Unity's UnityEngine.Input: no mouse here; the pointer rests where it was last
// put. Press puts a finger down at a screen point in the next frame and lifts it in the frame after.
namespace UnityEngine
{
    public static class Input
    {
        static int s_downFrame = -10;

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount == s_downFrame; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == s_downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == s_downFrame + 1; }
        public static int touchCount { get { return 0; } }

        public static void Press(Vector3 position)
        {
            mousePosition = position;
            s_downFrame = Time.frameCount + 1;
        }

        internal static void Reset() { mousePosition = Vector3.zero; s_downFrame = -10; }
    }
}
