// Stands in for NGUI's TweenAlpha: fades a widget or panel (or a renderer's material).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float a = factor >= 1f ? to : from;
        UIRect rect = GetComponent<UIRect>();
        Renderer ren = GetComponent<Renderer>();
        if (rect == null && ren == null) rect = GetComponentInChildren<UIRect>();
        if (rect != null) rect.alpha = a;
        else if (ren != null) { Color c = ren.material.color; c.a = a; ren.material.color = c; }
    }
}
