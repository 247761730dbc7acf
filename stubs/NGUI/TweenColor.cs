// Stands in for NGUI's TweenColor: tints a widget (or a renderer's material).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Color c = factor >= 1f ? to : from;
        UIWidget w = GetComponent<UIWidget>();
        Renderer ren = GetComponent<Renderer>();
        if (w != null) w.color = c;
        else if (ren != null) ren.material.color = c;
    }
}
