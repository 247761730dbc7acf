// Stands in for GoKit's Go: starts property tweens. Here every tween reaches its end on the next
// frame (a looping one, set to -1 iterations, keeps reporting updates every frame until killed).
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    static Go sInstance;
    readonly List<GoTween> mTweens = new List<GoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        if (sInstance == null)
        {
            GameObject go = new GameObject("GoKit");
            DontDestroyOnLoad(go);
            sInstance = go.AddComponent<Go>();
        }
        sInstance.mTweens.Add(tween);
        return tween;
    }

    public static void killAllTweensWithTarget(object target)
    {
        if (sInstance != null) sInstance.mTweens.RemoveAll(t => ReferenceEquals(t.target, target));
    }

    void Update()
    {
        foreach (GoTween tween in mTweens.ToArray())
        {
            if (!mTweens.Contains(tween)) continue;
            tween.Finish();
            if (tween.iterations != -1) mTweens.Remove(tween);
        }
    }
}
