// Plain stand-in for Unity's UnityEngine.Input: no mouse here; the pointer rests where it was last
// put. Press puts a finger down at a screen point in the next frame and lifts it in the frame after;
// Drag puts it down at one point, moves it to another in the frame after and lifts it there.
namespace UnityEngine
{
    public static class Input
    {
        static int s_downFrame = -10, s_upFrame = -10;
        static Vector3 s_at, s_to;

        public static Vector3 mousePosition
        {
            get { return Time.frameCount > s_downFrame ? s_to : s_at; }
            set { s_at = s_to = value; }
        }

        public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount >= s_downFrame && Time.frameCount < s_upFrame; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == s_downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == s_upFrame; }
        public static int touchCount { get { return 0; } }

        public static void Press(Vector3 position)
        {
            Drag(position, position);
            s_upFrame = s_downFrame + 1;
        }

        public static void Drag(Vector3 from, Vector3 to)
        {
            s_at = from;
            s_to = to;
            s_downFrame = Time.frameCount + 1;
            s_upFrame = s_downFrame + 2;
        }

        internal static void Reset() { mousePosition = Vector3.zero; s_downFrame = s_upFrame = -10; }
    }
}
