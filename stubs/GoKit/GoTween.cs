// Stands in for GoKit's AbstractGoTween and GoTween: a running tween and its handlers.
using System;

public abstract class AbstractGoTween
{
    public int iterations;
    protected Action<AbstractGoTween> onUpdate;
    protected Action<AbstractGoTween> onComplete;

    public void setOnUpdateHandler(Action<AbstractGoTween> onUpdate) { this.onUpdate = onUpdate; }
    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { this.onComplete = onComplete; }
}

public class GoTween : AbstractGoTween
{
    public readonly object target;
    public readonly float duration;
    readonly GoTweenConfig mConfig;

    public GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        mConfig = config;
        iterations = config.iterations;
        onComplete = config.onCompleteHandler;
    }

    // Sets the end values and reports the update, then (unless it loops forever) the completion.
    internal void Finish()
    {
        foreach (var apply in mConfig.properties) apply(target);
        if (onUpdate != null) onUpdate(this);
        if (iterations != -1 && onComplete != null) onComplete(this);
    }
}
