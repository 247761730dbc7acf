// Plain stand-ins for Unity's physics (Collider, BoxCollider, Physics.Raycast, RaycastHit): rays against box colliders.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        /// <summary>
        /// This is always null here. Unity gives the Rigidbody attached to the collider, if there
        /// is one.
        /// </summary>
        public Rigidbody rigidbody { get { return null; } }
    }

    public class Rigidbody : Component { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        // The nearest enabled box collider of an active object on the mask's layers (boxes taken without rotation).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (!box.enabled || ((1 << box.gameObject.layer) & layerMask) == 0) continue;
                var t = box.transform;
                var c = t.TransformPoint(box.center);
                var s = t.lossyScale;
                var half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2f;
                float d;
                if (Hit(ray, c - half, c + half, out d) && d <= best)
                {
                    best = d;
                    found = true;
                    hitInfo.collider = box;
                    hitInfo.distance = d;
                    // normal is never set and stays zero. Unity fills it with the surface normal
                    // at the hit point.
                    hitInfo.point = ray.GetPoint(d);
                }
            }
            return found;
        }

        static bool Hit(Ray ray, Vector3 min, Vector3 max, out float dist)
        {
            // Because tmin starts at 0, a ray whose origin is inside a box hits it at distance 0.
            // Unity's Raycast does not detect colliders that the ray starts inside.
            float tmin = 0f, tmax = float.MaxValue;
            dist = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }
    }
}
