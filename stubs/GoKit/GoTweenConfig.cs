// Stands in for GoKit's GoTweenConfig: the end values and settings of a tween.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each property becomes an action that sets its end value at once when run on a target, where
/// GoKit moves it there over the tween's duration.
/// </summary>
public class GoTweenConfig
{
    internal readonly List<Action<object>> properties = new List<Action<object>>();
    internal int iterations = 1;
    internal GoEaseType easeType = GoEaseType.Linear;
    internal Action<AbstractGoTween> onCompleteHandler;

    // A float property or field of the target, by name.
    public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        properties.Add(target =>
        {
            var prop = target.GetType().GetProperty(propertyName);
            if (prop != null)
                prop.SetValue(target, isRelative ? (float)prop.GetValue(target) + endValue : endValue);
            else
            {
                var field = target.GetType().GetField(propertyName);
                field.SetValue(target, isRelative ? (float)field.GetValue(target) + endValue : endValue);
            }
        });
        return this;
    }

    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(target =>
        {
            Transform t = (Transform)target;
            t.localPosition = isRelative ? t.localPosition + endValue : endValue;
        });
        return this;
    }

    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(target =>
        {
            Transform t = (Transform)target;
            t.position = isRelative ? t.position + endValue : endValue;
        });
        return this;
    }

    public GoTweenConfig scale(float endValue, bool isRelative = false)
    {
        properties.Add(target =>
        {
            Transform t = (Transform)target;
            Vector3 end = new Vector3(endValue, endValue, endValue);
            t.localScale = isRelative ? t.localScale + end : end;
        });
        return this;
    }

    // A material's colour; as in GoKit, a target that is no Material is left alone.
    public GoTweenConfig materialColor(Color endValue, string colorName = "_Color", bool isRelative = false)
    {
        properties.Add(target =>
        {
            Material m = target as Material;
            // colorName and isRelative are ignored, where GoKit sets the named colour.
            if (m != null) m.color = endValue;
        });
        return this;
    }

    public GoTweenConfig setIterations(int iterations)
    {
        this.iterations = iterations;
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }
}
