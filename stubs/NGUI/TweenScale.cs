// Stands in for NGUI's TweenScale: scales its object (local scale).
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = factor >= 1f ? to : from;
    }
}
