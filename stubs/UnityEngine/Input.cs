// Plain stand-in for Unity's UnityEngine.Input: no mouse here; the pointer rests where it was last put.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static int touchCount { get { return 0; } }

        internal static void Reset() { mousePosition = Vector3.zero; }
    }
}
