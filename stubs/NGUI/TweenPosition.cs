// Stands in for NGUI's TweenPosition: moves its object (local position).
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = factor >= 1f ? to : from;
    }
}
