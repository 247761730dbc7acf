/*
 * Swings the object like a pendulum by rotating the point (0, -radius) about the parent origin
 * through an angle that oscillates between -maxAngle and +maxAngle degrees.
 */
using UnityEngine;

public class DropShadow : MonoBehaviour
{
    private Transform trans;
    public float radius = 0.15f;
    public float maxAngle = 45;
    public float period = 2f;

    void Start()
    {
        trans = transform;
    }

    void Update()
    {
        // Real time keeps the swing going even when Time.timeScale is 0; with period 2, one full
        // swing takes 2 seconds.
        float radians = Time.realtimeSinceStartup * 2 * Mathf.PI / period;
        float angle = Mathf.Sin(radians) * (Mathf.Deg2Rad * maxAngle);
        float x = 0f;
        float y = -radius;
        float sinAngle = Mathf.Sin(angle);
        float cosAngle = Mathf.Cos(angle);
        // This is a 2D rotation of (x, y); at angle 0 the defaults give (0, -0.15).
        float result_x = cosAngle * x - sinAngle * y;
        float result_y = sinAngle * x + cosAngle * y;
        

        trans.localPosition = new Vector3(result_x, result_y, 0);
    }
}
