// Stands in for GoKit's GoEaseType (the easing curves; a tween here jumps to its end) and the
// GoEase namespace that holds the curves.
public enum GoEaseType { Linear, CircIn, CircOut }

namespace GoEase
{
    // Named only in a using line; GoKit keeps its easing functions here.
    public static class GoEaseLinear
    {
        public static float EaseNone(float t, float b, float c, float d) { return c * t / d + b; }
    }
}
