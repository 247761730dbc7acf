// Stands in for NGUI's UITweener: the base of tweens. Here a tween jumps to its end at once
// (factor 0 is the start, 1 the end).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mForward = true;

    // The direction it last played in.
    public AnimationOrTween.Direction direction { get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; } }

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    // Plays to the end in that direction; a tween that plays once then stops and reports it.
    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
        OnUpdate(forward ? 1f : 0f, true);
        if (style != Style.Once) return;
        enabled = false;
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    // Back to the start of the direction it last played in.
    public void ResetToBeginning() { OnUpdate(mForward ? 0f : 1f, false); }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
